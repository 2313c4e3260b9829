/*
 * Declares the COM-visible contracts between the IDE side and the engine. A manager, obtained as
 * an IDE service, hands out the unit parser, a properties object, the test generator and the
 * framework list. ParseUnit's result, holding classes and imports, goes into the generator
 * together with a filled properties object. Each interface carries a fixed Guid that COM uses as
 * its identity, so changing a Guid or the order of members breaks clients built against it.
 */
using System;
using System.Runtime.InteropServices;

namespace UnitTest.Engine
{
    [ComVisible(true), Guid("B3A362FD-43FD-4B84-89E4-61BBB9E817EF")]
    public interface IUnitTestManager
    {

        /// <summary>
        /// For a file that can't be read, the result has null Classes and Imports rather than
        /// throwing.
        /// </summary>
        IUnitTestUnit ParseUnit(string unitUnderTest);
        IUnitTestProperties GetUnitTestProperties();
        IUnitTestGenerator GetUnitTestGenerator();
        IUnitTestFramework GetUnitTestFramework(string frameworkName);
        void SetFrameworkDataFileLocations(String master, String local);
        UnitTest.Engine.IUnitTestFrameworks SupportedFrameworks { get; }
        UnitTest.Engine.IUnitTestProjectSettings UnitTestProjectSettings { get; }
    }

    [ComVisible(true), Guid("F3C40A20-001B-408C-B818-A2B91091617D")]
    public interface IUnitTestProjectOptions
    {
        string TemplateFile { get; set; }
        string ProjectExtension { get; set; }
        string ProjectType { get; set; }
        string References { get; set; }
        string ProjectNamespace { get; set; }
        bool NeedsAssemblyInfo { get; set; }
    }

    [ComVisible(true), Guid("C9F93BB4-6075-418A-974A-88D1D7838A2B")]
    public interface IUnitTestProjectSettings
    {
        string DefaultTestDir { get; set; }
        string DefaultUnboundProjectName { get; set; }
        string DefaultProjectSuffix { get; set; }
    }

    [ComVisible(true), Guid("4ED630A7-BE45-4EAA-98D2-5730D28546E5")] 
    public interface IUnitTestProperties
    {
        bool GenerateHeaderComment { get; set; }
        string DefaultExtension { get; }
        string FileName { get; set; }
        string FrameworkName { get; set; }
        string OutputPersonality { get; set; }
        /// <summary>
        /// Setting it takes OutputPersonality from the project, and a Delphi project switches
        /// FrameworkName to DUnit.
        /// </summary>
        string TestProject { get; set; }
        string UnitUnderTest { get; set; }
        IUnitTestCodeGenOptions CodeGenOptions { get; }
    }

    [ComVisible(true), Guid("F84973EA-AA07-4C28-AA1C-51825DECEA06")]
    public interface IUnitTestRunner
    {
       string Description { get; set; }
       string HostExecutable { get; set; }
       string ConditionalDefines { get; set; }
       string SearchPath { get; set; }
    }

    [ComVisible(true), Guid("20955464-F52F-478F-80F9-649910FD3CFB")]
    public interface IUnitTestRunners : System.Collections.IEnumerable
    {
        int Count{get;}
        IUnitTestRunner this[int index]{get;}
    }

    [ComVisible(true), Guid("68AF2AE6-3EEF-4F7C-B80F-A09DF3CFBD7F")] 
    public interface IUnitTestUnit
    {
        IClassDeclCollection Classes { get; }
        INamespaceImportCollection Imports { get; }
    }
}
