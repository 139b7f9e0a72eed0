using System.Windows.Forms;

namespace ECMCommander.Interfaces
{
	/// <summary>
	/// interface describes basic properties to be provided by an object being hosted in an explorer site (i.e. "ECMCommander.exe")
	/// </summary>
	public interface IExplorerSite
	{
		/// <summary>
		/// The explorer that currently has focus.
		/// </summary>
		IExplorer ActiveExplorer {get;}
	}
}
