/*
 * Describes a test framework as loaded from the frameworks XML file, and defines the list type
 * that serves as the file's root. Each framework has concrete properties named for XML elements
 * and interface-typed properties marked XmlIgnore. Both kinds are backed by the same lazily
 * created objects, so the serializer and callers see one state. FrameworkList turns its ArrayList
 * into an array of UnitTestFramework elements for the serializer.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

namespace UnitTest.Engine
{
	/// <summary>
	/// Summary description for UnitTestFramework.
	/// </summary>
	/// 
	public class UnitTestFramework : IUnitTestFramework 
	{
		private string name = string.Empty;
		private string outputPersonality = string.Empty;
		private string baseLocation = string.Empty;
		private string sourceLocation = string.Empty;
		private string executableLocation = string.Empty;
		private UnitTestCodeGenOptions codeGenOptions = null;
		private UnitTestProjectOptions projectOptions = null;
		private UnitTestRunners		   testRunners    = null;

		public UnitTestFramework()
		{
		}

		public UnitTestFramework(string aName, string aPers)
		{
			this.Name = aName;
			this.OutputPersonality = aPers;
		}

		#region IUnitTestFramework Implementation
		public string Name 
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public string OutputPersonality
		{
			get
			{
				return outputPersonality;
			}
			set
			{
				outputPersonality = value;
			}
		}

		public string BaseLocation
		{
			get
			{
				return baseLocation;
			}
			set
			{
				baseLocation = value;
			}
		}

		public string SourceLocation
		{
			get
			{
				return sourceLocation;
			}
			set
			{
				sourceLocation = value;
			}
		}

		public string ExecutableLocation
		{
			get
			{
				return executableLocation;
			}
			set
			{
				executableLocation = value;
			}
		}

		/// <summary>
		/// Created on first access, so a framework whose XML lacks CodeGenOptions still returns
		/// default options instead of null.
		/// </summary>
		[XmlElement(SL.SCodeGenOptions)]
		public UnitTestCodeGenOptions CodeGenSettings 
		{
			get 
			{
				if (codeGenOptions == null) 
				{
					codeGenOptions = new UnitTestCodeGenOptions();
				}
				return codeGenOptions;
			}
			set 
			{
				codeGenOptions = value;
			}
		}

		/// <summary>
		/// Typed as the interface for callers; XmlIgnore keeps the serializer from handling an
		/// interface-typed property.
		/// </summary>
		[XmlIgnore()]
		public IUnitTestCodeGenOptions CodeGenOptions 
		{
			get 
			{
				return this.CodeGenSettings;
			}
		}

		[XmlElement(SL.SProjectOptions)]
		public UnitTestProjectOptions ProjectSettings 
		{
			get 
			{
				if (projectOptions == null)
				{
					projectOptions = new UnitTestProjectOptions();
				}
				return projectOptions;
			}
			set 
			{
				projectOptions = value;
			}
		}

		[XmlIgnore()]
		public IUnitTestProjectOptions ProjectOptions 
		{

			get 
			{
				return this.ProjectSettings;
			}
		}

		/// <summary>
		/// Shared by TestRunnerCollection and TestRunners, so both always go through the same
		/// UnitTestRunners wrapper.
		/// </summary>
		private UnitTestRunners GetTestRunners() 
		{
			if (testRunners == null) 
			{
				testRunners = new UnitTestRunners();
			}
			return testRunners;
		}

		[XmlElement(SL.STestRunners)]
		public TestRunnerList TestRunnerCollection
		{
			get 
			{
				return GetTestRunners().List;
			}
			// Deserialization assigns the read list into the wrapper, so TestRunners reflects it
			// without being rebuilt.
			set 
			{
				GetTestRunners().List = value;
			}
		}

		[XmlIgnore()]
		public IUnitTestRunners TestRunners
		{
			get
			{
				return GetTestRunners();
			}
		}

		/// <summary>
		/// Returns a clone of the first runner whose Description matches exactly and
		/// case-sensitively, so callers can edit it without changing the cached framework; returns
		/// null when none matches.
		/// </summary>
		public IUnitTestRunner GetTestRunner(string runnerName) 
		{
			foreach (IUnitTestRunner runner in TestRunners) 
			{
				if (runner.Description == runnerName) 
				{
					return (IUnitTestRunner) (runner as ICloneable).Clone();
				}
			}

			return null;
		}
		#endregion

	}

	[XmlRoot(SL.SFrameworks, Namespace=SL.SUnitTestNamespace)]
	public class FrameworkList
	{
		private ArrayList list;

		public FrameworkList()
		{
			list = new ArrayList();
		}
		
		internal IEnumerator GetEnumerator()
		{
			return list.GetEnumerator();
		}

		public void Add(UnitTestFramework framework)
		{
			list.Add(framework);
		}

		public void Remove(UnitTestFramework framework)
		{
			list.Remove(framework);
		}

		public int Count
		{
			get
			{
				return list.Count;
			}
		}

		public UnitTestFramework this[int index]
		{
			get
			{
				return (UnitTestFramework) list[index];
			}
		}

		/// <summary>
		/// Every framework is written as a repeated UnitTestFramework element under the Frameworks
		/// root; the setter clears the list before adding the items read.
		/// </summary>
		[System.Xml.Serialization.XmlElement(SL.SUnitTestFramework, typeof(UnitTestFramework))]
		public UnitTestFramework[] Frameworks
		{
			get
			{
				return (UnitTestFramework[]) list.ToArray(typeof(UnitTestFramework));
			}
			set
			{
				list.Clear();
				list.AddRange(value);
			}
		}
	}
}
