/*
 * A user control holding one radio button, set up by InitializeComponent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ApimailV3
{
	public class test2 : UserControl
	{
		private RadioButton radioButton1;

		private System.ComponentModel.Container components;

		/// <summary>
		/// If InitializeComponent throws, flag stays false and the finally disposes the partly
		/// built control before the exception propagates.
		/// </summary>
		public test2()
		{
			bool flag = false;
			try
			{
				this.InitializeComponent();
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					base.Dispose(true);
				}
			}
		}

		private void DisposeComponents()
		{
			System.ComponentModel.Container container = this.components;
			if (container != null)
			{
				((IDisposable)container).Dispose();
			}
		}

		private void InitializeComponent()
		{
			this.radioButton1 = new RadioButton();
			base.SuspendLayout();
			this.radioButton1.AutoSize = true;
			this.radioButton1.Location = new Point(53, 39);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new Size(85, 17);
			this.radioButton1.TabIndex = 0;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "radioButton1";
			this.radioButton1.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.radioButton1);
			base.Name = "test2";
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool flag)
		{
			if (!flag)
			{
				base.Dispose(false);
				return;
			}
			try
			{
				this.DisposeComponents();
			}
			finally
			{
				base.Dispose(true);
			}
		}
	}
}
