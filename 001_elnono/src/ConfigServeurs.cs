using System.Collections.Specialized;
using System.Configuration;

namespace ApimailV3
{
    /// <summary>
    /// Adresses des serveurs : appSettings de ApimailV3.exe.config, l'adresse réelle par défaut.
    /// </summary>
    public static class ConfigServeurs
    {
        public static NameValueCollection Valeurs = new NameValueCollection(ConfigurationManager.AppSettings);

        public static string Url(string key, string defaut)
        {
            string value = Valeurs[key];
            return string.IsNullOrEmpty(value) ? defaut : value;
        }
    }
}
