// Stand-in of ApiSignaturePC.ApiSignaturePCWrapper, the CPS card (health professional's smart card) and its reader.
// The card is a text file: a line "PIN=nnnn" and the holder's certificate (PEM or base64).
// Its path: environment variable APIMAIL_CPS, else the appSetting "CarteCPS"; no file = no card.
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace ApiSignaturePC
{
    public class ApiSignaturePCWrapper
    {
        public const int ErrNoCard = -1, ErrPin = -2, ErrCertificate = -3;

        public static string CardPath()
        {
            string path = Environment.GetEnvironmentVariable("APIMAIL_CPS");
            if (string.IsNullOrEmpty(path))
                try { path = ConfigurationManager.AppSettings["CarteCPS"]; } catch (Exception) { path = null; }
            return path;
        }

        // Reads the card: false when no card is in the reader.
        static bool Read(out string pin, out string x509)
        {
            pin = x509 = null;
            string path = CardPath();
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return false;
            StringBuilder cert = new StringBuilder();
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.StartsWith("PIN=")) pin = line.Substring(4);
                else if (line.Length > 0 && !line.StartsWith("-----")) cert.Append(line);
            }
            x509 = cert.ToString();
            return pin != null && x509.Length > 0;
        }

        public int checkIfCPS()
        {
            string pin, x509;
            return Read(out pin, out x509) ? 0 : ErrNoCard;
        }

        // Copies the card's authentication certificate (base64 DER, ANSI, zero-ended) into a buffer of 50,096 bytes.
        public unsafe int getX509Auth(sbyte* buffer)
        {
            string pin, x509;
            *buffer = 0;
            if (!Read(out pin, out x509))
                return ErrNoCard;
            byte[] bytes = Encoding.ASCII.GetBytes(x509);
            int n = Math.Min(bytes.Length, 50095);
            Marshal.Copy(bytes, 0, (IntPtr)buffer, n);
            buffer[n] = 0;
            return 0;
        }

        // Authenticates the holder: the certificate must be the card's and the PIN right.
        public unsafe int auth(sbyte* x509, sbyte* pin)
        {
            string cardPin, cardX509;
            if (!Read(out cardPin, out cardX509))
                return ErrNoCard;
            if (pin == null || new string(pin) != cardPin)
                return ErrPin;
            if (x509 == null || new string(x509) != cardX509)
                return ErrCertificate;
            return 0;
        }
    }
}
