// Stand-in for the outside FormsUtils library ("PropertiesDeluxe"), which no registry serves:
// the type converter that lets a property grid hide and order an object's properties.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace FormsUtils
{
	/// <summary>Gives a property's place in the grid; properties without it come last.</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class PropertyOrderAttribute : Attribute
	{
		public PropertyOrderAttribute(int order) { Order = order; }
		public int Order { get; private set; }
	}

	/// <summary>Names the object's method that is called with a PropertyAttributes for this property.</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class PropertyAttributesProviderAttribute : Attribute
	{
		public PropertyAttributesProviderAttribute(string methodName) { MethodName = methodName; }
		public string MethodName { get; private set; }
	}

	public class PropertyAttributes
	{
		public PropertyAttributes(string name, bool isBrowsable) { Name = name; IsBrowsable = isBrowsable; }
		public string Name { get; private set; }
		public bool IsBrowsable { get; set; }
	}

	public class PropertiesDeluxeTypeConverter : ExpandableObjectConverter
	{
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			List<PropertyDescriptor> shown = new List<PropertyDescriptor>();
			foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(value, attributes))
			{
				PropertyAttributes propertyAttributes = new PropertyAttributes(property.Name, property.IsBrowsable);
				PropertyAttributesProviderAttribute provider = (PropertyAttributesProviderAttribute)property.Attributes[typeof(PropertyAttributesProviderAttribute)];
				if (provider != null)
					value.GetType().GetMethod(provider.MethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(value, new object[] { propertyAttributes });
				if (propertyAttributes.IsBrowsable)
					shown.Add(property);
			}
			return new PropertyDescriptorCollection(shown.OrderBy(property => Order(property)).ToArray());
		}

		private static int Order(PropertyDescriptor property)
		{
			PropertyOrderAttribute order = (PropertyOrderAttribute)property.Attributes[typeof(PropertyOrderAttribute)];
			return order == null ? int.MaxValue : order.Order;
		}
	}
}
