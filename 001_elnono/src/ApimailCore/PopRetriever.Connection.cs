/*
 * Implements the connection side of a POP mail retriever on top of the IPWorks SSL Pops component.
 * connect opens a plain connection, and the component's transfer events collect each message's
 * body and report progress. The end-of-transfer handler waits on a static semaphore shared by all
 * instances, then hands the assembled message to a new initialization thread. deleteOldMail
 * removes the server message numbers gathered in messagesToDelete, Stop queues the stop routine on
 * the thread pool, and the UID list is loaded from and saved to the file named in the global
 * options. Errors become RetrieveError events unless silentMode is set, and are traced to the
 * debug window when debugging is on.
 */
using System;
using System.IO;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Options;
using nsoftware.IPWorks;
using nsoftware.IPWorksSSL;
using System.Data	;
using System.DirectoryServices	;
using System.Runtime.InteropServices	;
using ApimailV3	;
using MailStore	;
namespace	ApimailCore
{
	internal	partial	class	PopRetriever	:	MailRetrieverBase
	{
		private	Pops	pop;

		private	MailGestWrapper	mailManager;

		public	override	int	connect()
		{
			// Returns 0 once connected and -1 on any failure except a thread abort, which is
			// rethrown so an aborting thread is not turned into an ordinary error.
			try
			{
				pop.SSLStartMode=PopsSSLStartModes	.	sslNone	;
				pop.Timeout=120;
				pop.Connect();
				connected=true;
				return	0;
			}
			catch	(ThreadAbortException	ex)
			{
				if	(debugEnabled)
				{
					debugWindow.Log(ex	.	ToString	());
				}
				throw	ex;
			}
			catch	(IPWorksSSLPopsException)
			{
				// Errors from the POP component get a short message; other exceptions below
				// include the full exception text.
				if	(!silentMode)
				{
					raise_onRetrieveError	("Impossible de se connecter au serveur de messagerie");
				}
				connected=false;
				int result = -(1);
				return result;
			}
			catch	(Exception	ex)
			{
				if	(debugEnabled)
				{
					debugWindow.Log(ex	.	ToString	());
				}
				if	(!silentMode)
				{
					raise_onRetrieveError	(string	.	Format("Impossible de se connecter au serveur de messagerie \r\n Erreur :\r\n{0}",ex	.	ToString	()));
				}
				connected=false;
				int	result = -(1);
				return	result;
			}
		}

		public	override	void	deleteOldMail()
		{
			try
			{
				if	(debugEnabled)
				{
					debugWindow.Log("Debut supression des anciens message");
				}
				// Status text is raised only when there is something to delete; an empty list just
				// logs and skips the loop.
				if	(messagesToDelete	.	Count > 0)
				{
					raise_onChangeStatusText	("Suppression des anciens messages");
				}
				else
				{
					if	(debugEnabled)
					{
						debugWindow.Log("Rien a supprimer ");
					}
				}
				int	index=0;
				while	(index < messagesToDelete.Count	)
				{
					if	(debugEnabled)
					{
						debugWindow.Log(string	.	Format("suppression du message {0}",(int	)messagesToDelete[index]));
					}
					// The message is selected by its server number before Delete, so the list must
					// hold boxed ints that are valid numbers in this session.
					pop.MessageNumber=(int	)messagesToDelete[index];
					pop.Delete();
					// The percentage is computed before the index advances, so it never reaches
					// 100: four messages report 0, 25, 50 and 75.
					double	percent = (double	)index * 100.0	/ (double	)messagesToDelete.Count;
					raise_onChangeStatusText	(string	.	Format	("Suppression des anciens messages {0}%",(int	)percent));
					index=index+1;
				}
				if	(debugEnabled)
				{
					debugWindow.Log("fin supression des anciens message");
				}
				return;
			}
			catch	(Exception	ex)
			{
				// Any failure ends the loop without telling the caller; messages after the failing
				// one stay on the server, and the error is logged only when debugging.
				if	(debugEnabled)
				{
					debugWindow.Log(string	.	Format("Exception levée lors de la suppression :\r\n {0}",ex	.	ToString	()));
				}
			}
			return	;
		}

