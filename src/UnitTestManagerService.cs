/*
 * Instance wrapper that implements IUnitTestManager by forwarding each member to the static
 * UnitTestManager, so every instance shares one framework cache and one set of project settings.
 */
using System.ComponentModel.Design;
using System.Xml.Serialization;

using Borland.Studio.ToolsAPI;

using System.Runtime.Remoting;

namespace UnitTest.Engine
{
	/// <summary>
	/// Summary description for UnitTestManagerService.
	/// </summary>
	/// 
	public class UnitTestManagerService : IUnitTestManager
	{
		#region Implementation of IUnitTestManager
		public IUnitTestUnit ParseUnit(string unitUnderTest)
		{
			return UnitTestManager.ParseUnit(unitUnderTest);
		}

		public IUnitTestProperties GetUnitTestProperties() 
		{
			return UnitTestManager.GetUnitTestProperties();
		}

		public IUnitTestGenerator GetUnitTestGenerator()
		{
			return UnitTestManager.GetUnitTestGenerator();
		}

		public IUnitTestFramework GetUnitTestFramework(string frameworkName)
		{
			return UnitTestManager.GetUnitTestFramework(frameworkName);
		}

		public void SetFrameworkDataFileLocations(string master, string local)
		{
			// Must come before the first SupportedFrameworks or GetUnitTestFramework call, because
			// the cache is loaded from these paths only once.
			UnitTestManager.SetFrameworkDataFileLocations(master, local);
		}

		public IUnitTestFrameworks SupportedFrameworks 
		{
			get
			{
				// The first access reads the XML files and may write the local copy.
				return UnitTestManager.SupportedFrameworks;
			}
		}

		public IUnitTestProjectSettings UnitTestProjectSettings 
		{
			get
			{
				return UnitTestManager.UnitTestProjectSettings;
			}
		}
		#endregion
	}

}
