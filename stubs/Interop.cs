/*
 * Stand-in for the IDE's API (Borland.Studio.Interop). The IDE marks its COM wrappers of modules
 * with IInteropModule; the stand-in's modules are no COM wrappers and don't implement it.
 */
namespace Borland.Studio.Interop
{
	public interface IInteropModule
	{
	}
}
