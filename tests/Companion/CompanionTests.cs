using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using ApiCompanion;
using BRILALIN.APICRYPT2.Communicator;
using BRILALIN.APICRYPT2.Communicator.Translator;
using Xunit;

namespace Security.Tests.Companion
{
    public class CompanionTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "companion" + Guid.NewGuid().ToString("N"));
        readonly string pipe = "ApiPipeTest" + Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly ApiCompanion.Companion service;
        readonly ServicePipeCommunicator client;
        const string Mail = "From: labo@bio.example\r\nSubject: R\u00e9sultats\r\n\r\nHPRIM <1> & fin\r\n";

        public CompanionTests()
        {
            string keys = Path.Combine(root, "keys"), mails = Path.Combine(root, "mails", "dr.martin");
            Directory.CreateDirectory(Path.Combine(keys, "clefs"));
            Directory.CreateDirectory(mails);
            File.WriteAllText(Path.Combine(keys, "clefs", string.Format("dr.martin.1{0:yy}", DateTime.Now)), "clef");
            File.WriteAllText(Path.Combine(keys, "clefs", "dr.durand.110"), "clef");
            File.WriteAllText(Path.Combine(keys, "dr.martin.pem"), "cert");
            File.WriteAllText(Path.Combine(mails, "1.eml"), Mail, Encoding.GetEncoding(28591));
            service = new ApiCompanion.Companion(keys, Path.Combine(root, "mails"), pipe).Start();
            client = new ServicePipeCommunicator(pipe, new XMLOrderTranslator(), 4000);
        }

        public void Dispose()
        {
            client.Disconnect();
            service.Stop();
            Directory.Delete(root, true);
        }

        OrderResponse Send(string action, params string[] nameValues)
        {
            OrderBuilder builder = new OrderBuilder { ApplicationId = "test" }.SetAction(action);
            for (int i = 0; i < nameValues.Length; i += 2)
                builder.AddOrReplaceParam(nameValues[i], nameValues[i + 1]);
            return client.SendOrderTimeOut(builder.Build());
        }

        [Fact]
        public void OrdersOfTheProgramAreAnsweredFromTheKeyAndMailFolders()
        {
            ManualResetEvent connected = new ManualResetEvent(false);
            client._onEndConnect = () => connected.Set();
            client.ConnectAsync();
            Assert.True(connected.WaitOne(5000) && client.IsConnected);
            string keys = Path.Combine(root, "keys");

            OrderResponse list = null;
            client._onEndCall = r => list = r;
            client.SendOrderAsync(new OrderBuilder().SetAction("apicrypt_getKeyList").AddOrReplaceParam("folder", keys).Build());
            Assert.True(SpinWait.SpinUntil(() => list != null, 5000));
            Assert.Equal(new[] { "dr.durand", "dr.martin" }, list.Data.Elements("key").Select(k => (string)k));
            Assert.Equal(new[] { "dr.martin" }, Send("apicrypt_getCertificatList", "folder", keys).Data.Elements("cert").Select(k => (string)k));

            Assert.Equal(1, Send("apicrypt_IsReady", "keyName", "dr.martin").ErrorCode);
            OrderResponse unknown = Send("apicrypt_initApicrypt2", "username", "dr.inconnu", "password", "x", "keyfolder", keys);
            Assert.False(unknown.IsSuccess());
            Assert.Contains("Clef inconnue : dr.inconnu", unknown.ErrorPrettyMessage());
            Assert.True(Send("apicrypt_initApicrypt2", "username", "dr.martin", "password", "secret", "keyfolder", keys).IsSuccess());
            Assert.True(Send("apicrypt_IsReady", "keyName", "dr.martin").IsSuccess());
            Assert.True(Send("apicrypt_initApicrypt2", "username", "dr.durand", "password", "secret", "keyfolder", keys).IsSuccess());
            Assert.Equal(9, Send("apicrypt_selectKey", "keyName", "dr.durand").ErrorCode);
            Assert.True(Send("apicrypt_selectKey", "keyName", "dr.martin").IsSuccess());

            Assert.Equal(1, (int)Send("mail_getMessageCount").Data.Element("count"));
            OrderResponse mail = Send("mail_getMessage", "numero", "1");
            Assert.Equal(Mail, mail.Data.ToString());
            Assert.True(Send("mail_deleteMessage", "numero", "1").IsSuccess());
            Assert.Equal(7, Send("mail_getMessage", "numero", "1").ErrorCode);
            Assert.Equal(0, (int)Send("mail_getMessageCount").Data.Element("count"));
        }
    }
}
