/*
 * Exception type for Sfilemailer failures that adds no state of its own. Each constructor,
 * including the serialization one, passes its arguments unchanged to IPWorksSMIMEException, and an
 * internal constructor wraps a core ipm80o error.
 */
using System;
using System.Security.Permissions;
using System.Runtime.Serialization;

using nsoftware.core;
using static nsoftware.core.ipm80bn;
using static nsoftware.core.ipm80by;
using static nsoftware.core.ipm80dl;
using static nsoftware.core.ipm80fn;
using static nsoftware.core.j2cs.ipm80g;
using nsoftware.core.j2cs;
using static nsoftware.core.j2cs.ipm80a;
using static nsoftware.core.ipm80gg;

namespace nsoftware.IPWorksSMIME
{
	[Serializable]
	public class IPWorksSMIMESfilemailerException: IPWorksSMIMEException
	{
		public IPWorksSMIMESfilemailerException() : base() {
		}
		
		public IPWorksSMIMESfilemailerException(String msg) : base(msg) {
		}
		
		public IPWorksSMIMESfilemailerException(String msg, Exception e) : base(msg, e) {
		}
		
		/// <summary>
		/// Lets the [Serializable] type be rebuilt when deserialized; with no extra fields,
		/// restoring the base is enough.
		/// </summary>
		protected IPWorksSMIMESfilemailerException(SerializationInfo info, StreamingContext context)
			: base(info, context) {
		}
		
		[SecurityPermissionAttribute(SecurityAction.Demand,SerializationFormatter=true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
		}
		
		/// <summary>
		/// Wraps a core ipm80o error; only code in this assembly can build the exception this way.
		/// </summary>
		internal IPWorksSMIMESfilemailerException(ipm80o e) : base(e) {
		}



	}
}
