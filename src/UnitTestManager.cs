/*
 * Static entry point that owns the cached framework list and the project settings. On first
 * access, SupportedFrameworks loads framework data from either the local data file or a master
 * file, preferring a localized master copy found through the IDE's preferred UI languages. When it
 * loads the master data, it writes that data to the local file. Lookups by name or personality all
 * go through the cache, and the factory methods hand out new units, properties and generators.
 * SetFrameworkDataFileLocations has to run before the first access, because the paths are read
 * only then.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.ComponentModel.Design;

using Borland.Studio.ToolsAPI;

using System.Runtime.Remoting;

namespace UnitTest.Engine
{	
	/// <summary>
	/// Summary description for UnitTestManager.
	/// </summary>
	public class UnitTestManager
	{
		private static UnitTestFrameworks frameworks = null;
		private static UnitTestProjectSettings projectSettings = null;
		private static string masterFrameworkDataLocation = string.Empty;
		private static string localFrameworkDataLocation = string.Empty;

		public static string FrameworksDataFile
		{
			get 
			{
				// The local location is joined by plain concatenation, so it must end with a
				// directory separator.
				return (localFrameworkDataLocation + SL.FrameworksDataFileName);
			}
		}
	
		/// <summary>
		/// This static method looks for the file in the subdirectories named after
		/// IDEPreferredUILanguages, in the given directory and each of its parents.
		/// caveat: IDEPreferredUILanguages may include several elements, separated by a comma.
		/// </summary>
		/// <param name="IDEPreferredUILanguages">IOTAService.IDEPreferredUILanguages</param>
		/// <param name="Directory">Base resource directory</param>
		/// <param name="File">The given file</param>
		/// <returns>The localized path</returns>
		private static string GetLocalePath(string IDEPreferredUILanguages, string Directory, string File)
		{
			//parse the locales ( could be more than one)
			string[] localeArray = IDEPreferredUILanguages.Split(',');
			
			//Check if ending char of Directory is terminating char, if it is
			//strip it off.
			string currentDirectory = Directory;
			// An empty Directory makes this index throw, so the master location must be non-empty
			// before MasterFrameworksDataFile is read with the IDE service present.
			if(Directory[Directory.Length-1] == Path.DirectorySeparatorChar)
			{
				currentDirectory = Path.GetDirectoryName(Directory);
			}
			
			string newPath = "";
			
			//Outer loop slides down a directory at a time
			//ie, Build the base path of base names of resources
			while(currentDirectory != "")
			{					
				//Inner loop iterates through the different language
				//directories and checking for the file's existance	
				foreach(string locale in localeArray)
				{
					// Languages are split on commas without trimming. With Directory C:\App\Data
					// and languages de,fr, the first pass tries the file under de and then fr
					// inside C:\App\Data. The next pass, with newPath holding Data, tries
					// C:\App\de\Data and then C:\App\fr\Data.
					string path = currentDirectory+Path.DirectorySeparatorChar+locale+Path.DirectorySeparatorChar+newPath+Path.DirectorySeparatorChar+File;
					if(System.IO.File.Exists(path))
					{
						//We've found a language specific form...
						return path;						
					}
				}
				
				string testDirectory = currentDirectory;
				currentDirectory = Path.GetDirectoryName(currentDirectory);

				//If the parent directory is the same as this one,
				//we've reached the root directory. Get outta here!
				if(currentDirectory == testDirectory)
				{
					break;
				}
								
				// Prepends the level just left, so the folder names passed so far stay below the
				// locale folder at each higher level.
				newPath = Path.GetFileName(testDirectory)+Path.DirectorySeparatorChar+newPath;
			}
			
			//If we didn't find any language specific file,
			//return the default file.
			return Path.Combine(Directory, File);
		}
		
		public static string MasterFrameworksDataFile
		{
			get 
			{
				IOTAService service = (IOTAService)BorlandIDE.GetService(typeof(IOTAService));
				// Without the IDE service, no localized search is made and the master path is
				// plain concatenation.
				if (service != null)
					return GetLocalePath(service.IDEPreferredUILanguages, masterFrameworkDataLocation, SL.FrameworksDataFileName);
				else
					return (masterFrameworkDataLocation + SL.FrameworksDataFileName);
			}
		}

		public static IOTAModuleServices ModuleServices
		{
			get
			{
				return (IOTAModuleServices) BorlandIDE.GetService(typeof(IOTAModuleServices));
			}
		}

		public static XmlSerializer FrameworkListSerializer 
		{
			get 
			{
				return new XmlSerializer(typeof(FrameworkList), new Type[]{typeof(UnitTestFramework)});
			}
		}

		public static bool PersonalitySupportsFramework(string personalityName, string frameworkName) 
		{
			IUnitTestFramework framework = GetUnitTestFramework(frameworkName);
			
			// Loads the frameworks if needed; the result is false when the name is unknown or the
			// personality differs in an exact, case-sensitive comparison.
			if ((framework != null) && framework.OutputPersonality.Equals(personalityName)) 
			{
				return true;
			} 
			else
			{
				return false;
			}
		}

		public static string GetDefaultFrameworkForPersonality(string personalityName)
		{
			// The first matching framework in file order wins; an empty string means none matches.
			foreach (IUnitTestFramework framework in SupportedFrameworks)
			{
				if (framework.OutputPersonality.Equals(personalityName)) 
				{
					return framework.Name;
				}
			}
			return string.Empty;
		}

		public static IUnitTestFramework GetUnitTestFramework(string frameworkName)
		{
			foreach (UnitTestFramework framework in SupportedFrameworks)
			{
				// Returns the cached object itself, so changes to it are seen by later callers and
				// are saved by the next WriteFrameworkDataFile.
				if (framework.Name == frameworkName) 
				{
					return framework;
				}
			}
			return null;
		}

		public static void SetFrameworkDataFileLocations(string master, string local)
		{
			masterFrameworkDataLocation = master;
			localFrameworkDataLocation = local;
		}

		public static void ReadFrameworkDataFile(string fileName)
		{
			TextReader reader = new StreamReader(fileName);

			XmlReaderSettings settings = new XmlReaderSettings();
			// With no resolver, the reader fetches no external DTDs or entities.
			settings.XmlResolver = null;
			try
			{
				XmlReader xmlReader = XmlReader.Create(reader, settings);
				// Relies on frameworks already existing, which SupportedFrameworks ensures by calling
				// NewFrameworkList first; the list read here replaces the previous contents entirely.
				frameworks.List = (FrameworkList) FrameworkListSerializer.Deserialize(xmlReader);
			}
			finally
			{
				reader.Close();
			}
		}

		public static void WriteFrameworkDataFile(string fileName) 
		{
			TextWriter writer = new StreamWriter(fileName);
			
			FrameworkListSerializer.Serialize(writer, frameworks.List);
			
			writer.Close();
		}

		public static UnitTestProperties GetUnitTestProperties()
		{
			return new UnitTestProperties();
		}

		public static UnitTestGenerator GetUnitTestGenerator()
		{
			return new UnitTestGenerator();
		}

		public static UnitTestUnit ParseUnit(string unitUnderTest)
		{
			return new UnitTestUnit(unitUnderTest);
		}

		public static UnitTestFrameworks NewFrameworkList() 
		{
			frameworks = new UnitTestFrameworks();
			return frameworks;
		}

		public static UnitTestFrameworks SupportedFrameworks
		{
			get
			{
				if (frameworks == null)
				{
					// Creating the wrapper first gives ReadFrameworkDataFile a target for the
					// deserialized list.
					NewFrameworkList();

					try
					{
						// if the frameworks data file exists and is newer than the 
						//	main file or the master file .. it wins.
						// Otherwise, load frameworks from the main framework file 
						//	(overriding those settings already loaded) 
						if (File.Exists(FrameworksDataFile) &&
							(File.GetLastWriteTime(FrameworksDataFile) > File.GetLastWriteTime(MasterFrameworksDataFile)))
						{
							// The local file is used only when it is strictly newer than the master
							// file.
							ReadFrameworkDataFile(FrameworksDataFile);
						}
						else 
						{
							// Rewriting the local file gives it a newer time stamp, so later sessions
							// take the local copy until the master file changes.
							ReadFrameworkDataFile(MasterFrameworksDataFile);
						
							// write the loaded frameworks to the data file
							WriteFrameworkDataFile(FrameworksDataFile);
						}
					}
					catch
					{
						// A failed load keeps no empty list, so the next access loads again.
						frameworks = null;
						throw;
					}

				}
				return frameworks;
			}
		}

		public static IUnitTestProjectSettings UnitTestProjectSettings
		{
			get 
			{
				// Created once and shared; nothing here loads it from a file.
				if (projectSettings == null) 
				{
					projectSettings = new UnitTestProjectSettings();
				}
				return projectSettings;
			}
		}
	}
}
