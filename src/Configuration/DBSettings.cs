namespace ECMCommander.Configuration
{
    /// <summary>
    /// Database connection settings.
    /// </summary>
    public class DBSettings
    {
        /// <summary>
        /// Gets or sets the ADO.NET invariant provider name, as DbProviderFactories knows it.
        /// </summary>
        public string ProviderName { get; set; }

        /// <summary>
        /// Gets or sets the connection string handed to the provider's connection.
        /// </summary>
        public string ConnectionString { get; set; }
    }
}
