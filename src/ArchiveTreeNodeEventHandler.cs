using System;
using Sysworx.Runtime.Wrappers.ELOIndexServerBS.Objects;

namespace ECMCommander.Interfaces
{
    /// <summary>
    /// Delegate for a node event of the ArchiveTree.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="repNode">The corresponding repository node.</param>
    public delegate void ArchiveTreeNodeEventHandler(object sender, ELORepositoryNode repNode);
}
