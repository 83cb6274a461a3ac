using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;
using FormsUtils;

namespace Actions
{
	/// <summary>
	/// Action which renames the file with newnames choosen from a file.
	/// Each new names are read on each lines, each lines correspond to a file in the checked Item from the the listview.
	/// </summary>
	[TypeConverter(typeof(FormsUtils.PropertiesDeluxeTypeConverter))]
	public class ActionRenameFromFile : BaseAction
	{
		
		/// <summary>
		/// Constructor (initialize _ExternalFileList which contain Strings)
		/// </summary>
		public ActionRenameFromFile() 
		{
			_ExternalFileList = new ArrayList();
		}

		/// <summary>
		/// Set the translated display name of the action
		/// </summary>
		/// <param name="rm"> The resource manager </param>
		/// <param name="cult"> The culture </param>
		public override void SetCultureDependencies(ResourceManager rm, CultureInfo cult)
		{
			base.SetCultureDependencies(rm, cult);
			_DisplayName = rm.GetString("txtIDtxtActionDoRenameFromFile", cult);
		}
		
		/// <summary>
		/// Serialize attributes parameters needed to create a SerializableAction
		/// </summary>
		/// <returns> A string containing the serialize attribut </returns>
		public override string SerializeAttributes()
		{	
			return base.SerializeAttributes() + EscapeField(_ExternalFileName) + ";";
		}

		/// <summary>
		/// Init the attributes (serialized to string and given into the parameter Attributes).
		/// </summary>
		/// <param name="Attributes"> The input string containing the attributes </param>
		/// <returns> False on error </returns>
		public override bool UnSerializeAttributes(ref string Attributes)
		{
			if (base.UnSerializeAttributes(ref Attributes) == false)
				return false;

			_ExternalFileName = UnEscapeField(Attributes.Substring(0, Attributes.IndexOf(";")));
			Attributes = Attributes.Remove(0, Attributes.IndexOf(";") + 1);
			
			return true;
		}

		/// <summary>
		/// Return the tranlated action
		/// </summary>
		/// <returns> The translated name of the action </returns>
		public override string DisplaySerializeAttributes()
		{
			return base.DisplaySerializeAttributes() + " " + _ResourceManager.GetString("txtID_WithParameters", _Culture) + " " + _ResourceManager.GetString("txtID_ExternalFileNames", _Culture) + " = <" + _ExternalFileName + ">";
		}

		/// <summary>
		/// Clone this action.
		/// Don't forget to add all your variables for a correct copy.
		/// </summary>
		/// <returns> A copy of this object </returns>
		public override BaseAction Clone()
		{
			ActionRenameFromFile arff_cpy = (ActionRenameFromFile) base.Clone();
			arff_cpy._ExternalFileName		= _ExternalFileName;
			return arff_cpy;
		}

		/// <summary>
		/// Init datas. (read the file containing on the name on each lines)
		/// </summary>
		override public void Init()
		{
			base.Init();
			
			_ExternalFileList.Clear();
			_indexFile = 0;

			if (File.Exists(_ExternalFileName) == false)
			{
				Global.GlobalApp.ShowDialog("", string.Format(_ResourceManager.GetString("txtIDDialog_Msg_6", _Culture) + Global.GlobalApp.ErrorCode(3) , _ExternalFileName), Nevron.UI.WinForm.NSystemImages.Error);
				return;
			}
			
			TextReader tr_data = new StreamReader(_ExternalFileName);
			try
			{
				string ps_data = null;
				while((ps_data = tr_data.ReadLine()) != null)
				{
					ps_data = ps_data.Trim();
					if (ps_data != "")
						_ExternalFileList.Add(ps_data);
				}

			}
			catch(System.Exception e)
			{
				Global.GlobalApp.ShowDialog("", _ResourceManager.GetString("txtIDDialog_Msg_7", _Culture) + Global.GlobalApp.ErrorCode(4), Nevron.UI.WinForm.NSystemImages.Error);
				Global.GlobalApp.Log(e.ToString());
			}
			finally
			{
				tr_data.Close();
			}
		}

		/// <summary>
		/// Execute the BaseAction action.
		/// Renames the file with the string taken in the list. Read sequetially from top to bottom.
		/// </summary>
		/// <param name="Name"> The source filename </param>
		/// <returns> False on error </returns>
		public override bool Execute(ref string Name)
		{
			if (_ExternalFileList.Count > 0 && _indexFile < _ExternalFileList.Count)
			{
				Name = (string) _ExternalFileList[_indexFile];
				_indexFile++;
			}
			else
			{
				return false;
			}
			if (base.Execute(ref Name) == false)
				return false;

			return true;
		}

		//default value for properties
		/// <summary>
		/// Full path of the file containing the strings
		/// </summary>
		[PropertyOrder(1),Category("General"), 
		Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string propRenameFromFileExternalFileName 
		{
			set{_ExternalFileName = value;}
			get{return _ExternalFileName;}
		}

		private string			_ExternalFileName = "";
		private ArrayList		_ExternalFileList;
		private int				_indexFile;
	}
}
