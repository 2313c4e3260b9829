/*
 * Generates unit test skeleton code into an existing test file through the IDE's CodeDom services.
 * UnitTestGenerator.Generate finds or opens the test file's module and reads its compile unit. For
 * each enabled class and method of the unit under test, it adds a test case class with setup and
 * teardown methods and one test method per method, then writes the compile unit back.
 * UnitTestProperties resolves the test file name, project, personality and framework, and lazily
 * supplies the UnitTestCodeGenOptions that set every name, attribute and comment the generator
 * emits. MethodDecl, MethodParam and their collection wrap CodeDom members so the generator can
 * read signatures, overload indices and enabled flags.
 */
using System;
using Borland.Globalization;
using Borland.Studio.Interop;
using Borland.Studio.ToolsAPI;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Schema;
using System.Collections;

namespace UnitTest.Engine
{
  #region String Literals
  /// <summary>
  /// Constant literals shared by the generator, the options and the properties: resource names,
  /// default option values and other fixed names.
  /// </summary>
  public class SL
  {
    // config files and namespace
    internal const string ResourceNamespace="UnitTest.Engine.";
    /// <summary>
    /// Appended to the assembly's simple name by RM to form the resource base name, so an assembly
    /// named X reads X.ResourceStrings.
    /// </summary>
    internal const string ResourceStrings=".ResourceStrings";
    internal const string BMPResourceNamespace="";
    internal const string FrameworksDataFileName="UnitTestFrameworks.xml";
    /// <summary>
    /// Used by UnitTestProperties.GetDefaultFileName when there is no unit under test or no
    /// options.
    /// </summary>
    internal const string SFallbackUnitTestName="UnitTestCase";
    // misc literals
    internal const string SPublished="published";
    /// <summary>
    /// Default for the file name, test case and test method prefixes, and for the test method
    /// attribute.
    /// </summary>
    internal const string STest="Test";
    internal const string SReturnValue="ReturnValue";
    /// <summary>
    /// Default for both the setup method name and its attribute; STearDown and STestFixture
    /// likewise serve as defaults below.
    /// </summary>
    internal const string SSetUp="SetUp";
    internal const string STearDown="TearDown";
    internal const string STestFixture="TestFixture";
    /// <summary>
    /// CodeDom base type name of a void return; MethodDecl treats it as having no return type.
    /// </summary>
    internal const string SVoidReturnType="System.Void";
    internal const string SUnitTestRunner="UnitTestRunner";
    internal const string SLibrary="Library";
    internal const string SUnitTest="UnitTest";
    internal const string STests="Tests";
    internal const string SCodeGenOptions="CodeGenOptions";
    internal const string SProjectOptions="ProjectOptions";
    internal const string STestRunners="TestRunners";
    internal const string SFrameworks="Frameworks";
    internal const string SUnitTestFramework="UnitTestFramework";
    internal const string SUnitTestNamespace="www.borland.com/schemas/unittesting";
  }
  #endregion

  #region L10N classes
  /// <summary>
  /// Looks up localized strings by key from the assembly's embedded resource strings; the constants
  /// below are the keys used in this code.
  /// </summary>
  public class RM
  {
    /// <summary>
    /// Message thrown by Generate when the test file's compile unit has no namespace.
    /// </summary>
    internal const string TCG_MissingNamespace="TCG_MissingNamespace";
    /// <summary>
    /// Format string that takes the test file name; used when the module yields no CodeDom
    /// provider.
    /// </summary>
    internal const string TCG_CodeWriterError="TCG_CodeWriterError";
    /// <summary>
    /// Default texts for the class comment and the two method comments in UnitTestCodeGenOptions.
    /// </summary>
    internal const string CGO_ClassComment="CGO_ClassComment";
    internal const string CGO_MethodComment1="CGO_MethodComment1";
    internal const string CGO_MethodComment2="CGO_MethodComment2";
    /// <summary>
    /// Prefix of the comment placed in setup when the class under test is an interface; the data
    /// member name is appended to it.
    /// </summary>
    internal const string CGO_AssignInterfaceComment="CGO_AssignInterfaceComment";

    /// <summary>
    /// Created on the first call to either GetString overload and reused by every later call.
    /// </summary>
    private static ResourceStringManager rm;

    /// <summary>
    /// Returns the localized text, or the key itself when the lookup throws, so a missing resource
    /// shows its key instead of failing.
    /// </summary>
    public static string GetString(string name)
    {
      if (rm==null)
      {
	// The base name is the assembly's simple name plus SL.ResourceStrings.
	Assembly a=typeof(RM).Assembly;
        rm=new ResourceStringManager(a.GetName().Name + SL.ResourceStrings,a);
      }
      try 
      {
        return rm.GetString(name);
      }
      catch
      {
        return name; 
      }
    }

