namespace ElnoVio.Net
{
    /// <summary>
    /// It starts at 1, so default(SecureState), which is 0, matches neither member.
    /// </summary>
    internal enum SecureState
    {
        /// <summary>
        /// Connection is in plain-text mode.
        /// </summary>
        PlainText = 0x01,

        /// <summary>
        /// Connection is in secure mode.
        /// </summary>
        Secure = 0x02,
    }
}
