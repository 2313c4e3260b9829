/*
 * Read-only, zero-based COM view of the imports that UnitTestUnit gathered from every namespace of
 * a unit.
 */
using System;

using System.Runtime.InteropServices;

namespace UnitTest.Engine
{
	/// <summary>
	/// Summary description for INamespaceImportCollection.
	/// </summary>
	[ComVisible(true)]
	[Guid("D6F8B380-C8EE-48FE-B153-AFCC54D787A1")]
	public interface INamespaceImportCollection
	{
		int Count 
		{
			get;
		}
		INamespaceImport this[int index]
		{
			get;
		}
	}
}
