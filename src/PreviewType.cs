/*
 * Combinable preview-kind flags that are powers of two, so Image | Text equals 9.
 */
using System;

namespace ECMCommander.Interfaces
{
	[Flags]
	public enum PreviewType
	{
		None = 0,
		Image = 1,
		Office = 2,
		Video = 4,
		Text = 8
	}
}
