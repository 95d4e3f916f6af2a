// Stand-in (not the real service) for the web servers Apimail V3 calls: the Apicrypt exchange journal
// (journal.apicrypt.org), the online directory (annuaire.example), the speciality list (specialites.example)
// and the account autoconfiguration (autoconfig.example). It answers from the files of a data folder:
//   journal/{key}.xml     the <RX>..</RX><TX>..</TX> journal of a key, served when md5sum is right
//   annuaire.xml          <annuaire><utilisateur><nom/><etablissement/><prenom/><cp/><ville/><email/><specialite/><dep/></utilisateur>...</annuaire>
//   specialites.txt       one speciality a line
//   autoconfig/{mail}.xml the <root> answer for one Apicrypt address
// Usage: mono WebStandIn.exe PORT DATAFOLDER KEYFOLDER
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Xml.Linq;

public static class WebStandIn
{
    static void Main(string[] args)
    {
        Start(int.Parse(args[0]), args[1], args[2]);
        Console.WriteLine("WebStandIn on http://127.0.0.1:{0}/", args[0]);
        System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
    }

    public static HttpListener Start(int port, string dataFolder, string keyFolder)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
        listener.Start();
        new System.Threading.Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch (Exception) { return; }
                string answer;
                try { answer = Answer(context.Request.Url, dataFolder, keyFolder); }
                catch (Exception e) { answer = "<ERR>" + SecurityElement(e.Message) + "</ERR>"; }
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static string SecurityElement(string text) => System.Security.SecurityElement.Escape(text);

    public static string Answer(Uri url, string dataFolder, string keyFolder)
    {
        var query = HttpUtility.ParseQueryString(url.Query);
        string path = url.AbsolutePath;
        if (path.EndsWith("/affichageechanges.php"))
        {
            string key = query["apimail"] ?? "";
            string keyFile = Path.Combine(keyFolder, "clefs", key + ".1" + DateTime.Now.ToString("yy"));
            string journal = Path.Combine(dataFolder, "journal", key + ".xml");
            if (key.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || !File.Exists(keyFile) || !File.Exists(journal))
                return "<ERREUR>Clef inconnue</ERREUR>";
            byte[] keyData = File.ReadAllBytes(keyFile);
            string keyMd5 = Md5(keyData.Skip(224).ToArray());
            string expected = Md5(Encoding.UTF8.GetBytes(DateTime.Now.ToString("yyyy-MM-dd") + keyMd5));
            if (!string.Equals(expected, query["md5sum"], StringComparison.OrdinalIgnoreCase))
                return "<ERREUR>Authentification refusee</ERREUR>";
            return File.ReadAllText(journal);
        }
        if (path.EndsWith("/getconfig.php"))
        {
            string mail = query["apimail"] ?? "";
            string file = Path.Combine(dataFolder, "autoconfig", mail + ".xml");
            return mail.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && File.Exists(file) ? File.ReadAllText(file) : "<ERR/>";
        }
        if (path.EndsWith("/recupSpe.php"))
        {
            var list = File.ReadAllLines(Path.Combine(dataFolder, "specialites.txt")).Where(l => l.Length > 0);
            return new XElement("specialites", list.Select(l => new XElement("spe", Latin1(l)))).ToString(SaveOptions.DisableFormatting);
        }
        if (path.EndsWith("/query.php"))
        {
            var found = XElement.Load(Path.Combine(dataFolder, "annuaire.xml")).Elements("utilisateur")
                .Where(u => Matches(u, "dep", query["dep"]) && Matches(u, "nom", query["nom"])
                    && Matches(u, "ville", query["ville"]) && Matches(u, "specialite", query["spe"])).ToList();
            if (found.Count == 0)
                return "<EMPTY>";
            bool base64 = query["encode"] == "base64";
            return new XElement("annuaire", found.Select(u => new XElement("utilisateur",
                u.Elements().Where(e => e.Name != "dep").Select(e => new XElement(e.Name, base64 ? Latin1(e.Value) : e.Value))))).ToString(SaveOptions.DisableFormatting);
        }
        return "<ERR>Page inconnue</ERR>";
    }

    static bool Matches(XElement entry, string name, string wanted)
    {
        string value = (string)entry.Element(name) ?? "";
        return string.IsNullOrEmpty(wanted) || (name == "dep" ? value == wanted
            : value.IndexOf(wanted, StringComparison.OrdinalIgnoreCase) >= 0);
    }

    static string Latin1(string text) => Convert.ToBase64String(Encoding.GetEncoding(28591).GetBytes(text));

    static string Md5(byte[] data)
    {
        using (MD5 md5 = MD5.Create())
            return BitConverter.ToString(md5.ComputeHash(data)).Replace("-", "");
    }
}
