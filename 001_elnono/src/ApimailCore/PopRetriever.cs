using System;
using System.Collections;
using System.Text;
using System.Threading;
using Options;
using nsoftware.IPWorksSSL;
using MailStore;
namespace	ApimailCore
{
	internal	partial	class	PopRetriever
	{
		private	EmailCryptUtilsWindowsWrapper	cryptUtils;

		static	PopRetriever()
		{
			// Up to six concurrent message initialisations; the other two admit one holder at a
			// time.
			initSemaphore=new	Semaphore(6,6);
			secondSemaphore=new	Semaphore(1,1);
			thirdSemaphore=new	Semaphore(1,1);
		}

		// Relève POP3 du compte dans la boîte ; serveur "hôte" ou "hôte:port"
		public	PopRetriever(GestionOption	options,ApiV3EmailParam	account,MailGestWrapper	mailbox)
		{
			optionManager=options;
			globalOptions=options.GlobalOptions;
			emailParam=account;
			mailManager=mailbox;
			exportOptions=options.getExportOptions("biologie");
			alternateExportOptions=options.getExportOptions("pj");
			pop=new	Pops();
			// "host:port" form; a non-numeric port makes int.Parse throw, and without a port the
			// component's default stays.
			string[]	server=account.ServeurPop.Split(':');
			pop.MailServer=server[0];
			if	(server.Length>1)
			{
				pop.MailPort=int.Parse(server[1]);
			}
			pop.User=account.UserPOP;
			pop.Password=account.PasswordPOP;
			pop.OnStartTransfer+=new	Pops.OnStartTransferHandler(OnPopStartTransfer);
			pop.OnTransfer+=new	Pops.OnTransferHandler(OnPopTransfer);
			pop.OnEndTransfer+=new	Pops.OnEndTransferHandler(OnPopEndTransfer);
			pop.OnConnectionStatus+=new	Pops.OnConnectionStatusHandler(OnPopConnectionStatus);
			headerText=new	StringBuilder();
			bodyText=new	StringBuilder();
			uidRegistry=new	UidRegistry();
			messageUids=new	ArrayList();
			messageNumbers=new	ArrayList();
			messageDates=new	ArrayList();
			messagesToDelete=new	ArrayList();
			initThreads=new	ArrayList();
			retrieverId=account.UserPOP;
			cryptUtils=options.getEmailCryptUtils();
			if	(account.DelayDeleteFromServer)
			{
				// Cutoff fixed at construction: LeaveOnServerFor 14 means now minus 14 days at
				// that moment.
				deleteOlderThan((ValueType)DateTime.Now.AddDays(-account.LeaveOnServerFor));
			}
		}

		public	override	void	retrieveMail(object	state)
		{
			stopRequested=false;
			finished=false;
			retrieveThread=new	Thread(new	ThreadStart(RetrieveLoop));
			retrieveThread.Name="Thread de reception POP";
			retrieveThread.IsBackground=true;
			retrieveThread.Start();
		}

