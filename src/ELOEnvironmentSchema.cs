namespace ECMCommander.Interfaces
{
    /// <summary>
    /// Enumeration containing supported ELO path schemas.
    /// </summary>
    public enum ELOEnvironmentSchema
    {
        /// <summary>
        /// JavaClient is 0, so it is the default value of this enum.
        /// </summary>
        JavaClient = 0,
        WindowsClient = 1,
        DigitalOffice = 2,
    }
}
