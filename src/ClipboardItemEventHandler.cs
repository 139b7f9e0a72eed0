using System;
using Sysworx.Runtime.Wrappers.ELOIndexServerBS.Objects;

namespace ECMCommander.Interfaces
{
    /// <summary>
    /// Delegate for a clipboard item event.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="entry">The corresponding clipboard entry.</param>
    public delegate void ClipboardItemEventHandler(object sender, ELOClipboardEntry entry);
}
