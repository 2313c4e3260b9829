/*
 * Read-only, zero-based COM view of a method's parameters, reached through IMethodDecl.Parameters.
 */
using System;

using System.Runtime.InteropServices;

namespace UnitTest.Engine
{
	/// <summary>
	/// Summary description for IMethodParamCollection.
	/// </summary>
	/// 
	[ComVisible(true)]
	[Guid("DF68F58B-99A2-4B1D-9A60-27BA644C78AF")]
	public interface IMethodParamCollection
	{
		int Count 
		{
			get;
		}
		IMethodParam this[int index]
		{
			get;
		}
	}
}
