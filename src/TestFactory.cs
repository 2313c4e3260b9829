/*
 * COM-creatable class with a fixed GUID and no class interface, so COM clients reach the manager
 * only through IUnitTestManager.
 */
using System;
using System.Runtime.InteropServices;

namespace UnitTest.Engine
{
	#pragma warning disable 1591

	/// <summary>
	/// Summary description for TestFactory.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("AA49C578-229F-4556-86E7-EB5EA6514A00")]
	public class TestFactory : UnitTestManagerService, IUnitTestManager
	{
		public TestFactory() 
		{
		}
	}

	#pragma warning restore 1591
}
