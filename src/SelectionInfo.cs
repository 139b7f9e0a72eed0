using System.Collections.ObjectModel;
using Sysworx.Runtime.Wrappers.ELOIndexServerBS.Objects;

namespace ECMCommander.Interfaces
{
    /// <summary>
    /// The Class SelectionInfo contains information about selected objects, e.g. of an explorer.
    /// </summary>
    public class SelectionInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionInfo"/> class.
        /// </summary>
        public SelectionInfo()
        {
            // Starts empty so callers can add items at once; the public setter can still replace
            // it, including with null.
            Objects = new ObservableCollection<SelectionObject>();
        }

        /// <summary>
        /// Gets or sets the selected objects.
        /// </summary>
        /// <value>The objects.</value>
        public ObservableCollection<SelectionObject> Objects { get; set; }
    }

    /// <summary>
    /// The Class SelectionObject represents a single selected archive object, e.g. an archive node or workflow object.
    /// </summary>
    public class SelectionObject
    {
        /// <summary>
        /// Gets or sets the ELO workflow diagram.
        /// </summary>
        /// <value>The WF diagram.</value>
        public ELOWorkflowDiagram WFDiagram { get; set; }
        /// <summary>
        /// Gets or sets the ELO Repository node.
        /// </summary>
        /// <value>The rep node.</value>
        public ELORepositoryNode RepNode { get; set; }
        /// <summary>
        /// Gets or sets the ELO workflow node.
        /// </summary>
        /// <value>The WF node.</value>
        public ELOWorkflowNode WFNode { get; set; }
    }
}
