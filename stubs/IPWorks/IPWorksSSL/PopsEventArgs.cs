// Stand-ins for the event arguments of nsoftware.IPWorksSSL.Pops, with the members PopRetriever.Connection.cs reads.
using System;

namespace nsoftware.IPWorksSSL
{
	public class PopsConnectionStatusEventArgs : EventArgs
	{
		internal PopsConnectionStatusEventArgs(string connectionEvent, string description) { ConnectionEvent = connectionEvent; Description = description; }

		public string ConnectionEvent { get; }

		public string Description { get; }
	}

	public class PopsStartTransferEventArgs : EventArgs { }

	public class PopsEndTransferEventArgs : EventArgs { }

	public class PopsTransferEventArgs : EventArgs
	{
		internal PopsTransferEventArgs(long bytes, int percent, string text) { BytesTransferred = bytes; PercentDone = percent; Text = text; }

		public long BytesTransferred { get; }

		public int PercentDone { get; }

		public string Text { get; }
	}

	public class PopsPITrailEventArgs : EventArgs
	{
		internal PopsPITrailEventArgs(int direction, string message) { Direction = direction; Message = message; }

		public int Direction { get; }

		public string Message { get; }
	}
}
