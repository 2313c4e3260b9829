/*
 * Stand-in for the IDE's API (Borland.Studio.ToolsAPI): the IDE's service container and the
 * interfaces that the engine calls, with the members that it calls and no more.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;

namespace Borland.Studio.ToolsAPI
{
	/// <summary>
	/// The IDE's services: the add-in registers its own here and looks up the IDE's.
	/// </summary>
	public static class BorlandIDE
	{
		private static ServiceContainer services = NewServices();

		private static ServiceContainer NewServices()
		{
			ServiceContainer result = new ServiceContainer();
			result.AddService(typeof(IOTAService), new IDEService());
			result.AddService(typeof(IOTAModuleServices), new ModuleServices());
			return result;
		}

		public static void AddService(Type serviceType, object service)
		{
			services.AddService(serviceType, service);
		}

		public static object GetService(Type serviceType)
		{
			return services.GetService(serviceType);
		}
	}

	public interface IOTAService
	{
		/// <summary>Comma-separated languages, preferred first.</summary>
		string IDEPreferredUILanguages { get; }
	}

	/// <summary>
	/// Answers the IDE's preferred UI languages from the environment variable IDE_UI_LANGUAGES.
	/// </summary>
	public class IDEService : IOTAService
	{
		public string IDEPreferredUILanguages
		{
			get { return Environment.GetEnvironmentVariable("IDE_UI_LANGUAGES") ?? string.Empty; }
		}
	}

	public interface IOTAServiceProvider
	{
		object GetService(Type serviceType);
	}

	public interface IOTAModule : IOTAServiceProvider
	{
	}

	public interface IOTAProject : IOTAModule
	{
		string FileName { get; }
		string Personality { get; }
	}

	public interface IOTAModuleServices
	{
		IOTAModule FindModule(string fileName);
		IOTAModule OpenModule(string fileName);
	}

	public interface IOTACodeDomProvider
	{
		IOTACodeDomFile CodeDomFile { get; }
	}

	public interface IOTACodeDomFile
	{
		object GetDom();
		void WriteDom(object dom, CodeGeneratorOptions options);
	}
}
