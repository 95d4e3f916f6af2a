/*
 * Implements the configuration side of SmtpSender. The setters store the server, port,
 * authentication flag, user and password in fields and return 0, and the message to send is held
 * in one EmailWrapper that both getters hand back.
 */
using System.Net.Mail	;
using System.Runtime.InteropServices	;
using MailStore	;
using nsoftware	.	IPWorksSSL	;
using nsoftware	.	IPWorks	;
using System.Windows.Forms	;
namespace	ApimailCore
{
	internal	partial	class	SmtpSender	:	SmtpSenderBase
	{
		public	override	int	getEmail(ref	EmailWrapper	email)
		{
			email=this.email;
			return	0;
		}
		public	override	int	setEmail(EmailWrapper	email)
		{
			// Stores a new EmailWrapper built from the argument, not the argument itself.
			this.email=new	EmailWrapper	(email);
			return	0;
		}
		public	override	int	setEmailEml(string	eml)
		{
			email=new	EmailWrapper	(true);
			// Returns the status from initFromEml, the only setter here whose result is not always
			// 0.
			return	email	.	initFromEml	(eml,eml	.	Length);
		}
		public	override	void	sendThr(object	thrPrm)
		{
			// Ignores its argument and discards the result of send.
			send();
		}
		public	override	int	setSmtpSrv(string	server)
		{
			smtpServer=server;
			return	0;
		}

		public	override	int	setUseSmtpAuth([MarshalAs(UnmanagedType.U1)]bool	useAuth)
		{
			useSmtpAuth=useAuth;
			return	0;
		}
		public	override	int	setSmtpPort(int	port)
		{
			smtpPort=port;
			return	0;
		}
		public	override	int	setSmtpUser(string	user)
		{
			smtpUser = user;
			return 0;
		}
		public	override	int	setSmtpPassword(string	password)
		{
			smtpPassword = password;
			return 0;
		}
		public	override	string	getErrorString()
		{
			return	errorString;
		}
		public	override	int	getEmailObj(ref	EmailWrapper	email)
		{
			// Returns the same stored reference as getEmail.
			email = this.email;
			return	0;
		}
		private	string	stringField1;

		private	string	stringField2;

		private	string	stringField3;

		private	string	stringField4;

		private	string	stringField5;

		private	string	stringField6;

		private	string	smtpServer;

		private	string	smtpUser;

		private	string	smtpPassword;

		private	int	smtpPort;

		private	bool	useSmtpAuth;

		private	nsoftware	.	IPWorksSSL	.	Smtps	smtpClient;

		private	nsoftware	.	IPWorksSMIME	.	Mime	mime;

		private	string	errorString;

		private	EmailWrapper	email;
	}
}
