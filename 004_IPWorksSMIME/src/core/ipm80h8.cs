using System;
using System.Net.Sockets;
namespace nsoftware.core
{
    /// <summary>
    /// A connection on a socket already open (as accepted by a listener): its status, data, transfer and
    /// error hooks of ipm80fk come out as k (connect error), l (disconnect error), m (data), n (error),
    /// o (closed), p (bytes sent); ipm80bt hands them to the owner.
    /// </summary>
    internal abstract class ipm80h8 : ipm80fk
    {
        internal ipm80h8(ipm80fk owner, Socket socket, Object listener) : base(owner, socket, listener) { }
        /// <summary>
        /// A zero code on connect raises nothing, so only failures reach k.
        /// </summary>
        public override void ca(int code, String description) { if (code != 0) k(new ipm80o(code, description)); }
        /// <summary>
        /// On disconnect, zero means a normal close and goes to o, and any other code goes to l.
        /// </summary>
        public override void cb(int code, String description) { if (code != 0) l(new ipm80o(code, description)); else o(); }
        public override void av(byte[] data, bool complete) { m(data, complete); }
        /// <summary>
        /// Unlike the two status hooks above, every error goes to n whatever its code.
        /// </summary>
        public override void dv(int code, String description) { n(new ipm80o(code, description)); }
        public override void h(int count, byte[] data) { p(count, data); }
        public abstract void k(ipm80o error);
        public abstract void l(ipm80o error);
        public abstract void m(byte[] data, bool complete);
        public abstract void n(ipm80o error);
        public abstract void o();
        public abstract void p(int count, byte[] data);
    }
}
