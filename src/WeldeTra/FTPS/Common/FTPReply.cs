namespace WeldeTra.FTPS.Common
{
    /// <summary>
    /// A server reply: its three-digit code and its text.
    /// </summary>
    public class FTPReply
    {
        public int Code { get; private set; }

        public string Message { get; private set; }

        public FTPReply(int code, string message)
        {
            Code = code;
            Message = message;
        }

        public override string ToString()
        {
            return Code + " " + Message;
        }
    }
}
