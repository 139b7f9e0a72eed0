using System;

namespace ECMCommander.Interfaces
{
    /// <summary>
    /// Attribute that can be assigned to a preview control to specify additional preferences.
    /// </summary>
    public class PreviewControlAttribute : Attribute
    {
        /// <summary>
        /// List of preferred extensions, separated by semicolons.
        /// </summary>
        private string m_preferredExtensions;

        /// <summary>
        /// Creates a new PreviewControlAttribute.
        /// </summary>
        /// <param name="preferredExtensions">List of preferred extensions, separated by semicolons.</param>
        public PreviewControlAttribute(string preferredExtensions = null)
        {
            // Stored exactly as given; null means no preferred extensions. The string is not split
            // or checked here.
            m_preferredExtensions = preferredExtensions;
        }

        /// <summary>
        /// Gets the list of preferred extensions, separated by semicolons.
        /// </summary>
        public string PreferredExtensions
        {
            // Callers split on semicolons themselves, e.g. "pdf;tif" yields two entries.
            get { return m_preferredExtensions; }
        }
    }
}