    /// <summary>
    /// Formats the looked-up text with args. With null or empty args the raw text is returned
    /// unformatted. Lookup exceptions are not caught in this overload and reach the caller.
    /// </summary>
    public static string GetString(string name,params object[] args)
    {
      if (rm==null)
      {
        Assembly a=typeof(RM).Assembly;
        rm=new ResourceStringManager(a.GetName().Name + SL.ResourceStrings,a);
      }
      string s = rm.GetString(name);
      // E.g. a text of "Cannot write {0}" with args ("a.pas") gives "Cannot write a.pas".
      return ((args==null) || (args.Length<=0))?s:string.Format(s,args);
    }

  }
  #endregion

  public class IDEInitializer
  {
    /// <summary>
    /// Registers a new UnitTestManagerService with the IDE as the IUnitTestManager service.
    /// </summary>
    public static void IDERegister()
    {
      BorlandIDE.AddService(typeof(IUnitTestManager), new UnitTestManagerService());
    }
  }

  #region Unit Test Generator
  /// <summary>
  /// Adds test code to the test file's CodeDom tree. The fields below are assigned by Generate and
  /// read by every helper, so the helpers work only after Generate has set them.
  /// </summary>
  public class UnitTestGenerator : IUnitTestGenerator
  {
    #region Local Variables
    private IUnitTestUnit unitUnderTest;
    private IUnitTestCodeGenOptions codeGenOptions;
    private IUnitTestProperties testProperties;
    private CodeCompileUnit testCodeUnit;
    private CodeNamespace testCodeNamespace;
    /// <summary>
    /// Name of the data member that holds the instance under test in the current test case.
    /// GenerateSetupMethods or GenerateTestCase sets it per class, and GenerateMethodCall reads it,
    /// so it must be set before that class's test methods are built.
    /// </summary>
    private string        classRefName;
    #endregion

    #region Construction
    public UnitTestGenerator()
    {
    }
    #endregion
    #region Private Methods

    // Make comment
    protected CodeCommentStatement MakeComment(string commentText)
    {
      return new CodeCommentStatement(commentText);
    }

    /// <summary>
    /// Builds an empty public method. With isOverride true it overrides a base member, which is
    /// used when a test case base class is configured; otherwise it is marked Final, that is,
    /// non-virtual. An empty methodAttribute adds no custom attribute, which is what the options
    /// return when attributes are off.
    /// </summary>
    protected CodeMemberMethod NewMethod(string methodName, string methodAttribute, bool isOverride)
    {
      CodeMemberMethod result = new CodeMemberMethod();
      result.Name=methodName;
      if (isOverride)
        result.Attributes=MemberAttributes.Override|MemberAttributes.Public;
      else
        result.Attributes=MemberAttributes.Public|MemberAttributes.Final;
      if (methodAttribute!=String.Empty)
        result.CustomAttributes.Add(new CodeAttributeDeclaration(methodAttribute));
      return result;
    }

    /// <summary>
    /// The name is prefix + method name + suffix, with the overload index appended when it is above
    /// zero so each overload gets its own test. E.g. prefix Test, method Add and an empty suffix
    /// give TestAdd for index 0 and TestAdd2 for index 2.
    /// </summary>
    protected string GetTestMethodName(IMethodDecl methodDecl)
    {
      string result = codeGenOptions.TestMethodPrefix+
        methodDecl.Name+
        codeGenOptions.TestMethodSuffix;
      if(methodDecl.OverloadIndex>0)
      {
        result+=methodDecl.OverloadIndex.ToString();
      }
      return result;
    }

    protected CodeMemberMethod NewTestMethod(IMethodDecl methodDecl, string methodAttribute)
    {
      return NewMethod(GetTestMethodName(methodDecl), methodAttribute, false);
    }

    /// <summary>
    /// Returns the first type in the namespace that is declared as a class, or null when there is
    /// none.
    /// </summary>
    protected CodeTypeDeclaration FindTestClass(CodeNamespace codeNamespace)
    {
      foreach (CodeTypeDeclaration type in codeNamespace.Types)
        if (type.IsClass) return type;
      return null;
    }

    // Get data member name from class name
    protected string GetDataMemberName(string className)
    {
      // Derives the field name from the class name by the naming option. With FPrefix, TAccount
      // gives FAccount and Account also gives FAccount. With lowerCaseFirstLetter, Account gives
      // account, while account gives aaccount so the field never equals the type name. With
      // UnderbarPrefix the result is _Account. Any other value falls through to aAccount.
      switch (codeGenOptions.DataMemberNaming)
      {
        case DataMemberNamingConventions.FPrefix:
          return	
	    (className.StartsWith("T"))?"F"+className.Substring(1):
	      "F"+className;
	case DataMemberNamingConventions.lowerCaseFirstLetter: 
        {
          // Reads the first character, so this case expects a non-empty class name.
          string first=className.Substring(0,1);
	  return (first!=first.ToLower())?(first.ToLower()+className.Substring(1)):("a"+className);
	}
	case DataMemberNamingConventions.UnderbarPrefix: 
	  return "_"+className;
      }
      return "a"+className;
    }

