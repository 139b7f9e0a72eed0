/*
 * Declares a source of file icons at the requested width and height, returned as an untyped
 * object.
 */
using System;

namespace ECMCommander.Interfaces
{
	public interface IImageProvider
	{
		Object GetFileIcon(String fileName, Int32 width, Int32 height);
	}
}
