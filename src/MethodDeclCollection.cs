/*
 * Wraps a CodeDom member list as method declarations for test generation. The constructor keeps
 * only non-private methods and marks which of them start enabled, and Add numbers overloads as
 * they arrive. Callers read the result through the IMethodDeclCollection indexer and count.
 */
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections;
using System.Xml.Serialization;

namespace UnitTest.Engine
{
	public class MethodDeclCollection : CollectionBase, IMethodDeclCollection
	{
		private CodeTypeMemberCollection members;

		public MethodDeclCollection(CodeTypeMemberCollection aMembers)
		{
			members = aMembers;

			// loop through all members and include only 
			// members that we want to use
			IMethodDecl methodDecl;
			foreach (CodeTypeMember member in members)
			{
				if (IsTestableMember(member))
				{
				    methodDecl = new MethodDecl(member);
					// Only public ordinary methods start enabled; constructors and other
					// CodeMemberMethod subclasses, and non-public methods, are listed but
					// disabled.
					methodDecl.Enabled =
						((member.Attributes & MemberAttributes.AccessMask) == MemberAttributes.Public) &&
						!member.GetType().IsSubclassOf(typeof(CodeMemberMethod));
					Add(methodDecl);
				}
			}
		}

		protected bool IsTestableMember(CodeTypeMember member) 
		{
			return (member is CodeMemberMethod) &&
				((member.Attributes & MemberAttributes.AccessMask) != MemberAttributes.Private);
		}

		public void Add(IMethodDecl methodDecl) 
		{
			int index = this.List.Add(methodDecl);
			
			// Counts same-name entries directly before the new one: with Foo, Foo listed, a third
			// Foo scans indexes 1 and 0 and gets OverloadIndex 2. The cast requires a MethodDecl.
			if (index-- > 0)
			{
				int overloadCount = 0;
				while ((index >= 0) && ((IMethodDecl)this.List[index--]).Name == methodDecl.Name)
				{
					overloadCount++;
				}
				if (overloadCount > 0)
				{
					((MethodDecl) methodDecl).OverloadIndex = overloadCount;
				}
			}
		}

		public void Remove(IMethodDecl methodDecl) 
		{
			this.List.Remove(methodDecl);
		}

		IMethodDecl IMethodDeclCollection.this[int index] 
		{
			get 
			{
				return (IMethodDecl) (this.List[index]);
			}
		}

		int IMethodDeclCollection.Count 
		{
			get 
			{
				return this.List.Count;
			}
		}

	}
}
