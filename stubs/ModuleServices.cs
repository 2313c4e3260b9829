/*
 * Stand-in for the IDE's API: the IDE's module services. A module is a file that the IDE holds
 * open; a project module tells its personality, and a C# module gives a CodeDom provider whose
 * file is parsed by CodeDomReader and written back by CSharpCodeProvider. The stand-in has no
 * Delphi writer: a .pas module gets the same provider, so it is read and written as C#.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using Microsoft.CSharp;

namespace Borland.Studio.ToolsAPI
{
	public class ModuleServices : IOTAModuleServices
	{
		private Dictionary<string, IOTAModule> modules = new Dictionary<string, IOTAModule>();

		/// <summary>Returns the module opened before for the file, else null.</summary>
		public IOTAModule FindModule(string fileName)
		{
			IOTAModule module;
			modules.TryGetValue(Path.GetFullPath(fileName), out module);
			return module;
		}

		public IOTAModule OpenModule(string fileName)
		{
			string path = Path.GetFullPath(fileName);
			if (!File.Exists(path))
				throw new FileNotFoundException("No such file to open as a module: " + path, path);
			modules[path] = new Module(path);
			return modules[path];
		}
	}

	public class Module : IOTAProject, IOTACodeDomProvider, IOTACodeDomFile
	{
		private string fileName;

		public Module(string fileName)
		{
			this.fileName = fileName;
		}

		public string FileName
		{
			get { return fileName; }
		}

		public string Personality
		{
			get
			{
				switch (Path.GetExtension(fileName).ToLowerInvariant())
				{
					case ".csproj": return "CSharp.Personality";
					case ".dproj": return "Delphi.Personality";
					default: return string.Empty;
				}
			}
		}

		/// <summary>Only a C# or Delphi file has a CodeDom provider; both are handled as C#.</summary>
		public object GetService(Type serviceType)
		{
			string extension = Path.GetExtension(fileName).ToLowerInvariant();
			bool hasProvider = extension == ".cs" || extension == ".pas";
			return (serviceType == typeof(IOTACodeDomProvider) && hasProvider) ? this : null;
		}

		public IOTACodeDomFile CodeDomFile
		{
			get { return this; }
		}

		public object GetDom()
		{
			return CodeDomReader.Read(File.ReadAllText(fileName));
		}

		/// <summary>Renders the CodeCompileUnit as C# in place of the file's text.</summary>
		public void WriteDom(object dom, CodeGeneratorOptions options)
		{
			using (StreamWriter writer = new StreamWriter(fileName))
			{
				new CSharpCodeProvider().GenerateCodeFromCompileUnit((CodeCompileUnit) dom, writer, options);
			}
		}
	}
}
