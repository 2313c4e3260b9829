using System;
using System.IO;
using System.Reflection;
using Borland.Studio.ToolsAPI;
using UnitTest.Engine;
using Xunit;

// The manager's framework cache and the IDE's services are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UnitTest.Engine.Tests
{
	/// <summary>
	/// Registers the engine as the IDE does, once, and reloads the framework cache from a master
	/// folder into a new local folder.
	/// </summary>
	public static class Engine
	{
		public static readonly string BuiltMaster = AppContext.BaseDirectory;

		static Engine()
		{
			IDEInitializer.IDERegister();
		}

		public static IUnitTestManager Manager
		{
			get { return (IUnitTestManager) BorlandIDE.GetService(typeof(IUnitTestManager)); }
		}

		public static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>Empties the cache and points the manager at master and a new local folder.</summary>
		public static string Reload(string master = null)
		{
			typeof(UnitTestManager).GetField("frameworks", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			string local = NewFolder();
			Manager.SetFrameworkDataFileLocations(master ?? BuiltMaster, local);
			return local;
		}
	}
}
