/*
 * COM view of one method; OverloadIndex counts the same-name methods listed directly before it, as
 * set by MethodDeclCollection.Add.
 */
using System;
using System.Runtime.InteropServices;

namespace UnitTest.Engine
{
	/// <summary>
	/// Summary description for IMethodDecl.
	/// </summary>
	/// 
	[ComVisible(true)]
	[Guid("E478CA7A-BA97-43AB-BCA5-4CB8B2B69927")]
	public interface IMethodDecl: ITestableCodeObject
	{
		IMethodParamCollection Parameters 
		{
			get;
		}
		string ReturnType
		{
			get;
		}
		int OverloadIndex
		{
			get;
		}
		string Signature 
		{
			get;
		}
	}
}
