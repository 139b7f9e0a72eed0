using System;
using System.IO;

namespace ECMCommander
{
    /// <summary>
    /// Delegate for error handling.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Information about the error event.</param>
    public delegate void ErrorOccuredHandler(object sender, ErrorEventArgs e);
}
