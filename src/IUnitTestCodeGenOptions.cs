/*
 * COM-visible contract for a framework's code generation settings, reached through
 * IUnitTestFramework.CodeGenOptions. It is implemented by UnitTestCodeGenOptions, which
 * UnitTestFramework serializes under the CodeGenOptions element. Every setting is a read-write
 * string except the UsesAttributes flag and the DataMemberNaming choice.
 */
using System;
using System.Runtime.InteropServices;

namespace UnitTest.Engine
{
	/// <summary>
	/// Summary description for IUnitTestCodeGenOptions.
	/// </summary>
	/// 
	[ComVisible(true)]
	[Guid("79482857-1962-44A0-9AE2-00BDA1D9B40D")]
	public interface IUnitTestCodeGenOptions
	{
		/// <summary>
		/// Setters are open to COM clients as well as to the serializer, so changes made to a
		/// cached framework are saved with it when the data file is rewritten.
		/// </summary>
		string CodeTemplate
		{
			get;
			set;
		}
		string FileNamePrefix
		{
			get;
			set;
		}
		string FileNameSuffix
		{
			get;
			set;
		}
		string FunctionReturnVarName
		{
			get;
			set;
		}
		string Imports
		{
			get;
			set;
		}
		string SetupMethodAttribute
		{
			get;
			set;
		}
		string SetupMethodName
		{
			get;
			set;
		}
		string TearDownDisposeName
		{
			get;
			set;
		}
		string TearDownMethodName
		{
			get;
			set;
		}
		string TearDownMethodAttribute
		{
			get;
			set;
		}
		string TestCaseAttribute
		{
			get;
			set;
		}
		string TestCaseBaseClass
		{
			get;
			set;
		}
		string TestCasePrefix
		{
			get;
			set;
		}
		string TestCaseSuffix
		{
			get;
			set;
		}
		string TestMethodAttribute
		{
			get;
			set;
		}
		string TestMethodPrefix
		{
			get;
			set;
		}
		string TestMethodSuffix
		{
			get;
			set;
		}
		string TestClassComment
		{
			get;
			set;
		}
		string TestMethodComment1
		{
			get;
			set;
		}
		string TestMethodComment2
		{
			get;
			set;
		}
		string TestRegisterCode
		{
			get;
			set;
		}
		bool UsesAttributes
		{
			get;
			set;
		}
		DataMemberNamingConventions DataMemberNaming
		{
			get;
			set;
		}
	}
}