		public	override	unsafe	void	setOuptupObj(OutputTarget*	target)
		{
			// Stores the pointer as given; the target's lifetime stays with the caller.
			outputTarget=target;
		}

		public	override	void	Stop()
		{
			// When connected, the stop routine is always queued; otherwise it is queued only if
			// the retrieval thread exists and is still running.
			if	(connected)
			{
				if	(debugEnabled)
				{
					debugWindow.Log("Lancement du Thread d'arret");
				}
				ThreadPool.QueueUserWorkItem(new	WaitCallback(StopRetrieval));
				if	(debugEnabled)
				{
					debugWindow.Log("Lancement du Thread d'arret OK");
				}
			}
			else
			{
				// The field is read once into a local so that the null check and the IsAlive check
				// see the same thread.
				Thread	thread=retrieveThread;
				if	(thread != null && thread	.	IsAlive)
				{
					ThreadPool	.	QueueUserWorkItem	(new	WaitCallback(StopRetrieval));
					if	(debugEnabled)
					{
						debugWindow.Log("Lancement du Thread d'arret OK");
					}
				}
			}
		}
		public	override	int	deleteOlderThan(ValueType	date)
		{
			// Only records the request and the date; no message is deleted here.
			deleteOlder=true;
			deleteOlderThanDate=date;
			return	0;
		}

		public	override	bool	Debug
		{
			[param	:	MarshalAs(UnmanagedType.U1)]
			set
			{
				debugEnabled=value;
				// Turning debugging off drops the log window but leaves the trail handler
				// subscribed; OnPopPITrail checks debugEnabled before touching the window.
				debugWindow=value?new	ApimailV3	.	DebugWindow("logReceptionPop.txt"):null;
				if	(value)
				{
					pop.OnPITrail+= new	nsoftware.IPWorksSSL.Pops.OnPITrailHandler(OnPopPITrail);
				}
			}
		}

		private	string	ComputeMd5(string	text)
		{
			// Hashes the Encoding.Default bytes and prints each byte as two lower-case hex digits,
			// giving a 32-character string used only in debug traces.
			byte[]	hash = MD5	.	Create	().ComputeHash	(Encoding	.	Default	.GetBytes(text));
			StringBuilder	builder = new	StringBuilder	();
			int	index=0;
			if	(0 < hash.Length)
			{
				do
				{
					byte	value = hash[index];
					builder.Append(value.ToString("x2"));
					index=index+1;
				}while(index < hash.Length);
			}
			return builder.ToString();
		}

		private	void	OnPopTransfer(object	sender,PopsTransferEventArgs	e)
		{
			try
			{
				// Progress is raised only after more than 10024 further bytes: starting from 0,
				// the first event fires at 10025 bytes, and the threshold then moves up to that
				// count.
				if	(e.BytesTransferred > lastReportedBytes+10024)
				{
					raise_onReceiveMail	((int	)e.BytesTransferred,e.PercentDone);
					lastReportedBytes=(int	)e.BytesTransferred;
				}
				// Each transfer event carries one piece of message text, and a line break is
				// appended after each, so bodyText rebuilds the message line by line.
				bodyText.Append(e.Text);
				bodyText.AppendLine();
				return;
			}
			catch	(ThreadAbortException	ex)
			{
				if	(debugEnabled)
				{
					debugWindow.Log(ex	.	ToString	());
				}
				throw	ex;
			}
			catch	(IPWorksSSLPopsException popError)
			{
				// A component error closes the connection before it is reported.
				pop	.	Disconnect	();
				if	(!silentMode)
				{
					raise_onRetrieveError	(popError	.	ToString	());
				}
			}
			catch	(Exception	ex)
			{
				// For other errors, the UID list is written out when pendingUid differs from the
				// empty string, so the entries recorded so far reach the file.
				if	(string	.	Compare	(pendingUid,"")!= 0)
				{
					SaveUidList(pendingUid);
				}
				if	(!silentMode)
				{
					raise_onRetrieveError	(ex	.	ToString	());
				}
			}
			return;
		}