    // Generate import statements for each module/class
    protected void GenerateImports()
    {
      // The Imports option is a semicolon-separated list, and each entry becomes one namespace
      // import; e.g. A;B gives two imports.
      if (codeGenOptions.Imports!=String.Empty)
      {
        string[] importArr=codeGenOptions.Imports.Split(';');
	foreach (string import in importArr)
          testCodeNamespace.Imports.Add(
	    new CodeNamespaceImport(import));
      }
      // Adds the namespace of every class under test and every import of the unit so the generated
      // code can name those types. Both loops run only when Classes is an IList.
      if (unitUnderTest.Classes as IList!=null)
      {
        foreach (IClassDecl classDecl in (IList)unitUnderTest.Classes)
          testCodeNamespace.Imports.Add(
	    new CodeNamespaceImport(classDecl.ClassNamespace));
        foreach (INamespaceImport import in (IList)unitUnderTest.Imports)
          testCodeNamespace.Imports.Add(new CodeNamespaceImport(import.Name));
      }
    }

    // Generate a test case class for a class declaration
    protected void GenerateSetupMethods(IClassDecl classDecl, 
                                        CodeTypeDeclaration testCaseDecl)
    {
      CodeMemberField classRef;
      CodeMemberMethod method;
      CodeAssignStatement assignStatement;
      CodeMethodInvokeExpression metInvokeExpr;
      // A configured base class makes the setup and teardown methods override base methods.
      bool baseIsTestCase = (codeGenOptions.TestCaseBaseClass!=String.Empty);
      // Casts to the concrete ClassDecl to reach the CodeDom type, so classDecl must be of that
      // class.
      bool instanceIsInterface = 
    	   ((ClassDecl)classDecl).InnerClass.IsInterface;

      // Setup declaration for class reference for storing test instance
      classRefName = GetDataMemberName(classDecl.Name);
      classRef = new CodeMemberField(classDecl.Name, classRefName);
      testCaseDecl.Members.Add(classRef);

      // Setup a method: new test instance method
      method = NewMethod(codeGenOptions.SetupMethodName,
                         codeGenOptions.SetupMethodAttribute, 
                         baseIsTestCase);

      // An interface cannot be constructed, so a comment asking for an assignment is emitted
      // instead of member = new Class().
      if (instanceIsInterface)
      {
        method.Statements.Add(
          MakeComment(RM.GetString(RM.CGO_AssignInterfaceComment)+
            classRefName));
      }
      else
      {
        // member = new class;
        assignStatement = new CodeAssignStatement(
          new CodeVariableReferenceExpression(classRefName),
          new CodeObjectCreateExpression(classDecl.Name));
        method.Statements.Add(assignStatement);
      }
      testCaseDecl.Members.Add(method);

      // Setup a method: teardown method
      method = NewMethod(codeGenOptions.TearDownMethodName,
                         codeGenOptions.TearDownMethodAttribute, 
                         baseIsTestCase);

      // The dispose call is emitted only when a dispose method name is configured and the instance
      // is not an interface; the member is set to null in every case.
      if ((codeGenOptions.TearDownDisposeName != String.Empty)&&
         (!instanceIsInterface))
      {
        // member.Dispose();
        metInvokeExpr = new CodeMethodInvokeExpression(
          new CodeVariableReferenceExpression(classRefName),
          codeGenOptions.TearDownDisposeName);
        method.Statements.Add(metInvokeExpr);
      }
      
      // member = nil;
      assignStatement = new CodeAssignStatement(
        new CodeVariableReferenceExpression(classRefName),
        new CodePrimitiveExpression(null));
      method.Statements.Add(assignStatement);
      testCaseDecl.Members.Add(method);
    }

