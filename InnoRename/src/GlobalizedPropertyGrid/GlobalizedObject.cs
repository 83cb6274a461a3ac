/*
 * Makes an object describe itself to a property grid through ICustomTypeDescriptor. Every member
 * except GetProperties and GetPropertyOwner passes the question to TypeDescriptor with
 * noCustomTypeDesc set to true, which reads the class's own metadata. GetProperties takes those
 * same default descriptors and wraps each one.
 */
using System;
using System.ComponentModel;

namespace GlobalizedPropertyGrid
{
	/// <summary>
	/// Base of the objects shown in a PropertyGrid: their properties are wrapped in
	/// GlobalizedPropertyDescriptor, so that the grid shows localized names. Everything else
	/// answers for the object itself.
	/// </summary>
	public class GlobalizedObject : ICustomTypeDescriptor
	{
		public AttributeCollection GetAttributes()
		{
			// The true argument makes TypeDescriptor skip this object's ICustomTypeDescriptor;
			// with false it would call back into these methods and recurse.
			return TypeDescriptor.GetAttributes(this, true);
		}

		public string GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			PropertyDescriptorCollection globalizedProperties = new PropertyDescriptorCollection(null);
			foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(this, attributes, true))
				globalizedProperties.Add(new GlobalizedPropertyDescriptor(property));
			return globalizedProperties;
		}

		public PropertyDescriptorCollection GetProperties()
		{
			// A null filter takes every property.
			return GetProperties(null);
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			// The grid gets this object as the owner of each wrapped descriptor.
			return this;
		}
	}
}