		private	void	OnPopStartTransfer(object	sender,PopsStartTransferEventArgs	e)
		{
			// Resets the progress threshold for each message, so the previous transfer's count
			// does not hold back the first report of a new one.
			lastReportedBytes=0;
		}

		private	void	OnPopEndTransfer(object	sender,PopsEndTransferEventArgs	e)
		{
			string	message = null;
			Thread	initThread = null;
			object[]	threadArgs=null;
			try
			{
				// headerText and bodyText are joined with a CRLF into the full message text passed
				// to the init thread.
				message=string	.	Format("{0}\r\n{1}",headerText,bodyText);
				retrievedCount=retrievedCount+1;
				if	(debugEnabled)
				{
					object[]	args=new	object[4];
					args[0]=retrieverId;
					args[1]=message.Length;
					args[2]="";
					args[3]=ComputeMd5(bodyText.ToString());
					debugWindow.Log(string	.	Format	("ID: {0}  --> Fin récup message taille du corps {1} , header:\r\n{2} ( md5 *{3}* ) ",args));
				}
				if	(debugEnabled)
				{
					debugWindow.Log(message);
				}
				if	(debugEnabled)
				{
					debugWindow.Log(string	.	Format("ID: {0}  --> avant Sémaphor",retrieverId));
				}
				// Waits up to 10 seconds on the semaphore shared by every instance. The WaitOne
				// result is ignored, so after a timeout the thread is started anyway.
				initSemaphore	.	WaitOne	(10000,false);
				if	(debugEnabled)
				{
					debugWindow.Log(string	.	Format("ID: {0}  --> après Sémaphor",retrieverId));
				}
				// The init thread receives the message text, the current server message number and
				// this retriever's id, in that order, and is kept in initThreads.
				initThread=new	Thread	(new	ParameterizedThreadStart(InitializeEmail));
				initThread	.	Name="initialisation email";
				initThreads	.	Add	((object	)initThread);
				threadArgs=new	object[3];
				threadArgs	[0]=message.ToString();
				threadArgs	[1]=pop.MessageNumber;
				threadArgs	[2]=retrieverId;
				try
				{
					if	(debugEnabled)
					{
						debugWindow.Log(string	.	Format("ID: {0}  --> Lancement du Thread d'init du message ( md5 *{1}* )",retrieverId,ComputeMd5(message.ToString())));
					}
					initThread	.	Start	(threadArgs);
					if	(debugEnabled)
					{
						debugWindow.Log(string	.	Format("ID: {0}  --> Lancement du Thread d'init du message OK",retrieverId));
					}
				}
				catch	(Exception	ex)
				{
					// A failed thread start is only logged; processedCount still advances.
					if	(debugEnabled)
					{
						debugWindow.Log(string	.	Format("ID: {0}  --> Erreur lors du lancement du thread d'init : exception :{1}",retrieverId,ex	.	ToString	()));
					}
				}
				processedCount=processedCount+1;
			}
			catch	(ThreadAbortException	ex)
			{
				// Every error path releases the semaphore and ignores a release that fails, such
				// as one made when the semaphore is already at its maximum count.
				try
				{
					initSemaphore	.	Release	();
				}
				catch	(Exception)
				{
				}
				throw	ex;
			}
			catch	(IPWorksSSLPopsException	popError)
			{
				try
				{
					initSemaphore	.	Release	();
				}
				catch	(Exception)
				{
				}
				pop	.	Disconnect	();
				if	(!silentMode)
				{
					raise_onRetrieveError	(popError	.	ToString	());
				}
			}
			catch	(System	.	Runtime	.	CompilerServices	.	RuntimeWrappedException	wrapped)
			{
				try
				{
					initSemaphore	.	Release	();
				}
				catch	(Exception)
				{
				}
				// RuntimeWrappedException wraps a thrown object that is not an Exception. This
				// path reports it, whereas the plain Exception path below only saves the UID list.
				if	(string	.	Compare	(pendingUid,"")!= 0)
				{
					SaveUidList(pendingUid);
				}
				if	(!silentMode)
				{
					raise_onRetrieveError	(wrapped	.	ToString	());
				}
			}
			catch	(Exception)
			{
				try
				{
					initSemaphore	.	Release	();
				}
				catch	(Exception)
				{
				}
				if	(string	.	Compare	(pendingUid,"")!= 0)
				{
					SaveUidList(pendingUid);
				}
			}
		}

