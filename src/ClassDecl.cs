/*
 * Represents one class or interface read from a CodeDom tree, with the namespace it was found in
 * and its testable methods.
 */
using System.CodeDom;
using System.Xml.Serialization;

using System.Runtime.Remoting;

using Borland.Studio.Interop;

namespace UnitTest.Engine
{
	/// <summary>
	/// Summary description for ClassDecl.
	/// </summary>
	public class ClassDecl : TestableCodeObject, IClassDecl
	{
		private CodeTypeDeclaration classDecl;
		private MethodDeclCollection methods;
		private string classNamespace;

		public ClassDecl(CodeTypeDeclaration aClassDecl, string aClassNamespace): base(aClassDecl)
		{
			classDecl = aClassDecl;
			classNamespace = aClassNamespace;
			// Method filtering and overload numbering happen once here, so later edits to the
			// CodeDom members are not reflected in Methods.
			methods = new MethodDeclCollection(aClassDecl.Members);
		}

		public string ClassNamespace 
		{
			get
			{
				return classNamespace;
			}
		}

		public CodeTypeDeclaration InnerClass 
		{
			get 
			{
				return this.classDecl;
			}
		}

		public IMethodDeclCollection Methods
		{
			get
			{
				return methods;
			}
		}
	}
}
