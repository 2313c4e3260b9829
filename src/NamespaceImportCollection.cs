/*
 * Ordered list of namespace imports, filled by UnitTestUnit from every namespace of a unit in the
 * order they are met; duplicates across namespaces are kept, and Count reads the underlying list.
 */
using System.Collections;

namespace UnitTest.Engine
{
	/// <summary>
	/// Summary description for NamespaceImportCollection.
	/// </summary>
	public class NamespaceImportCollection : CollectionBase, INamespaceImportCollection
	{
		public void Add(INamespaceImport namespaceImport) 
		{
			List.Add(namespaceImport);
		}

		public void Remove(INamespaceImport namespaceImport) 
		{
			List.Remove(namespaceImport);
		}

		public INamespaceImport this[int index] 
		{
			get 
			{
				return (INamespaceImport) (List[index]);
			}
		}

		int INamespaceImportCollection.Count 
		{
			get 
			{
				return this.List.Count;
			}
		}
	}
}