		private	void	OnPopPITrail(object	sender,PopsPITrailEventArgs	e)
		{
			// Any trail line containing the POP password is logged as a fixed placeholder instead
			// of its text.
			if	(e.Message	.	Contains	(emailParam.PasswordPOP))
			{
				if	(debugEnabled)
				{
					int	direction=e.Direction;
					debugWindow.Log(string	.	Format("sens {0} : msg > MDP POP",direction	.	ToString	()));
				}
			}
			else
			{
				if	(debugEnabled)
				{
					int	direction = e.Direction;
					debugWindow.Log(string	.	Format	("sens {0} : msg > {1}",direction	.	ToString	(),e	.	Message	));
				}
			}
			return;
		}

		private	void	OnPopConnectionStatus(object	sender,PopsConnectionStatusEventArgs	e)
		{
		}

		private	void	LoadUidList(string	uid)
		{
			raise_onChangeStatusText	("Chargement de la liste des UID");
			// Loads the registry from GlobalOptions.UIDFilePath and remembers uid as pendingUid,
			// which the error handlers check before saving.
			uidRegistry.LoadUidFile(optionManager.GlobalOptions	.	UIDFilePath);
			pendingUid=uid.ToString();
		}

		private	void	SaveUidList(string	uid)
		{
			// Writes the registry to the same file the load used, then records uid as pending.
			uidRegistry.SaveUidFile(optionManager.GlobalOptions	.	UIDFilePath);
			pendingUid=uid.ToString();
		}

		protected	override	string	SanitizeFileName(string	name)
		{
			// Each of * < > : / \ | ? becomes an underscore, so a:b?.pdf becomes a_b_.pdf; all
			// other characters are kept.
			string	result = name.Replace	("*","_");
			result=result	.	Replace	("<","_");
			result=result	.	Replace	(">","_");
			result=result	.	Replace	(":","_");
			result=result	.	Replace	("/","_");
			result=result	.	Replace	("\\","_");
			result=result	.	Replace	("|","_");
			return result.Replace("?","_");
		}

		private	ApimailV3	.	DebugWindow	debugWindow;

		private	int	retrievedCount;

		private	int	lastReportedBytes;

		private	ApiV3ExportOptions	exportOptions;

		private	ApiV3ExportOptions	alternateExportOptions;

		private	unsafe OutputTarget*	savedOutputTarget;

		private	string	retrieverId;

		/// <summary>
		/// Static, so the wait in OnPopEndTransfer is shared across every PopRetriever instance.
		/// </summary>
		private	static	Semaphore	initSemaphore;

		private	static	Semaphore	secondSemaphore;

		private	static	Semaphore	thirdSemaphore;

		private	GestionOption	optionManager;

		private	ApiV3GlobalOptions	globalOptions;

		private	ApiV3EmailParam	emailParam;

		private	bool	silentMode=false;

		private	unsafe OutputTarget*	outputTarget;

		private	StringBuilder	headerText;

		private	StringBuilder	bodyText;

		/// <summary>
		/// Null until LoadUidList or SaveUidList assigns it.
		/// </summary>
		private	string	pendingUid=null;

		private	int	processedCount;

		private	int	totalCount;

		private	ArrayList	messageUids;

		private	ArrayList	messageNumbers;

		private	ArrayList	messageDates;

		/// <summary>
		/// Holds the boxed server message numbers that deleteOldMail deletes.
		/// </summary>
		private	ArrayList	messagesToDelete;

		private	UidRegistry	uidRegistry;

		private	bool	deleteOlder=false;

		private	bool	connected=false;

		private	bool	stopRequested=false;

		/// <summary>
		/// Set together with deleteOlder by deleteOlderThan.
		/// </summary>
		private	ValueType	deleteOlderThanDate=null;

		private	bool	finished=false;

		/// <summary>
		/// Receives each init thread started by OnPopEndTransfer.
		/// </summary>
		private	ArrayList	initThreads;

		private	Thread	retrieveThread=null;

		private	int	retryCount=0;
	}
}
