/*
 * Checks and produces PKCS #7 RSA signatures with either of two digest identifiers, which SignData
 * maps from "MD5" and "SHA1". VerifySignature reads either a boundary-split MIME body or a single
 * encoded ContentInfo. For the MIME body it hashes and copies the content part and decodes the
 * signature part. It then matches the one signer to a certificate and compares digests. SignData
 * streams content into an encoded skeleton while hashing it, and writes the signer info last.
 */
using nsoftware.core;
using System;
using nsoftware.core.j2cs;
#pragma warning disable CS0108, CS0162

namespace nsoftware.core {
	internal class Pkcs7Signature {
		/// <summary>
		/// Hashes a whole buffer in one call, used for the authenticated-attribute set; any
		/// identifier other than the two supported ones raises error 220.
		/// </summary>
		private static byte[] ComputeDigest(byte[] data, string algorithm) {
			if (algorithm.Equals(ipm80ff.ad)) return ipm80ce.b(data);
			if (algorithm.Equals(ipm80ff.aj)) return ipm80ce.a(data);
			throw new ipm80o(220, "Unable to compute message digest.");
		}

		/// <summary>
		/// In Init, Update and Finish the ad identifier is handled only while ipm80h4.q is false,
		/// so with q set FinishDigest returns null for it; other unknown identifiers are ignored.
		/// </summary>
		private static void InitDigest(ipm80ce digest, string algorithm) {
			if (algorithm.Equals(ipm80ff.ad) && !ipm80h4.q) digest.a();
			else if (algorithm.Equals(ipm80ff.aj)) digest.c();
		}

		private static void UpdateDigest(ipm80ce digest, byte[] buffer, int offset, int count, string algorithm) {
			if (algorithm.Equals(ipm80ff.ad) && !ipm80h4.q) digest.b(buffer, offset, count);
			else if (algorithm.Equals(ipm80ff.aj)) digest.a(buffer, offset, count);
		}

		private static byte[] FinishDigest(ipm80ce digest, string algorithm) {
			if (algorithm.Equals(ipm80ff.ad) && !ipm80h4.q) return digest.b();
			if (algorithm.Equals(ipm80ff.aj)) return digest.d();
			return null;
		}

		/// <summary>
		/// Two nulls count as equal and a single null as unequal; otherwise the lengths must match,
		/// and the first differing byte returns false.
		/// </summary>
		public static bool BytesEqual(byte[] first, byte[] second) {
			if (first == null && second == null) return true;
			
			if (first == null || second == null) return false;
			
			if (first.Length != second.Length) return false;
			
			int i = 0;
			for (i = 0; i < first.Length; i++) {
				if (first[i] != second[i]) return false;
			}
			return true;
		}

