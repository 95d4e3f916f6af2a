// Stand-in for the named-pipe client of the Apicrypt 2 companion service (BRILALIN.APICRYPT2.Communicator), written from its callers:
// each order goes as one length-prefixed UTF-8 XML string (XMLOrderTranslator) and gets one answer back.
using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BRILALIN.APICRYPT2.Communicator.Translator;

namespace BRILALIN.APICRYPT2.Communicator
{
	public class ServicePipeCommunicator
	{
		private const int ConnectTimeOut = 3000;
		private readonly string pipeName;
		private readonly XMLOrderTranslator translator;
		private readonly int timeOut;
		private readonly object sync = new object();
		private NamedPipeClientStream pipe;
		private BinaryReader reader;
		private BinaryWriter writer;

		public onEndConnect _onEndConnect;
		public onEndCall _onEndCall;

		public ServicePipeCommunicator(string pipeName, XMLOrderTranslator translator, int timeOut = 30000)
		{
			this.pipeName = pipeName;
			this.translator = translator;
			this.timeOut = timeOut;
		}

		public bool IsConnected
		{
			get
			{
				NamedPipeClientStream current = pipe;
				return current != null && current.IsConnected;
			}
		}

		// Leaves IsConnected false when the service does not answer.
		public void Connect()
		{
			lock (sync)
			{
				if (IsConnected)
				{
					return;
				}
				NamedPipeClientStream client = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut);
				try
				{
					client.Connect(Math.Min(timeOut, ConnectTimeOut));
				}
				catch (Exception)
				{
					client.Dispose();
					return;
				}
				pipe = client;
				reader = new BinaryReader(client, Encoding.UTF8);
				writer = new BinaryWriter(client, Encoding.UTF8);
			}
		}

		public void ConnectAsync()
		{
			onEndConnect callback = _onEndConnect;
			new Thread(() => { Connect(); if (callback != null) callback(); }) { IsBackground = true, Name = "ApiPipe connect" }.Start();
		}

		public void Disconnect()
		{
			lock (sync)
			{
				if (pipe != null)
				{
					pipe.Dispose();
				}
				pipe = null;
			}
		}

		public OrderResponse SendOrderTimeOut(Order order)
		{
			string sent = translator.Translate(order);
			OrderResponse response;
			lock (sync)
			{
				if (!IsConnected)
				{
					response = new OrderResponse(-1, "Non connecté au service APICRYPT2", null);
				}
				else
				{
					Task<string> call = Task.Run(() => { writer.Write(sent); writer.Flush(); return reader.ReadString(); });
					try
					{
						response = call.Wait(timeOut) ? translator.ParseResponse(call.Result) : new OrderResponse(-2, string.Format("Pas de réponse du service APICRYPT2 en {0} ms", timeOut), null);
					}
					catch (Exception e)
					{
						response = new OrderResponse(-3, "Communication interrompue avec le service APICRYPT2 : " + e.GetBaseException().Message, null);
					}
					if (response.ErrorCode < 0)
					{
						Disconnect();
					}
				}
			}
			response.OrderSendedString = sent;
			return response;
		}

		public void SendOrderAsync(Order order)
		{
			onEndCall callback = _onEndCall;
			new Thread(() => { OrderResponse response = SendOrderTimeOut(order); if (callback != null) callback(response); }) { IsBackground = true, Name = "ApiPipe call" }.Start();
		}
	}
}
