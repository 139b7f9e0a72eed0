/*
 * An extension method that derives the explorer actions a repository node supports. The actions
 * depend on whether the node is the node with ID 1 and on whether its type counts as folder-like.
 */
using Sysworx.Runtime.Wrappers.ELOIndexServerBS.Objects;
using System;

namespace ECMCommander.Interfaces
{
    public static class ELORepositoryNodeUIHelper
    {
        static bool IsFolderLike(ELORepositoryNode repNode)
        {
            // A null node counts as not folder-like.
            return repNode != null && (repNode.Type < 254 || repNode.Type == 9999);
        }

        public static ExplorerActions GetSupportedExplorerActions(this ELORepositoryNode repNode)
        {
            ExplorerActions e = ExplorerActions.None;

            // The node with ID 1 never gets Delete, ChangeColor or SendAsLink. A folder-like node
            // with ID 1 gets only NewFolder, ChangeSortMode and NewDocument.
            if (repNode.ID != 1)
            {
                e |= ExplorerActions.Delete;
                e |= ExplorerActions.ChangeColor;
                e |= ExplorerActions.SendAsLink;
            }

            //Folder-like
            if (IsFolderLike(repNode))
            {
                e |= ExplorerActions.NewFolder;
                e |= ExplorerActions.ChangeSortMode;
                e |= ExplorerActions.NewDocument;
            }
            else //non-folder like
            {
                e |= ExplorerActions.SendAsPDF;
            }
            return e;
        }
    }
}
