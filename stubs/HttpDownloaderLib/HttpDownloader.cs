// Stand-in of HttpDownloaderLib.HttpDownloader: downloads one URL by HTTP GET; getData gives "" on failure.
// startDownloadWithText shows the caption in a small window while it downloads.
using System;
using System.Drawing;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace HttpDownloaderLib
{
    public class HttpDownloader
    {
        private readonly string url;
        private string data = "";

        public HttpDownloader(string url)
        {
            this.url = url;
        }

        public int startDownload()
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    data = client.DownloadString(url);
                }
                return 0;
            }
            catch (Exception)
            {
                data = "";
                return -1;
            }
        }

        public int startDownloadWithText(string caption)
        {
            Form wait = null;
            try
            {
                wait = new Form { Text = caption, Size = new Size(320, 80), StartPosition = FormStartPosition.CenterScreen, FormBorderStyle = FormBorderStyle.FixedToolWindow, TopMost = true };
                wait.Controls.Add(new Label { Text = caption, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
                wait.Show();
                Application.DoEvents();
            }
            catch (Exception)
            {
                wait = null;
            }
            int result = startDownload();
            if (wait != null)
                wait.Close();
            return result;
        }

        public void getData(ref string result)
        {
            result = data;
        }
    }
}
