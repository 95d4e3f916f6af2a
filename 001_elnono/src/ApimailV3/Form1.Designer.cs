using System;
using System.Windows.Forms;
using nsoftware.IPWorksSMIME;
using nsoftware.IPWorks;

namespace ApimailV3
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        private Ssmtp ssmtp1;
        private Smime smime1;
        private Mime mime1;
        private Ftp ftp1;
        private Button button_test;

        private System.ComponentModel.IContainer components = null;

        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ssmtp1 = new nsoftware.IPWorksSMIME.Ssmtp(this.components);
            this.smime1 = new nsoftware.IPWorksSMIME.Smime(this.components);
            this.mime1 = new nsoftware.IPWorksSMIME.Mime(this.components);
            this.ftp1 = new nsoftware.IPWorks.Ftp(this.components);
            this.button_test = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ssmtp1
            // 
            this.ssmtp1.About = "IP*Works! S/MIME V8 [Build 4121]";
            this.ssmtp1.EncryptingAlgorithm = "1.2.840.113549.3.7";
            this.ssmtp1.SigningAlgorithm = "1.3.14.3.2.26";
            // 
            // smime1
            // 
            this.smime1.About = "IP*Works! S/MIME V8 [Build 4121]";
            this.smime1.EncryptingAlgorithm = "1.2.840.113549.3.7";
            this.smime1.SigningAlgorithm = "1.3.14.3.2.26";
            // 
            // mime1
            // 
            this.mime1.About = "IP*Works! S/MIME V8 [Build 4121]";
            // 
            // ftp1
            // 
            this.ftp1.About = "IP*Works! V8 [Build 3476]";
            // 
            // button_test
            // 
            this.button_test.Location = new System.Drawing.Point(138, 100);
            this.button_test.Name = "button_test";
            this.button_test.Size = new System.Drawing.Size(75, 23);
            this.button_test.TabIndex = 0;
            this.button_test.Text = "test";
            this.button_test.UseVisualStyleBackColor = true;
            this.button_test.Click += new System.EventHandler(this.button_test_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.button_test);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ApimailV3";
            this.ResumeLayout(false);

        }

        private void button_test_Click(object sender, EventArgs e)
        {

        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
