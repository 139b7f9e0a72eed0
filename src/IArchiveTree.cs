using Sysworx.Runtime.Wrappers.ELOIndexServerBS.Objects;
using log4net;
using Sysworx.Runtime.Wrappers.ELOIndexServerBS;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace ECMCommander.Interfaces
{
    /// <summary>
    /// Interface for an archive tree.
    /// </summary>
    public interface IArchiveTree : IRepositoryExplorer
    {
        #region Public Properties

        /// <summary>
        /// Returns the path for user selection in the treeview
        /// </summary>
        string ArcPath { get; }

        /// <summary>
        /// Activates CheckBox
        /// </summary>
        bool CheckBoxes { get; set; }

        /// <summary>
        /// Multiple selection mode activation
        /// </summary>
        bool EnableMultiSelect { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether drag drop functionality is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        bool EnableDragDrop { get; set; }

        /// <summary>
        /// Gets or sets the root object id.
        /// </summary>
        /// <value>The root object id.</value>
        string RootObjectID { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show documents.
        /// </summary>
        /// <value><c>true</c> if [show documents]; otherwise, <c>false</c>.</value>
        bool ShowDocuments { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Expands archive tree to root folder
        /// </summary>
        void Expand();

        /// <summary>
        /// Goes to the id.
        /// </summary>
        /// <param name="id">The id.</param>
        void GotoId(string id);

        /// <summary>
        /// Handles the drag drop.
        /// </summary>
        /// <param name="tnode">The tree node.</param>
        /// <param name="e">The E.</param>
        void HandleDragDrop(TreeNode tnode, DragEventArgs e);

        #endregion Public Methods

        /// <summary>
        /// The object color list used by the tree.
        /// </summary>
        ELOColorList ColorList { get; set; }

        /// <summary>
        /// Gets or sets the image list.
        /// </summary>
        /// <value>The image list.</value>
        ImageList ImageList { get; set; }

        /// <summary>
        /// The mask identifier used by the tree.
        /// </summary>
        string FolderMaskID { get; set; }

        /// <summary>
        /// Occurs , when a node is double clicked.
        /// </summary>
        event ArchiveTreeNodeEventHandler NodeDoubleClick;
    }
}
