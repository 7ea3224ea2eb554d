/*
 * Exception type with the standard constructors, plus an AdditionalInfo property holding any
 * object the thrower attaches; the protected constructor supports serialization.
 */
using System;
using System.Runtime.Serialization;

namespace ElnoVio.Net
{
    public class FtpOperationException : Exception
    {
        public object AdditionalInfo { get; set; }
        public FtpOperationException() { }
        public FtpOperationException(string message) : base(message) { }
        public FtpOperationException(string message, Exception e) : base(message, e) { }
        protected FtpOperationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
