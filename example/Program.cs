/*
 * Does the IDE's part: registers the add-in as the IDE does when it loads it, then drives the
 * IUnitTestManager service as the IDE's unit-test wizard does.
 *
 *   dotnet run --project example -- <unit.cs> <test project> [framework] [test file]
 */
using System;
using System.IO;
using Borland.Studio.ToolsAPI;
using UnitTest.Engine;

namespace UnitTest.Example
{
	public class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: <unit.cs> <test project> [framework] [test file]");
				return 1;
			}
			try
			{
				IDEInitializer.IDERegister();
				IUnitTestManager manager = (IUnitTestManager) BorlandIDE.GetService(typeof(IUnitTestManager));

				// The master data lies beside the built engine; the local copy is the user's.
				string master = Path.GetDirectoryName(typeof(UnitTestManager).Assembly.Location) + Path.DirectorySeparatorChar;
				string local = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "UnitTest") + Path.DirectorySeparatorChar;
				Directory.CreateDirectory(local);
				manager.SetFrameworkDataFileLocations(master, local);

				Console.WriteLine("Frameworks:");
				foreach (IUnitTestFramework framework in manager.SupportedFrameworks)
				{
					Console.Write("  {0} ({1}), runners:", framework.Name, framework.OutputPersonality);
					foreach (IUnitTestRunner runner in framework.TestRunners)
						Console.Write(" {0} ({1})", runner.Description, runner.HostExecutable);
					Console.WriteLine();
				}

				IUnitTestUnit unit = manager.ParseUnit(args[0]);
				if (unit.Classes == null)
				{
					Console.Error.WriteLine("Can't read the unit {0}.", args[0]);
					return 1;
				}
				for (int i = 0; i < unit.Classes.Count; i++)
				{
					IClassDecl classDecl = unit.Classes[i];
					Console.WriteLine("Class {0} in namespace {1}:", classDecl.Name, classDecl.ClassNamespace);
					for (int j = 0; j < classDecl.Methods.Count; j++)
					{
						IMethodDecl method = classDecl.Methods[j];
						Console.WriteLine("  {0} returns '{1}', enabled: {2}, overload index: {3}",
							method.Signature, method.ReturnType, method.Enabled, method.OverloadIndex);
					}
				}

				// The IDE has the test project open.
				((IOTAModuleServices) BorlandIDE.GetService(typeof(IOTAModuleServices))).OpenModule(args[1]);
				IUnitTestProperties properties = manager.GetUnitTestProperties();
				properties.UnitUnderTest = args[0];
				properties.TestProject = args[1];
				if (args.Length > 2)
					properties.FrameworkName = args[2];
				if (args.Length > 3)
					properties.FileName = args[3];
				Console.WriteLine("Framework: {0}, personality: {1}, test file: {2}",
					properties.FrameworkName, properties.OutputPersonality, properties.FileName);

				// The wizard makes a new test file from its template: one empty namespace.
				if (!File.Exists(properties.FileName))
					File.WriteAllText(properties.FileName, "namespace " + Path.GetFileNameWithoutExtension(args[1]) + "\n{\n}\n");
				manager.GetUnitTestGenerator().Generate(unit, properties);
				Console.WriteLine("Tests written to {0}", properties.FileName);
				return 0;
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e.Message);
				return 1;
			}
		}
	}
}
