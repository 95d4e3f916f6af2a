/*
 * Exception type thrown by Mime, whose setters and methods convert engine ipm80o errors into it.
 * It adds no state, so every constructor and GetObjectData simply pass through to
 * IPWorksSMIMEException.
 */
using System;

using nsoftware.core;
using static nsoftware.core.ipm80bn;
using static nsoftware.core.ipm80by;
using static nsoftware.core.ipm80dl;
using static nsoftware.core.ipm80fn;
using static nsoftware.core.j2cs.ipm80g;
using nsoftware.core.j2cs;
using static nsoftware.core.j2cs.ipm80a;
using static nsoftware.core.ipm80gg;

namespace nsoftware.IPWorksSMIME {
	[Serializable]
	public class IPWorksSMIMEMimeException : IPWorksSMIMEException {

		public IPWorksSMIMEMimeException() : base() {
		}

		public IPWorksSMIMEMimeException(String msg) : base(msg) {
		}

		public IPWorksSMIMEMimeException(String msg, Exception e) : base(msg, e) {
		}

		protected IPWorksSMIMEMimeException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
		}

		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand,SerializationFormatter = true)]
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			base.GetObjectData(info, context);
		}

		/// <summary>
		/// Used by Mime to wrap ipm80o errors; being internal, only this assembly can build the
		/// exception this way.
		/// </summary>
		internal IPWorksSMIMEMimeException(ipm80o e) : base(e) {
		}



	}
}