    // Generate a test method for a method
    protected void GenerateMethodCall(IMethodDecl methodDecl, 
                                      CodeMemberMethod testMethod)
    {
      // Builds the body of one test method in this order: a local per parameter, a local for the
      // return value, an optional comment, the call through the instance field, and an optional
      // closing comment. E.g. int Add(int a, int b) gives locals a and b, a local named by
      // FunctionReturnVarName, then ReturnValue = FAccount.Add(a, b).
      string returnVar = codeGenOptions.FunctionReturnVarName;
      // Casts to MethodDecl to reach the CodeDom parameters, so methodDecl must be of that class.
      CodeParameterDeclarationExpressionCollection parameters = 
        ((MethodDecl)methodDecl).InnerMethod.Parameters;
      CodeExpression[] paramExprArr = 
        new CodeExpression[parameters.Count];
      CodeVariableDeclarationStatement declareStatement;
      CodeVariableDeclarationStatement returnDeclStatement = null;
      int i=0;
      foreach (CodeParameterDeclarationExpression param in parameters)
      {
        // T1 x;
        declareStatement = new CodeVariableDeclarationStatement(
          param.Type,param.Name);
        testMethod.Statements.Add(declareStatement);

        // Each argument refers to the local declared just above it, in parameter order.
        paramExprArr[i]  = new CodeVariableReferenceExpression(param.Name);
        i++;
      }

      // An empty ReturnType means void, as MethodDecl sets it, and then no return local is
      // declared.
      if (methodDecl.ReturnType!=String.Empty)
      {
        // Declaration for local return value
        // T1 returnValue;
        returnDeclStatement = new CodeVariableDeclarationStatement(
         methodDecl.ReturnType, returnVar);
        testMethod.Statements.Add(returnDeclStatement);
      }

      // Comment - prior to calling the method under test
      if (i>0 && codeGenOptions.TestMethodComment1!=String.Empty)
      {
        testMethod.Statements.Add(MakeComment(codeGenOptions.TestMethodComment1));
      }

      // Call to method under test
      // Reference to data member containing instance of class under test
      CodeVariableReferenceExpression testRefExpr =
        new CodeVariableReferenceExpression(classRefName);
      // Method Invocation actually calls the method under test
      // object.method(parameter1, parameter2, ... parameterN);
      CodeMethodInvokeExpression metInvokeExpr =
          new CodeMethodInvokeExpression(testRefExpr, methodDecl.Name, paramExprArr);

      // With a return type, the call result is assigned to the return local; otherwise the call
      // stands alone as a statement.
      if (methodDecl.ReturnType!=String.Empty)
      {
        // returnValue =  object.method(parameter1, parameter2, ... parameterN);
        CodeAssignStatement assignStatement = new CodeAssignStatement(
          new CodeVariableReferenceExpression(returnVar), metInvokeExpr);
        testMethod.Statements.Add(assignStatement);
      }
      else
      {
        // object.method(parameter1, parameter2, ... parameterN);
        testMethod.Statements.Add(metInvokeExpr);
      }

      if (codeGenOptions.TestMethodComment2!=String.Empty)
      {
        testMethod.Statements.Add(MakeComment(codeGenOptions.TestMethodComment2));
      }
    }

    // Generate test methods for each method of the class under test
    protected CodeMemberMethod FindExistingMethod(IMethodDecl methodDecl, 
                                       CodeTypeMemberCollection members)
    {
      // Looks for a member whose name equals the test name this method would get, including its
      // overload number.
      string name=GetTestMethodName(methodDecl);
      foreach (CodeTypeMember member in members)
      {
        if (member.Name==name)
          return member as CodeMemberMethod;
      }
      return null;
    }

    protected void GenerateClassMethods(IClassDecl classDecl, CodeTypeDeclaration testCaseDecl)
    {
      CodeMemberMethod testMethod;
      // Methods that already have a test of the same name are left untouched, so running
      // generation again adds only new tests and keeps edited ones.
      foreach (IMethodDecl methodDecl in (IList)classDecl.Methods)
      {
        if (methodDecl.Enabled)
        {
          testMethod = FindExistingMethod(methodDecl, testCaseDecl.Members);
          if (testMethod == null)
          {
            testMethod = NewTestMethod(
              methodDecl, codeGenOptions.TestMethodAttribute);
            // Tags the new test method in its UserData under SL.SPublished.
            testMethod.UserData[SL.SPublished] = true;
            GenerateMethodCall(methodDecl, testMethod);
            testCaseDecl.Members.Add(testMethod);
          }
        }
      }
    }

    // Generate new test case class for a class declaration
    protected CodeTypeDeclaration FindExistingClass(string className, 
                                                    CodeTypeDeclarationCollection classes)
    {
      // Matches type names exactly within the given collection.
      foreach (CodeTypeDeclaration classType in classes)
        if (classType.Name == className)
        return classType;
      return null;
    }

    /// <summary>
    /// Creates a public class with the optional base class, a comment made of TestClassComment plus
    /// the class name, and the optional test case attribute, then adds it to the test namespace.
    /// </summary>
    protected CodeTypeDeclaration GenerateTestCaseClass(IClassDecl classDecl, string className)
    {
      CodeTypeDeclaration result = new CodeTypeDeclaration(className);
      result.IsClass=true;
      if (codeGenOptions.TestCaseBaseClass!=String.Empty)
      {
        result.BaseTypes.Add(codeGenOptions.TestCaseBaseClass);
      }
      result.TypeAttributes = TypeAttributes.Public;
      result.Comments.Add(MakeComment(
        codeGenOptions.TestClassComment+classDecl.Name));	
      if (codeGenOptions.TestCaseAttribute != String.Empty)
      {
        result.CustomAttributes.Add(
          new CodeAttributeDeclaration(codeGenOptions.TestCaseAttribute));
      }
      testCodeNamespace.Types.Add(result);
      return result;
    }

