/*
 * Socket connection that overrides the base class's six event methods, each passing its arguments
 * straight to a matching method on the ipm80fk owner.
 */
using System;
using nsoftware.core.j2cs;

namespace nsoftware.core {
	/// <summary>
	/// Connection that forwards its events to the owner.
	/// </summary>
	internal class ipm80bt : ipm80h8 {
		/// <summary>
		/// Kept with its ipm80fk type so the forwarding calls need no cast.
		/// </summary>
		private ipm80fk owner = null;
		public ipm80bt(ipm80fk owner, System.Net.Sockets.Socket sock, Object listSock) : base(owner, sock, listSock) {
			this.owner = owner;
		}

		public override void k(ipm80o p1) {
			owner.c(p1);
		}

		public override void l(ipm80o p1) {
			owner.f(p1);
		}

		public override void m(byte[] p0, bool p1) {
			owner.e(p0, p1);
		}

		public override void n(ipm80o p1) {
			owner.d(p1);
		}

		public override void o() {
			owner.cq();
		}

		public override void p(int p1, byte[] p0) {
			owner.h(p1, p0);
		}

	}
}
