/*
 * COM view of a parsed class or interface, giving the namespace it was declared in and its
 * non-private methods.
 */
using System;
using System.CodeDom;

using System.Runtime.InteropServices;

namespace UnitTest.Engine
{
	/// <summary>
	/// Summary description for IClassDecl.
	/// </summary>
	/// 
	[ComVisible(true)]
	[Guid("3E93BFFC-3316-4A8A-98BE-76B297D1E73A")]
	public interface IClassDecl: ITestableCodeObject
	{
		string ClassNamespace 
		{ 
			get;
		}
		IMethodDeclCollection Methods
		{ 
			get;
		}
	}
}
