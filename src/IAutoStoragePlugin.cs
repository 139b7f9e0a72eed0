/*
 * Declares a plugin hook that is handed a storage action and returns a boolean.
 */
namespace ECMCommander.Interfaces
{
	public interface IAutoStoragePlugin
	{
		bool OnStorage(IAutoStorageAction action);
	}
}