    // Creates a test case for a class
    protected void GenerateTestCase(IClassDecl classDecl)
    {
      string className;
      CodeTypeDeclaration testCaseDecl;
      // Disabled classes produce no code at all.
      if (classDecl.Enabled)
      {
        // E.g. prefix Test, class Account and an empty suffix give TestAccount.
        className = codeGenOptions.TestCasePrefix+
                    classDecl.Name+
                    codeGenOptions.TestCaseSuffix;
        testCaseDecl=FindExistingClass(className, testCodeNamespace.Types);
        // A new test case gets a field, setup and teardown. An existing one keeps its own, and
        // only classRefName is recomputed so that new test methods call the same field name.
        if (testCaseDecl == null)
        {
          testCaseDecl=GenerateTestCaseClass(classDecl, className);
          GenerateSetupMethods(classDecl, testCaseDecl);
        }
        else
        {
          classRefName=GetDataMemberName(classDecl.Name);
        }
        // Runs for new and existing test cases alike and adds only the missing test methods.
        GenerateClassMethods(classDecl, testCaseDecl);
      }
    }

    #endregion
    #region IUnitTestGenerator Members
    /// <summary>
    /// Entry point. The test file must be an open module or one that can be opened, with a CodeDom
    /// provider and at least one namespace; the first namespace receives all imports and test
    /// cases. Changes are written back in one WriteDom call at the end, so an exception before that
    /// point writes nothing.
    /// </summary>
    public void Generate(IUnitTestUnit unitUnderTest, IUnitTestProperties testProperties)
    {
      this.unitUnderTest=unitUnderTest;
      this.testProperties=testProperties;
      codeGenOptions = testProperties.CodeGenOptions;
      IOTAModule module = UnitTestManager.ModuleServices.FindModule(testProperties.FileName);
      IOTACodeDomFile file;
      IOTACodeDomProvider provider;

      try
      {
        if (module==null)
        {
	      module=UnitTestManager.ModuleServices.OpenModule(testProperties.FileName);
        }
        // The provider is taken from the module before the finally block releases the module
        // reference.
        provider = (IOTACodeDomProvider)module.GetService(typeof(IOTACodeDomProvider));
      }
      finally 
      {
        // Releases the COM wrapper of interop modules once the provider has been obtained.
        if ((module!=null)&&(module is IInteropModule))
        {
	  Marshal.ReleaseComObject(module);
	  module=null;
        }
      }

      if (provider == null )
        throw new Exception(RM.GetString(RM.TCG_CodeWriterError,
          testProperties.FileName));

      file = provider.CodeDomFile;
      testCodeUnit = (CodeCompileUnit)file.GetDom();

      // Without a namespace there is nowhere to add the test classes.
      if (testCodeUnit.Namespaces.Count<1)
      {
        throw new Exception(RM.GetString(RM.TCG_MissingNamespace));
      }
      // Only the first namespace is used, even when the file has several.
      testCodeNamespace = testCodeUnit.Namespaces[0];

      GenerateImports();

      foreach (IClassDecl classDecl in (IList)unitUnderTest.Classes)
        GenerateTestCase(classDecl);
        
      file.WriteDom(testCodeUnit, null);
    }

    #endregion
  }
  #endregion
  #region UnitTestCodeGenOptions
  /// <summary>
  /// Holds the naming, attribute and comment settings the generator reads. The defaults give names
  /// such as TestAccount and TestAdd, attribute names SetUp, TearDown, TestFixture and Test,
  /// FPrefix field naming and no base class.
  /// </summary>
  public class UnitTestCodeGenOptions : IUnitTestCodeGenOptions, ICloneable
  {
    #region Backing Store
    private string codeTemplate=String.Empty;

    private string fileNamePrefix=SL.STest;
    private string fileNameSuffix=String.Empty;

    private string functionReturnVarName=SL.SReturnValue;

    private string imports=String.Empty;

    private string setupMethodAttribute=SL.SSetUp;
    private string setupMethodName=SL.SSetUp;

    private string tearDownDisposeName=String.Empty;
    private string tearDownMethodName=SL.STearDown;
    private string tearDownMethodAttribute=SL.STearDown;

    private string testCaseAttribute=SL.STestFixture;
    private string testCaseBaseClass=String.Empty;

    private string testCasePrefix=SL.STest;
    private string testCaseSuffix=String.Empty;

    private string testClassComment;

    private string testMethodAttribute=SL.STest;
    private string testMethodComment1;
    private string testMethodComment2;

    private string testMethodPrefix=SL.STest;
    private string testMethodSuffix=String.Empty;

    private string testRegisterCode=String.Empty;
    /// <summary>
    /// Off by default, so every attribute getter returns empty until this is turned on.
    /// </summary>
    private bool   usesAttributes=false;
    private DataMemberNamingConventions dataMemberNaming = 
      DataMemberNamingConventions.FPrefix;
    #endregion

