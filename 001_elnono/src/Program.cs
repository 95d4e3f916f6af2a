using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ApiSignaturePC;
using Options;

namespace ApimailV3
{
    static class Program
    {
        /// <summary>
        /// Point d'entrée : authentification (mot de passe des options, carte CPS), options, fenêtre principale.
        /// Argument 1 : dossier des clefs Apicrypt ; dossier de travail : réglage DossierTravail (options, carnet, boîtes).
        /// </summary>
        [STAThread]
        static unsafe int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            string keyFolder = Path.GetFullPath(args.Length > 0 ? args[0] : Directory.GetCurrentDirectory());
            string workFolder = Path.GetFullPath(ConfigServeurs.Url("DossierTravail", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ApimailV3")));
            Directory.CreateDirectory(workFolder);
            Directory.SetCurrentDirectory(workFolder);
            string optionsFile = Path.Combine(workFolder, "options.xml");
            if (!File.Exists(optionsFile))
            {
                // premier démarrage : mot de passe de chiffrement des options (vide = options en clair)
                FrmAskForNewPassword ask = new FrmAskForNewPassword();
                ask.Text = "Mot de passe d'Apimail (vide = sans chiffrement)";
                ask.ShowDialog();
                GestionOption first = new GestionOption(null, optionsFile);
                if (!ask.Cancelled)
                    first.setNewCryptKey(ask.Password);
                first.load();
            }
            bool noCps = File.Exists(string.Format("{0}\\nocps.txt", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)));
            ApiSignaturePCWrapper apisig = noCps ? null : new ApiSignaturePCWrapper();
            bool dialog = GestionOption.isCryptedFile(optionsFile) || (apisig != null && apisig.checkIfCPS() == 0);
            frmAuthCPSMailGest auth = new frmAuthCPSMailGest(apisig, optionsFile);
            bool cancel = false;
            auth.isCancel(&cancel);
            if ((dialog && cancel) || auth.getGestion() == null)
                return 1;
            string password = "", code = "";
            auth.getPassword(ref password);
            auth.getCode(ref code);
            Application.Run(new FrmApimailV3(auth.getGestion(), auth.getCrypto(), auth.getRKey(), password, code, workFolder, keyFolder));
            return 0;
        }
    }
}
