/*
 * Stand-in for the IDE's API: the IDE's C# parser, which hands a source file to the engine as a
 * CodeCompileUnit. Roslyn parses here. Namespaces, types, methods and constructors become their
 * CodeDom declarations; method bodies and every other member are kept as snippets of their source
 * with their indentation, and // comments as comment statements, so that CSharpCodeProvider
 * writes a parsed file back with what it held.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Text;

namespace Borland.Studio.ToolsAPI
{
	public static class CodeDomReader
	{
		/// <summary>
		/// C# keywords name their CLR types, as void is System.Void for the engine; kept as
		/// keywords, CSharpCodeProvider would write them escaped, such as @int.
		/// </summary>
		private static Dictionary<string, Type> keywordTypes = new Dictionary<string, Type>
		{
			{ "bool", typeof(bool) }, { "byte", typeof(byte) }, { "sbyte", typeof(sbyte) },
			{ "char", typeof(char) }, { "decimal", typeof(decimal) }, { "double", typeof(double) },
			{ "float", typeof(float) }, { "int", typeof(int) }, { "uint", typeof(uint) },
			{ "long", typeof(long) }, { "ulong", typeof(ulong) }, { "short", typeof(short) },
			{ "ushort", typeof(ushort) }, { "object", typeof(object) }, { "string", typeof(string) },
			{ "void", typeof(void) }
		};

		public static CodeCompileUnit Read(string source)
		{
			CompilationUnitSyntax root = CSharpSyntaxTree.ParseText(source).GetCompilationUnitRoot();
			CodeCompileUnit unit = new CodeCompileUnit();
			ReadMembers(unit, root.Members, null, string.Empty, root.Usings);
			return unit;
		}

		/// <summary>
		/// Adds a namespace for each namespace declaration, under its full dotted name, and puts
		/// types outside any namespace into a namespace named "".
		/// </summary>
		private static void ReadMembers(CodeCompileUnit unit, SyntaxList<MemberDeclarationSyntax> members,
			CodeNamespace space, string prefix, SyntaxList<UsingDirectiveSyntax> fileUsings)
		{
			foreach (MemberDeclarationSyntax member in members)
			{
				BaseNamespaceDeclarationSyntax declaration = member as BaseNamespaceDeclarationSyntax;
				if (declaration != null)
				{
					CodeNamespace inner = NewNamespace(unit, prefix + declaration.Name, fileUsings);
					AddImports(inner, declaration.Usings);
					ReadMembers(unit, declaration.Members, inner, inner.Name + ".", fileUsings);
				}
				else if (member is BaseTypeDeclarationSyntax)
				{
					if (space == null)
						space = NewNamespace(unit, string.Empty, fileUsings);
					space.Types.Add(ReadType((BaseTypeDeclarationSyntax) member));
				}
			}
		}

		private static CodeNamespace NewNamespace(CodeCompileUnit unit, string name, SyntaxList<UsingDirectiveSyntax> fileUsings)
		{
			CodeNamespace result = new CodeNamespace(name);
			AddImports(result, fileUsings);
			unit.Namespaces.Add(result);
			return result;
		}

		private static void AddImports(CodeNamespace space, SyntaxList<UsingDirectiveSyntax> usings)
		{
			foreach (UsingDirectiveSyntax usingDirective in usings)
				space.Imports.Add(new CodeNamespaceImport(usingDirective.NamespaceOrType.ToString()));
		}

		private static CodeTypeDeclaration ReadType(BaseTypeDeclarationSyntax node)
		{
			CodeTypeDeclaration type = new CodeTypeDeclaration(node.Identifier.Text);
			type.TypeAttributes = node.Modifiers.Any(SyntaxKind.PublicKeyword) ? TypeAttributes.Public : TypeAttributes.NotPublic;
			type.IsInterface = node is InterfaceDeclarationSyntax;
			type.IsStruct = node is StructDeclarationSyntax || node.IsKind(SyntaxKind.RecordStructDeclaration);
			type.IsEnum = node is EnumDeclarationSyntax;
			if (node.BaseList != null)
				foreach (BaseTypeSyntax baseType in node.BaseList.Types)
					type.BaseTypes.Add(TypeOf(baseType.Type));
			AddAttributes(type.CustomAttributes, node.AttributeLists);
			type.Comments.AddRange(Comments(node.GetLeadingTrivia()));

			IEnumerable<MemberDeclarationSyntax> members = (node is EnumDeclarationSyntax) ?
				((EnumDeclarationSyntax) node).Members : ((TypeDeclarationSyntax) node).Members;
			foreach (MemberDeclarationSyntax member in members)
				type.Members.Add(ReadMember(member, type.IsInterface));
			return type;
		}

		private static CodeTypeMember ReadMember(MemberDeclarationSyntax node, bool inInterface)
		{
			MethodDeclarationSyntax method = node as MethodDeclarationSyntax;
			ConstructorDeclarationSyntax constructor = node as ConstructorDeclarationSyntax;
			CodeTypeMember result;
			if (method == null && constructor == null)
			{
				// An enum member's comma belongs to the list, not to the member.
				result = new CodeSnippetTypeMember(Source(node) + (node is EnumMemberDeclarationSyntax ? "," : string.Empty));
			}
			else
			{
				BaseMethodDeclarationSyntax declaration = (BaseMethodDeclarationSyntax) node;
				CodeMemberMethod codeMethod = (method != null) ? new CodeMemberMethod() : new CodeConstructor();
				result = codeMethod;
				codeMethod.Name = (method != null) ? method.Identifier.Text : constructor.Identifier.Text;
				codeMethod.Attributes = Access(node.Modifiers, inInterface) | Scope(node.Modifiers);
				if (method != null)
					codeMethod.ReturnType = TypeOf(method.ReturnType);
				foreach (ParameterSyntax parameter in declaration.ParameterList.Parameters)
				{
					CodeParameterDeclarationExpression codeParameter =
						new CodeParameterDeclarationExpression(TypeOf(parameter.Type), parameter.Identifier.Text);
					if (parameter.Modifiers.Any(SyntaxKind.RefKeyword))
						codeParameter.Direction = FieldDirection.Ref;
					else if (parameter.Modifiers.Any(SyntaxKind.OutKeyword))
						codeParameter.Direction = FieldDirection.Out;
					codeMethod.Parameters.Add(codeParameter);
				}
				AddAttributes(codeMethod.CustomAttributes, declaration.AttributeLists);
				if (declaration.Body != null)
				{
					foreach (StatementSyntax statement in declaration.Body.Statements)
					{
						codeMethod.Statements.AddRange(Comments(statement.GetLeadingTrivia()));
						codeMethod.Statements.Add(new CodeSnippetStatement(Source(statement)));
					}
					codeMethod.Statements.AddRange(Comments(declaration.Body.CloseBraceToken.LeadingTrivia));
				}
			}
			result.Comments.AddRange(Comments(node.GetLeadingTrivia()));
			return result;
		}

		private static MemberAttributes Access(SyntaxTokenList modifiers, bool inInterface)
		{
			if (modifiers.Any(SyntaxKind.PublicKeyword))
				return MemberAttributes.Public;
			if (modifiers.Any(SyntaxKind.ProtectedKeyword))
				return modifiers.Any(SyntaxKind.InternalKeyword) ? MemberAttributes.FamilyOrAssembly : MemberAttributes.Family;
			if (modifiers.Any(SyntaxKind.InternalKeyword))
				return MemberAttributes.Assembly;
			return (inInterface && !modifiers.Any(SyntaxKind.PrivateKeyword)) ? MemberAttributes.Public : MemberAttributes.Private;
		}

		/// <summary>The scope values exclude one another; none of them means virtual.</summary>
		private static MemberAttributes Scope(SyntaxTokenList modifiers)
		{
			if (modifiers.Any(SyntaxKind.StaticKeyword))
				return MemberAttributes.Static;
			if (modifiers.Any(SyntaxKind.OverrideKeyword))
				return MemberAttributes.Override;
			if (modifiers.Any(SyntaxKind.AbstractKeyword))
				return MemberAttributes.Abstract;
			return modifiers.Any(SyntaxKind.VirtualKeyword) ? 0 : MemberAttributes.Final;
		}

		private static CodeTypeReference TypeOf(TypeSyntax type)
		{
			TypeSyntax named = type.ReplaceNodes(type.DescendantNodesAndSelf().OfType<PredefinedTypeSyntax>(),
				(keyword, rewritten) => SyntaxFactory.IdentifierName(keywordTypes[keyword.Keyword.Text].FullName));
			return new CodeTypeReference(named.ToString());
		}

		private static void AddAttributes(CodeAttributeDeclarationCollection attributes, SyntaxList<AttributeListSyntax> lists)
		{
			foreach (AttributeSyntax attribute in lists.SelectMany(list => list.Attributes))
			{
				CodeAttributeDeclaration declaration = new CodeAttributeDeclaration(attribute.Name.ToString());
				if (attribute.ArgumentList != null)
					foreach (AttributeArgumentSyntax argument in attribute.ArgumentList.Arguments)
						declaration.Arguments.Add(new CodeAttributeArgument(
							(argument.NameEquals != null) ? argument.NameEquals.Name.ToString() : null,
							new CodeSnippetExpression(argument.Expression.ToString())));
				attributes.Add(declaration);
			}
		}

		/// <summary>The // comments, without the slashes and the space that CodeDom writes after them.</summary>
		private static CodeCommentStatement[] Comments(SyntaxTriviaList trivia)
		{
			return trivia.Where(item => item.IsKind(SyntaxKind.SingleLineCommentTrivia))
				.Select(item => item.ToString().Substring(2))
				.Select(text => new CodeCommentStatement(text.StartsWith(" ") ? text.Substring(1) : text))
				.ToArray();
		}

		/// <summary>
		/// The node's source, led by the indentation of its line: CodeDom writes snippets
		/// unindented.
		/// </summary>
		private static string Source(SyntaxNode node)
		{
			SourceText text = node.SyntaxTree.GetText();
			TextSpan before = TextSpan.FromBounds(text.Lines.GetLineFromPosition(node.SpanStart).Start, node.SpanStart);
			string indentation = text.ToString(before);
			return ((indentation.Trim().Length == 0) ? indentation : string.Empty) + node.ToString();
		}
	}
}
