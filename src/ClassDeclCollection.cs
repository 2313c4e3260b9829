/*
 * Ordered list of class declarations, filled by UnitTestUnit while walking a parsed unit; entries
 * keep insertion order, and the indexer throws on out-of-range indexes.
 */
using System.Collections;

namespace UnitTest.Engine
{
	/// <summary>
	/// Summary description for ClassDeclCollection.
	/// </summary>
	public class ClassDeclCollection : CollectionBase, IClassDeclCollection
	{
		public void Add(IClassDecl classDecl) 
		{
			List.Add(classDecl);
		}

		public void Remove(IClassDecl classDecl) 
		{
			List.Remove(classDecl);
		}

		public IClassDecl this[int index] 
		{
			get 
			{
				return (IClassDecl) (List[index]);
			}
		}

		int IClassDeclCollection.Count 
		{
			get 
			{
				return this.List.Count;
			}
		}
	}
}
