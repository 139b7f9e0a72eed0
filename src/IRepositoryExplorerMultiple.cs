/*
 * Extends the repository explorer with a selection count and an array of the selected nodes.
 */
using System;
using Sysworx.Runtime.Wrappers.ELOIndexServerBS.Objects;

namespace ECMCommander.Interfaces
{
	public interface IRepositoryExplorerMultiple : IRepositoryExplorer, IExplorer
	{
		Int32 SelectedCount { get; }
		ELORepositoryNode[] GetSelectedNodes();
	}
}