		public static string VerifySignature(nsoftware.core.j2cs.ipm80g input, nsoftware.core.j2cs.ipm80g output, ipm80hx result, string boundary, ipm80e4 options, nsoftware.core.j2cs.ipm80i certificates, bool decompress, ipm80is smime) {
			try {
				byte[] signatureData = null;
				string headerText = "";
				byte[] md5Hash = null;
				byte[] sha1Hash = null;
				// A non-empty certificate passed in through result.c must be the signer's; when it
				// is absent the embedded certificates are searched instead.
				byte[] certificateData = result.c;
				var contentInfo = new ipm80cc();
				try {
					if (boundary != null && boundary.Length > 0) {
						var delimiter = "--" + boundary;
						var reader = new ipm80t(input, ipm80h4.l);
						reader.a(ipm80dl.f("--" + boundary));
						reader.a(options);
						// One digest object is started for both algorithms because the signer's
						// algorithm is only known once the signature part, which comes after the
						// content, has been read; hashing in both avoids a second pass.
						var digest = new ipm80ce();
						InitDigest(digest, ipm80ff.aj);
						InitDigest(digest, ipm80ff.ad);
						int count = 0;
						var buffer = new byte[65536];
						reader.a(ipm80h4.l);
						byte[] headerBytes = reader.g();
						var headerReader = new ipm80ho(headerBytes);
						byte[] headers = ipm80h4.b;
						if (ipm80ee.d(headerBytes, ipm80h4.k)) {
							var headerBuffer = new ipm80ee();
							headerBuffer.a(headerReader.a(2));
							headerBuffer.d(ipm80h4.k);
							headers = headerBuffer.e();
						}
						headerText = ipm80dl.b(headers);
						UpdateDigest(digest, headers, 0, headers.Length, ipm80ff.ad);
						UpdateDigest(digest, headers, 0, headers.Length, ipm80ff.aj);
						UpdateDigest(digest, ipm80h4.l, 0, ipm80h4.k.Length, ipm80ff.ad);
						UpdateDigest(digest, ipm80h4.l, 0, ipm80h4.k.Length, ipm80ff.aj);
						reader.a(ipm80dl.f("\r\n" + delimiter));
						// The part is unpacked only when decompress is true and its headers name
						// both application/pkcs7-mime and compressed-data, in any case. The
						// compressed bytes are hashed through DigestInputStream, the decompressed
						// content goes to output, and the inner headers replace headerText.
						if (decompress && headerText.ToLower().IndexOf("application/pkcs7-mime") != -1 && headerText.ToLower().IndexOf("compressed-data") != -1) {
							smime.i(headerText);
							input = new CompressedDataReader(new DigestInputStream(reader, digest), headerText);
							headerText = ReadHeaderBlock(input);
							while ((count = input.a0(buffer)) > 0) {
								output.dz(buffer, 0, count);
							}
							while (!reader.c() && (count = reader.a0(buffer)) > 0) {
								UpdateDigest(digest, buffer, 0, count, ipm80ff.ad);
								UpdateDigest(digest, buffer, 0, count, ipm80ff.aj);
							}
						} else while ((count = reader.a0(buffer)) > 0) {
							UpdateDigest(digest, buffer, 0, count, ipm80ff.ad);
							UpdateDigest(digest, buffer, 0, count, ipm80ff.aj);
							output.dz(buffer, 0, count);
						}
						md5Hash = FinishDigest(digest, ipm80ff.ad);
						sha1Hash = FinishDigest(digest, ipm80ff.aj);
						var signatureBuffer = new ipm80ee();
						reader.a(ipm80h4.l);
						reader.a(options);
						reader.a(ipm80dl.f(delimiter));
						while ((count = reader.a0(buffer)) > 0) {
							signatureBuffer.b(buffer, 0, count);
						}
						signatureData = DecodeSignatureData(signatureBuffer.e());
						contentInfo.a(signatureData);
					} else {
						// Without a boundary the input is one encoded ContentInfo whose content
						// reaches output during parsing; the headers come from the ipm80ft content
						// inside it.
						contentInfo.eq(new ipm80cd(input, output));
						headerText = ((ipm80ft)((ipm80bl)contentInfo.b.aez).c.b.aez).alp;
					}
				} catch (Exception ex) {
					if (ex is ipm80o && ((ipm80o)ex).a() == 447) throw new ipm80he(ex, 447, "Missing data.");
					throw new ipm80he(ex, 196, "Signature is not a correct PKCS7 signature.");
				}
				if (!(contentInfo.b.aez is ipm80bl)) throw new ipm80he(196, "Signature is not a correct PKCS7 signature.");
				var signedData = (ipm80bl)contentInfo.b.aez;
				
				// Exactly one signer and exactly one digest algorithm are accepted; zero or
				// several are rejected.
				if (signedData.f.a() != 1) throw new ipm80he(196, "Message was signed by multiple signers, or none.");
				
				if (signedData.b.afb.a() != 1) throw new ipm80he(196, "Signed message contained multiple message digests, or else none.");
				
				var digestAlgorithm = (ipm80d8)signedData.b.afb.d(0);
				
				var signerInfo = signedData.f.a(0);
				
				// The signer must name the message's single digest algorithm, and its digest
				// encryption algorithm must be ipm80ff.c.
				if (!signerInfo.c.a.a.Equals(digestAlgorithm.a.a)) throw new ipm80he(220, "Mismatch in message digest algorithm information.");
				
				if (!signerInfo.e.a.a.Equals(ipm80ff.c)) throw new ipm80he(220, "Message digest was encrypted with unknown algorithm.");
				var serialNumber = signerInfo.b.b.a;
				
				var serialText = new ipm80eh(1, serialNumber).l(16).ToUpper();
				
				var encryptedDigest = signerInfo.f.a;
				
				ipm80ge signerCertificate = null;
				if (certificateData != null && certificateData.Length != 0) {
					signerCertificate = new ipm80ge();
					signerCertificate.a(certificateData);
					
					if (!BytesEqual(signerCertificate.a.b.a, serialNumber)) throw new ipm80he(201, "The certificate specified does not match the signature. The expected certificate's serial number is: " + serialText + ".");
				} else {
					if (signedData.d.afa.a() == 0) throw new ipm80he(198, "A certificate was not provided, and was not included in the signed message. The expected certificate's serial number is: " + serialText + ".");
					int index;
					// The first embedded certificate with the signer's serial becomes the signer
					// certificate, and only the entries after it are added to certificates. For A,
					// B (matching), C the signer is B, and certificates gains only C.
					for (index = 0; index < signedData.d.afa.a(); index++) {
						var entry = (ipm80ds)signedData.d.afa.d(index);
						ipm80ge candidate = null;
						if (entry.a != null) {
							candidate = entry.a;
						} else if (entry.b != null) {
							candidate = entry.b.a.b;
						} else {
							throw new ipm80he(196, "Signed content contained an empty certificate.");
						}
						if (signerCertificate == null) {
							var candidateSerial = candidate.a.b.a;
							
							if (BytesEqual(candidateSerial, serialNumber)) {
								signerCertificate = candidate;
								certificateData = signerCertificate.d();
							}
						} else {
							certificates.Add(new ipm80d2(candidate.d()));
						}
					}
					if (signerCertificate == null) throw new ipm80he(201, "Could not find a certificate matching the signature. The expected certificate's serial number is: " + serialText + ".");
				}
				var publicKey = (ipm80fe)signerCertificate.a.g.c;
				
				// Undoing the RSA signature with the certificate's public key yields the encoded
				// DigestInfo that is parsed below.
				var decryptedDigest = RsaPkcs1.Decrypt(encryptedDigest, publicKey.a.a, publicKey.b.a);
				
				byte[] contentDigest = null;
				// The content digest is taken from the parsed ipm80ft content when there is one
				// (aln or alo, by algorithm), otherwise from the hashes made while reading the
				// multipart body. For any other algorithm it stays null.
				if (signedData.c.b.aez is ipm80ft) {
					if (digestAlgorithm.a.a.Equals(ipm80ff.ad)) {
						contentDigest = ((ipm80ft)signedData.c.b.aez).aln;
					} else if (digestAlgorithm.a.a.Equals(ipm80ff.aj)) {
						contentDigest = ((ipm80ft)signedData.c.b.aez).alo;
					}
				} else if (md5Hash != null || sha1Hash != null) {
					if (digestAlgorithm.a.a.Equals(ipm80ff.ad)) {
						contentDigest = ipm80dl.h(md5Hash);
					} else if (digestAlgorithm.a.a.Equals(ipm80ff.aj)) {
						contentDigest = ipm80dl.h(sha1Hash);
					}
				}
				byte[] signedDigest = null;
				// Without authenticated attributes the signature covers the content digest itself.
				// With them it covers the digest of the attribute set, which must carry the
				// content digest.
				if (!signerInfo.d.e) {
					signedDigest = contentDigest;
				} else {
					var attributes = signerInfo.d.d();
					
					// The attribute set is hashed with the SET tag, 49 (0x31), as PKCS #7
					// requires, so its first byte is rewritten before hashing.
					attributes[0] = 49;
					signedDigest = ComputeDigest(attributes, digestAlgorithm.a.a);
					bool found = false;
					int index;
					// The first attribute of type ipm80ff.m decides the check; it must hold
					// exactly one value.
					for (index = 0; index < signerInfo.d.aeu.a(); index++) {
						if (((ipm80ck)signerInfo.d.aeu.d(index)).a.a.Equals(ipm80ff.m)) {
							var values = ((ipm80ck)signerInfo.d.aeu.d(index)).b;
							
							if (values.aet.a() != 1) throw new ipm80he(196, "Could not find Message Digest in authenticatedAttributes.");
							
							var value = (ipm80d9)values.aet.d(0);
							
							var digestValue = new ipm80gq();
							digestValue.a(value.d());
							
							if (!BytesEqual(digestValue.a, contentDigest)) throw new ipm80he(196, "Message digest mismatch in signature.");
							found = true;
							break;
						}
					}
					
					if (!found) throw new ipm80he(196, "Unable to find message digest in signature.");
				}
				var digestInfo = new ipm80hc();
				digestInfo.a(decryptedDigest);
				var expectedDigest = digestInfo.b.a;
				
				if (!BytesEqual(signedDigest, expectedDigest)) throw new ipm80he(196, "Signature is not valid!");
				result.a = contentDigest;
				result.b = digestAlgorithm.a.a;
				result.c = certificateData;
				return headerText;
			} catch (Exception ex) {
				if (ex is ipm80o) {
					var error = (ipm80o)ex;
					
					throw new ipm80he(error, error.a(), error.b());
				}
				
				throw new ipm80he(ex, 196, ipm80o.c(ex));
			}
		}

