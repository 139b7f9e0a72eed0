/*
 * Extends the explorer with the selected repository node and its archive path, where the delimiter
 * is optional.
 */
using System;
using Sysworx.Runtime.Wrappers.ELOIndexServerBS.Objects;

namespace ECMCommander.Interfaces
{
	public interface IRepositoryExplorer : IExplorer
	{
		String GetArcPath(String delimiter = null);
		ELORepositoryNode SelectedNode { get; }
	}
}
