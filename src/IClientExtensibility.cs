/*
 * Declares startup and shutdown hooks, each receiving the host application interface.
 */
namespace ECMCommander.Interfaces
{
	public interface IClientExtensibility
	{
		void OnStartup(IClientApplication clientApp);
		void OnShutdown(IClientApplication clientApp);
	}
}
