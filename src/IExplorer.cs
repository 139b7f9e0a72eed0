/*
 * Declares an explorer contract with item actions, a check for which actions are supported, and
 * item-level events.
 */
using System.Windows.Forms;

namespace ECMCommander.Interfaces
{
	/// <summary>
	/// Handler signature that passes the affected item as a plain object alongside the sender.
	/// </summary>
	public delegate void ItemEventHandler(object sender, object selectedItem);
	public interface IExplorer
	{
		string FileName{get;}
		void Delete();
		void NewFolder();
		bool SupportsAction(ExplorerActions action);
		ExplorerActions SupportedActions{get;}
		int RowCount{get;}
		event ItemEventHandler QueryUnloadItem;
		event ItemEventHandler SelectedItemChanged;
	}
}
