using System;
using System.Drawing;
using System.Windows.Forms;

namespace ApimailV3
{
	/// <summary>
	/// Fenêtre d'attente : texte et progression, appelable depuis un thread de travail.
	/// </summary>
	public class FrmWait : Form
	{
		private Label labelStatus;
		private ProgressBar progressBar;

		public FrmWait()
		{
			this.labelStatus = new Label();
			this.progressBar = new ProgressBar();
			this.SuspendLayout();
			this.labelStatus.Dock = DockStyle.Top;
			this.labelStatus.Height = 30;
			this.labelStatus.Text = "Veuillez patienter...";
			this.labelStatus.TextAlign = ContentAlignment.MiddleCenter;
			this.progressBar.Dock = DockStyle.Bottom;
			this.progressBar.Height = 20;
			this.ClientSize = new Size(300, 56);
			this.Controls.Add(this.labelStatus);
			this.Controls.Add(this.progressBar);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Veuillez patienter";
			this.TopMost = true;
			this.Name = "FrmWait";
			this.ResumeLayout(false);
		}

		private void OnUi(MethodInvoker action)
		{
			if (this.IsDisposed)
				return;
			if (this.InvokeRequired)
			{
				try { this.BeginInvoke(action); } catch (InvalidOperationException) { }
				return;
			}
			action();
		}

		public void Status(string text)
		{
			OnUi(delegate { labelStatus.Text = text; });
		}

		public void Progress(int percent)
		{
			OnUi(delegate { progressBar.Value = Math.Max(0, Math.Min(100, percent)); });
		}

		public void Done()
		{
			OnUi(delegate { Close(); });
		}

		public void SetNewText(string text)
		{
			Status(text);
		}

		public void SetNewProgress(int percent)
		{
			Progress(percent);
		}

		public void HideWait()
		{
			OnUi(delegate { progressBar.Value = 0; Hide(); });
		}
	}
}
