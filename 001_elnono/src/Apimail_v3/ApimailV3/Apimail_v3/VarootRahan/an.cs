using System	;
using System.Runtime.InteropServices	;
using System.Windows.Forms	;
namespace	ApimailCore
{
	internal	abstract	class	MailRetrieverBase
	{
		public	abstract	int	connect();

		public	abstract	void	retrieveMail(object	thrPrm);

		public	abstract	void	deleteOldMail();

		public	abstract unsafe	void	setOuptupObj(OutputTarget*	target);

		public	abstract	void	Stop();

		public	abstract	int	deleteOlderThan(System	.	ValueType	date);

		public	abstract	bool	Debug
		{
			[param	:	MarshalAs(UnmanagedType.U1)]
			set;
		}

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
	}
}
