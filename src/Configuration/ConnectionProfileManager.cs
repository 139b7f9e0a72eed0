namespace ECMCommander.Configuration
{
    /// <summary>
    /// Manages the client's connection profiles; the host hands it out through
    /// IClientApplication.ProfileManager.
    /// </summary>
    public class ConnectionProfileManager
    {
    }
}
