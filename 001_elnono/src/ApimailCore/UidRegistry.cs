using System	;
using System.Xml	;
namespace	ApimailCore
{
	internal	partial	class	UidRegistry
	{
		// Enregistre la liste des UID : <uids><mail uid="" date=""/></uids>
		public	int	SaveUidFile(string	path)
		{
			// listLock guards uids and dates; the finally block always releases it.
			listLock	.	WaitOne	();
			try
			{
				XmlWriterSettings	settings=new	XmlWriterSettings();
				settings.Indent=true;
				using	(XmlWriter	writer=XmlWriter	.	Create	(path,settings))
				{
					writer	.	WriteStartElement	("uids");
					for	(int	index=0;index<uids.Count;index++)
					{
						writer	.	WriteStartElement	("mail");
						writer	.	WriteAttributeString	("uid",(string)uids[index]);
						// Round-trip "o" format, so the date reads back unchanged.
						writer	.	WriteAttributeString	("date",((DateTime)dates[index]).ToString("o"));
						writer	.	WriteEndElement	();
					}
					writer	.	WriteEndElement	();
				}
				// Cleared only after a complete write; on failure the pending additions are kept.
				addedUids	.	Clear	();
				addedDates	.	Clear	();
				return	0;
			}
			catch	(Exception)
			{
				return	-1;
			}
			finally
			{
				listLock	.	Release	();
			}
		}

		// Position de l'UID (et sa date), -1 si inconnu
		public	int	LookupUid(string	uid,ref	System	.	ValueType	date)
		{
			listLock	.	WaitOne	();
			// Exact, case-sensitive string match.
			int	index=uids	.	IndexOf	(uid);
			if	(index>=0)
			{
				date=(System	.	ValueType	)dates[index];
			}
			listLock	.	Release	();
			return	index;
		}
	}
}
