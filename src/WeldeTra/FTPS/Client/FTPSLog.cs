namespace WeldeTra.FTPS.Client
{
    /// <summary>
    /// Parameters for the LogCommand event.
    /// </summary>
    public delegate void LogCommandEventHandler(object sender, WeldeTra.FTPS.Common.LogCommandEventArgs args);
    /// <summary>
    /// Parameters for the LogServerReply event.
    /// </summary>
    public delegate void LogServerReplyEventHandler(object sender, WeldeTra.FTPS.Common.LogServerReplyEventArgs args);
}