		private	void	RetrieveLoop()
		{
			int	received=0;
			try
			{
				raise_onChangeStatusText("Connexion au serveur de messagerie");
				if	(connect()!=0)
				{
					return;
				}
				// Fresh registry so UIDs are read from the file again on each run.
				uidRegistry=new	UidRegistry();
				LoadUidList("");
				totalCount=pop.MessageCount;
				// POP3 message numbers start at 1.
				for	(int	number=1;number<=totalCount && !stopRequested;number++)
				{
					pop.MessageNumber=number;
					string	uid=pop.MessageUID;
					ValueType	date=null;
					// Known UIDs are never downloaded again; only they can be queued for deletion,
					// by the date first recorded.
					if	(uidRegistry.LookupUid(uid,ref	date)>=0)
					{
						if	(deleteOlder && (DateTime)date<(DateTime)deleteOlderThanDate)
						{
							messagesToDelete.Add(number);
						}
						continue;
					}
					raise_onChangeStatusText(string.Format("Réception du message {0} sur {1}",number,totalCount));
					pendingUid=uid;
					// Retrieve fires the transfer events that fill bodyText and hand the message
					// to an init thread in OnPopEndTransfer.
					pop.RetrieveHeaders();
					headerText.Clear().Append(pop.MessageHeadersString);
					bodyText.Clear();
					pop.Retrieve();
					// Recorded and saved after each message, so an interruption does not fetch
					// earlier messages again.
					uidRegistry.AddUidWithCurrentTime(uid);
					SaveUidList(uid);
					received++;
				}
				// Deletions are issued before Disconnect; POP3 applies them only when the session
				// ends with QUIT.
				if	(deleteOlder)
				{
					deleteOldMail();
				}
				pop.Disconnect();
				connected=false;
				// Waits for every init thread so the finish event follows storage of all messages.
				foreach	(Thread	thread	in	initThreads.ToArray())
				{
					thread.Join();
				}
				initThreads.Clear();
			}
			catch	(Exception	ex)
			{
				try	{ pop.Disconnect(); } catch	(Exception) { }
				connected=false;
				// No error is reported after a stop request, since StopRetrieval may disconnect
				// under the loop.
				if	(!silentMode && !stopRequested)
				{
					raise_onRetrieveError(ex.Message);
				}
			}
			finally
			{
				// Runs on every exit, including a failed connect, so callers always receive the
				// finish event.
				finished=true;
				raise_onChangeStatusText(string.Format("{0} nouveau(x) message(s)",received));
				raise_onRetrieveFinish(received);
			}
		}

		private	void	StopRetrieval(object	state)
		{
			stopRequested=true;
			Thread	thread=retrieveThread;
			// Gives the loop 10 s to notice stopRequested, then disconnects to unblock it.
			if	(thread!=null && !thread.Join(10000))
			{
				try	{ pop.Disconnect(); } catch	(Exception) { }
			}
			connected=false;
		}

		// Initialisation d'un message reçu : texte, numéro, id du releveur ; rangé dans la boîte
		private	void	InitializeEmail(object	state)
		{
			object[]	args=(object[])state;
			string	message=(string)args[0];
			try
			{
				EmailWrapper	email=new	EmailWrapper(true);
				// cryptUtils is shared by all init threads of this retriever.
				lock	(cryptUtils)
				{
					cryptUtils.setEmail(email);
				}
				// APICRYPT v1 déchiffré, sinon en clair ou S/MIME (déchiffré, signature vérifiée)
				byte[]	data=Encoding.UTF8.GetBytes(message);
				int	result;
				// Encrypted form first, plain EML as fallback; the message is rejected only when
				// both fail.
				unsafe	{ fixed	(byte*	p=data) result=email.initFromCryptEml(p,data.Length); }
				if	(result!=0 && email.initFromEml(message,message.Length)!=0)
				{
					raise_onRetrieveError(string.Format("Message {0} illisible",args[1]));
					return;
				}
				int	count=0;
				// One holder at a time for store, save, count and export, so the count matches the
				// stored message.
				secondSemaphore.WaitOne();
				try
				{
					mailManager.putEmail(email);
					mailManager.save();
					unsafe	{ mailManager.getNumberOfMail(&count); }
					exportEmail(email,exportOptions,alternateExportOptions,globalOptions);
				}
				finally
				{
					secondSemaphore.Release();
				}
				// Passes count-1 as the new mail's position, counting from 0.
				raise_onNewMail(count-1,count);
			}
			catch	(Exception	ex)
			{
				if	(debugEnabled)
				{
					debugWindow.Log(ex.ToString());
				}
				raise_onRetrieveError(ex.Message);
			}
			finally
			{
				// Returns the slot taken in OnPopEndTransfer, on success or failure.
				initSemaphore.Release();
			}
		}
	}
}
