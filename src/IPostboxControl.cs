/*
 * Declares a postbox list control. Lines are selected or queried by number, and entries are read
 * as all, selected or focused. Files can be inserted, pages clipped or unclipped, and content sent
 * to the postbox, with an optional copy flag, or the postbox updated.
 */
using System;
using System.Windows.Forms;

namespace ECMCommander.Interfaces
{
	public interface IPostboxControl
	{
		void ClipPages();
		void Delete();
		void Delete(Boolean selectedOnly, Boolean showUI);
		void InsertFile(String fileName);
		void InsertFiles(String[] files);
		String FileName { get; }
		Int32 IsLineSelected(Int32 lineNo);
		Int32 LineCount { get; }
		String Path { get; set; }
		Int32 SelectLine(Int32 lineNo, Boolean launchEvent);
		Int32 SelectedCount { get; }
		void UnclipPages();
		void SelectAll();
		void SendToPostbox();
		void SendToPostbox(Boolean copy);
		void UpdatePostbox();
		IPostboxEntry FocusedEntry { get; }
		IPostboxEntry[] Entries { get; }
		IPostboxEntry[] SelectedEntries { get; }
	}
}
