/*
 * Holds the project options of a test framework, such as template file, extension, project type,
 * references, namespace and whether assembly info is needed. UnitTestFramework serializes it under
 * ProjectOptions, and Clone copies it.
 */
using System;

namespace UnitTest.Engine
{
	/// <summary>
	/// Summary description for UnitTestProjectOptions.
	/// </summary>
	public class UnitTestProjectOptions : IUnitTestProjectOptions, ICloneable
	{
		private string templateFile = string.Empty;
		private string projectExtension = string.Empty;
		/// <summary>
		/// ProjectType defaults to Library when the XML gives none; the other strings default to
		/// empty and NeedsAssemblyInfo to false.
		/// </summary>
		private string projectType = SL.SLibrary;
		private string references = string.Empty;
		private string searchPath = string.Empty;
		private string projectNamespace = string.Empty;
		private bool needsAssemblyInfo = false;

		public UnitTestProjectOptions()
		{}

		#region ICloneable Implementation
		/// <summary>
		/// A shallow copy; every field is a string or a bool, so the copy can be changed without
		/// touching the original.
		/// </summary>
		public object Clone()
		{
			return MemberwiseClone();
		}
		#endregion

		#region IUnitTestProjectOptions Implementation
		public string TemplateFile
		{
			get
			{
				return templateFile;
			}
			set
			{
				templateFile = value;
			}
		}

		public string ProjectExtension
		{
			get
			{
				return projectExtension;
			}
			set
			{
				projectExtension = value;
			}
		}

		public string ProjectType
		{
			get
			{
				return projectType;
			}
			set
			{
				projectType = value;
			}
		}

		public string References
		{
			get
			{
				return references;
			}
			set
			{
				references = value;
			}
		}

		public string ProjectNamespace
		{
			get
			{
				return projectNamespace;
			}
			set
			{
				projectNamespace = value;
			}
		}

		public bool NeedsAssemblyInfo 
		{
			get
			{
				return needsAssemblyInfo;
			}
			set 
			{
				needsAssemblyInfo = value;
			}
		}
		#endregion
	}
}
