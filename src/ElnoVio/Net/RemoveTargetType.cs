namespace ElnoVio.Net
{
    /// <summary>
    /// Used to differentiate between a file or directory
    /// for the Remove method.
    /// </summary>
    public enum RemoveTargetType
    {
        /// <summary>
        /// Indicates the target is a file.
        /// </summary>
        File = 0x01,

        /// <summary>
        /// Indicates the target is a directory.
		/// </summary>
		Directory = 0x02,
    }
}
