/*
 * Parses a raw FTP server reply into a numeric code and a flattened message, and checks the code
 * against the codes the caller expected. The constructor splits the reply on CRLF, takes the code
 * from the first line that starts with three digits, and joins each line's message text. TestCode
 * compares a code with the expected list and records a match in the validation field, which
 * IsValid reuses. CompleteLine is a static pattern that tells whether buffered text already holds
 * a whole reply.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace ElnoVio.Net
{
    public struct FtpResponse
    {
        #region Private Static Properties

        /// <summary>
        /// Matches only a full reply: a three-digit code, an optional hyphen block whose last line
        /// starts with the same code, then whitespace, text and a final CRLF. For example,
        /// "230-Hi\r\n230 Ok\r\n" matches but "230-Hi\r\n" does not; Singleline lets the hyphen
        /// block span lines.
        /// </summary>
        private static readonly Regex completeLineRegex = new Regex(@"^(?<code>\d{3})(-.*\r\n\k<code>)?\s[^\r\n]*\r\n$",
            RegexOptions.Singleline | RegexOptions.ExplicitCapture);

        #endregion

        #region Private Types

        /// <summary>
        /// Stays Unknown until a code has been compared, and becomes Valid once it matches an
        /// expected code.
        /// </summary>
        public enum ResponseValidation : byte
        {
            Unknown,
            Invalid,
            Valid,
        }

        #endregion

        #region Private Fields

        private ResponseValidation validation;
        private short responseCode;
        private short[] expectedCodes;
        private string rawResponse;
        private string responseText;
        private readonly Regex linePattern;
        #endregion

        #region Public Static Properties

        public static Regex CompleteLine => completeLineRegex;

		#endregion

		#region Public Properties

		/// <summary>
		/// False when there is no expected list or the code is 0 or 1; otherwise it reuses a
		/// recorded Valid result or runs TestCode, which records one.
		/// </summary>
		public bool IsValid
		{
			get
			{
				if(expectedCodes == null) return false;
				if(responseCode == 0 || responseCode == 1) return false;
				if(validation == ResponseValidation.Valid) return true;
				if(TestCode(responseCode, expectedCodes, ref validation)) return true;
				return false;
			}
		}

		public short ResponseCode
		{
			get { return responseCode; }
			set { responseCode = value; }
		}

		public string RawResponse
		{
			get { return rawResponse; }
			set { rawResponse = value; }
		}

		public string ResponseText
		{
			get { return responseText; }
			set { responseText = value; }
		}

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Returns false for a null or empty list and leaves validation unchanged; on a match it
        /// sets validation to Valid through the ref parameter.
        /// </summary>
        private static bool TestCode(short code, short[] expectedCodes, ref ResponseValidation validation)
		{
			if(expectedCodes == null || expectedCodes.Length == 0) return false;
			if(validation == ResponseValidation.Valid) return true;
			if(validation == ResponseValidation.Invalid) return false;
			if(validation != ResponseValidation.Unknown) return false;
			if(expectedCodes == null || expectedCodes.Length == 0) return false;
			foreach(var expected in expectedCodes)
			{
				if(expected != code) continue;
				validation = ResponseValidation.Valid;
				return true;
			}
			return false;
		}

		#endregion

		#region Constructor

		public FtpResponse(string rawResponse, params short[] expectedResponseCodes)
		{
			this.rawResponse = rawResponse;
			validation = ResponseValidation.Unknown;
			expectedCodes = expectedResponseCodes;
		    // Each line must begin with three digits; what follows the optional spaces is the
		    // message, and a leading hyphen marks a continued multi-line reply.
		    linePattern = new Regex(@"^(?<code>\d{3})(\s*(?<multiline>\-)?(?<message>.*))?$",
		        RegexOptions.Multiline | RegexOptions.ExplicitCapture);
			short code = 0;
			var messageSb = new StringBuilder();
			// Example: "150-Opening\r\n150 data\r\n" gives code 150 from the first line and text
			// "Opening data", with the hyphen adding the space between the parts; lines without a
			// leading code are skipped.
			foreach(var line in rawResponse.Split(new [] {"\r\n"}, System.StringSplitOptions.RemoveEmptyEntries))
			{
				var match = linePattern.Match(line);
				if(!match.Success) continue;
				if(code == 0 && match.Groups["code"].Success)
				{
					code = short.Parse(match.Groups["code"].Value);
					if(TestCode(code, expectedResponseCodes, ref validation))
					{
						responseCode = code;
					}
				}
				if(match.Groups["message"].Success)
				{
					messageSb.Append(match.Groups["message"]);
				}
				if(match.Groups["multiline"].Success)
				{
					messageSb.Append(" ");
				}
			}
			responseCode = code;
			responseText = messageSb.ToString();
		}

		/// <summary>
		/// Builds the raw text "code text\r\n" (226 and "Done" become "226 Done\r\n") and then
		/// parses it like any received reply.
		/// </summary>
		public FtpResponse(short responseCode, string responseText,
			params short[] expectedResponseCodes) : this(
			string.Format("{0} {1}\r\n", responseCode, responseText),
			expectedResponseCodes){}

		#endregion

		#region Overrides

		public override string ToString()
		{
			return rawResponse;
		}

        #endregion

        #region Implicit Operators

        /// <summary>
        /// Decodes the bytes as ASCII and passes no expected codes, so the resulting response
        /// reports IsValid as false.
        /// </summary>
        public static implicit operator FtpResponse(byte[] buffer) 
		{
			return new FtpResponse(Encoding.ASCII.GetString(buffer));
		}

		#endregion
    }
}
