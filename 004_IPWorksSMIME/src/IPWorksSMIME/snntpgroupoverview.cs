/*
 * Carries one article's overview data as read-only event arguments: article number, subject,
 * sender, date, message ID, references, size, line count and remaining headers. Each public
 * property returns an internal field, so values can be filled only from within this assembly;
 * unset strings stay null and unset counts stay 0.
 */
using System;
using nsoftware.core.j2cs;

namespace nsoftware.IPWorksSMIME {
	public class SnntpGroupOverviewEventArgs : EventArgs {		
		public int ArticleNumber { get { return _ArticleNumber; } }
		internal int _ArticleNumber = 0;
		public string Subject { get { return _Subject; } }
		internal string _Subject = null;
		public string From { get { return _From; } }
		internal string _From = null;
		public string ArticleDate { get { return _ArticleDate; } }
		internal string _ArticleDate = null;
		public string MessageId { get { return _MessageId; } }
		internal string _MessageId = null;
		public string References { get { return _References; } }
		internal string _References = null;
		public int ArticleSize { get { return _ArticleSize; } }
		internal int _ArticleSize = 0;
		public int ArticleLines { get { return _ArticleLines; } }
		internal int _ArticleLines = 0;
		public string OtherHeaders { get { return _OtherHeaders; } }
		internal string _OtherHeaders = null;
		
		public SnntpGroupOverviewEventArgs() {}
	}
}
