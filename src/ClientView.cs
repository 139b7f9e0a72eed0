using System.Windows.Forms;

namespace ECMCommander.Interfaces
{
    /// <summary>
    /// A view that a plug-in registers with the client through IClientApplication.RegisterView.
    /// </summary>
    public class ClientView
    {
        /// <summary>
        /// Gets or sets the control that shows the view.
        /// </summary>
        public Control Control { get; set; }

        /// <summary>
        /// Gets or sets where the view is docked.
        /// </summary>
        public ClientViewDock Dock { get; set; }

        /// <summary>
        /// Gets or sets what the client shows and expands with the view.
        /// </summary>
        public ClientViewMode Mode { get; set; }
    }
}
