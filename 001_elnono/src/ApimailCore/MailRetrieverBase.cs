/*
 * Serves as the base for mail retrievers. Subclasses supply the connection, retrieval, deletion
 * and stop logic. This class owns five events, for new mail ranges, transfer progress, completion,
 * errors and status text, and it also exports a stored message to disk. A subclass raises the
 * events through the protected raise_ methods and calls exportEmail on a message. exportEmail
 * writes the first body text through exportText and writes attachments directly, each under its
 * own export options. Export failures become RetrieveError events instead of exceptions, and file
 * names pass through the subclass's SanitizeFileName.
 */
using System	;
using System.IO	;
using System.Runtime.InteropServices	;
using System.Text	;
using System.Text.RegularExpressions	;
using System.Windows.Forms	;
using MailStore	;
using Options	;
namespace	ApimailCore
{
	internal	abstract	class	MailRetrieverBase
	{
		/// <summary>
		/// Subclasses return a status code; the POP subclass uses 0 for success and -1 for failure.
		/// </summary>
		public	abstract	int	connect();

		/// <summary>
		/// The single object parameter matches the ParameterizedThreadStart signature, so this can
		/// be handed directly to a thread.
		/// </summary>
		public	abstract	void	retrieveMail(object	thrPrm);

		public	abstract	void	deleteOldMail();

		/// <summary>
		/// Receives a raw pointer, so the caller must keep the pointed-to target alive while the
		/// retriever may use it.
		/// </summary>
		public	abstract unsafe	void	setOuptupObj(OutputTarget*	target);

		public	abstract	void	Stop();

		/// <summary>
		/// The date arrives boxed as ValueType; the POP subclass only records it and returns 0.
		/// </summary>
		public	abstract	int	deleteOlderThan(System	.	ValueType	date);

		/// <summary>
		/// Write-only; the U1 marshalling makes the bool cross native interop as a single byte.
		/// </summary>
		public	abstract	bool	Debug
		{
			[param	:	MarshalAs(UnmanagedType.U1)]
			set;
		}

		/// <summary>
		/// The add and remove accessors are Synchronized, so they lock on this instance and two
		/// threads subscribing at once cannot overwrite each other's combined delegate.
		/// </summary>
		public	event	RangeChangedHandler	NewMail
		{
			[System	.	Runtime	.	CompilerServices	.	MethodImpl	(System	.	Runtime	.	CompilerServices	.	MethodImplOptions	.	Synchronized	)]
			add	
			{
				newMailHandler=(RangeChangedHandler	)System	.	Delegate	.	Combine	((Delegate	)newMailHandler,(Delegate	)value);
			}
			[System	.	Runtime	.	CompilerServices	.	MethodImpl	(System	.	Runtime	.	CompilerServices	.	MethodImplOptions	.	Synchronized	)]
			remove	
			{
				newMailHandler=(RangeChangedHandler	)System	.	Delegate	.	Remove	((Delegate	)newMailHandler,(Delegate	)value);
			}
		}

		[System	.	Runtime	.	CompilerServices	.	SpecialName]
		protected	void	raise_onNewMail(int	first,int	second)
		{
			// The delegate is copied to a local before the null check, so an unsubscribe on
			// another thread between the check and the call cannot produce a null invocation;
			// every raise_ method below follows the same pattern.
			RangeChangedHandler	handler=newMailHandler;
			if	(handler != null)
			{
				handler	.	Invoke	(first,second);
			}
		}

		public	event	IndexChangedHandler	ReceiveMail
		{
			[System	.	Runtime	.	CompilerServices	.	MethodImpl	(System	.	Runtime	.	CompilerServices	.	MethodImplOptions	.	Synchronized	)]
			add	
			{
				receiveMailHandler=(IndexChangedHandler	)System	.	Delegate	.	Combine	((Delegate	)receiveMailHandler,(Delegate	)value);
			}
			[System	.	Runtime	.	CompilerServices	.	MethodImpl	(System	.	Runtime	.	CompilerServices	.	MethodImplOptions	.	Synchronized	)]
			remove	
			{
				receiveMailHandler=(IndexChangedHandler	)System	.	Delegate	.	Remove	((Delegate	)receiveMailHandler,(Delegate	)value);
			}
		}

		/// <summary>
		/// Carries transfer progress; the POP subclass passes the bytes transferred so far and the
		/// percentage reported by the mail component.
		/// </summary>
		[System	.	Runtime	.	CompilerServices	.	SpecialName]
		protected	void	raise_onReceiveMail(int	bytesTransferred,int	percentDone)
		{
			IndexChangedHandler	handler=receiveMailHandler;
			if	(handler != null)
			{
				handler	.	Invoke	(bytesTransferred,percentDone);
			}
		}

