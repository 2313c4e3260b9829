/*
 * Stand-in for the IDE's API (Borland.Globalization): the IDE's localized string lookup, which
 * System.Resources.ResourceManager does here.
 */
using System.Reflection;
using System.Resources;

namespace Borland.Globalization
{
	public class ResourceStringManager : ResourceManager
	{
		public ResourceStringManager(string baseName, Assembly assembly) : base(baseName, assembly)
		{
		}
	}
}
