/*
 * Defines a small form that builds IPWorks mail, HTTP and S/MIME components inside one component
 * container. It sets their descriptive and algorithm properties and the form's client size, and
 * the components are disposed along with the container. Most event handlers have empty bodies; two
 * hide the form instead of closing it, and one fills grid cells with fixed sample text.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Windows.Forms	;
using System.Drawing	;
using System.ComponentModel	;
using System.Runtime.InteropServices	;
using System.DirectoryServices	;
using nsoftware.IPWorks	;

namespace ApimailV3
{
	public	class	test	:	Form 
	{
		private	Thread	workerThread=null;

		private	DirectoryEntry	directoryEntry=null;

		private	ImageList	imageList=null;

		private	ControlApimailV3.ControlDate	controlDate;

		private	ToolStripPanel	toolStripPanel1;

		private	ToolStripPanel	toolStripPanel2;

		private	ToolStripPanel	toolStripPanel3;

		private	ToolStripPanel	toolStripPanel4;

		private	ToolStripContentPanel	toolStripContentPanel1;

		private	Smtp	smtp1;

		private	Pop	pop1;

		private	nsoftware	.	IPWorksSSL	.	Smtps	smtps1;

		private	nsoftware	.	IPWorksSSL	.	Pops	pops1;

		private	Pop	pop2;

		private	Http	http1;

		private	nsoftware	.	IPWorksSMIME	.	Spop	spop1;

		private	nsoftware	.	IPWorksSMIME	.	Spop	spop2;

		private	nsoftware	.	IPWorksSMIME	.	Ssmtp	ssmtp1;

		private	Smtp	smtp2;

		private	nsoftware	.	IPWorksSSL	.	Pops	pops2;

		private	nsoftware	.	IPWorksSSL	.	Smtps	smtps2;

		private	System	.	ComponentModel	.	IContainer	components;

		public	test()
		{
			// If InitializeComponent throws, initialized stays false and the finally disposes the
			// half-built form before the exception propagates.
			bool	initialized=false;
			try
			{
				InitializeComponent();
				workerThread=null;
				initialized=true;
			}
			finally
			{
				if	(!initialized)
				{
					base	.	Dispose(true);
				}
			}
		}

		private	void	DisposeComponents()
		{
			// The null check covers a form whose components field was never assigned.
			IContainer	container=components;
			if	(container != null)
			{
				container	.	Dispose	();
			}
		}

		/// <summary>
		/// Every component is created in the same container, so disposing components disposes all
		/// of them; the algorithm properties are given as object identifier strings.
		/// </summary>
		private	void	InitializeComponent()
		{
			Container	container=new	Container();
			components=container;
			pop2=new	Pop(container);
			http1=new	Http(components);
			spop1=new	nsoftware	.	IPWorksSMIME	.	Spop	(components);
			spop2=new	nsoftware	.	IPWorksSMIME	.	Spop	(components);
			ssmtp1=new	nsoftware	.	IPWorksSMIME	.	Ssmtp	(components);
			smtp2=new	Smtp(components);
			pops2=new	nsoftware	.	IPWorksSSL	.	Pops	(components);
			smtps2=new	nsoftware	.	IPWorksSSL	.	Smtps	(components);
			SuspendLayout();
			pop2	.	About="IP*Works! V8 [Build 3476]";
			http1	.	About="IP*Works! V8 [Build 3476]";
			spop1	.	About="IP*Works! S/MIME V8 [Build 3477]";
			spop1	.	SigningAlgorithm="1.3.14.3.2.26";
			spop2	.	About="IP*Works! S/MIME V8 [Build 3477]";
			spop2	.	SigningAlgorithm="1.3.14.3.2.26";
			ssmtp1	.	About="IP*Works! S/MIME V8 [Build 3477]";
			ssmtp1	.	EncryptingAlgorithm="1.2.840.113549.3.7";
			ssmtp1	.	SigningAlgorithm="1.3.14.3.2.26";
			smtp2	.	About="IP*Works! V8 [Build 3476]";
			pops2	.	About="IP*Works! SSL V8 [Build 3477]";
			smtps2	.	About="IP*Works! SSL V8 [Build 3477]";
			Size	size=new	Size(284,264);
			ClientSize=size;
			Name="test";
			ResumeLayout(false);
		}

		private	void	OnBrowserDocumentCompleted(object	sender,WebBrowserDocumentCompletedEventArgs	e)
		{
		}

		private	void	OnHandler1(object	sender,EventArgs	e)
		{
		}

		private	void	OnTreeAfterSelect(object	sender,TreeViewEventArgs	e)
		{
		}

		private	void	OnHandler2(object	sender,EventArgs	e)
		{
		}

		private	void	OnHandler3(object	sender,EventArgs	e)
		{
		}

		private	void	OnDateHandler(object	sender,EventArgs	e)
		{
			DateTime	_ = System	.	DateTime	.	Now;
		}

		private	void	OnCellValueNeeded(object	sender,DataGridViewCellValueEventArgs	e)
		{
			// Only the first two columns get a value, a four-line text built from fixed sample
			// fields; other columns receive nothing.
			if	(e.ColumnIndex < 2)
			{
				object[]	values=new	object[4];
				values[0]="Dupont";
				values[1]="Jean";
				values[2]="Villexemple";
				values[3]="jean.dupont@mail.example";
				e	.	Value=string	.	Format("Nom : {0}\r\nPrenom : {1}\r\nVille : {2}\r\nEmail : {3}",values);
			}
		}

		private	void	OnHandler4(object	sender,EventArgs	e)
		{
		}

		private	void	OnKeyPressed(object	sender,KeyPressEventArgs	e)
		{
		}

		private	void	OnHideClicked(object	sender,EventArgs	e)
		{
			// Hiding keeps the form and its components alive so it can be shown again.
			Hide	();
		}

		private	void	OnPanelPaint(object	sender,PaintEventArgs	e)
		{
		}

		private	void	OnHandler5(object	sender,EventArgs	e)
		{
		}

		private	void	OnToolStripItemClicked(object	sender,ToolStripItemClickedEventArgs	e)
		{
		}

		private	void	OnCloseClicked(object	sender,EventArgs	e)
		{
			Hide	();
		}

		private	void	OnHandler6(object	sender,EventArgs	e)
		{
			string[]	_ = new	string	[2];
		}

		private	void	OnThreadStart(object	state)
		{
		}

		private	void	OnHandler7(object	sender,EventArgs	e)
		{
		}

		private	void	OnHandler8(object	sender,EventArgs	e)
		{
		}

		private	void	OnHandler9(object	sender,EventArgs	e)
		{
		}

		private	void	OnLdapResult(object	sender,LdapResultEventArgs	e)
		{
		}

		private	void	OnLdapConnected(object	sender,LdapConnectedEventArgs	e)
		{
		}

		private	void	OnLdapDisconnected(object	sender,LdapDisconnectedEventArgs	e)
		{
		}

		private	void	OnLdapSearchResult(object	sender,LdapSearchResultEventArgs	e)
		{
		}

		private	void	OnLdapSearchComplete(object	sender,LdapSearchCompleteEventArgs	e)
		{
		}

		private	void	OnHandler10(object	sender,EventArgs	e)
		{
		}

		/// <summary>
		/// clean up any resources being used
		[System	.	Runtime	.	ExceptionServices	.	HandleProcessCorruptedStateExceptions]
		protected	override	void	Dispose([MarshalAs(UnmanagedType.U1)]bool	disposing)
		{
			if	(disposing)
			{
				// The finally guarantees the base disposal runs even if disposing the container
				// throws.
				try
				{
					DisposeComponents();
				}
				finally
				{
					base	.	Dispose(true);
				}
			}
			else
			{
				base	.	Dispose(false);
			}
		}

	}
}
