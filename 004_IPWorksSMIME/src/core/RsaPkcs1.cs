/*
 * Pads data in the PKCS #1 v1.5 block layout and runs it through ipm80eh.b with an exponent and
 * modulus; Decrypt reverses this and strips the padding. The public overloads only wrap their byte
 * arrays as ipm80eh values.
 */
using nsoftware.core;
using nsoftware.core.j2cs;
#pragma warning disable CS0108, CS0162

namespace nsoftware.core {
	internal class RsaPkcs1 {
		public static byte[] Decrypt(byte[] data, byte[] modulus, byte[] exponent) {
			return Decrypt(data, new ipm80eh(1, modulus), new ipm80eh(1, exponent));
		}

		private static byte[] Decrypt(byte[] data, ipm80eh modulus, ipm80eh exponent) {
			// Values that are not below the modulus are rejected. Only a result one byte shorter
			// than blockLength is unpadded: its type byte must be at most 2, and the zero that
			// ends the padding must sit at index 9 or later. A 127-byte block with that zero at
			// index 91 returns its last 35 bytes. Other lengths are returned unchanged unless they
			// are longer than blockLength - 11.
			int blockLength = (modulus.g() + 7) / 8;
			var value = new ipm80eh(1, data);
			
			if (value.f(modulus) != -1) throw new ipm80o(220, "RSA Error: Encrypted data is greater than modulus.");
			var decrypted = value.b(exponent, modulus);
			var block = decrypted.k();
			
			if (block.Length != blockLength - 1) {
				if (block.Length > blockLength - 11) {
					var message = "RSA Error: Inadequate amount of padding in encrypted message.";
					
					if (block[0] > 2) message = "RSA Error: cipher text may not have been created using the public key corresponding to the specified private key data.";
					throw new ipm80o(220, message);
				}
				return block;
			} else {
				if (block[0] > 2) throw new ipm80o(220, "RSA Error: Incorrect encryption-block formatting.");
				int index = 1;
				while (index < block.Length && block[index] != 0) {
					index++;
				}
				
				if (index < 9) throw new ipm80o(220, "RSA Error: Inadequate amount of padding in encrypted message.");
				
				if (index == block.Length) throw new ipm80o(220, "RSA Error: No delimiter between padding and encrypted data found.");
				var result = new byte[block.Length - index - 1];
				
				ipm80h.a(block, index + 1, result, 0, result.Length);
				return result;
			}
		}

		public static byte[] Encrypt(byte[] data, byte[] modulus, byte[] exponent, bool signature) {
			return Encrypt(data, new ipm80eh(1, modulus), new ipm80eh(1, exponent), signature);
		}

		private static byte[] Encrypt(byte[] data, ipm80eh modulus, ipm80eh exponent, bool signature) {
			// Rounding up to whole groups of 8 turns 1024 into 128, and with 35 data bytes
			// paddingLength is 90; fewer than 8 padding bytes is refused. The layout is 0, type,
			// padding, 0, data. Padding is 255 for signatures and non-zero random bytes otherwise,
			// since Decrypt ends the padding at the first zero.
			int blockLength = (modulus.g() + 7) / 8;
			int paddingLength = blockLength - 3 - data.Length;
			
			if (paddingLength < 8) throw new ipm80o(220, "Cannot apply RSA encryption: data is too long.");
			var block = new byte[blockLength];
			
			block[0] = 0;
			if (signature) {
				block[1] = 1;
				int i;
				for (i = 0; i < paddingLength; i++) {
					block[2 + i] = 255;
				}
			} else {
				block[1] = 2;
				var random = new ipm80e();
				int i;
				for (i = 0; i < paddingLength; i++) {
					block[2 + i] = (byte)(random.a(255) + 1);
				}
			}
			block[2 + paddingLength] = 0;
			ipm80h.a(data, 0, block, 3 + paddingLength, data.Length);
			var value = new ipm80eh(1, block);
			
			var encrypted = value.b(exponent, modulus);
			var result = encrypted.k();
			
			// The output is forced to exactly blockLength bytes, either by dropping one leading
			// zero or by prepending zeros.
			if (result.Length == blockLength + 1) {
				if (result[0] == 0) {
					var trimmed = new byte[result.Length - 1];
					
					ipm80h.a(result, 1, trimmed, 0, trimmed.Length);
					result = trimmed;
				}
			} else if (result.Length < blockLength) {
				var padded = new byte[blockLength];
				
				int i;
				for (i = 0; i < blockLength - result.Length; i++) {
					padded[i] = 0;
				}
				ipm80h.a(result, 0, padded, blockLength - result.Length, result.Length);
				result = padded;
			} else if (result.Length > blockLength) {
				throw new ipm80o(220, "Length mismatch!");
			}
			return result;
		}
	}
}
