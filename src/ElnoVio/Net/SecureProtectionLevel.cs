namespace ElnoVio.Net
{
    /// <summary>
    /// No member is 0, so default(SecureProtectionLevel) is neither Private nor Clear.
    /// </summary>
    public enum SecureProtectionLevel
    {
        /// <summary>
        /// Used to indicate Private. This implies encryption of the data channel.
        /// </summary>
        Private = 0x50,

        /// <summary>
        /// Used to indicate Clear text. No encryption of the data channel.
        /// </summary>
        Clear = 0x43,
    }
}
