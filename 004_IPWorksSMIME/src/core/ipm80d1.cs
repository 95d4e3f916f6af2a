/*
 * Builds SASL client responses. A subclass turns user, password and authorization id into a
 * response string, and an optional encoding mode (-1 means none) is applied last. The PLAIN
 * variant joins the three values. The DIGEST-MD5 variant is stateful: a(challenge) must see the
 * server challenge first, then bh computes the response, and a second a(challenge) reads rspauth.
 */
using System;

using nsoftware.core.j2cs;

namespace nsoftware.core
{
	/// <summary>
	/// Base class for SASL mechanisms that build a client response.
	/// </summary>
	public abstract class ipm80d1
	{
		/// <summary>
		/// A value of -1 means responses and challenges are passed through without encoding or
		/// decoding.
		/// </summary>
		protected internal int encoding = - 1;

		protected ipm80d1()
		{
		}

		public abstract string bh(string user, string password, string authorizationId);

		public void a(int encoding)
		{
			this.encoding = encoding;
		}
	}
	
	/// <summary>
	/// PLAIN mechanism: authorization id, user and password separated by NUL characters.
	/// </summary>
	internal class ipm80fu:ipm80d1
	{
		
		public override string bh(string user, string password, string authorizationId)
		{
			string response = "";
			// Example: authorizationId "", user "bob", password "pw" gives "\0bob\0pw".
			response = authorizationId + '\x0000' + user + '\x0000' + password;
			if (this.encoding != - 1)
			{
				response = ipm80dl.a(this.encoding, response);
			}
			return response;
		}
	}
	
	/// <summary>
	/// DIGEST-MD5 mechanism.
	/// </summary>
	internal class ipm80fa:ipm80d1
	{
		
		/// <summary>
		/// Counts processed challenges: 1 reads the initial challenge parameters, 2 reads rspauth;
		/// later challenges only advance it.
		/// </summary>
		private int step = 1;
		
		private string requestMethod = "AUTHENTICATE";
		
		private string digestUri = "";
		
		private string realm = "";
		
		private string nonce = "";
		private string opaque = "";
		private string algorithm = "MD5";
		private string qop = "";
		private string cnonce = "";
		private string charset = "utf-8";
		private int nonceCount = 1;
		private string emptyBodyHash = "00000000000000000000000000000000";
		private string responseAuth = "";
		private static byte[] Colon;
		/// <summary>
		/// A cnonce starting with this marker is caller-fixed: no cnonce is generated over it, and
		/// bh strips the marker before use.
		/// </summary>
		private static string FixedCnonceMarker;
		/// <summary>
		/// One encoder shared by every instance; Encode and Decode lock it because the mode set by
		/// e() and the data fed next must stay together.
		/// </summary>
		private static ipm80ap encoder;
		
		static ipm80fa()
		{
			byte[] colonBytes = new byte[1];
			colonBytes[0] = 58;
			ipm80fa.Colon = colonBytes;
			ipm80fa.FixedCnonceMarker = "*";
			ipm80fa.encoder = null;
			ipm80fa.encoder = new ipm80ap(null, new object());
		}

		private static string DecodeString(int mode, string text, string charset)
		{
			byte[] bytes = ipm80dl.a(text, charset);
			return DecodeToString(mode, bytes, charset);
		}
		
		private static string DecodeToString(int mode, byte[] data, string charset)
		{
			data = Decode(mode, data);
			return ipm80dl.a(data, charset);
		}
		
		private static byte[] Decode(int mode, byte[] data)
		{
			ipm80ap lockObject;
			System.Threading.Monitor.Enter(lockObject = ipm80fa.encoder);
			try
			{
				ipm80fa.encoder.e(mode);
				ipm80fa.encoder.a(data);
				ipm80fa.encoder.r();
				return ipm80fa.encoder.ag();
			}
			finally
			{
				System.Threading.Monitor.Exit(lockObject);
			}
		}
		
		private static string EncodeToString(int mode, byte[] data, string charset)
		{
			data = Encode(mode, data);
			return ipm80dl.a(data, charset);
		}
		
		private static byte[] Encode(int mode, byte[] data)
		{
			ipm80ap lockObject;
			System.Threading.Monitor.Enter(lockObject = ipm80fa.encoder);
			try
			{
				ipm80fa.encoder.e(mode);
				ipm80fa.encoder.b(data);
				ipm80fa.encoder.t();
				return ipm80fa.encoder.s();
			}
			finally
			{
				System.Threading.Monitor.Exit(lockObject);
			}
		}
		
		private static byte[] ToHex(byte[] data)
		{
			return Encode(8, data);
		}
		
		private static byte[] Hash(int mode, byte[] data)
		{
			return Encode(mode, data);
		}
		
		public void SetCnonce(string value)
		{
			this.cnonce = value;
			// Restarting the count ties nc to the current cnonce, so the first response after a
			// new cnonce uses count 1.
			this.nonceCount = 1;
		}
		
		public void b(string value)
		{
			this.digestUri = value;
		}
		
