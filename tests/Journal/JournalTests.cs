using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using ApimailV3;
using ControlApimailV3;
using Xunit;

namespace Security.Tests.Journal
{
    public class JournalTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "journal" + Guid.NewGuid().ToString("N"));
        readonly HttpListener web;

        public JournalTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "clefs"));
            Directory.CreateDirectory(Path.Combine(folder, "journal"));
            byte[] key = new byte[300];
            new Random(7).NextBytes(key);
            // The key file name is the user name, then "1" and the two-digit year, for example
            // dr.martin.125 in 2025. The fixed seed makes the key the same on every run.
            File.WriteAllBytes(Path.Combine(folder, "clefs", "dr.martin.1" + DateTime.Now.ToString("yy")), key);
            // The subject is stored as "~" plus Base64 of its UTF-8 bytes; the grid is expected to
            // show it decoded.
            string subject = "~" + Convert.ToBase64String(Encoding.UTF8.GetBytes("Résultats"));
            File.WriteAllText(Path.Combine(folder, "journal", "dr.martin.xml"),
                "<RX><L><T>2026-12-01 10:20:30</T><E>labo.bio</E><S>Lu</S><DS>2026-12-02 08:00:00</DS><SU>" + subject + "</SU></L></RX>" +
                "<TX><L><T>2026-12-03 11:00:00</T><D>dr.durand</D><S>Recu</S><DS></DS><SU>Courrier</SU></L>" +
                "<L><T>2026-12-04 12:00:00</T><D>dr.petit</D><S>Envoye</S><DS></DS><SU>Compte rendu</SU></L></TX>");
            int port = FreePort();
            string server = Path.Combine(folder, "serveur");
            Directory.CreateDirectory(Path.Combine(server, "clefs"));
            File.Copy(Path.Combine(folder, "clefs", "dr.martin.1" + DateTime.Now.ToString("yy")), Path.Combine(server, "clefs", "dr.martin.1" + DateTime.Now.ToString("yy")));
            web = WebStandIn.Start(port, folder, server);
            ConfigServeurs.Valeurs["UrlJournal"] = "http://127.0.0.1:" + port;
        }

        public void Dispose()
        {
            web.Close();
            Directory.Delete(folder, true);
        }

        static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static T Find<T>(Control parent, string name) where T : Control =>
            (T)parent.Controls.Find(name, true).First();

        /// <summary>
        /// The grids fill after the viewer is shown. Pumping messages lets that work reach the UI
        /// thread. After 20 seconds it returns without failing, and the asserts that follow report
        /// the timeout.
        /// </summary>
        static void WaitFor(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        [Fact]
        public void JournalOfAKeyShowsInTheGrids()
        {
            using (Form form = new Form())
            {
                ApiJournalViewer viewer = new ApiJournalViewer(folder);
                form.Controls.Add(viewer);
                form.Show();
                viewer.Visible = true;
                DataGridView received = Find<DataGridView>(viewer, "dataGridViewMsgReceived");
                DataGridView sent = Find<DataGridView>(viewer, "dataGridViewMsgSend");
                WaitFor(() => sent.RowCount == 2);
                Assert.Equal("dr.martin", Find<ComboBox>(viewer, "comboBoxKeyList").Text);
                Assert.Equal(1, received.RowCount);
                // Dates are written yyyy-MM-dd in the file and shown as dd/MM/yyyy.
                Assert.Equal(new object[] { "01/12/2026 10:20:30", "labo.bio", "Lu", "02/12/2026 08:00:00", "Résultats" },
                    received.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray());
                // Sent rows keep file order, so dr.petit is the second row. Cell 1 is the
                // recipient and cell 4 is the subject.
                Assert.Equal("dr.petit", sent.Rows[1].Cells[1].Value);
                Assert.Equal("Compte rendu", sent.Rows[1].Cells[4].Value);
            }
        }

        [Fact]
        public void WrongKeyIsRefusedWithAnError()
        {
            File.WriteAllBytes(Path.Combine(folder, "clefs", "dr.martin.1" + DateTime.Now.ToString("yy")), new byte[300]);
            using (Form form = new Form())
            {
                ApiJournalViewer viewer = new ApiJournalViewer(folder);
                form.Controls.Add(viewer);
                form.Show();
                viewer.Visible = true;
                Form error = null;
                // The refusal appears as another visible form.
                WaitFor(() => (error = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible)) != null);
                Assert.NotNull(error);
                Assert.Contains("MessageBox", error.GetType().Name);
                // Invoke closes the box on the thread that owns it, so the test form can be
                // disposed.
                error.Invoke(new Action(error.Close));
                Assert.Equal(0, Find<DataGridView>(viewer, "dataGridViewMsgSend").RowCount);
            }
        }
    }
}
