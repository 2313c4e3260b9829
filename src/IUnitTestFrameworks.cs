/*
 * Read-only COM view of the loaded frameworks, enumerable and indexed from zero in file order.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace UnitTest.Engine
{
	[ComVisible(true)]
	[Guid("B2E4EDDB-55CF-49F3-AA73-D3FA017A7367")]
	public interface IUnitTestFrameworks : IEnumerable
	{
		int Count 
		{
			get;
		}
		IUnitTestFramework this[int index]
		{
			get;
		}
	}
}
