using System;
using nsoftware.core.j2cs;

namespace nsoftware.core {
		/// <summary>
		/// Holds one pending event and delivers it to the owner.
		/// </summary>
		internal class ipm80it {
			/// <summary>
			/// Creates the queue for the given owner.
			/// </summary>
			/// <param name="source">The event source.</param>
			internal ipm80it(ipm80fk source) {
				owner = source;
			}
			
			/// <summary>
			/// Queues an event carrying an error.
			/// </summary>
			/// <param name="e">The error.</param>
			internal void c(ipm80o e) {
				type = 4;
				this.e = e;
			}
			
			/// <summary>
			/// Queues an event carrying a tag and an error.
			/// </summary>
			/// <param name="tag">The tag.</param>
			/// <param name="e">The error.</param>
			internal void a(String tag, ipm80o e) {
				type = 7;
				this.tag = tag;
				this.e = e;
			}
			
			/// <summary>
			/// Queues an event carrying an error.
			/// </summary>
			/// <param name="e">The error.</param>
			internal void a(ipm80o e) {
				type = 5;
				this.e = e;
			}
			
			/// <summary>
			/// Queues an event carrying message data.
			/// </summary>
			internal void a(byte[] data, String message, String info, String headers, bool[] cancel) {
				type = 3;
				this.data = data;
				this.message = message;
				this.info = info;
				this.headers = headers;
				// The array is kept by reference, so a value the owner stores in it during
				// delivery is visible to whoever queued the event.
				this.cancel = cancel;
			}
			
			/// <summary>
			/// Queues an event carrying headers.
			/// </summary>
			/// <param name="headers">The headers.</param>
			internal void a(String headers) {
				type = 2;
				this.headers = headers;
			}
			
			/// <summary>
			/// Queues an event carrying an error.
			/// </summary>
			/// <param name="e">The error.</param>
			internal void b(ipm80o e) {
				type = 8;
				this.e = e;
				context = null;
				arg = null;
			}
			
			/// <summary>
			/// Delivers the event contained in the queue.
			/// </summary>
			internal void b() {
				// Only one event is held at a time. Queuing another before this runs overwrites
				// the type and the fields its setter assigns.
				switch (type) {
					case 2: 
						owner.am(headers);
						break;
					case 3: 
						owner.a(data, message, info, headers, cancel);
						break;
					case 6: 
						owner.a(e, context, arg);
						break;
					case 8: 
						owner.a(e);
						break;
					case 4: 
						owner.e(e);
						break;
					case 7: 
						owner.a(tag, e);
						break;
					case 5: 
						owner.b(e);
						break;
				}
				// Reset even for an unrecognised type, so a() reports empty and the same event is
				// never delivered twice.
				type = 0;
			}
			
			/// <summary>
			/// Detects whether the queue is empty.
			/// </summary>
			internal bool a() {
				// Type 0 means empty, both initially and after every delivery.
				return type == 0;
			}
			
			private ipm80fk owner;
			private int type = 0;
			private ipm80o e;
			private String tag;
			private Object context;
			private Object arg;
			private byte[] data;
			private String message;
			private String info;
			private String headers;
            private bool[] cancel;
		}
}