    public UnitTestCodeGenOptions()
    {
      // The three comment texts come from localized resources when the options are constructed.
      testClassComment=RM.GetString(RM.CGO_ClassComment);
      testMethodComment1=RM.GetString(RM.CGO_MethodComment1);
      testMethodComment2=RM.GetString(RM.CGO_MethodComment2);
    }

    #region ICloneable Members
    /// <summary>
    /// Shallow copy; every field is a string, a bool or an enum, so the copy's settings can be
    /// changed without affecting the original.
    /// </summary>
    public object Clone()
    {
      return base.MemberwiseClone();
    }

    #endregion

    #region IUnitTestCodeGenOptions Members

    /// <summary>
    /// Gate for the four attribute properties: it returns the stored name only when UsesAttributes
    /// is true and returns empty otherwise, so NewMethod and GenerateTestCaseClass then skip the
    /// attribute. The stored value is kept either way.
    /// </summary>
    protected string ReadAttrProp(string value)
    {
      if (usesAttributes)
      {
        return value;
      }
      else
      {
        return String.Empty;
      }
    }

    /// <summary>
    /// Its file extension becomes the extension of the test file names that UnitTestProperties
    /// builds.
    /// </summary>
    public string CodeTemplate
    {
      get {return codeTemplate;}
      set {codeTemplate=value;}
    }
    public string Imports
    {
      get {return imports;}
      set {imports=value;}
    }

    public string FileNamePrefix
    {
      get {return fileNamePrefix;}
      set {fileNamePrefix=value;}
    }

    public string FileNameSuffix
    {
      get {return fileNameSuffix;}
      set {fileNameSuffix=value;}
    }

    public string FunctionReturnVarName
    {
      get {return functionReturnVarName;}
      set {functionReturnVarName=value;}
    }

    public string SetupMethodAttribute
    {
      get {return ReadAttrProp(setupMethodAttribute);}
      set {setupMethodAttribute=value;}
    }

    public string SetupMethodName
    {
      get {return setupMethodName;}
      set {setupMethodName=value;}
    }

    /// <summary>
    /// Empty means teardown emits no dispose call.
    /// </summary>
    public string TearDownDisposeName
    {
      get {return tearDownDisposeName;}
      set {tearDownDisposeName=value;}
    }

    public string TearDownMethodName
    {
      get {return tearDownMethodName;}
      set {tearDownMethodName=value;}
    }

    public string TearDownMethodAttribute
    {
      get {return ReadAttrProp(tearDownMethodAttribute);}
      set {tearDownMethodAttribute=value;}
    }

    public string TestCaseAttribute
    {
      get {return ReadAttrProp(testCaseAttribute);}
      set {testCaseAttribute=value;}
    }

    /// <summary>
    /// A non-empty value makes the generated test cases derive from it and turns setup and teardown
    /// into overrides.
    /// </summary>
    public string TestCaseBaseClass
    {
      get {return testCaseBaseClass;}
      set {testCaseBaseClass=value;}
    }

    public string TestCasePrefix
    {
      get {return testCasePrefix;}
      set {testCasePrefix=value;}
    }

    public string TestCaseSuffix
    {
      get {return testCaseSuffix;}
      set {testCaseSuffix=value;}
    }

    public string TestMethodAttribute
    {
      get {return ReadAttrProp(testMethodAttribute);}
      set {testMethodAttribute=value;}
    }

    public string TestMethodPrefix
    {
      get {return testMethodPrefix;}
      set {testMethodPrefix=value;}
    }

    public string TestMethodSuffix
    {
      get {return testMethodSuffix;}
      set {testMethodSuffix=value;}
    }
    public DataMemberNamingConventions DataMemberNaming
    {
      get {return dataMemberNaming;}
      set {dataMemberNaming=value;}
    }

    public string TestClassComment
    {
      get {return testClassComment;}
      set {testClassComment=value;}
    }

    public string TestMethodComment1
    {
      get {return testMethodComment1;}
      set {testMethodComment1=value;}
    }

    public string TestMethodComment2
    {
      get {return testMethodComment2;}
      set {testMethodComment2=value;}
    }

    public string TestRegisterCode
    {
      get {return testRegisterCode;}
      set {testRegisterCode=value;}
    }

    public bool UsesAttributes
    {
      get {return usesAttributes;}
      set {usesAttributes=value;}
    }

    #endregion
  }
  #endregion
  #region UnitTestProperties
  /// <summary>
  /// Collects the choices for one test generation: test file, project, personality, framework and
  /// unit under test. CodeGenOptions is built lazily from the framework and is reset to null
  /// whenever the framework changes or the project's personality changes.
  /// </summary>
  public class UnitTestProperties : IUnitTestProperties
  {
    private bool   generateHeaderComment=true;
    private string fileName=string.Empty;
    private string frameworkName;
    private IOTAProject testProject;
    private string unitUnderTest=string.Empty;
    private string outputPersonality;
    private IUnitTestFramework framework=null;
    private IUnitTestCodeGenOptions codeGenOptions=null;

