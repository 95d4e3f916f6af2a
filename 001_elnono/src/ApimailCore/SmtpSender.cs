using System;
using System.Threading;
using MailStore;
using nsoftware.IPWorksSSL;
namespace	ApimailCore
{
	internal	partial	class	SmtpSender
	{
		// 0 = en clair, 1 = chiffré APICRYPT v1 (dllapi)
		public	int	CryptVersion;
		// S/MIME signé, chiffré pour les destinataires (clefs de la session de l'email)
		public	bool	SmimeSign,SmimeCrypt;

		public	SmtpSender()
		{
			smtpClient=new	Smtps();
			// Port 25 until setSmtpPort is called.
			smtpPort=25;
		}

		// Envoi du message : chiffrement APICRYPT v1 s'il est demandé, EML, SMTP avec le serveur, le port et l'authentification du compte
		public	override	int	send()
		{
			errorString="";
			if	(email==null)
			{
				errorString="Aucun message à envoyer";
				return	-1;
			}
			try
			{
				// Steps run in order APICRYPT, S/MIME sign, S/MIME encrypt. Returns -1 no message,
				// -2 APICRYPT, -4 sign, -5 encrypt, -3 any exception.
				if	(CryptVersion==1 && email.crypt(1)!=0)
				{
					errorString="Chiffrement APICRYPT impossible (clef absente ?)";
					return	-2;
				}
				if	(SmimeSign && email.crypt(2)!=0)
				{
					errorString="Signature S/MIME impossible (certificat ou clef privée ?)";
					return	-4;
				}
				if	(SmimeCrypt && email.crypt(3)!=0)
				{
					errorString="Chiffrement S/MIME impossible (certificat d'un destinataire absent ?)";
					return	-5;
				}
				email.generateEml();
				string	eml="",from="",to="",cc="",bcc="";
				email.getEml(ref	eml);
				email.getEmailFrom(ref	from);
				email.getEmailTo(ref	to);
				email.getEmailCC(ref	cc);
				email.getEmailBCC(ref	bcc);
				// Split at the first blank line: "A: b\r\n\r\nHi" gives headers "A: b\r\n" and
				// body "Hi"; with no blank line, everything is headers and the body is empty.
				int	split=eml.IndexOf("\r\n\r\n",StringComparison.Ordinal);
				smtpClient.MailServer=smtpServer;
				smtpClient.MailPort=smtpPort;
				// Credentials go out only when authentication is enabled.
				smtpClient.User=useSmtpAuth?smtpUser:"";
				smtpClient.Password=useSmtpAuth?smtpPassword:"";
				smtpClient.From=from;
				smtpClient.SendTo=to;
				smtpClient.Cc=cc;
				smtpClient.BCc=bcc;
				smtpClient.MessageHeadersString=split<0?eml:eml.Substring(0,split+2);
				smtpClient.MessageText=split<0?"":eml.Substring(split+4);
				smtpClient.Send();
				return	0;
			}
			catch	(ThreadAbortException)
			{
				// Abort propagates instead of being turned into -3.
				throw;
			}
			catch	(Exception	ex)
			{
				errorString=ex.Message;
				return	-3;
			}
		}
	}
}
