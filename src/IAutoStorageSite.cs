/*
 * Declares a site that hands out its storage sources as an array.
 */
using ECMCommander.Interfaces;

namespace ECMCommander.Interfaces
{
	public interface IAutoStorageSite
	{
		IAutoStorageSource[] GetSourceList();
	}
}