    public UnitTestProperties()
    {
    }

    #region IUnitTestProperties Members

    public bool GenerateHeaderComment
    {
      get {return generateHeaderComment;}
      set {generateHeaderComment=value;}
    }

    /// <summary>
    /// Empty when no options are available.
    /// </summary>
    public string DefaultExtension
    {
      get 
      {
	return (CodeGenOptions!=null)?
	  Path.GetExtension(CodeGenOptions.CodeTemplate):string.Empty;
      }
    }

    /// <summary>
    /// An empty nameOverride selects the convention: FileNamePrefix + unit file name without
    /// extension + FileNameSuffix, or SL.SFallbackUnitTestName when there is no unit or no options.
    /// The extension is then replaced by DefaultExtension in both cases. E.g. prefix Test, unit
    /// Account.pas and template extension .pas give TestAccount.pas.
    /// </summary>
    internal string GetDefaultFileName(string nameOverride)
    {
      string result = nameOverride;
      if (result==string.Empty)
      {
        if ((unitUnderTest != string.Empty)&&(CodeGenOptions!=null))
        {
          result = CodeGenOptions.FileNamePrefix + 
            Path.GetFileNameWithoutExtension(unitUnderTest) + 
            CodeGenOptions.FileNameSuffix;
	}
        else
	{
          result = SL.SFallbackUnitTestName;
	}
      }
      result = Path.ChangeExtension(result, DefaultExtension);
      return result;
    }

    /// <summary>
    /// If the custom filename is set to its default value, return filename
    /// based on convention, otherwise, return custom filename.
    /// </summary>
    public string FileName
    {
      get 
      {
	// A name without a directory is placed in the test project's directory when a project is set.
	string result = GetDefaultFileName(fileName);
        if (Path.GetDirectoryName(result)==string.Empty)
        {
	  if (TestProject!=string.Empty)
            result=Path.GetDirectoryName(TestProject)+
              Path.DirectorySeparatorChar+result;
        }
        return result;
      }
      set
      {
	// Storing empty when the value equals the conventional name keeps FileName following later
	// changes to the unit or the options.
	string defaultFlename = GetDefaultFileName(string.Empty);
        if (value==defaultFlename)
	  fileName=string.Empty;
	else
	  fileName=value;
      }
    }

    public string FrameworkName
    {
      get {return frameworkName;}
      set 
      {
	frameworkName=value;
	framework=UnitTestManager.GetUnitTestFramework(value);
	// Discards the cached options so the next CodeGenOptions read loads them from the new
	// framework.
	codeGenOptions=null;
      }
    }

    public string OutputPersonality
    {
      get {return outputPersonality;}
      set {outputPersonality=value;}
    }

    public string UnitUnderTest
    {
      get {return unitUnderTest;}
      set {unitUnderTest=value;}
    }
    public string TestProject
    {
      get 
      {
	if (testProject!=null)
	  return testProject.FileName;
	else
	  return string.Empty;
      }
      // Looks up the project module by file name. When a project is found and its personality
      // differs from the previous project's, or there was no previous project, the cached options
      // are discarded and the output personality follows the project. The framework is then
      // replaced by the personality's default if its name is empty or the personality does not
      // support it. The previous project's COM wrapper is released afterwards.
      set
      {
	IOTAProject oldProject = testProject;

	// A value that names no open module leaves testProject null, and apart from releasing the old
	// project nothing else changes.
	testProject=(IOTAProject)UnitTestManager.ModuleServices.FindModule(value);
        try
        {
          if ((testProject!=null)&&((oldProject==null)||
	    (oldProject.Personality!=testProject.Personality)))
          {
            codeGenOptions=null;
	    outputPersonality=testProject.Personality;
            if ((frameworkName==string.Empty)||
              (!UnitTestManager.PersonalitySupportsFramework(outputPersonality,frameworkName)))
              frameworkName=
                UnitTestManager.GetDefaultFrameworkForPersonality(outputPersonality);
          }
        }
        finally
        {
          if ((oldProject!=null)&&(oldProject is IInteropModule))
            Marshal.ReleaseComObject(oldProject);
	}
      }
    }

    /// <summary>
    /// If the framework named by FrameworkName is found, return CodeGenOptions from it,
    /// otherwise, return CodeGenOptions from first supported framework.
    /// </summary>
    public IUnitTestCodeGenOptions CodeGenOptions
    {
      get 
      {
	if (codeGenOptions==null)
	{
	  IUnitTestFramework framework=
	    UnitTestManager.GetUnitTestFramework(FrameworkName);
	  if (framework==null)
	    framework=
	      UnitTestManager.SupportedFrameworks[0];
	  // Kept until FrameworkName, or a personality change in TestProject, sets the field back to
	  // null.
	  codeGenOptions=framework.CodeGenOptions;
	}
	return codeGenOptions;
      }
    }

