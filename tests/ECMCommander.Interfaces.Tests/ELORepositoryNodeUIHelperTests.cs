/*
 * Checks GetSupportedExplorerActions, an extension on ELORepositoryNode, against the node's ID and
 * Type. Folder types (1, 253, 9999) give the folder actions, and document types (254, 300) give
 * SendAsPDF. ID 1 never gets Delete, ChangeColor or SendAsLink, while IDs 12 to 14 do. A null node
 * throws NullReferenceException.
 */
using System;
using ECMCommander.Interfaces;
using Sysworx.Runtime.Wrappers.ELOIndexServerBS.Objects;
using Xunit;

namespace ECMCommander.Interfaces.Tests
{
    public class ELORepositoryNodeUIHelperTests
    {
        const ExplorerActions FolderActions = ExplorerActions.NewFolder | ExplorerActions.ChangeSortMode | ExplorerActions.NewDocument;
        const ExplorerActions NodeActions = ExplorerActions.Delete | ExplorerActions.ChangeColor | ExplorerActions.SendAsLink;

        /// <summary>
        /// Type 253 is the highest value below 254, so it is the last folder type before the
        /// document range.
        /// </summary>
        [Theory]
        [InlineData(1, 1, FolderActions)]
        [InlineData(12, 253, NodeActions | FolderActions)]
        [InlineData(13, 9999, NodeActions | FolderActions)]
        [InlineData(14, 254, NodeActions | ExplorerActions.SendAsPDF)]
        [InlineData(1, 300, ExplorerActions.SendAsPDF)]
        public void ActionsFollowTheNodesIdAndType(int id, int type, ExplorerActions expected)
        {
            ELORepositoryNode node = new ELORepositoryNode() { ID = id, Type = type };

            Assert.Equal(expected, node.GetSupportedExplorerActions());
        }

        [Fact]
        public void ANullNodeThrows()
        {
            // Being an extension method, the call reaches its body with a null node, and that body
            // fails by dereferencing it.
            Assert.Throws<NullReferenceException>(() => ((ELORepositoryNode)null).GetSupportedExplorerActions());
        }
    }
}
