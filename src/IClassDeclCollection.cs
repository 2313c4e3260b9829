/*
 * Read-only, zero-based COM view of the classes and interfaces that UnitTestUnit found in a unit.
 */
using System;

using System.Runtime.InteropServices;

namespace UnitTest.Engine
{
	/// <summary>
	/// Summary description for IClassDeclCollection.
	/// </summary>
	/// 
	[ComVisible(true)]
	[Guid("27020001-CE32-49C5-96EA-2E66922FC6FC")]
	public interface IClassDeclCollection
	{
		int Count 
		{
			get;
		}
		IClassDecl this[int index]
		{
			get;
		}
	}
}
