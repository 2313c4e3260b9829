/*
 * COM view of one method parameter, giving its name, its type name and its direction, the
 * direction as an integer.
 */
using System;

using System.Runtime.InteropServices;

namespace UnitTest.Engine
{
	#pragma warning disable 1591

	/// <summary>
	/// Summary description for IMethodParam.
	/// </summary>
	/// 
	[ComVisible(true)]
	[Guid("F43B5A63-68DC-4959-83D3-5E7227859D7C")]
	public interface IMethodParam
	{
		string Name
		{
			get; 
		}
		string TypeName
		{
			get; 
		}
		int Direction 
		{
			get; 
		}		
	}
	#pragma warning restore 1591
}
