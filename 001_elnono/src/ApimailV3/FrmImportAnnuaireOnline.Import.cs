using System;
using System.Windows.Forms;

namespace ApimailV3
{
    public partial class FrmImportAnnuaireOnline
    {
        /// <summary>
        /// Thread d'importation : annuaire LDAP ou web selon les options, puis fermeture de l'attente.
        /// </summary>
        private unsafe void ImportAnnuaireLDAP()
        {
            int nbUsersSelected = 0;
            int nbUsersImported = 0;
            bool useLdap = this.GestOptions.ImportAnnuOptions.UseLdap;
            try
            {
                if (useLdap)
                {
                    this.StartLdapQuery(this.Strdep, this.Strnom, this.Strville, this.Strspe, &nbUsersSelected, &nbUsersImported);
                    this.GestLocalAnnu.save();
                    ((IDisposable)this.GestLocalAnnu).Dispose();
                }
                else
                {
                    this.ImportFromWeb(this.Strdep, this.Strnom, this.Strville, this.Strspe, &nbUsersSelected, &nbUsersImported);
                }
            }
            finally
            {
                this.FrmWaitImport.HideWait();
            }
            if (nbUsersSelected > 0)
            {
                MessageBox.Show(string.Format("{0} contact(s) importé(s) sur {1} trouvé(s)", nbUsersImported, nbUsersSelected));
            }
            else if (useLdap)
            {
                MessageBox.Show("Aucun résultat ne correspond à votre demande");
            }
            this.Invoke(new MethodInvoker(this.Close));
        }
    }
}
