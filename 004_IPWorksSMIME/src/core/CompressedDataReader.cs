/*
 * Turns a compressed-data message into a readable stream of its content. When the headers mention
 * Base64 transfer encoding, the input is Base64-decoded first. The structure is then read by
 * ipm80cd into ipm80cc, and its content type, algorithm identifier and inner type are checked. The
 * inner content is read through BerContentReader wrapped in ipm80dx, and cw and cx delegate to
 * that chain.
 */
using nsoftware.core.j2cs;
using System;

namespace nsoftware.core
{
	using  ipm80h = nsoftware.core.j2cs.ipm80h;
	using  ipm80o = nsoftware.core.ipm80o;
	internal 
	class CompressedDataReader : nsoftware.core.j2cs.ipm80g
	{
		internal  nsoftware.core.j2cs.ipm80g inner = null;
		
		internal  CompressedDataReader(nsoftware.core.j2cs.ipm80g source, string headers)
		{
			inner = source;
			System.String lowerHeaders = headers.ToLower();
			// These are plain substring tests on the lowercased text: "Content-Transfer-Encoding:
			// BASE64" matches, but so does any header text that names both words anywhere.
			if (lowerHeaders.IndexOf("content-transfer-encoding") > - 1 && lowerHeaders.IndexOf("base64") > - 1)
			{
				inner = new Base64DecodingReader(inner);
			}
			nsoftware.core.ipm80cc contentInfo = new ipm80cc();
			nsoftware.core.ipm80cd parser = null;
			try
			{
				parser = new ipm80cd(inner, (nsoftware.core.j2cs.ipm80g) null);
				contentInfo.eq(parser);
			}
			catch (System.Exception)
			{
				// Any parse failure, whatever its cause, is reported as code 193.
				throw new ipm80iw(193, "Data is not valid PKCS7 compressed data.");
			}
			if (!(contentInfo.b.aez is ipm80e9))
				throw new ipm80iw(501, "Data is of the incorrect type.");
			nsoftware.core.ipm80e9 compressedData = (nsoftware.core.ipm80e9) contentInfo.b.aez;
			// Only the algorithm identifier equal to ipm80ff.q is accepted; any other gives code
			// 501.
			if (!compressedData.b.a.a.Equals(ipm80ff.q))
				throw new ipm80iw(501, "Data was compressed using an unrecognized algorithm.");
			if (!(compressedData.c.b.aez is ipm80gq))
				throw new ipm80iw(501, "Internal data is of the incorrect type.");
			try
			{
				// The result of parser.d() becomes BerContentReader's header bytes, read before
				// the rest of inner.
				inner = new ipm80dx(new BerContentReader(inner, parser.d()), false);
			}
			catch (System.Exception)
			{
				throw new ipm80iw(501, "Unable to decompress data.");
			}
		}
		
		public  override int cw()
		{
			return inner.cw();
		}
		
		public  override int cx(byte[] destination, int offset, int count)
		{
			return inner.cx(destination, offset, count);
		}
	}
}
