/*
 * Default naming settings for test projects, created once and shared through
 * UnitTestManager.UnitTestProjectSettings; unlike framework data, they are not read from or
 * written to the XML file.
 */
namespace UnitTest.Engine
{
	/// <summary>
	/// Summary description for UnitTestProjectSettings.
	/// </summary>
	public class UnitTestProjectSettings : IUnitTestProjectSettings
	{
		/// <summary>
		/// These defaults hold until a caller sets them, and changes last only as long as the
		/// shared instance.
		/// </summary>
		private string defaultTestDir = SL.STest;
		private string defaultUnboundProjectName = SL.SUnitTest;
		private string defaultProjectSuffix = SL.STests;

		public UnitTestProjectSettings()
		{}

		#region IUnitTestProjectSettings Implementation
		public string DefaultTestDir
		{
			get
			{
				return defaultTestDir;
			}
			set
			{
				defaultTestDir = value;
			}
		}

		public string DefaultUnboundProjectName
		{
			get
			{
				return defaultUnboundProjectName;
			}
			set
			{
				defaultUnboundProjectName = value;
			}
		}

		public string DefaultProjectSuffix
		{
			get
			{
				return defaultProjectSuffix;
			}
			set
			{
				defaultProjectSuffix = value;
			}
		}
		#endregion
	}
}
