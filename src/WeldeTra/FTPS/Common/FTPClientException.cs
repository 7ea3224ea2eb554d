/*
 * Holds the event data used to log an FTP command text or a server reply, and a tree of exceptions
 * rooted at FTPException. Callers can catch every client failure with FTPException, while the
 * parse and protocol subtypes keep the raw reply text or the parsed reply that caused the error.
 */
using System;

namespace WeldeTra.FTPS.Common
{
    public class LogCommandEventArgs : EventArgs
    {
        public LogCommandEventArgs(string commandText)
        {
            this.CommandText = commandText;
        }
        public string CommandText { get; private set; }
    }

    public class LogServerReplyEventArgs : EventArgs
    {
        public LogServerReplyEventArgs(FTPReply serverReply)
        {
            this.ServerReply = serverReply;
        }
        public FTPReply ServerReply { get; private set; }
    }

    public class FTPException : Exception
    {
        /// <summary>
        /// Protected, so only subclasses can create an FTPException without a message.
        /// </summary>
        protected FTPException() : base() { }
        public FTPException(string Message) : base(Message) { }
        public FTPException(string Message, Exception innerException) : base(Message, innerException) { }
    }

    public class FTPReplyParseException : FTPException
    {
        private string replyText;

        public string ReplyText { get { return replyText; } }
        /// <summary>
        /// The message gets a prefix, while ReplyText keeps the unmodified reply for inspection.
        /// </summary>
        public FTPReplyParseException(string replyText) : base("Invalid server reply: " + replyText)
        {
            this.replyText = replyText;
        }
    }

    public class FTPProtocolException : FTPException
    {
        private FTPReply reply;

        public FTPReply Reply { get { return reply; } }
        /// <summary>
        /// reply.ToString() runs while the base message is built, so a null reply throws
        /// NullReferenceException before this exception exists.
        /// </summary>
        public FTPProtocolException(FTPReply reply) : base("Invalid FTP protocol reply: " + reply.ToString())
        {
            this.reply = reply;
        }
    }

    public class FTPOperationCancelledException : FTPException
    {
        public FTPOperationCancelledException(string Message) : base(Message) { }
    }

    public class FTPSslException : FTPException
    {
        public FTPSslException(string Message)
            : base(Message)
        {
        }

        public FTPSslException(string Message, Exception innerException)
            : base(Message, innerException)
        {
        }
    }
}
