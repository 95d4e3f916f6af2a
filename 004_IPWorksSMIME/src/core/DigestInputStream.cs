/*
 * Passes reads through to another stream while feeding every byte read into an ipm80ce digest
 * through both of its update calls, so one object can hash for two algorithms at once. A null
 * digest skips hashing; end-of-stream results are returned unchanged.
 */
using nsoftware.core;
using nsoftware.core.j2cs;
#pragma warning disable CS0108, CS0162

namespace nsoftware.core {
	internal class DigestInputStream : nsoftware.core.j2cs.ipm80g {
		internal nsoftware.core.j2cs.ipm80g source = null;
		internal ipm80ce digest = null;

		internal DigestInputStream(nsoftware.core.j2cs.ipm80g source, ipm80ce digest) {
			this.source = source;
			this.digest = digest;
		}

		override public int cx(byte[] buffer, int offset, int count) {
			int read = source.cx(buffer, offset, count);
			if (!(digest == null || read <= 0)) {
				digest.b(buffer, offset, read);
				digest.a(buffer, offset, read);
			}
			return read;
		}

		override public int cw() {
			var single = new byte[1];
			int read = source.a0(single);
			if (read < 1) {
				return -1;
			}
			if (digest != null) {
				digest.d(single);
				digest.c(single);
			}
			return single[0];
		}
	}
}
