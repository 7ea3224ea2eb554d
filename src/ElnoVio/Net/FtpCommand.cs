/*
 * Represents one FTP control-channel command as a command type, an optional argument string and
 * the reply codes expected for it, and turns it into wire text. ToString looks the type up in a
 * static table of protocol verbs. It adds a space and the arguments when there are any, and ends
 * the line with CRLF. The implicit byte[] conversion encodes that text as ASCII for sending. The
 * static constructor fills the table once, before any instance is used.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ElnoVio.Net
{
    public struct FtpCommand
    {
        /// <summary>
        /// Line terminator the control connection expects after every command.
        /// </summary>
        public const string CRLF = "\r\n";

        #region Private Static Fields

        /// <summary>
        /// Maps each listed command type to its protocol verb; it is filled once in the static
        /// constructor and only read after that.
        /// </summary>
        private static readonly Dictionary<CommandType, string> CommandTranslation;

        #endregion

        #region Private Fields

        /// <summary>
        /// Holds the encoded bytes from the byte[] conversion; the constructor sets it to null.
        /// </summary>
        private byte[] cache;
        private CommandType commandType;
        private string args;
        private short[] expectedCodes;

        #endregion

        #region Public Operators

        public CommandType CommandType
		{
			get  { return commandType; }
			set { commandType = value; }
		}

		public string CommandArgs
		{
			get { return args; }
			set { args = value; }
		}

		public short[] ExpectedReturnCodes
		{
            get { return expectedCodes; }
            set { expectedCodes = value;}
        }

        /// <summary>
        /// Leaves the expected reply codes null; set ExpectedReturnCodes afterwards if they are
        /// needed.
        /// </summary>
        public FtpCommand(CommandType commandType,
			string args) : this(commandType, args, null){}
		public FtpCommand(CommandType commandType, string args,
			short[] expectedReturnCodes)
		{
			this.commandType = commandType;
			this.args = args;
			expectedCodes = expectedReturnCodes;
			cache = null;
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Builds the wire form: Retrieve with "a.txt" gives "RETR a.txt\r\n", and Passive with
		/// null or empty args gives "PASV\r\n". A type with no entry in the table makes the lookup
		/// throw KeyNotFoundException.
		/// </summary>
		public override string ToString()
		{
			var result = new StringBuilder();
			result.Append(CommandTranslation[commandType]);
			if(!string.IsNullOrEmpty(args))
			{
				result.Append(" ");
				result.Append(args);
			}
			result.Append(CRLF);
			return result.ToString();
		}

		#endregion

		#region Static Constructor

		/// <summary>
		/// Runs once, before the type is first used, so the lookup table is ready for every
		/// ToString call.
		/// </summary>
		static FtpCommand()
		{
			var cmdTrans = new Dictionary<CommandType, string>
            {
                {CommandType.Abort, "ABOR"},
                {CommandType.Account, "ACCT"},
                {CommandType.Allocate, "ALLO"},
                {CommandType.Append, "APPE"},
                {CommandType.Auth, "AUTH"},
                {CommandType.ChangeWorkingDirectory, "CWD"},
                {CommandType.Delete, "DELE"},
                {CommandType.Features, "FEAT"},
                {CommandType.Help, "HELP"},
                {CommandType.List, "LIST"},
                {CommandType.Logout, "QUIT"},
                {CommandType.MakeDirectory, "MKD"},
                {CommandType.Mode, "MODE"},
                {CommandType.NameList, "NLST"},
                {CommandType.Noop, "NOOP"},
                {CommandType.Passive, "PASV"},
                {CommandType.Password, "PASS"},
                {CommandType.Port, "PORT"},
                {CommandType.PrintWorkingDirectory, "PWD"},
                {CommandType.Protection, "PROT"},
                {CommandType.Reinitialize, "REIN"},
                {CommandType.RemoveDirectory, "RMD"},
                {CommandType.RenameFrom, "RNFR"},
                {CommandType.RenameTo, "RNTO"},
                {CommandType.Restart, "REST"},
                {CommandType.Retrieve, "RETR"},
                {CommandType.SiteParameters, "SITE"},
                {CommandType.Size, "SIZE"},
                {CommandType.Status, "STAT"},
                {CommandType.Store, "STOR"},
                {CommandType.StoreUnique, "STOU"},
                {CommandType.StructureMount, "SMNT"},
                {CommandType.System, "SYST"},
                {CommandType.Type, "TYPE"},
                {CommandType.User, "USER"}
            };
			CommandTranslation = cmdTrans;
		}

		#endregion

		#region Implicit Operators

		/// <summary>
		/// Encodes ToString's text with Encoding.ASCII, which replaces any non-ASCII character in
		/// the arguments with '?'.
		/// </summary>
		public static implicit operator byte[](FtpCommand command)
		{
			//lazy load cached value
			if(command.cache == null)
			{
				command.cache = Encoding.ASCII.GetBytes(command.ToString());
			}
			return command.cache;
		}

		#endregion
    }
}
