using System;

namespace ECMCommander.Interfaces
{
    /// <summary>
    /// Enumeration for client's view docking.
    /// </summary>
    public enum ClientViewDock
    {
        /// <summary>
        /// Default.
        /// </summary>
        Default,
        /// <summary>
        /// Left docked
        /// </summary>
        Left,
        /// <summary>
        /// Right docked
        /// </summary>
        Right,
        /// <summary>
        /// Bottom docked
        /// </summary>
        Bottom,
    }

    /// <summary>
    /// Client's view modes. Can be combined.
    /// </summary>
    [Flags]
    public enum ClientViewMode
    {
        /// <summary>
        /// Nothing to show and expand.
        /// </summary>
        None = 0,
        /// <summary>
        /// Show archive tree.
        /// </summary>
        ShowArchiveTree = 1
    }
}
