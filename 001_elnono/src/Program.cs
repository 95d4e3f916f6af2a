using System;
using System.IO;
using System.Windows.Forms;
using ControlApimailV3;

namespace ApimailV3
{
    static class Program
    {
        /// <summary>
        /// Point d'entrée : pour l'instant le journal des échanges Apicrypt du dossier de clefs donné (argument 1).
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            string keyFolder = args.Length > 0 ? args[0] : Directory.GetCurrentDirectory();
            Form form = new Form();
            form.Text = "ApimailV3";
            form.Size = new System.Drawing.Size(960, 700);
            form.StartPosition = FormStartPosition.CenterScreen;
            ApiJournalViewer journal = new ApiJournalViewer(keyFolder);
            journal.Dock = DockStyle.Fill;
            form.Controls.Add(journal);
            journal.Visible = true;
            Application.Run(form);
        }
    }
}
