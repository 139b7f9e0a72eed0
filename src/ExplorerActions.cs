using System;

namespace ECMCommander.Interfaces
{
    /// <summary>
    /// Enumeration of actions an explorer can perform.
    /// </summary>
    [Flags]
    public enum ExplorerActions
    {
        /// <summary>
        /// Nothing
        /// </summary>
        None = 0,
        /// <summary>
        /// Create new folder dialog
        /// </summary>
        NewFolder = 1,
        /// <summary>
        /// Delete
        /// </summary>
        Delete = 2,
        /// <summary>
        /// Changing color list
        /// </summary>
        ChangeColor = 4,
        /// <summary>
        /// Changing sort mode
        /// </summary>
        ChangeSortMode = 8,
        /// <summary>
        /// Has the ability to send objects as links (email creation)
        /// </summary>
        SendAsLink = 16,
        /// <summary>
        /// Has the ability to send objects as PDF (email creation)
        /// </summary>
        SendAsPDF = 32,
        /// <summary>
        /// New Document.
        /// </summary>
        NewDocument = 64,
        /// <summary>
        /// SendToPostbox
        /// </summary>
        SendToPostbox = 128,
        /// <summary>
        /// WorkflowForward
        /// </summary>
        WorkflowForward = 256,
        /// <summary>
        /// WorkflowAccept
        /// </summary>
        WorkflowAccept = 512,
        /// <summary>
        /// Print document
        /// </summary>
        PrintDocument = 1024,
        /// <summary>
        /// Clip pages
        /// </summary>
        ClipPages = 2048,
        /// <summary>
        /// Workflow handoff
        /// </summary>
        WorkflowHandoff = 4096,
        /// <summary>
        /// Workflow delegate
        /// </summary>
        WorkflowDelegate = 8192,
        /// <summary>
        /// Workflow postpone
        /// </summary>
        WorkflowPostpone = 16384,
        /// <summary>
        /// Workflow show
        /// </summary>
        WorkflowShow = 32768,
        /// <summary>
        /// Discard Changes
        /// </summary>
        DiscardChanges = 65536,
        /// <summary>
        /// WorkflowFormShow
        /// </summary>
        WorkflowFormShow = 131072,
        /// <summary>
        /// AutoStorage
        /// </summary>
        AutoStorage = 262144
    }
}
