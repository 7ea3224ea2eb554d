namespace WeldeTra.FTPS.Common
{
    /// <summary>
    /// Defines the encoding for the file transfer.
    /// </summary>
    public enum ETextEncoding
    {
        /// <summary>
        /// ASCII is 0, so a field that is never set means ASCII.
        /// </summary>
        ASCII,
        UTF8
    }
}
