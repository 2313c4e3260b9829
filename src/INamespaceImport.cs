/*
 * COM view of one namespace import; Name is the imported namespace as the CodeDom tree holds it.
 */
using System;

using System.Runtime.InteropServices;

namespace UnitTest.Engine
{
	/// <summary>
	/// Summary description for INamespaceImport.
	/// </summary>
	[ComVisible(true)]
	[Guid("3C5C376D-CD95-4FCF-8D6A-8E0D59087BB7")]
	public interface INamespaceImport
	{
		string Name
		{
			get; 
		}
	}
}
