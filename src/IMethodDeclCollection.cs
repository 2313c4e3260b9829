/*
 * Read-only, zero-based COM view of the methods kept for one class.
 */
using System;
using System.CodeDom;

using System.Runtime.InteropServices;

namespace UnitTest.Engine
{
	[ComVisible(true)]
	[Guid("727A763F-6BDF-47AB-8071-83142AB9CC3B")]
	public interface IMethodDeclCollection
	{
		int Count 
		{
			get;
		}
		IMethodDecl this[int index]
		{
			get;
		}
	}
}
