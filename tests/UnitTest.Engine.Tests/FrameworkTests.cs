/*
 * Checks how the manager loads the framework list and answers framework, runner and personality
 * queries from it. The list comes from UnitTestFrameworks.xml in a master folder, a language
 * subfolder of it, or a newer local copy, and the local copy is written out. Each test first calls
 * Engine.Reload, which clears the manager's static cache and gives it a fresh local folder, so no
 * test sees data cached by another. Masters are built from the built data file with the DUnit name
 * replaced, so the name at index 1 tells which copy was read.
 */
using System;
using System.IO;
using UnitTest.Engine;
using Xunit;

namespace UnitTest.Engine.Tests
{
	public class FrameworkTests
	{
		private const string DataFile = "UnitTestFrameworks.xml";

		/// <summary>A master folder holding the built data with DUnit renamed.</summary>
		private static string MasterWithRenamedDUnit(string folder, string newName)
		{
			Directory.CreateDirectory(folder);
			// Only the exact text <Name>DUnit</Name> is replaced, so the NUnit entry at index 0
			// stays as built.
			string data = File.ReadAllText(Engine.BuiltMaster + DataFile).Replace("<Name>DUnit</Name>", "<Name>" + newName + "</Name>");
			File.WriteAllText(Path.Combine(folder, DataFile), data);
			return folder;
		}

		[Fact]
		public void IDERegisterMakesTheManagerAnIDEService()
		{
			// Engine registers the engine through IDEInitializer.IDERegister, and reads it back.
			Assert.IsType<UnitTestManagerService>(Engine.Manager);
		}

		[Fact]
		public void SupportedFrameworksReadsTheMasterAndWritesTheLocalCopy()
		{
			string local = Engine.Reload();

			IUnitTestFrameworks frameworks = Engine.Manager.SupportedFrameworks;

			Assert.Equal(2, frameworks.Count);
			Assert.Equal("NUnit", frameworks[0].Name);
			Assert.Equal("DUnit", frameworks[1].Name);
			Assert.Contains("<Name>DUnit</Name>", File.ReadAllText(local + DataFile));
		}

		[Fact]
		public void SupportedFrameworksReadsALocalCopyNewerThanTheMaster()
		{
			string local = Engine.Reload();
			MasterWithRenamedDUnit(local, "LocalDUnit");
			// Dated an hour ahead so the local copy is surely newer than the master.
			File.SetLastWriteTime(local + DataFile, DateTime.Now.AddHours(1));

			Assert.Equal("LocalDUnit", Engine.Manager.SupportedFrameworks[1].Name);
		}

		[Fact]
		public void SupportedFrameworksLoadsAgainAfterAFailedRead()
		{
			string master = Engine.NewFolder();
			// The unclosed root makes the read fail; the assertion accepts
			// InvalidOperationException or any subclass.
			File.WriteAllText(master + DataFile, "<FrameworkList>");
			Engine.Reload(master);
			Assert.ThrowsAny<InvalidOperationException>(() => Engine.Manager.SupportedFrameworks);

			// The same folder now holds valid data, and the next read succeeds, so the failed read
			// left nothing cached.
			MasterWithRenamedDUnit(master, "DUnit");

			Assert.Equal(2, Engine.Manager.SupportedFrameworks.Count);
		}

		[Fact]
		public void SupportedFrameworksPrefersTheMasterUnderALanguageFolder()
		{
			string master = MasterWithRenamedDUnit(Engine.NewFolder(), "DUnit");
			MasterWithRenamedDUnit(master + "de", "GermanDUnit");
			// fr comes first but has no subfolder, so the lookup passes on to de.
			Environment.SetEnvironmentVariable("IDE_UI_LANGUAGES", "fr,de");
			try
			{
				Engine.Reload(master);
				Assert.Equal("GermanDUnit", Engine.Manager.SupportedFrameworks[1].Name);
			}
			finally
			{
				// Cleared even on failure, because the IDE service reads this process-wide
				// variable in later tests.
				Environment.SetEnvironmentVariable("IDE_UI_LANGUAGES", null);
			}
		}

		[Fact]
		public void GetUnitTestFrameworkFindsAFrameworkWithItsOptions()
		{
			Engine.Reload();

			IUnitTestFramework nunit = Engine.Manager.GetUnitTestFramework("NUnit");
			IUnitTestFramework dunit = Engine.Manager.GetUnitTestFramework("DUnit");

			Assert.Equal("CSharp.Personality", nunit.OutputPersonality);
			Assert.Equal("TestFixture", nunit.CodeGenOptions.TestCaseAttribute);
			Assert.Equal(DataMemberNamingConventions.lowerCaseFirstLetter, nunit.CodeGenOptions.DataMemberNaming);
			Assert.Equal(".csproj", nunit.ProjectOptions.ProjectExtension);
			Assert.Equal("Library", nunit.ProjectOptions.ProjectType);
			Assert.Equal(string.Empty, dunit.CodeGenOptions.TestCaseAttribute);
			Assert.Equal("TTestCase", dunit.CodeGenOptions.TestCaseBaseClass);
			Assert.Equal("Free", dunit.CodeGenOptions.TearDownDisposeName);
			Assert.Equal(2, dunit.TestRunners.Count);
			// An unknown name gives null rather than throwing.
			Assert.Null(Engine.Manager.GetUnitTestFramework("MSTest"));
		}

		[Fact]
		public void GetTestRunnerReturnsACopy()
		{
			Engine.Reload();
			IUnitTestFramework dunit = Engine.Manager.GetUnitTestFramework("DUnit");

			IUnitTestRunner runner = dunit.GetTestRunner("Console");
			runner.ConditionalDefines = "CHANGED";

			Assert.Equal("TextTestRunner.exe", runner.HostExecutable);
			// The change to the returned runner doesn't reach the framework's own runner, so each
			// call hands out a separate copy.
			Assert.Equal("CONSOLE_TESTRUNNER", dunit.GetTestRunner("Console").ConditionalDefines);
			// The lookup by description is case-sensitive.
			Assert.Null(dunit.GetTestRunner("console"));
		}

		[Fact]
		public void PersonalitiesAreAnsweredFromTheData()
		{
			Engine.Reload();

			Assert.True(UnitTestManager.PersonalitySupportsFramework("Delphi.Personality", "DUnit"));
			Assert.False(UnitTestManager.PersonalitySupportsFramework("Delphi.Personality", "NUnit"));
			Assert.False(UnitTestManager.PersonalitySupportsFramework("Delphi.Personality", "MSTest"));
			Assert.Equal("NUnit", UnitTestManager.GetDefaultFrameworkForPersonality("CSharp.Personality"));
			// A personality with no framework in the data gives an empty string, not null.
			Assert.Equal(string.Empty, UnitTestManager.GetDefaultFrameworkForPersonality("Basic.Personality"));
		}

		[Fact]
		public void OptionsCarryTheCommentsFromTheResourceStrings()
		{
			Engine.Reload();

			IUnitTestCodeGenOptions options = Engine.Manager.GetUnitTestFramework("NUnit").CodeGenOptions;

			Assert.Equal("Test methods for class ", options.TestClassComment);
			Assert.Equal("TODO: Check the results of the call", options.TestMethodComment2);
		}
	}
}