		public	event	IntHandler	RetrieveFinish
		{
			[System	.	Runtime	.	CompilerServices	.	MethodImpl	(System	.	Runtime	.	CompilerServices	.	MethodImplOptions	.	Synchronized	)]
			add	
			{
				retrieveFinishHandler=(IntHandler	)System	.	Delegate	.	Combine	((Delegate	)retrieveFinishHandler,(Delegate	)value);
			}
			[System	.	Runtime	.	CompilerServices	.	MethodImpl	(System	.	Runtime	.	CompilerServices	.	MethodImplOptions	.	Synchronized	)]
			remove	
			{
				retrieveFinishHandler=(IntHandler	)System	.	Delegate	.	Remove	((Delegate	)retrieveFinishHandler,(Delegate	)value);
			}
		}

		[System	.	Runtime	.	CompilerServices	.	SpecialName]
		protected	void	raise_onRetrieveFinish(int	result)
		{
			IntHandler	handler=retrieveFinishHandler;
			if	(handler != null)
			{
				handler	.	Invoke	(result);
			}
		}

		public	event	StringHandler	RetrieveError
		{
			[System	.	Runtime	.	CompilerServices	.	MethodImpl	(System	.	Runtime	.	CompilerServices	.	MethodImplOptions	.	Synchronized	)]
			add	
			{
				retrieveErrorHandler=(StringHandler	)System	.	Delegate	.	Combine	((Delegate	)retrieveErrorHandler,(Delegate	)value);
			}
			[System	.	Runtime	.	CompilerServices	.	MethodImpl	(System	.	Runtime	.	CompilerServices	.	MethodImplOptions	.	Synchronized	)]
			remove	
			{
				retrieveErrorHandler=(StringHandler	)System	.	Delegate	.	Remove	((Delegate	)retrieveErrorHandler,(Delegate	)value);
			}
		}

		[System	.	Runtime	.	CompilerServices	.	SpecialName]
		protected	void	raise_onRetrieveError(string	message)
		{
			StringHandler	handler=retrieveErrorHandler;
			if	(handler != null)
			{
				handler	.	Invoke	(message);
			}
		}

		public	event	TextHandler	ChangeStatusText
		{
			[System	.	Runtime	.	CompilerServices	.	MethodImpl	(System	.	Runtime	.	CompilerServices	.	MethodImplOptions	.	Synchronized	)]
			add	
			{
				changeStatusTextHandler=(TextHandler	)System	.	Delegate	.	Combine	((Delegate	)changeStatusTextHandler,(Delegate	)value);
			}
			[System	.	Runtime	.	CompilerServices	.	MethodImpl	(System	.	Runtime	.	CompilerServices	.	MethodImplOptions	.	Synchronized	)]
			remove	
			{
				changeStatusTextHandler=(TextHandler	)System	.	Delegate	.	Remove	((Delegate	)changeStatusTextHandler,(Delegate	)value);
			}
		}

		[System	.	Runtime	.	CompilerServices	.	SpecialName]
		protected	void	raise_onChangeStatusText(string	text)
		{
			TextHandler	handler=changeStatusTextHandler;
			if	(handler != null)
			{
				handler	.	Invoke	(text);
			}
		}

		private RangeChangedHandler	newMailHandler;

		private IndexChangedHandler	receiveMailHandler;

		private IntHandler	retrieveFinishHandler;

		private StringHandler	retrieveErrorHandler;

		private TextHandler	changeStatusTextHandler;

		/// <summary>
		/// Returns statusMessage, which stays null until a subclass assigns it.
		/// </summary>
		public	string	StatusText
		{
			get
			{
				return	statusMessage;
			}
		}

		protected	bool	debugEnabled=false;

		protected	string	statusMessage=null;

		[System	.	Runtime	.	CompilerServices	.	SpecialName]
		[return	:	MarshalAs(UnmanagedType.U1)]
		public	bool	IsDebugEnabled()
		{
			return	debugEnabled;
		}

		/// <summary>
		/// Each subclass decides which characters to replace; both the name suffix of exported text
		/// and attachment names go through it.
		/// </summary>
		protected	abstract	string	SanitizeFileName(string	name);

