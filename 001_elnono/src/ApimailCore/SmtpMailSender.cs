/*
 * Holds one MailStore.EmailWrapper as the outgoing message and hands it back by reference. The
 * message is set either by copying a given wrapper or by parsing EML text. sendThr ignores its
 * argument and calls send.
 */
using System;
using MailStore;

namespace ApimailCore
{
	partial class SmtpMailSender : SmtpSenderBase
	{
		private string setting1;

		private string setting2;

		private string setting3;

		private string setting4;

		private string setting5;

		private string setting6;

		private string errorString;

		/// <summary>
		/// Null until setEmail or setEmailEml runs, and each of those calls replaces it; getEmail
		/// and getEmailObj both return this same reference.
		/// </summary>
		private MailStore.EmailWrapper email;

		private string setting7;

		public override int getEmail(ref MailStore.EmailWrapper b)
		{
			b = this.email;
			return 0;
		}

		public override int setEmail(MailStore.EmailWrapper b)
		{
			this.email = new MailStore.EmailWrapper(b);
			return 0;
		}

		public override int setEmailEml(string b)
		{
			this.email = new MailStore.EmailWrapper(true);
			// The whole string length is passed as the size, and the initFromEml result becomes
			// this method's status code.
			return this.email.initFromEml(b, b.Length);
		}

		public override void sendThr(object b)
		{
			this.send();
		}

		public override string getErrorString()
		{
			return this.errorString;
		}

		public override int getEmailObj(ref MailStore.EmailWrapper b)
		{
			b = this.email;
			return 0;
		}

		public override int setSmtpSrv(string b)
		{
			return 0;
		}

		public override int setUseSmtpAuth(bool b)
		{
			return 0;
		}

		public override int setSmtpPort(int b)
		{
			return 0;
		}

		public override int setSmtpUser(string b)
		{
			return 0;
		}

		public override int setSmtpPassword(string b)
		{
			return 0;
		}

		private string sanitizeFileName(string b)
		{
			// Each listed character becomes an underscore, so "a:b?.eml" gives "a_b_.eml"; b must
			// not be null.
			string text = b.Replace("*", "_");
			text = text.Replace("<", "_");
			text = text.Replace(">", "_");
			text = text.Replace(":", "_");
			text = text.Replace("/", "_");
			text = text.Replace("\\", "_");
			text = text.Replace("|", "_");
			text = text.Replace("?", "_");
			return text;
		}
	}
}