		public static void SignData(byte[] header, nsoftware.core.j2cs.ipm80g input, nsoftware.core.j2cs.ipm80g output, byte[] privateExponent, byte[] modulus, byte[] certificate, string hashAlgorithm, bool includeCertificates, bool includeAttributes, ipm80d2[] chain) {
			try {
				hashAlgorithm = hashAlgorithm.ToUpper();
				var signerCertificate = new ipm80ge();
				
				try {
					signerCertificate.a(certificate);
				} catch (Exception) {
					throw new ipm80o(10280, "Unable to parse certificate.");
				}
				var digestAlgorithm = new ipm80d8();
				if (hashAlgorithm.Equals("SHA1")) {
					digestAlgorithm.a.a = ipm80ff.aj;
				} else if (hashAlgorithm.Equals("MD5")) {
					digestAlgorithm.a.a = ipm80ff.ad;
				} else if (hashAlgorithm.Equals(ipm80ff.aj) || hashAlgorithm.Equals(ipm80ff.ad)) {
					digestAlgorithm.a.a = hashAlgorithm;
				} else {
					throw new ipm80o(194, "Unrecognized hash algorithm.");
				}
				byte[] digest = null;
				var signedData = new ipm80bl();
				signedData.a.a = 1;
				signedData.b.a(digestAlgorithm);
				signedData.c.a.a = ipm80ff.g;
				var content = new ipm80ft();
				signedData.c.b.aez = content;
				signedData.c.b.b(true);
				if (includeCertificates) {
					var certificateSet = new ipm80m();
					var signerEntry = new ipm80ds();
					signerEntry.a = signerCertificate;
					certificateSet.a(signerEntry);
					if (chain != null) {
						int index;
						for (index = 1; index < chain.Length; index++) {
							var chainEntry = new ipm80ds();
							var chainCertificate = new ipm80ge();
							try {
								chainCertificate.a(chain[index].q());
							} catch (Exception) {
								throw new ipm80o(10280, "Unable to parse certificate.");
							}
							chainEntry.a = chainCertificate;
							certificateSet.a(chainEntry);
						}
					}
					signedData.d = certificateSet;
				}
				var useMd5 = false;
				var signerInfo = new ipm80fy();
				if (digestAlgorithm.a.a.Equals(ipm80ff.ad)) {
					signerInfo.f = new byte[16];
					useMd5 = true;
				} else {
					signerInfo.f = new byte[20];
				}
				signerInfo.alq = includeAttributes;
				signerInfo.b = digestAlgorithm;
				signerInfo.c = privateExponent;
				signerInfo.d = modulus;
				signerInfo.e = signerCertificate;
				signedData.d.b(includeCertificates);
				signedData.f.a(signerInfo);
				var contentInfo = new ipm80i5();
				contentInfo.a.a = ipm80ff.i;
				contentInfo.b.aez = signedData;
				var encoded = new ipm80ee();
				encoded.d(contentInfo.d());
				// If encoded.b returns p for the 9-byte array, contentOffset is p - 2 and
				// contentEnd is p + 9, so p = 40 gives 38 and 49. The signature range spans
				// signerInfo.i bytes from signatureOffset.
				int contentOffset = encoded.b(new byte[9]) - 2;
				int contentEnd = contentOffset + 11;
				int signatureOffset = encoded.b(new byte[signerInfo.i]);
				int signatureEnd = signatureOffset + signerInfo.i;
				// The output is written in this order: the skeleton bytes before contentOffset,
				// the streamed content, the bytes from contentEnd to signatureOffset, the real
				// signer info, then everything from signatureEnd on.
				output.dy(encoded.b(0, contentOffset));
				var contentWriter = new ipm80iy(36, output, 0, false);
				// The hash covers the header and then every input byte, the same bytes in the same
				// order as contentWriter receives them.
				var hasher = new ipm80ce();
				if (useMd5) {
					hasher.a();
					hasher.d(header);
				} else {
					hasher.c();
					hasher.c(header);
				}
				contentWriter.dy(header);
				int count;
				var buffer = new byte[65536];
				while ((count = input.a0(buffer)) > 0) {
					if (useMd5) {
						hasher.b(buffer, 0, count);
					} else {
						hasher.a(buffer, 0, count);
					}
					contentWriter.dz(buffer, 0, count);
				}
				contentWriter.d0();
				output.dy(encoded.b(contentEnd, signatureOffset));
				if (useMd5) {
					digest = hasher.b();
				} else {
					digest = hasher.d();
				}
				var signer = new ipm80hz();
				// With attributes, the content type, signing time and message digest are added,
				// and the signed digest becomes the hash of their set with its first byte set to
				// 49, matching VerifySignature.
				if (includeAttributes) {
					signer.d.b(true);
					var contentTypeAttribute = new ipm80ck();
					contentTypeAttribute.a.a = ipm80ff.l;
					var contentType = new ipm80dj();
					contentType.a = ipm80ff.g;
					contentTypeAttribute.b.a(contentType);
					signer.d.a(contentTypeAttribute);
					var signingTimeAttribute = new ipm80ck();
					signingTimeAttribute.a.a = ipm80ff.n;
					var signingTime = new ipm80c1();
					signingTime.b();
					signingTimeAttribute.b.a(signingTime);
					signer.d.a(signingTimeAttribute);
					var digestAttribute = new ipm80ck();
					digestAttribute.a.a = ipm80ff.m;
					var digestValue = new ipm80gq();
					digestValue.a = digest;
					digestAttribute.b.a(digestValue);
					signer.d.a(digestAttribute);
					var attributes = signer.d.d();
					attributes[0] = 49;
					digest = ComputeDigest(attributes, digestAlgorithm.a.a);
				}
				// The algorithm and digest are wrapped as a DigestInfo and padded as a type 1
				// signature block by RsaPkcs1.Encrypt with the private exponent.
				var digestInfo = new ipm80hc();
				digestInfo.a.a = digestAlgorithm.a;
				digestInfo.b.a = digest;
				var signature = RsaPkcs1.Encrypt(digestInfo.d(), modulus, privateExponent, true);
				signer.a.a = 1;
				signer.b.a = signerCertificate.a.d;
				signer.b.b = signerCertificate.a.b;
				signer.c = digestAlgorithm;
				signer.e.a.a = ipm80ff.c;
				signer.f.a = signature;
				output.dy(signer.d());
				output.dy(encoded.d(signatureEnd));
				output.d0();
			} catch (Exception ex) {
				if (ex is ipm80o) throw (ipm80o)ex;
				throw new ipm80o(220, "Unable to prepare signature: " + ipm80o.c(ex));
			}
		}

