namespace WeldeTra.FTPS.Common
{
    /// <summary>
    /// Defines the file transfer mode.
    /// </summary>
    public enum ETransferMode
    {
        /// <summary>
        /// ASCII ANSI text encoding.
        /// </summary>
        ASCII,
        /// <summary>
        /// No text encoding.
        /// </summary>
        Binary
    }
}
