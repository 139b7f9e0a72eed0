/*
 * Declares a storage source with a file name, selection and delete flags, a readable stream, and
 * deletion.
 */
using ECMCommander.Interfaces;

namespace ECMCommander.Interfaces
{
	public interface IAutoStorageSource
	{
		bool CanDelete
		{
			get;
		}
		bool Selected
		{
			get;
		}
		string FileName
		{
			get;
		}
		System.IO.Stream OpenRead();
		void Delete();
	}
}
