/*
 * Event arguments carrying a byte count that is set once in the constructor and read through
 * BytesTransferred.
 */
using System;
namespace ElnoVio.Net
{
	public class TransferProgressEventArgs : EventArgs
	{
		private readonly int bytesTransferred;

		public int BytesTransferred => bytesTransferred;

	    public TransferProgressEventArgs(int bytesTransferred)
		{
			this.bytesTransferred = bytesTransferred;
		}
	}
}