		internal static byte[] DecodeSignatureData(byte[] data) {
			// Only the first 5000 bytes are scanned. If each one is between 43 ('+') and 122 ('z')
			// or is a space, CR, LF or tab, which covers base64 text, the data goes to ipm80dl.g.
			// The first other byte sends it to ipm80dl.h instead. Empty data takes the ipm80dl.g
			// path.
			int limit = 5000;
			
			if (data.Length < limit) {
				limit = data.Length;
			}
			int i = 0;
			while (i < limit) {
				bool isText = (data[i] >= 43 || data[i] == 32 || data[i] == 13 || data[i] == 10 || data[i] == 9) && !(data[i] > 122);
				
				if (!isText) return ipm80dl.h(data);
				i++;
			}
			return ipm80dl.g(data);
		}

		internal static string ReadHeaderBlock(nsoftware.core.j2cs.ipm80g input) {
			var headers = new ipm80ee();
			int current;
			// Reads one byte at a time up to the blank line that closes the header block. Only the
			// LF of each CRLF is stored, while the closing pair keeps both bytes. For example, "A:
			// b\r\n\r\n" is stored as "A: b\n\r\n", and the body is left unread.
			while ((current = input.cw()) > -1) {
				if (current == 13) {
					current = input.cw();
					if (current == 10) {
						headers.e(current);
						current = input.cw();
						if (current == 13) {
							headers.e(current);
							current = input.cw();
							if (current == 10) {
								headers.e(current);
								break;
							}
						}
					}
				}
				headers.e((byte)current);
			}
			return headers.b();
		}
	}
}
