using System;
using nsoftware.core.j2cs;

namespace nsoftware.core {
	/// <summary>
	/// Realizes an InputStream, reporting on read progress.
	/// </summary>
	internal class ipm80fh : ipm80g {
		private ipm80g wh;
		private long b;
		private int c;
		private int d;
		private long g;
		private Object h;
		private ipm80dg i;
		private long e = 0;
		private long f = 0;
		
		/// <summary>
		/// Constructs an InputStream that reports on progress after each read.
		/// len specifies what length of data will be reported as being read in total (for progress%).
		/// low is the lowest number to report to dg, and high is the highest number to report.
		/// readSync is locked while a progress value is reported to dg.
		/// </summary>
		internal ipm80fh(ipm80g iis, long len, int low, int high, ipm80dg dg, Object readSync) : base() {
			wh = iis;
			b = len;
			c = low;
			d = high;
			i = dg;
			h = readSync;
			// Bytes to read per unit of reported progress, using integer division. For len 1000,
			// low 0 and high 100 this is 10. When high is not above low it falls back to 1000000.
			g = ((high > low) ? (b / (high - low)) : 1000000L);
		}
		
		private void setProgress(int num) {
			e += num;
			
			//only recalc if we've passed the alloted amount since last full calculation
			if (e - f > g) {
				Object obj2;
				System.Threading.Monitor.Enter(obj2 = this.h);
				try {
					// Maps the bytes read onto the low..high range, multiplying before dividing to
					// keep precision: 500 of 1000 bytes with range 0..100 reports 50.
					i.d(c + (int) (e * (d - c) / b));
					f = e;
				}
				finally{System.Threading.Monitor.Exit(obj2);}
			}
		}
		
		public override int cw() {
			int rval = wh.cw();
			setProgress(1);
			return rval;
		}
		
		public override int a0(byte[] buffer) {
			int rval = wh.a0(buffer);
			setProgress(rval);
			return rval;
		}
		
		public override int cx(byte[] buffer, int offset, int count) {
			int rval = wh.cx(buffer, offset, count);
			setProgress(rval);
			return rval;
		}
		
		public override long b4(long offset) {
			long rval = wh.b4(offset);
			e = e + offset;
			return rval;
		}
		
		public override void d0() {
			wh.d0();
		}
	}
}
