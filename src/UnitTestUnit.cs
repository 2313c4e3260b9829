/*
 * Parses a source unit through the IDE into CodeDom, then gathers its imports and its classes and
 * interfaces for test generation. All the work happens in the constructor. When the module, its
 * CodeDom provider or the tree cannot be obtained, Classes and Imports stay null, so callers must
 * check for null.
 */
using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;

using System.Runtime.InteropServices;

using Borland.Studio.ToolsAPI;
using Borland.Studio.Interop;

namespace UnitTest.Engine
{
	/// <summary>
	/// Summary description for UnitTestUnit.
	/// </summary>
	public class UnitTestUnit : IUnitTestUnit
	{
		private IOTAModule module = null;
		private IOTACodeDomFile codeDomFile = null;
		private CodeCompileUnit unit = null;
		private ClassDeclCollection unitClasses = null;
		private NamespaceImportCollection namespaceImports = null;

		public UnitTestUnit(string unitUnderTest)
		{
			// FindModule will get the right module if it is part of a project
			module = UnitTestManager.ModuleServices.FindModule(unitUnderTest);
			// A file not yet open in the IDE is opened from disk; a path that neither matches a
			// module nor exists leaves everything null.
			if ((module == null) && (File.Exists(unitUnderTest)))
			{
				module = UnitTestManager.ModuleServices.OpenModule(unitUnderTest);
			}

			if (module != null) 
			{
				IOTACodeDomProvider unitProvider = null;
				try
				{
					unitProvider = (IOTACodeDomProvider) module.GetService(typeof(IOTACodeDomProvider));
				}
				finally
				{
					// The interop wrapper is released after the provider lookup, whether the
					// lookup succeeds or throws.
					if (module is IInteropModule)
						Marshal.ReleaseComObject(module);
				}
				if (unitProvider != null) 
				{
					codeDomFile = unitProvider.CodeDomFile;
				}
				if (codeDomFile != null) 
				{
					unit = (CodeCompileUnit) codeDomFile.GetDom();
					if (unit != null && unit.Namespaces != null)
					{
						namespaceImports = new NamespaceImportCollection();
						unitClasses = new ClassDeclCollection();
						foreach (CodeNamespace nameSpace in unit.Namespaces) 
						{
							foreach (CodeNamespaceImport namespaceImport in nameSpace.Imports) 
							{
								namespaceImports.Add(new NamespaceImport(namespaceImport));
							}
							foreach (CodeTypeDeclaration typeDecl in nameSpace.Types) 
							{
								// Structs and enums are skipped; each kept type carries the name
								// of its enclosing namespace.
								if (typeDecl.IsClass || typeDecl.IsInterface) 
								{
									unitClasses.Add(new ClassDecl(typeDecl, nameSpace.Name));
								}
							}
						}
					}
				}
			}
		}
				
		public IClassDeclCollection Classes
		{
			get 
			{
				return unitClasses;
			}
		}
		public INamespaceImportCollection Imports 
		{
			get 
			{
				return namespaceImports;
			}
		}
	}
}
