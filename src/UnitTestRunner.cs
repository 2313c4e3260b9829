/*
 * Holds one test runner entry of a framework: a description that serves as its lookup key, plus
 * host executable, conditional defines and search path, all plain strings that the XML serializer
 * fills through the parameterless constructor.
 */
using System;

namespace UnitTest.Engine
{
	/// <summary>
	/// Summary description for UnitTestRunner.
	/// </summary>
	public class UnitTestRunner : IUnitTestRunner, ICloneable
	{
		/// <summary>
		/// Fields start empty rather than null, so an element missing from the XML still yields
		/// empty strings.
		/// </summary>
		private string description = string.Empty;
		private string hostExecutable = string.Empty;
		private string conditionalDefines = string.Empty;
		private string searchPath = string.Empty;

		public UnitTestRunner()
		{}
		public UnitTestRunner(string description, string hostExecutable, string conditionalDefines, string searchPath)
		{
			this.description = description;
			this.hostExecutable = hostExecutable;
			this.conditionalDefines = conditionalDefines;
			this.searchPath = searchPath;
		}

		#region ICloneable Implementation
		/// <summary>
		/// Copies the four string references; strings are immutable, so setting a property on the
		/// copy leaves the original unchanged.
		/// </summary>
		public object Clone()
		{
			return MemberwiseClone();
		}
		#endregion

		#region IUnitTestRunner Implementation
		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}

		public string HostExecutable
		{
			get
			{
				return hostExecutable;
			}
			set
			{
				hostExecutable = value;
			}
		}

		public string ConditionalDefines
		{
			get
			{
				return conditionalDefines;
			}
			set
			{
				conditionalDefines = value;
			}
		}

		public string SearchPath
		{
			get
			{
				return searchPath;
			}
			set
			{
				searchPath = value;
			}
		}
		#endregion
	}
}
