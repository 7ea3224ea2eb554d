/*
 * Wraps a Socket so the same Connect, Accept, Send and Receive calls work over plain TCP or over
 * TLS. The secure flag picks the path: when it is set, reads and writes go through an SslStream
 * that CheckSslStream builds once over the socket. That stream's client-certificate callback comes
 * from ClientCertificateMode, so the mode must be set before the stream is first built;
 * ServerCertificateValidationMode is read later, during the handshake. AuthenticateAsClient after
 * a connection, AcceptSecure and the secure connect path each set the flag. A timeout in
 * milliseconds, where -1 means none, bounds plain connects and receives, and the Begin/End pairs
 * run the blocking calls through delegates.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;

namespace ElnoVio.Net
{
    internal class SocketEx : IDisposable
    {
		#region Private Types

		/// <summary>
		/// Signatures matching Accept, the public Connect and ConnectAndAuthenticate, so the
		/// Begin/End pairs can invoke them asynchronously.
		/// </summary>
		private delegate SocketEx AcceptDelegate();
		private delegate void ConnectDelegate(EndPoint endpoint);
		private delegate void ConnectAndAuthenticateDelegate(EndPoint endpoint,
			string targetHost);

		#endregion

		#region Private Fields

		private Socket sock;
		/// <summary>
		/// Null until CheckSslStream runs; Close and Dispose set it back to null.
		/// </summary>
		private SslStream sslStream;
		private readonly AcceptDelegate AcceptInvoker;
		private readonly ConnectDelegate ConnectInvoker;
		private readonly ConnectAndAuthenticateDelegate ConnectAndAuthenticateInvoker;
		/// <summary>
		/// In UseLocalCertificateCollection mode the first entry here is offered to the server, and
		/// the parameterless AuthenticateAsServer uses the first entry as the server certificate.
		/// </summary>
		private readonly X509CertificateCollection clientCertificates =
			new X509CertificateCollection();
		private ServerCertificateValidationMode validationMode;
		private ClientCertificateMode clientCertMode;
		/// <summary>
		/// When true, Send and Receive use the SslStream instead of the raw socket; the
		/// AuthenticateAsServer overloads alone do not set it.
		/// </summary>
		private bool secure;
		/// <summary>
		/// Error code of the SocketException thrown when a timed connect expires; Receive treats
		/// the same code as a timeout and returns -1.
		/// </summary>
		public const int CONNECTION_TIMEOUT_ERROR = 10035;
		private bool disposed;
        /// <summary>
        /// Milliseconds for connect waits and ReceiveTimeout, where -1 leaves both unbounded;
        /// accepted sockets inherit it.
        /// </summary>
        private int timeout;


        #endregion

        #region Public Events

        /// <summary>
        /// Raised only in ManualValidationThroughValidationEvent mode; a handler decides the
        /// outcome by setting Allow on the arguments.
        /// </summary>
        public event EventHandler<CertificateValidationEventArgs>
			ValidateServerCertificate;

		#endregion

		#region Public Properties

		/// <summary>
		/// These forward to the socket, so after Dispose, which nulls it, they throw
		/// NullReferenceException.
		/// </summary>
		public AddressFamily AddressFamily => sock.AddressFamily;

		public bool Connected => sock.Connected;

		public EndPoint LocalEndPoint => sock.LocalEndPoint;

		public EndPoint RemoteEndPoint => sock.RemoteEndPoint;

		public X509CertificateCollection ClientCertificates => clientCertificates;

		public ClientCertificateMode ClientCertificateMode
		{
			get { return clientCertMode; }
			set { clientCertMode = value; }
		}

		public ServerCertificateValidationMode ServerCertificateValidationMode
		{
			get { return validationMode; }
			set { validationMode = value; }
		}

		public LocalCertificateSelectionCallback LocalCertificateSelectionCallback
		{
			get;
			set;
		}

		/// <summary>
		/// Null until the SslStream exists, for example on a plain connection.
		/// </summary>
		public X509Certificate RemoteCertificate => sslStream == null ? null :
			sslStream.RemoteCertificate;

		public X509Certificate LocalCertificate => sslStream == null ? null :
			sslStream.LocalCertificate;

		public bool IsAuthenticated => sslStream != null && sslStream.IsAuthenticated;

		public bool IsEncrypted => sslStream != null && sslStream.IsEncrypted;

		public bool IsSigned => sslStream != null && sslStream.IsSigned;

		public bool IsMutuallyAuthenticated => sslStream != null &&
			sslStream.IsMutuallyAuthenticated;

		public SslStream InternalSslStream => sslStream;

		public Socket InternalSocket => sock;

        #endregion

        #region Protected Methods

        protected virtual void OnValidateServerCertificate(object sender,
			CertificateValidationEventArgs e)
		{
			ValidateServerCertificate?.Invoke(sender, e);
		}

		/// <summary>
		/// Returns null when no callback is assigned.
		/// </summary>
		protected virtual X509Certificate DoLocalCertificateSelection(object sender,
			string targetHost, X509CertificateCollection localCertificates,
			X509Certificate remoteCertificate, string[] acceptableIssuers)
		{
			return LocalCertificateSelectionCallback?.Invoke(sender, targetHost,
				localCertificates, remoteCertificate, acceptableIssuers);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// SslStream calls this during the handshake, and the result decides whether the server
		/// certificate is accepted.
		/// </summary>
		private bool DoServerCertificateValidation(object sender,
			X509Certificate certificate, X509Chain chain,
			SslPolicyErrors sslPolicyErrors)
		{
			switch(validationMode)
			{
				case ServerCertificateValidationMode.AllowAny:
					return sslPolicyErrors == SslPolicyErrors.None;

				// The handler's Allow value becomes the result.
				case ServerCertificateValidationMode.
					ManualValidationThroughValidationEvent:
					var e = new CertificateValidationEventArgs(certificate, chain,
						sslPolicyErrors);
					OnValidateServerCertificate(sender, e);
					return e.Allow;

				// Rejects only a name mismatch and ignores chain errors; the next mode does the
				// reverse.
				case ServerCertificateValidationMode.RequireMatchingNames:
					return !((sslPolicyErrors & SslPolicyErrors.RemoteCertificateNameMismatch)
						== SslPolicyErrors.RemoteCertificateNameMismatch);

				case ServerCertificateValidationMode.RequireNoChainErrors:
					return !((sslPolicyErrors & SslPolicyErrors.RemoteCertificateChainErrors)
						== SslPolicyErrors.RemoteCertificateChainErrors);

				// Rejects when a chain error or a name mismatch is present; any other value or
				// combination falls through to default and is rejected.
				case ServerCertificateValidationMode.RequireMatchingNames |
					ServerCertificateValidationMode.RequireNoChainErrors:
					return !(
						((sslPolicyErrors & SslPolicyErrors.RemoteCertificateChainErrors)
							== SslPolicyErrors.RemoteCertificateChainErrors)
					||
						((sslPolicyErrors & SslPolicyErrors.RemoteCertificateNameMismatch)
							== SslPolicyErrors.RemoteCertificateNameMismatch)
					);

				default:
					return false;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Uses TLS 1.2, 1.1 and 1.0, an empty certificate collection and no revocation check.
		/// </summary>
		public void AuthenticateAsClient(string targetHost)
		{
			AuthenticateAsClient(targetHost, new X509CertificateCollection(),
				SslProtocols.Tls12 | SslProtocols.Tls11 | SslProtocols.Tls, false);
		}

		public void AuthenticateAsClient(string targetHost,
			X509CertificateCollection clientCertificates,
			SslProtocols enabledProtocols, bool checkCertRevocation)
		{
			CheckSslStream();
			// In that case secure stays unchanged, so Send and Receive keep using the plain
			// socket.
			if(!sock.Connected)
				return; //can not authenticate what is not there
			//prevent SslStream multiple-call exception
			if(!sslStream.IsAuthenticated)
			{
				sslStream.AuthenticateAsClient(targetHost, clientCertificates,
					enabledProtocols, checkCertRevocation);
			}
			// Set even when the stream was already authenticated, which switches Send and Receive
			// to TLS.
			secure = true;
		}

		/// <summary>
		/// Takes the first certificate in ClientCertificates as the server certificate; if the
		/// collection is empty it passes a new, empty X509Certificate.
		/// </summary>
		public void AuthenticateAsServer()
		{
			var serverCert = new X509Certificate();
			foreach(X509Certificate cert in clientCertificates)
			{
				serverCert = cert;
				break;
			}
			AuthenticateAsServer(serverCert);
		}

		public void AuthenticateAsServer(X509Certificate serverCertificate)
		{
			CheckSslStream();
			sslStream.AuthenticateAsServer(serverCertificate);
		}

		public void AuthenticateAsServer(X509Certificate serverCertificate,
			bool clientCertificateRequired, SslProtocols enabledProtocols,
			bool checkCertRevocation)
		{
			CheckSslStream();
			sslStream.AuthenticateAsServer(serverCertificate,
				clientCertificateRequired, enabledProtocols, checkCertRevocation);
		}

		/// <summary>
		/// Runs Accept through the delegate; EndAccept returns the accepted wrapper or rethrows the
		/// exception Accept raised.
		/// </summary>
		public IAsyncResult BeginAccept(AsyncCallback callback, object @object)
		{
			return AcceptInvoker.BeginInvoke(callback, @object);
		}

		public SocketEx EndAccept(IAsyncResult result)
		{
			return AcceptInvoker.EndInvoke(result);
		}

        /// <summary>
        /// Wraps the accepted socket in a new SocketEx with the same timeout, replacing the socket
        /// that wrapper's constructor made; certificate modes, certificates and event handlers are
        /// not carried over.
        /// </summary>
        public SocketEx Accept()
        {

            return new SocketEx(timeout) { sock = sock.Accept() };
        }

        /// <summary>
        /// Performs the server handshake before returning, then sets secure so the new wrapper's
        /// Send and Receive use TLS.
        /// </summary>
        public SocketEx AcceptSecure(X509Certificate serverCertificate)
        {
            var s = new SocketEx(timeout) { sock = sock.Accept() };
            s.AuthenticateAsServer(serverCertificate);
            s.secure = true;
            return s;
        }

        public void Bind(EndPoint localEP)
		{
			sock.Bind(localEP);
		}

		/// <summary>
		/// Runs the plain Connect(EndPoint) asynchronously; EndConnect rethrows any exception it
		/// raised.
		/// </summary>
		public IAsyncResult BeginConnect(EndPoint endpoint, AsyncCallback callback,
			object @object)
		{
			return ConnectInvoker.BeginInvoke(endpoint, callback, @object);
		}

		public void EndConnect(IAsyncResult result)
		{
			ConnectInvoker.EndInvoke(result);
		}

		public void Connect(EndPoint endpoint)
		{
			Connect(endpoint, false);
		}

		/// <summary>
		/// The secure path connects with no timeout. The plain path, when a timeout is set, starts
		/// an asynchronous connect and waits up to that many milliseconds.
		/// </summary>
		private void Connect(EndPoint endpoint, bool secure)
		{
			if(endpoint == null) throw new ArgumentNullException(
				nameof(endpoint));
			try
			{

                if (secure)
                {
                    sock.Connect(endpoint);
                }
                else if (this.timeout != -1)
                {
                    var connectResult = sock.BeginConnect(endpoint, null, null);
                    if (!connectResult.AsyncWaitHandle.WaitOne(this.timeout, true))
                    {
                        this.sock.Close();
                        // The socket is already closed, so this instance cannot connect again
                        // after a timeout.
                        throw new SocketException(CONNECTION_TIMEOUT_ERROR);
                    }
                    sock.EndConnect(connectResult);
                }
                else
                {
                    sock.Connect(endpoint);
                }

			}
			catch(SocketException e)
			{
				// Any other socket error is replaced by a general Exception that drops the
				// original error code; the timeout error is rethrown unchanged.
				if(e.ErrorCode != CONNECTION_TIMEOUT_ERROR) throw new
					Exception("The host failed to connect");
				throw;
			}
			if(!secure) return;
			// The parameter hides the field, hence this.secure; the SslStream is built now so
			// AuthenticateAsClient can use it.
			this.secure = secure;
			CheckSslStream();
		}

		public IAsyncResult BeginConnectAndAuthenticate(EndPoint endpoint,
			string targetHost, AsyncCallback callback, object @object)
		{
			return ConnectAndAuthenticateInvoker.BeginInvoke(endpoint, targetHost,
				callback, @object);
		}

		public void EndConnectAndAuthenticate(IAsyncResult result)
		{
			ConnectAndAuthenticateInvoker.EndInvoke(result);
		}

		/// <summary>
		/// Requires a non-empty host name for the handshake; it connects on the secure path and
		/// then authenticates.
		/// </summary>
		public void ConnectAndAuthenticate(EndPoint endpoint, string targetHost)
		{
			if(endpoint == null) throw new ArgumentNullException(nameof(endpoint));
			if(string.IsNullOrEmpty(targetHost)) throw new ArgumentNullException(
				nameof(targetHost));
			Connect(endpoint, true);
			AuthenticateAsClient(targetHost);
		}

		/// <summary>
		/// The SslStream was built with leaveInnerStreamOpen set to true, so the socket is closed
		/// explicitly; unlike Dispose, this keeps the socket reference.
		/// </summary>
		public void Close()
		{
			sock.Close();
			if(sslStream == null) return;
			sslStream.Close();
			sslStream.Dispose();
			sslStream = null;
		}

		/// <summary>
		/// Runs once, and later calls do nothing; it nulls the socket, so afterwards any member
		/// that uses it throws.
		/// </summary>
		public void Dispose()
		{
			if(!disposed)
			{
				if(sock != null)
				{
					sock.Close();
				}
				sock = null;
				if(sslStream != null)
				{
					sslStream.Dispose();
					sslStream = null;
				}
				disposed = true;
				GC.SuppressFinalize(this);
			}
		}

		public void Listen(int backlog)
		{
			sock.Listen(backlog);
		}

		public int Receive(byte[] buffer)
		{
			if(buffer == null) throw new ArgumentNullException(nameof(buffer));
			return Receive(buffer, 0, buffer.Length, SocketFlags.None);
		}

		public int Receive(byte[] buffer, int start, int length,
			SocketFlags flags)
		{
			if(buffer == null) throw new ArgumentNullException(nameof(buffer));
			// Example: a 10-byte buffer with start 8 and length 4 fails because 8 > 10 - 4.
			if(start > buffer.Length - length)
				throw new ArgumentException("start and length conflicting");
			if(length < 0)
				throw new ArgumentException("length must be greater than 0");
			// The TLS path applies neither the flags nor the timeout.
			if(secure)
			{
                CheckSslStream();
                return sslStream.Read(buffer, start, length);
            }
            else
			{
                try
                {
                    // Set on every call, so each receive waits at most the timeout in
                    // milliseconds.
                    if (this.timeout != -1)
                        sock.ReceiveTimeout = this.timeout;

                    int rc = 0;

                    try
                    {
                        rc = sock.Receive(buffer, start, length, flags);
                    }
                    catch (SocketException se)
                    {
                        // Returns -1 instead of a byte count for this code, so callers must check
                        // for it as well as for 0, which Socket.Receive returns once the peer has
                        // closed.
                        if (se.ErrorCode == SocketEx.CONNECTION_TIMEOUT_ERROR)
                            return -1;
                        else
                            throw new Exception(se.Message);
                    }

                    return rc;
                }
				catch(SocketException e) {throw new Exception(e.Message);}
            }
        }

		public void Send(byte[] buffer)
		{
			Send(buffer, 0, buffer.Length, SocketFlags.None);
		}

		public void Send(byte[] buffer, int start, int length, SocketFlags flags)
		{
			if(buffer == null) throw new ArgumentNullException(nameof(buffer));
			if(start > buffer.Length - length)
				throw new ArgumentException("start and length conflicting");
			if(length < 0)
				throw new ArgumentException("length must be greater than 0");
			// As in Receive, the TLS path ignores the flags.
			if(secure)
			{
				CheckSslStream();
				sslStream.Write(buffer, start, length);
				return;
			}
			try
			{
				sock.Send(buffer, start, length, flags, out _);
			}
			catch(SocketException e) {throw new Exception(e.Message);}
		}

		#endregion

		#region Private Helper Methods

		/// <summary>
		/// Builds the SslStream at most once, over a NetworkStream on the socket with
		/// leaveInnerStreamOpen set to true; the client-certificate mode chosen here lasts for the
		/// stream's life.
		/// </summary>
		private void CheckSslStream()
		{
			if(sslStream != null) return;
			switch(clientCertMode)
			{
				case ClientCertificateMode.UseLocalMYCert:
					sslStream = new SslStream(new NetworkStream(sock), true,
						DoServerCertificateValidation,
						delegate //(complicated with 5 args so I inlined it)
						{
						    // Opens the current user's personal store read-only and offers its
						    // first certificate, or null when the store is empty.
						    var currentUsersCertStore = new X509Store(
						        StoreName.My, StoreLocation.CurrentUser);
						    currentUsersCertStore.Open(OpenFlags.ReadOnly);
						    var certificates = currentUsersCertStore.Certificates;
						    foreach (var x509Certificate2 in certificates)
						        //return the first one available
						        return x509Certificate2;
						    return null;
						});
					break;
				case ClientCertificateMode.UseLocalCertificateCollection:
					// Offers the first entry of ClientCertificates as it stands at handshake time,
					// or null when the collection is empty.
					sslStream = new SslStream(new NetworkStream(sock), true,
						DoServerCertificateValidation,
						(sender, targetHost, localCertificates, remoteCertificate,
							acceptableIssuers) =>
							(ClientCertificates.Count > 0 ? ClientCertificates[0] : null));
					break;
				case ClientCertificateMode.None:
				default:
					// With no selection callback, SslStream chooses from the collection passed to
					// the handshake.
					sslStream = new SslStream(new NetworkStream(sock), true,
						DoServerCertificateValidation);
					break;
			}
		}

		#endregion

		#region Constructor

        /// <summary>
        /// Creates an IPv4 TCP stream socket.
        /// </summary>
        public SocketEx(int timeout) :
           this(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp, timeout)
        {
        }

        public SocketEx(AddressFamily addressFamily, SocketType socketType, ProtocolType protocolType, int timeout)
		{
			sock = new Socket(addressFamily, socketType, protocolType);
			// Binding the delegate to the public Connect(EndPoint) means BeginConnect always takes
			// the plain path.
			AcceptInvoker = Accept;
			ConnectInvoker = Connect;
			ConnectAndAuthenticateInvoker = ConnectAndAuthenticate;
            this.timeout = timeout;
        }

		#endregion
    }
}
