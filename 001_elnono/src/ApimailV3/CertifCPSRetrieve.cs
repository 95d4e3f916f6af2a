using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ApiSignaturePC;

namespace ApimailV3
{
	/// <summary>
	/// Récupère le certificat (clef publique) de la carte CPS pour une adresse, avec fenêtre d'attente.
	/// </summary>
	public class CertifCPSRetrieve
	{
		public string X509 = "";

		public unsafe int getCertificatForEmailWidthGUI(string email)
		{
			ApiSignaturePCWrapper apisig = new ApiSignaturePCWrapper();
			FrmWait frmWait = new FrmWait();
			frmWait.Show();
			frmWait.Status(string.Format("Récupération de la clef publique de {0}", email));
			Application.DoEvents();
			int result = -1;
			if (apisig.checkIfCPS() != 0)
			{
				frmWait.Done();
				MessageBox.Show("Carte CPS non présente");
				return result;
			}
			IntPtr buffer = Marshal.AllocHGlobal(50096);
			try
			{
				frmWait.Progress(50);
				result = apisig.getX509Auth((sbyte*)buffer.ToPointer());
				X509 = result == 0 ? new string((sbyte*)buffer.ToPointer()) : "";
				frmWait.Progress(100);
			}
			finally
			{
				Marshal.FreeHGlobal(buffer);
				frmWait.Done();
			}
			return result == 0 && X509.Length > 0 ? 0 : -1;
		}
	}
}
