namespace ElnoVio.Net
{
    /// <summary>
    /// Used to select the data connection mode.
    /// </summary>
    public enum ActivePassiveState
    {
        /// <summary>
        /// The data connection is opened in passive mode.
        /// </summary>
        Passive = 0x01,

        /// <summary>
        /// The data connection is opened in active mode.
        /// </summary>
        Active = 0x02,
    }
}
