/*
 * Declares a storage action that carries a read-only source and settable progress text, value and
 * maximum.
 */
namespace ECMCommander.Interfaces
{
	public interface IAutoStorageAction
	{
		bool HasProgress
		{
			get;
			set;
		}
		string ProgressText
		{
			get;
			set;
		}
		int ProgressValue
		{
			get;
			set;
		}
		int ProgressMax
		{
			get;
			set;
		}
		IAutoStorageSource Source
		{
			get;
		}
	}
}
