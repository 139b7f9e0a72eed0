/*
 * Declares a COM-visible viewer contract under a fixed GUID. File, page, rotation, zoom and print
 * settings are all read/write properties, and all are short values except the string file name.
 */
using System;
using System.Runtime.InteropServices;

namespace ECMCommander.Interfaces
{
	[Guid("959CF98A-3FE1-4025-BDE9-9245F520EAF9")]
	[ComVisible(true)]
	public interface IEloViewer
	{
		short AvailableFunctions
		{
			get;
			set;
		}
		string FileName
		{
			get;
			set;
		}
		short CurrentPage
		{
			get;
			set;
		}
		short GotoPage
		{
			get;
			set;
		}
		short NumberOfPages
		{
			get;
			set;
		}
		short PrintFile
		{
			get;
			set;
		}
		short RotateValue
		{
			get;
			set;
		}
		short ZoomValue
		{
			get;
			set;
		}
	}
}
