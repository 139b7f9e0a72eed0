using ECMCommander.Configuration;
using System;
using System.Data.Common;
using System.ComponentModel;

namespace ECMCommander.Interfaces
{
    /// <summary>
    /// Contains the keywording tree configuration
    /// </summary>
    public class KeywordingTreeSettings
    {
    }

    /// <summary>
    /// Keywording tree settings - DB
    /// </summary>
    public class KeywordingTreeDBSettings : KeywordingTreeSettings
    {
        public KeywordingTreeDBSettings()
        {
            // Created here so DBSettings is not null on a new instance.
            this.DBSettings = new DBSettings();
        }
        public DBSettings DBSettings { get; set; }
    }

    /// <summary>
    /// A keywording tree item
    /// </summary>
    public class KeywordingTreeItem : INotifyPropertyChanged
    {
        string m_caption;
        /// <summary>
        /// BindingList relays each item's PropertyChanged as an ItemChanged ListChanged event, so
        /// edits to Caption or Id reach bound controls.
        /// </summary>
        KeywordingTreeItemCollection m_children = new KeywordingTreeItemCollection();
        string m_id;

        /// <summary>
        /// Raised on every set, even when the value is unchanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public KeywordingTreeItemCollection Children
        {
            // The reference is read-only, but the collection itself stays mutable.
            get { return m_children; }
        }

        /// <summary>
        /// Gets/sets the caption for the item
        /// </summary>
        public string Caption
        {
            get { return m_caption; }
            set
            {
                m_caption = value;
                if (this.PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Caption"));
            }
        }

        /// <summary>
        /// Gets/sets the id for this item (held in the database linking table)
        /// </summary>
        public string Id {
            get { return m_id; }
            set {
                m_id = value;
                if (this.PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Id"));
            } 
        }

    }

    /// <summary>
    /// Collection of key word tree items
    /// </summary>
    public class KeywordingTreeItemCollection : BindingList<KeywordingTreeItem>
    {
    }

    /// <summary>
    /// Base class for tree providers
    /// </summary>
    public abstract class KeywordingTreeProvider : IDisposable
    {
        ///<summary>
        /// Must be implemented in a derived class to return the tree items
        /// </summary>
        /// <param name="parentId"></param>
        public abstract KeywordingTreeItemCollection GetItems(string parentId);

        /// <summary>
        /// Disposes the provider
        /// </summary>
        public virtual void Dispose()
        {
        }
    }

    /// <summary>
    /// Reads a specification tree from a database
    /// </summary>
    public class KeywordingTreeDBProvider : KeywordingTreeProvider
    {
        KeywordingTreeDBSettings m_settings;
        public KeywordingTreeDBProvider(KeywordingTreeDBSettings settings)
        {
            this.m_settings = settings;
        }

        /// <summary>
        /// Returns the items below parentId, or the top level items when it is null. Their
        /// children stay empty: ask GetItems(item.Id) for the next level.
        /// </summary>
        public override KeywordingTreeItemCollection GetItems(string parentId)
        {
            KeywordingTreeItemCollection col = new KeywordingTreeItemCollection();
            DbProviderFactory factory = DbProviderFactories.GetFactory(m_settings.DBSettings.ProviderName);

            using (DbConnection connection = factory.CreateConnection())
            {
                connection.ConnectionString = m_settings.DBSettings.ConnectionString;
                connection.Open();
                using (DbCommand command = connection.CreateCommand())
                {
                    // The table is the one in KeywordingTree.sql.
                    if (parentId == null)
                        command.CommandText = "SELECT Id, Caption FROM KeywordingTree WHERE ParentId IS NULL";
                    else
                    {
                        command.CommandText = "SELECT Id, Caption FROM KeywordingTree WHERE ParentId = @parentId";
                        DbParameter parameter = command.CreateParameter();
                        parameter.ParameterName = "@parentId";
                        parameter.Value = parentId;
                        command.Parameters.Add(parameter);
                    }
                    using (DbDataReader reader = command.ExecuteReader())
                        while (reader.Read())
                            col.Add(new KeywordingTreeItem() { Id = Convert.ToString(reader[0]), Caption = Convert.ToString(reader[1]) });
                }
            }
            return col;
        }
    }
}
