using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ApimailV3
{
	/// <summary>
	/// Fenêtre de debug de la relève : chaque ligne est affichée et ajoutée au fichier journal.
	/// </summary>
	public class DebugWindow : Form
	{
		private readonly string logPath;
		private readonly object sync = new object();
		private TextBox textBoxLog;

		public DebugWindow(string logPath)
		{
			this.logPath = logPath;
			this.textBoxLog = new TextBox();
			this.SuspendLayout();
			this.textBoxLog.Dock = DockStyle.Fill;
			this.textBoxLog.Multiline = true;
			this.textBoxLog.ReadOnly = true;
			this.textBoxLog.ScrollBars = ScrollBars.Both;
			this.ClientSize = new Size(640, 400);
			this.Controls.Add(this.textBoxLog);
			this.Name = "DebugWindow";
			this.Text = "Debug de la relève";
			this.ResumeLayout(false);
		}

		public void Log(string text)
		{
			// Local time, one line per call.
			string line = string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}\r\n", DateTime.Now, text);
			// Serialises file appends from several threads; write errors are ignored.
			lock (sync)
			{
				try
				{
					File.AppendAllText(logPath, line);
				}
				catch (Exception)
				{
				}
			}
			// Without a handle the line goes to the file only.
			if (!IsHandleCreated || IsDisposed)
			{
				return;
			}
			// Posted to the UI thread without waiting, so the calling thread does not block.
			BeginInvoke(new MethodInvoker(delegate { textBoxLog.AppendText(line); }));
		}
	}
}
