using System;

namespace GlobalizedPropertyGrid
{
	// Attribute for Globalized property description. Use this class to identify
	// description for property should be retrieved from the ResourceTable.
	[AttributeUsage(AttributeTargets.Property, AllowMultiple=false,Inherited=true)]  
		public class GlobalizedPropertyAttribute : Attribute 
	{
		/// <summary>
		/// Fields start empty, so a getter returns null only if null was assigned.
		/// </summary>
		private string resourceName ="";
		private string resourceDescription = "";
		private string resourceTable ="";

		/// <summary>
		/// Constructor for GloabalizedPropertyAttribute
		/// </summary>
		public GlobalizedPropertyAttribute(string name)
		{
			// Only the resource key name is required. Description and Table are optional named
			// arguments on the attribute.
			resourceName = name;
		}

		/// <summary>
		/// Get/Set resource key name
		/// </summary>
		public string Name
		{
			get{ return resourceName; }
			set{ resourceName = value; }}

		/// <summary>
		/// Get/Set resource description
		/// </summary>
		public string Description
		{
			get{ return resourceDescription; }
			set{ resourceDescription = value; }}

		/// <summary>
		/// Get/Set a resource table to retrieve resource string from
		/// </summary>
		public string Table
		{
			get{ return resourceTable; }
			set{ resourceTable = value; }
		}

	}
}
