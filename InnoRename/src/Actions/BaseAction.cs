/*
 * Base class for rename actions: it holds the display texts, writes and reads the leading name
 * field of each ';'-separated record, and gives derived classes EscapeField and UnEscapeField for
 * their text fields. Derived Execute methods change the name first and then call the base, which
 * runs the global file-name check. Clone creates the matching derived type, and derived overrides
 * copy their own fields onto it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Resources;
using System.Globalization;
using FormsUtils;
using GlobalizedPropertyGrid;

namespace Actions
{
    // BaseClass Definition
    [TypeConverter(typeof(PropertiesDeluxeTypeConverter))]
    public class BaseAction : GlobalizedObject
    {

        ////////////////////////////////////////////////////////////////
        /* public variables */
        public static CultureInfo _Culture;
        /// <summary>
        /// Shared by every action; derived DisplaySerializeAttributes methods read both, so they
        /// must be set before any summary is built.
        /// </summary>
        public static ResourceManager _ResourceManager;

        /* private variables */
        private string _txtActionDoAction = "";
        protected string _DisplayName = "";
        protected string _FullPathFileName = "";

        public BaseAction()
        {
        }

        ////////////////////////////////////////////////////////////////
        /* public methods */
        [Category("General")]
        [PropertyOrder(0)]
        public string propDisplayName
        {
            get { return _DisplayName; }
        }

        public virtual string DisplaySerializeAttributes()
        {
            return _txtActionDoAction + " <" + _DisplayName + ">";
        }

        public virtual string SerializeAttributes()
        {
            // Each record begins with this name field, ended by ';', which UnSerializeAttributes
            // strips again.
            return (GetClassName() + ";");
        }

        public virtual bool UnSerializeAttributes(ref string Attributes)
        {
            // IndexOf below 1 means no ';' at all, or a ';' at index 0 with an empty name; either
            // way the record is rejected and left unchanged.
            if (Attributes.IndexOf(";") < 1)
            {
                return false;
            }
            Attributes = Attributes.Remove(0, Attributes.IndexOf(";") + 1);
            return true;
        }

        /// <summary>
        /// A ';' inside a text field would end it early, so the derived classes write their text
        /// fields with '%' as "%25" and ';' as "%3B", and read them back through UnEscapeField.
        /// </summary>
        protected static string EscapeField(string Field)
        {
            // '%' is escaped first so the '%' in "%3B" is not doubled; "a;b%" becomes "a%3Bb%25".
            // UnEscapeField undoes the steps in the reverse order.
            return Field.Replace("%", "%25").Replace(";", "%3B");
        }

        protected static string UnEscapeField(string Field)
        {
            return Field.Replace("%3B", ";").Replace("%25", "%");
        }

        public virtual BaseAction Clone()
        {
            // Each derived type needs a public parameterless constructor; the new object runs that
            // constructor before the fields are copied onto it.
            BaseAction NewAction = (BaseAction)Activator.CreateInstance(GetType());
            NewAction._DisplayName = _DisplayName;
            NewAction._txtActionDoAction = _txtActionDoAction;
            return NewAction;
        }

        public virtual void Init()
        {
        }

        public virtual void DeInit()
        {
        }

        /// <summary>
        /// CheckFileNameValidity receives Name by ref, so it can change the name after the derived
        /// action's edit.
        /// </summary>
        public virtual bool Execute(ref string Name)
        {
            // Name-check
            Global.GlobalApp.CheckFileNameValidity(ref Name);
            return true;
        }

        public virtual void SetCultureDependencies(ResourceManager rm, CultureInfo cult)
        {
            // Culture dependent properties
            _txtActionDoAction = rm.GetString("txtIDtxtActionDoAction", cult);
        }

        public void SetFullPathFileName(string FullPathFileName)
        {
            // Only stored here, for derived actions that need the full path.
            _FullPathFileName = FullPathFileName;
        }
    }
}
