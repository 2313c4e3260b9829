/*
 * Wraps a CodeDom namespace import so it can be handed out through INamespaceImport.
 */
using System.CodeDom;

namespace UnitTest.Engine
{
	/// <summary>
	/// Summary description for NamespaceImport.
	/// </summary>
	public class NamespaceImport: INamespaceImport
	{
		private CodeNamespaceImport namespaceImport;
		public NamespaceImport (CodeNamespaceImport NamespaceImport) 
		{
			namespaceImport = NamespaceImport;
		}

		public CodeNamespaceImport InnerNamespaceImport 
		{
			get 
			{
				return namespaceImport;
			}
		}

		public string Name 
		{
			get
			{
				// This is the imported namespace text as the CodeDom tree holds it.
				return namespaceImport.Namespace;
			}
		}

	}
}
