/*
 * Defines the contract for SMTP senders: the message is set as a wrapper or as EML text, server
 * settings are given one by one, send returns an int status, and sendThr takes an object so it can
 * run as a thread start.
 */
using System.Net.Mail	;
using System.Runtime.InteropServices	;
using MailStore	;
using nsoftware.IPWorksSSL;
using nsoftware.IPWorks;
using System.Windows.Forms;
namespace	ApimailCore
{
	internal	abstract	class	SmtpSenderBase
	{
		public	SmtpSenderBase()
		{
		}

		public	abstract	int	setEmail(EmailWrapper	email);

		public	abstract	int	getEmail(ref	EmailWrapper	email);

		public	abstract	int	setEmailEml(string	eml);

		public	abstract	int	setSmtpSrv(string	server);

		public	abstract	int	setSmtpPort(int	port);

		public	abstract	int	setUseSmtpAuth([MarshalAs(UnmanagedType.U1)]bool	useAuth);

		public	abstract	int	setSmtpUser(string	user);

		public	abstract	int	setSmtpPassword(string	password);

		public	abstract	string	getErrorString();

		public	abstract	int	send();

		public	abstract	void	sendThr(object	thrPrm);

		public	abstract	int	getEmailObj(ref	EmailWrapper	email);
	}
}
