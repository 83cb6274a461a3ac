using System;
using System.Drawing.Design;
using System.Resources;
using System.ComponentModel;

namespace GlobalizedPropertyGrid
{
	/// <summary>
	/// This class is an extension of the PropertyDescriptor class.  It uses a
	/// base PropertyDescriptor to do much of the work and implements so that this class
	/// will provide localized display names inside a PropertyGrid.
	/// </summary>
	public class GlobalizedPropertyDescriptor : PropertyDescriptor
	{
		/// <summary>
		/// Constructs a new globalized PropertyDescriptor using the basePropertyDescriptor
		/// passed down.  All calls are generally forwarded to the basePropertyDescriptor,
		/// except that of DisplayName, which uses the class attributes to determine
		/// what resource bundle to use for localized display names.
		/// </summary>
		public
		GlobalizedPropertyDescriptor(PropertyDescriptor basePropertyDescriptor) : base(
			basePropertyDescriptor)
		{
			this.basePropertyDescriptor = basePropertyDescriptor;
		}
				
		public override bool CanResetValue(Object component) {
			return basePropertyDescriptor.CanResetValue(component);
		}
				
		public override Type ComponentType {
			get
			{
				return basePropertyDescriptor.ComponentType;
			}
		}
				
		/// <summary>
		/// This function is overridden so that this PropertyDescriptor
		/// can provide a localized name.
		/// </summary>
		public override String DisplayName {
			get
			{
				string tableName = "";
				string displayName = "";
				foreach(Attribute a in basePropertyDescriptor.Attributes)
				{
					if(a.GetType().Equals(typeof(GlobalizedPropertyAttribute)))
					{
						displayName = ((GlobalizedPropertyAttribute)a).Name;
						tableName = ((GlobalizedPropertyAttribute)a).Table;
					}
				}
				
				if(tableName.Length == 0)
				{
					tableName = basePropertyDescriptor.ComponentType.Namespace + "." + basePropertyDescriptor.ComponentType.Name;
				}

				if(displayName.Length == 0)
				{
					displayName = basePropertyDescriptor.DisplayName;
				}

				localizedName = InnoRename.FMain.resourceManager.GetString(displayName);
				
				if(localizedName == null)
				{
					localizedName = basePropertyDescriptor.DisplayName;
				}
				
				return localizedName;
			}
		}
				
		public override String Description
		{
			get
			{
				string tableName = "";
				string description = "";
				foreach(Attribute a in basePropertyDescriptor.Attributes)
				{
					if(a.GetType().Equals(typeof(GlobalizedPropertyAttribute)))
					{
						description = ((GlobalizedPropertyAttribute)a).Description;
						tableName = ((GlobalizedPropertyAttribute)a).Table;
					}
				}
				
				if(tableName.Length == 0)
				{
					tableName = basePropertyDescriptor.ComponentType.Namespace + "." + basePropertyDescriptor.ComponentType.Name;
				}

				if(description.Length == 0)
				{
					description = basePropertyDescriptor.DisplayName + "Description";
				}

				localizedDescription = InnoRename.FMain.resourceManager.GetString(description);
				
				if(localizedDescription == null)
				{
					localizedDescription = "";
				}
				
				return localizedDescription;
			}
		}
				
		public override Object GetValue(Object component) {
			return basePropertyDescriptor.GetValue(component);
		}
		
		public override bool IsReadOnly {
			get
			{
				return basePropertyDescriptor.IsReadOnly;
			}
		}
				
		public override String Name {
			get
			{
				return basePropertyDescriptor.Name;
			}
		}
				
		public override Type PropertyType {
			get
			{
				return basePropertyDescriptor.PropertyType;
			}
		}
				
		public override void ResetValue(Object component) {
			basePropertyDescriptor.ResetValue(component);
		}
				
		public override bool ShouldSerializeValue(Object component) {
			return basePropertyDescriptor.ShouldSerializeValue(component);
		}
				
		public override void SetValue(Object component, Object value) {
			basePropertyDescriptor.SetValue(component, value);
		}
		
		private PropertyDescriptor basePropertyDescriptor;
		private string localizedName = "";
		private string localizedDescription = "";
	}
} // End of namespace GlobalizedPropertyGrid
