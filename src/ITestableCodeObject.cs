/*
 * Shared by classes and methods: a read-only name and a settable Enabled flag.
 */
using System;
using System.Runtime.InteropServices;

namespace UnitTest.Engine
{
	[ComVisible(true)]
	[Guid("14DEFBB4-85C8-49BC-8290-FE27374D2459")]
	public interface ITestableCodeObject
	{
		string Name
		{
			get;
		}
		bool Enabled
		{
			get;
			set;
		}
	}
}
