/*
 * COM-visible contract for one framework definition. The option groups are read-only references to
 * objects that UnitTestFramework creates on first access, while GetTestRunner returns a separate
 * copy of a runner found by its description.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace UnitTest.Engine
{
	[ComVisible(true)]
	[Guid("782F002B-C7FC-499D-B1E9-B156B94F6A7C")]
	public interface IUnitTestFramework
	{
		string Name 
		{
			get;
			set;
		}
		string OutputPersonality
		{
			get;
			set;
		}
		string BaseLocation
		{
			get;
			set;
		}
		string SourceLocation
		{
			get;
			set;
		}
		string ExecutableLocation
		{
			get;
			set;
		}
		IUnitTestCodeGenOptions CodeGenOptions 
		{
			get;
		}
		IUnitTestProjectOptions ProjectOptions 
		{
			get;
		}
		IUnitTestRunners TestRunners
		{
			get;
		}
		IUnitTestRunner GetTestRunner(string runnerName);
	}
}