		// Exportation à la réception d'un message rangé : son texte ("biologie") et ses pièces jointes ("pj")
		protected	unsafe	void	exportEmail(EmailWrapper	email,ApiV3ExportOptions	textOptions,ApiV3ExportOptions	pjOptions,ApiV3GlobalOptions	globalOptions)
		{
			// The whole loop sits inside one try, so an exception on any part stops the export of
			// all later parts and is reported once through RetrieveError.
			try
			{
				int	count=0;
				bool	textDone=false;
				// getNumberOfPart writes through a pointer to the local count, which is why the
				// method is unsafe.
				email.getNumberOfPart(&count);
				for	(int	index=0;index<count;index++)
				{
					MailPartWrapper	part=null;
					email.getMailPart(index,ref	part);
					string	fileName="",type="",text=null;
					part.getFileName(ref	fileName);
					part.getContentType(ref	type);
					part.getText(ref	text);
					// Only the first part that has no file name and has text counts as the body;
					// later unnamed text parts are exported neither as text nor, having no name,
					// as attachments.
					if	(fileName.Length==0 && text!=null && !textDone)
					{
						textDone=true;
						if	(textOptions.AutoExport && !string.IsNullOrEmpty(textOptions.ExportPath))
						{
							exportText(text,textOptions,globalOptions.SplitEmailMultiHPRIM);
						}
					}
					else	if	(fileName.Length>0 && pjOptions.AutoExport && !string.IsNullOrEmpty(pjOptions.ExportPath)
						&& (globalOptions.ExportImageFile || !(type ?? "").StartsWith("image/",StringComparison.OrdinalIgnoreCase) && !Regex.IsMatch(fileName,@"\.(png|jpe?g|gif|bmp|tiff?)$",RegexOptions.IgnoreCase)))
					{
						// Reaching here requires a named part, attachment auto-export switched on
						// and a path set, and then either ExportImageFile or a part that is
						// neither typed image/ nor named with an image extension. Because && binds
						// tighter than ||, ExportImageFile alone lets images through. For example,
						// scan.JPG typed application/octet-stream is skipped unless
						// ExportImageFile is set, since the extension match ignores case.
						string	name=SanitizeFileName(fileName);
						string	target=Path.Combine(pjOptions.ExportPath,name);
						// With RenamePJIfExist, numbered names are tried until one is free: if
						// report.pdf and report_1.pdf exist, the part is written as report_2.pdf.
						// Without it, WriteAllBytes overwrites an existing file.
						for	(int	number=1;globalOptions.RenamePJIfExist && File.Exists(target);number++)
						{
							target=Path.Combine(pjOptions.ExportPath,string.Format("{0}_{1}{2}",Path.GetFileNameWithoutExtension(name),number,Path.GetExtension(name)));
						}
						byte[]	content=null;
						part.getDecodedContent(ref	content);
						// Creates the folder when it is missing; CreateDirectory does nothing if
						// the folder already exists.
						Directory.CreateDirectory(pjOptions.ExportPath);
						File.WriteAllBytes(target,content);
					}
					// Each part is disposed once handled, whether or not it was exported.
					part.Dispose();
				}
			}
			catch	(Exception	ex)
			{
				raise_onRetrieveError(string.Format("Exportation impossible : {0}",ex.Message));
			}
		}

		// Texte exporté sous "Resutextxxx", "Resutextxxx_<prenom>_<nom>" (lignes 3 et 2 de l'entête HPRIM) ou 8 caractères ;
		// découpé après chaque ligne ****FIN**** pour les mails HPRIM multi-résultats
		private	void	exportText(string	text,ApiV3ExportOptions	options,bool	split)
		{
			// The lookbehind splits just after each line reading ****FIN**** (trailing spaces or
			// tabs allowed) and its line break. The FIN line therefore stays with the result it
			// closes, and no text is dropped.
			string[]	results=split?Regex.Split(text,@"(?<=^\*{4}FIN\*{4}[ \t]*\r?\n)",RegexOptions.Multiline):new	string[]{text};
			Directory.CreateDirectory(options.ExportPath);
			foreach	(string	result	in	results)
			{
				// Removes leading blank lines left by the split, and skips chunks that are only
				// whitespace, such as the tail after the last FIN line.
				string	content=result.TrimStart('\r','\n');
				if	(content.Trim().Length==0)
				{
					continue;
				}
				string[]	lines=content.Split('\n');
				string	suffix="";
				// The suffix requires more than three lines, non-blank second and third lines, and
				// some line starting ****LAB**** or ****FIN****. It puts the third line first:
				// lines X at index 1 and Y at index 2 give _Y_X. Splitting on \n leaves \r on each
				// line, which Trim removes.
				if	(options.ExportLastNameFirstName && lines.Length>3 && lines[1].Trim().Length>0 && lines[2].Trim().Length>0
					&& Regex.IsMatch(content,@"^\*{4}(LAB|FIN)\*{4}",RegexOptions.Multiline))
				{
					suffix=SanitizeFileName(string.Format("_{0}_{1}",lines[2].Trim(),lines[1].Trim()));
				}
				// The four-digit Resu prefix applies only when name suffixes are off and
				// ExportFileName is not Resutext; otherwise the three-digit Resutext prefix is
				// used.
				string	format=!options.ExportLastNameFirstName && options.ExportFileName!="Resutext"?"Resu{0:0000}":"Resutext{0:000}";
				// Picks the lowest number for which no file begins with that name, whatever its
				// suffix or extension. With Resutext001.txt and Resutext002_A_B.txt present, the
				// next result becomes Resutext003.
				int	number=1;
				while	(Directory.GetFiles(options.ExportPath,string.Format(format,number)+"*").Length>0)
				{
					number++;
				}
				string	name=string.Format(format,number)+suffix;
				// The extension is appended only when ExportExt is set, and the text is written as
				// Latin-1 (code page 28591).
				File.WriteAllText(Path.Combine(options.ExportPath,string.IsNullOrEmpty(options.ExportExt)?name:name+"."+options.ExportExt),content,Encoding.GetEncoding(28591));
			}
		}
	}
}
