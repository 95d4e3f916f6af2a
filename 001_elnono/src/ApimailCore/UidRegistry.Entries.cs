/*
 * Keeps a registry of message UIDs and their dates in parallel lists guarded by a one-slot
 * semaphore, and loads entries from an XML file of mail elements. Entries added through AddUid go
 * both into the main lists and into addedUids and addedDates. Entries loaded from file go only
 * into the main lists.
 */
using System	;
using System.IO	;
using System.Collections	;
using System.Diagnostics	;
using System.Xml	;
using System.Threading	;
using System.Windows.Forms	;
namespace	ApimailCore
{
	internal	partial	class	UidRegistry
	{
		private	ArrayList	uids;

		private	ArrayList	dates;

		private	ArrayList	addedDates;

		private	ArrayList	addedUids;

		private	Semaphore	listLock;

		public	UidRegistry()
		{
			InitializeLists();
		}

		public	int	InitializeLists()
		{
			uids=new	ArrayList();
			dates=new	ArrayList();
			addedDates=new	ArrayList();
			addedUids=new	ArrayList();
			// A semaphore with one slot works as a mutex; calling InitializeLists again replaces
			// every list and the lock itself.
			listLock=new	Semaphore(1,1);
			return	0;
		}

		public	int	AddUidWithCurrentTime(string	uid)
		{
			DateTime	now=DateTime	.	Now;
			AddUid(uid,(System	.	ValueType	)now);
			return	0;
		}

		public	int	AddUid(string	uid,System	.	ValueType	date)
		{
			listLock	.	WaitOne	();
			uids	.	Add	((object	)uid);
			dates	.	Add	((object	)date);
			addedUids	.	Add	((object	)uid);
			addedDates	.	Add	((object	)date);
			listLock	.	Release	();
			return	0;
		}

		public	int	AddUidIfNew(string	uid)
		{
			System	.	ValueType	date=null;
			date=(System	.	ValueType	)DateTime	.	Now;
			// Adds the UID when LookupUid returns anything other than -1, using the date LookupUid
			// may have filled in, or else the current time.
			if	(LookupUid(uid,ref	date)!= - (1))
			{
				AddUid(uid,date);
			}
			return	0;
		}

		public	int	LoadUidFile(string	path)
		{
			try
			{
				listLock	.	WaitOne	();
				XmlReader	reader=XmlReader	.	Create	(path);
				while	(reader	.	Read	())
				{
					if	(reader	.	NodeType == XmlNodeType	.	Element)
					{
						string	dateText;
						System	.	ValueType	date;
						string	name=null;
						name=reader	.	Name;
						if	(string	.	Compare	(name,"mail")== 0)
						{
							string	uid=null;
							uid=reader	.	GetAttribute	("uid");
							dateText=reader	.	GetAttribute	("date");
							// DateTime.Parse uses the current culture, so the file's dates must be
							// in a format this machine can read.
							date=(System	.	ValueType	)DateTime	.	Parse	(dateText);
							uids	.	Add	((object	)uid);
							dates	.	Add	((object	)date);
						}
					}
				}
				reader	.	Close	();
				listLock	.	Release	();
			}
			catch	(FileNotFoundException)
			{
				// On a missing or unreadable file, the lock is released before SaveUidFile writes
				// the current lists to path; entries read before an error stay in the lists.
				listLock	.	Release	();
				SaveUidFile(path);
			}
			catch	(Exception	ex)
			{
				Debug	.	Print	(ex	.	ToString	());
				listLock	.	Release	();
				SaveUidFile(path);
			}
			return	0;
		}
	}
}