		public void a(string challenge)
		{
			// An empty challenge neither parses anything nor advances the step.
			if (challenge.Length == 0)
			{
				return;
			}
			if (this.encoding != - 1)
			{
				challenge = DecodeString(this.encoding, challenge, this.charset);
			}
			nsoftware.core.j2cs.ipm80i parameters = ipm80fo.a(challenge, ',');
			if (this.step == 1)
			{
				this.charset = ipm80fo.a(parameters, "charset");
				this.qop = ipm80fo.a(parameters, "qop");
				this.algorithm = ipm80fo.a(parameters, "algorithm");
				if (this.algorithm.Length == 0)
				{
					this.algorithm = "MD5";
				}
				this.realm = ipm80fo.a(parameters, "realm");
				this.nonce = ipm80fo.a(parameters, "nonce");
				this.opaque = ipm80fo.a(parameters, "opaque");
				// Keeps only the first "auth" or "auth-int" option; if neither is offered, qop
				// ends up empty.
				if (this.qop.Length > 0)
				{
					string[] options = ipm80dl.a(this.qop, ",", true);
					this.qop = "";
					for (int index = 0; index < options.Length; index++)
					{
						if (options[index].Equals("auth") || options[index].Equals("auth-int"))
						{
							this.qop = options[index];
							break;
						}
					}
				}
				// The generated cnonce hashes the challenge fields together with the value from
				// ipm80h.a(), then encodes the digest with mode 1.
				if (this.qop.Length > 0 && !this.cnonce.StartsWith(ipm80fa.FixedCnonceMarker))
				{
					ipm80ee buffer = new ipm80ee();
					buffer.b(this.charset);
					buffer.c(this.qop);
					buffer.c(this.algorithm);
					buffer.c(this.realm);
					buffer.c(this.nonce);
					buffer.c(this.opaque);
					buffer.a(nsoftware.core.j2cs.ipm80h.a());
					this.SetCnonce(EncodeToString(1, Hash(6, buffer.e()), this.charset));
				}
			}
			else if (this.step == 2)
			{
				this.responseAuth = ipm80fo.a(parameters, "rspauth");
			}
			this.step++;
		}
		
		public override string bh(string user, string password, string authorizationId)
		{
			string clientNonce = this.cnonce;
			if (clientNonce.StartsWith(ipm80fa.FixedCnonceMarker))
			{
				clientNonce = ipm80dl.a(clientNonce, 1);
			}
			int hexMode;
			hexMode = 8;
			// Post-increment: this response uses the current count and the next one uses count+1.
			// The count is written as a 4-byte value and then encoded.
			int count = this.nonceCount++;
			byte[] nonceCountHex = Encode(hexMode, ipm80dl.a((long) count, 4));
			int hashMode = - 1;
			// Any algorithm name beginning with MD5, in any case (including md5-sess), selects
			// hash mode 6.
			if (this.algorithm.ToUpper().StartsWith("MD5"))
			{
				hashMode = 6;
			}
			ipm80ee buffer = new ipm80ee();
			buffer.b(this.charset);
			buffer.c(user);
			buffer.d(ipm80fa.Colon);
			buffer.c(this.realm);
			buffer.d(ipm80fa.Colon);
			buffer.c(password);
			// For md5-sess, A1 becomes the hash of user:realm:password, followed by :nonce:cnonce
			// and, if present, :authorizationId.
			if (ipm80dl.c(this.algorithm, "md5-sess"))
			{
				buffer.a(Hash(hashMode, buffer.e()));
				buffer.d(ipm80fa.Colon);
				buffer.c(this.nonce);
				buffer.d(ipm80fa.Colon);
				buffer.c(clientNonce);
				if (authorizationId != null && authorizationId.Length > 0)
				{
					buffer.d(ipm80fa.Colon);
					buffer.c(authorizationId);
				}
			}
			// A1 is captured here before the buffer is reused to build A2 from the request method
			// and digest-uri.
			byte[] a1 = buffer.e();
			buffer.a(this.requestMethod);
			buffer.d(ipm80fa.Colon);
			buffer.c(this.digestUri);
			// For auth-int or auth-conf, the fixed body-hash string is appended to A2.
			if (ipm80dl.c(this.qop, "auth-int") || ipm80dl.c(this.qop, "auth-conf"))
			{
				buffer.d(ipm80fa.Colon);
				buffer.c(this.emptyBodyHash);
			}
			byte[] a2 = buffer.e();
			// The response digest covers H(A1):nonce:nc:cnonce:qop:H(A2), where each hash is
			// passed through ToHex; qop is included even when empty.
			buffer.a(ToHex(Hash(hashMode, a1)));
			buffer.d(ipm80fa.Colon);
			buffer.c(this.nonce);
			buffer.d(ipm80fa.Colon);
			buffer.d(nonceCountHex);
			buffer.d(ipm80fa.Colon);
			buffer.c(clientNonce);
			buffer.d(ipm80fa.Colon);
			buffer.c(this.qop);
			buffer.d(ipm80fa.Colon);
			buffer.d(ToHex(Hash(hashMode, a2)));
			byte[] digest;
			digest = ToHex(Hash(hashMode, buffer.e()));
			// The buffer is reused once more to build the reply fields; qop and digest-uri are
			// written only when set.
			buffer.a("username=\"" + user + "\"");
			buffer.c(",realm=\"" + this.realm + "\"");
			buffer.c(",nonce=\"" + this.nonce + "\"");
			buffer.c(",cnonce=\"" + clientNonce + "\"");
			buffer.c(",nc=").d(nonceCountHex);
			if (this.qop.Length > 0)
			{
				buffer.c(",qop=" + this.qop);
			}
			if (this.digestUri.Length > 0)
			{
				buffer.c(",digest-uri=\"" + this.digestUri + "\"");
			}
			buffer.c(",response=").d(digest);
			buffer.c(",charset=" + this.charset);
			// The whole reply is encoded once at the end, which mirrors the decoding of challenges
			// in a(challenge).
			if (this.encoding != - 1)
			{
				buffer.a(Encode(this.encoding, buffer.e()));
			}
			string response = buffer.f();
			return response;
		}
	}
}
