using System;
using System.CodeDom;
using System.IO;
using System.Text.RegularExpressions;
using Borland.Studio.ToolsAPI;
using UnitTest.Engine;
using Xunit;

namespace UnitTest.Engine.Tests
{
	public class UnitTests
	{
		private const string Cart = @"using System;

namespace Shop
{
    using System.Collections.Generic;

    public class Cart
    {
        private List<int> items = new List<int>();

        public Cart() { }

        public void Add(int id, int count) { }
        public void Add(string name) { }
        public int Add(ref int total, out string log) { log = """"; return total; }
        protected bool Check() { return true; }
        private void Hidden() { }
    }
}

namespace Shop.Pricing
{
    public interface IPricer
    {
        decimal Price(int id);
    }

    public struct Money { }
}
";

		/// <summary>
		/// The folder must end with a separator, as NewFolder's folders do; the full path is
		/// returned.
		/// </summary>
		private static string Write(string folder, string name, string text)
		{
			File.WriteAllText(folder + name, text);
			return folder + name;
		}

		private static string OpenProject(string folder, string name)
		{
			IOTAModuleServices modules = (IOTAModuleServices) BorlandIDE.GetService(typeof(IOTAModuleServices));
			// The project is opened as a module, as the IDE has it open. FileName is the full
			// path, which the tests compare with folder plus name.
			return ((IOTAProject) modules.OpenModule(Write(folder, name, "<Project />"))).FileName;
		}

		[Fact]
		public void ParseUnitListsClassesMethodsAndImports()
		{
			IUnitTestUnit unit = Engine.Manager.ParseUnit(Write(Engine.NewFolder(), "Cart.cs", Cart));

			Assert.Equal(2, unit.Classes.Count);
			IClassDecl cart = unit.Classes[0];
			Assert.Equal("Shop", cart.ClassNamespace);
			Assert.Equal("Shop.Pricing", unit.Classes[1].ClassNamespace);
			// The constructor counts as a method and comes first. The private Hidden is left out,
			// while the protected Check is listed but disabled, as is the constructor.
			Assert.Equal(new[] { "Cart", "Add", "Add", "Add", "Check" }, Names(cart.Methods));
			Assert.Equal(new[] { false, true, true, true, false }, Array.ConvertAll(Methods(cart.Methods), method => method.Enabled));
			// OverloadIndex numbers same-named methods in order of appearance: the three Adds get
			// 0, 1 and 2, and a unique name gets 0.
			Assert.Equal(new[] { 0, 0, 1, 2, 0 }, Array.ConvertAll(Methods(cart.Methods), method => method.OverloadIndex));
			Assert.Equal("Add(System.Int32, System.Int32)", cart.Methods[1].Signature);
			// A void method reports an empty ReturnType.
			Assert.Equal(string.Empty, cart.Methods[1].ReturnType);
			Assert.Equal("System.Int32", cart.Methods[3].ReturnType);
			Assert.Equal((int) FieldDirection.Ref, cart.Methods[3].Parameters[0].Direction);
			Assert.Equal((int) FieldDirection.Out, cart.Methods[3].Parameters[1].Direction);
			// An interface method without modifiers counts as public and so is enabled.
			Assert.True(unit.Classes[1].Methods[0].Enabled);
			// Imports keep each namespace's order and duplicates: the file's System heads Shop,
			// then Shop's own using follows, then System again for Shop.Pricing.
			Assert.Equal(new[] { "System", "System.Collections.Generic", "System" },
				new[] { unit.Imports[0].Name, unit.Imports[1].Name, unit.Imports[2].Name });
			Assert.Equal(3, unit.Imports.Count);
		}

		private static IMethodDecl[] Methods(IMethodDeclCollection methods)
		{
			IMethodDecl[] result = new IMethodDecl[methods.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = methods[i];
			return result;
		}

		private static string[] Names(IMethodDeclCollection methods)
		{
			return Array.ConvertAll(Methods(methods), method => method.Name);
		}

		[Fact]
		public void ParseUnitOfAMissingFileHasNoClasses()
		{
			IUnitTestUnit unit = Engine.Manager.ParseUnit(Engine.NewFolder() + "Missing.cs");

			// A missing file gives null collections instead of an exception, which is what the
			// example program checks for.
			Assert.Null(unit.Classes);
			Assert.Null(unit.Imports);
		}

		[Fact]
		public void TestPropertiesNameTheTestFileByConvention()
		{
			Engine.Reload();
			string folder = Engine.NewFolder();
			IUnitTestProperties properties = Engine.Manager.GetUnitTestProperties();
			properties.FrameworkName = "NUnit";
			properties.UnitUnderTest = "Cart.cs";
			// With no test project set, the name is Test plus the unit's file name, with no
			// folder.
			Assert.Equal("TestCart.cs", properties.FileName);

			properties.TestProject = OpenProject(folder, "Shop.Tests.csproj");
			properties.FileName = "TestCart.cs";
			properties.UnitUnderTest = "Order.cs";
			// A name set earlier that followed the convention is renamed for the new unit and
			// placed in the project's folder.
			Assert.Equal(folder + "TestOrder.cs", properties.FileName);

			properties.FileName = "OrderTests.cs";
			// A name set after the unit is kept as given, led by the project folder.
			Assert.Equal(folder + "OrderTests.cs", properties.FileName);
		}

		[Fact]
		public void TestProjectSetsThePersonalityAndItsFramework()
		{
			Engine.Reload();
			string folder = Engine.NewFolder();
			IUnitTestProperties properties = Engine.Manager.GetUnitTestProperties();
			properties.FrameworkName = "NUnit";

			properties.TestProject = OpenProject(folder, "Shop.Tests.csproj");
			Assert.Equal("CSharp.Personality", properties.OutputPersonality);
			Assert.Equal("NUnit", properties.FrameworkName);

			properties.TestProject = OpenProject(folder, "Shop.Tests.dproj");
			Assert.Equal("Delphi.Personality", properties.OutputPersonality);
			// A Delphi project replaces the chosen NUnit with DUnit.
			Assert.Equal("DUnit", properties.FrameworkName);
		}

		/// <summary>
		/// FileName is set last because setting UnitUnderTest derives a conventional name, which
		/// would otherwise replace the given path.
		/// </summary>
		private static IUnitTestProperties Properties(string framework, string unit, string testFile)
		{
			IUnitTestProperties properties = Engine.Manager.GetUnitTestProperties();
			properties.FrameworkName = framework;
			properties.UnitUnderTest = unit;
			properties.FileName = testFile;
			return properties;
		}

		[Fact]
		public void GenerateWritesTestCasesAndAddsOnlyNewMethodsLater()
		{
			Engine.Reload();
			string folder = Engine.NewFolder();
			string unit = Write(folder, "Cart.cs", Cart);
			string testFile = Write(folder, "TestCart.cs", "namespace Shop.Tests\n{\n}\n");
			IUnitTestProperties properties = Properties("NUnit", unit, testFile);

			Engine.Manager.GetUnitTestGenerator().Generate(Engine.Manager.ParseUnit(unit), properties);

			string before = File.ReadAllText(testFile);
			// The framework's namespace, the unit's namespaces and its imports appear in sorted
			// order, with System only once although the unit imports it twice.
			Assert.Contains("namespace Shop.Tests {\n    using NUnit.Framework;\n    using Shop;\n    using Shop.Pricing;\n    using System;", before);
			Assert.Contains("    // Test methods for class Cart\n    [TestFixture()]\n    public class TestCart {", before);
			Assert.Contains("private Cart cart;", before);
			// The field name lower-cases the class name's first letter, following NUnit's
			// DataMemberNaming.
			Assert.Contains("[SetUp()]\n        public void SetUp() {\n            cart = new Cart();", before);
			Assert.Contains("[TearDown()]\n        public void TearDown() {\n            cart = null;", before);
			Assert.Contains("public void TestAdd() {\n            int id;\n            int count;\n            // TODO: Set up the parameters of the call\n            cart.Add(id, count);\n            // TODO: Check the results of the call", before);
			// The suffix is the overload index, with none for index 0: Add(ref int, out string)
			// has index 2 and so becomes TestAdd2. Its ref and out are dropped from the call, and
			// the non-void result goes into ReturnValue.
			Assert.Contains("public void TestAdd2() {\n            int total;\n            string log;\n            int ReturnValue;", before);
			Assert.Contains("ReturnValue = cart.Add(total, log);", before);
			// The protected Check is disabled, so it gets no test.
			Assert.DoesNotContain("TestCheck", before);
			Assert.Contains("public void SetUp() {\n            // TODO: Assign an instance that implements the interface to iPricer\n        }", before);

			// Adds the public Clear before Check, then generates again into the same file.
			File.WriteAllText(unit, Cart.Replace("protected bool Check", "public void Clear() { }\n        protected bool Check"));
			Engine.Manager.GetUnitTestGenerator().Generate(Engine.Manager.ParseUnit(unit), properties);

			string after = File.ReadAllText(testFile);
			Assert.Contains("public void TestClear() {\n            cart.Clear();", after);
			// Removing the new TestClear method must give back the first output exactly, so a
			// second run adds only new tests and leaves existing text as it was.
			Assert.Equal(before, Regex.Replace(after, @"\s*\[Test\(\)\]\s*public void TestClear\(\) {[^}]*}", string.Empty));
		}

		[Fact]
		public void GenerateWithoutAttributesDerivesFromTheBaseClass()
		{
			Engine.Reload();
			string folder = Engine.NewFolder();
			string unit = Write(folder, "Cart.cs", Cart);
			string testFile = Write(folder, "TestCart.pas", "namespace Shop.Tests\n{\n}\n");

			Engine.Manager.GetUnitTestGenerator().Generate(Engine.Manager.ParseUnit(unit), Properties("DUnit", unit, testFile));

			string text = File.ReadAllText(testFile);
			Assert.Contains("public class TestCart : TTestCase {", text);
			Assert.Contains("private Cart FCart;", text);
			Assert.Contains("public override void SetUp() {", text);
			// DUnit has no test attributes, so the class derives from TTestCase, SetUp and
			// TearDown override, the field takes an F prefix, and TearDown calls Free before
			// clearing the field.
			Assert.Contains("public override void TearDown() {\n            FCart.Free();\n            FCart = null;", text);
			Assert.DoesNotContain("[", text);
		}

		[Fact]
		public void GenerateReportsATestFileItCannotWriteTo()
		{
			Engine.Reload();
			string folder = Engine.NewFolder();
			string unit = Write(folder, "Cart.cs", Cart);
			// The test file takes the template's extension, and the stand-in IDE has no Visual Basic writer.
			Engine.Manager.GetUnitTestFramework("DUnit").CodeGenOptions.CodeTemplate = "DUnitTestCase.vb";
			string basicFile = Write(folder, "TestCart.vb", string.Empty);
			IUnitTestUnit parsed = Engine.Manager.ParseUnit(unit);
			IUnitTestGenerator generator = Engine.Manager.GetUnitTestGenerator();

			// A test file with usings but no namespace has nowhere to take the tests.
			Exception noNamespace = Assert.Throws<Exception>(() => generator.Generate(parsed, Properties("NUnit", unit, Write(folder, "Empty.cs", "using System;\n"))));
			// Both failures surface as a plain Exception whose message names the cause.
			Exception noWriter = Assert.Throws<Exception>(() => generator.Generate(parsed, Properties("DUnit", unit, basicFile)));

			Assert.Equal("The test file holds no namespace to add the tests to.", noNamespace.Message);
			Assert.Equal("No code writer is available for the test file " + basicFile + ".", noWriter.Message);
		}
	}
}