    #endregion
  }
  #endregion
  #region TestableCodeObject
  /// <summary>
  /// Base for testable CodeDom members: Name reads through to the wrapped member, and Enabled, true
  /// at construction, decides whether the generator handles that member.
  /// </summary>
  public class TestableCodeObject : ITestableCodeObject
  {
    private bool enabled;
    private CodeTypeMember codeTypeMember;

    public TestableCodeObject(CodeTypeMember aCodeTypeMember)
    {
      this.enabled=true;
      this.codeTypeMember=aCodeTypeMember;
    }
    #region ITestableCodeObject Members
    public string Name
    {
      get {return codeTypeMember.Name;}
    }

    public bool Enabled
    {
      get { return enabled;}
      set { enabled=value;}
    }
    #endregion
  }

  #endregion
  #region MethodParam
  /// <summary>
  /// Read-only view over one CodeDom parameter declaration.
  /// </summary>
  public class MethodParam : IMethodParam
  {
    private CodeParameterDeclarationExpression methodParam;

    public MethodParam(CodeParameterDeclarationExpression aMethodParam)
    {
      methodParam=aMethodParam;
    }
    public CodeParameterDeclarationExpression InnerParam
    {
      get {return methodParam;}
    }
    #region IMethodParam Members

    public string Name
    {
      get {return methodParam.Name;}
    }

    public string TypeName
    {
      get {return methodParam.Type.BaseType;}
    }

    public int Direction
    {
      // The CodeDom FieldDirection value (In, Out or Ref) cast to an int.
      get {return (int)methodParam.Direction;}
    }

    #endregion

  }
  #endregion
  #region MethodParamCollection
  /// <summary>
  /// Wraps each parameter of a CodeDom collection in a MethodParam, in order, at construction.
  /// </summary>
  public class MethodParamCollection : CollectionBase, IMethodParamCollection
  {
    public MethodParamCollection(CodeParameterDeclarationExpressionCollection paramCollection)
    {
      foreach (CodeParameterDeclarationExpression methodParam in paramCollection) 
        Add(new MethodParam(methodParam));
    }

    #region IMethodParamCollection Members
    public void Add(IMethodParam methodParam)
    {
      List.Add(methodParam);
    }

    public void Remove(IMethodParam methodParam)
    {
      List.Remove(methodParam);
    }

    /// <summary>
    /// Count and the indexer are explicit interface members, so they are reachable only through an
    /// IMethodParamCollection reference, which is why MethodDecl casts before using them.
    /// </summary>
    int IMethodParamCollection.Count
    {
      get {return List.Count;}
    }

    IMethodParam IMethodParamCollection.this[int index]
    {
      get { return (IMethodParam)List[index];}
    }
    #endregion
  }
  #endregion
  #region MethodDecl
  /// <summary>
  /// Wraps a CodeDom method with a precomputed return type and signature text. The member passed in
  /// must be a CodeMemberMethod, or the cast in the constructor throws.
  /// </summary>
  public class MethodDecl : TestableCodeObject, IMethodDecl, ITestableCodeObject
  {
    /// <summary>
    /// Set by the caller; the generator appends it to test names when it is above zero.
    /// </summary>
    private int overloadIndex=0;
    private CodeMemberMethod methodDecl;
    private MethodParamCollection parameters;
    private string returnType=string.Empty;
    private string signature=string.Empty;

    public MethodDecl(CodeTypeMember aMethodDecl):base(aMethodDecl)
    {
      methodDecl=(CodeMemberMethod)aMethodDecl;
      parameters=new MethodParamCollection(methodDecl.Parameters);

      // Void or missing return types leave returnType empty, which the generator reads as no
      // return value.
      if ((methodDecl.ReturnType.BaseType!=null)&&
	(methodDecl.ReturnType.BaseType!=SL.SVoidReturnType))
      {
        returnType=methodDecl.ReturnType.BaseType;
      }

      IMethodParamCollection parms = parameters;
      // The signature is the name plus the parenthesized, comma-separated parameter type names, or
      // the bare name when there are no parameters. E.g. Add with two System.Int32 parameters
      // gives Add(System.Int32, System.Int32), and a parameterless Reset gives Reset.
      for (int i=0; i<parms.Count; i++)
      {
        if (i > 0) signature+=", ";
        signature+=parms[i].TypeName;
      }
      if (signature!=string.Empty)
      {
        signature="("+signature+")";
      }
      signature=Name+signature;
    }

    public CodeMemberMethod InnerMethod
    {
      get {return methodDecl;}
    }

    #region IMethodDecl Members

    public IMethodParamCollection Parameters
    {
      get {return parameters;}
    }

    public string ReturnType
    {
      get {return returnType;}
    }

    public int OverloadIndex
    {
      get {return overloadIndex;}
      set {overloadIndex = value;}
    }

    public string Signature
    {
      get {return signature;}
    }

    #endregion
  }
  #endregion
}
