using System.ComponentModel;

namespace ECMCommander.Interfaces
{
    /// <summary>
    /// Class representing a logical list view.
    /// </summary>
    public class ListView : INotifyPropertyChanged
    {
        /// <summary>
        /// The name of current list view.
        /// </summary>
        protected string m_name;
        /// <summary>
        /// Gets or sets the name of current list view.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            // Raises PropertyChanged after every assignment, even when the new value equals the
            // old one; without subscribers nothing is raised.
            get { return m_name; }
            set
            {
                m_name = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Name"));

            }
        }
        /// <summary>
        /// The caption of current list view.
        /// </summary>
        protected string m_caption;
        /// <summary>
        /// Gets or sets the caption of current list view.
        /// </summary>
        /// <value>The caption.</value>
        public string Caption
        {
            get { return m_caption; }
            // Same rule as Name: the event fires on each set, carrying the property name "Caption"
            // so bound views refresh only that field.
            set
            {
                m_caption = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Caption"));
            }
        }
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
