/*
 * Holds a top-level MIME part and a list of subparts, and turns a source into parts and parts back
 * into a message. Every action goes through encode under a lock on w: codes 1, 2 and 6 parse a
 * file named by the top-level data, the top-level bytes themselves or inputStream; 3, 4 and 7
 * write to a file, to memory or to outputStream; 5 only resets. Parsing records just each part's
 * start (mt) and length (mu) in the source, and the last action's code, kept in encodeType, tells
 * the later decode calls where that source is. One codec object is given an input and an output
 * for each operation, and both are cleared afterwards.
 */
using System;
using System.Threading;
using System.IO;
using System.Net.Sockets;
using nsoftware.core;
using nsoftware.core.j2cs;

namespace nsoftware.core {
		/// <summary>
		/// The IPWorksSMIME SMIME MIME layer.
		/// </summary>
		internal class ipm80dg : ipm80au {
			/// <summary>
			/// Shared by decoding and writing: wv and ww are assigned for each operation and set
			/// back to null in the finally blocks.
			/// </summary>
			private ipm80ap codec = new ipm80ap(null, new object());
			/// <summary>
			/// Nonzero while an action runs; it holds that action's code and is checked and set
			/// under the lock on w.
			/// </summary>
			private int busy = 0;
			/// <summary>
			/// Code of the most recently finished action, stored even when it failed; 1, 2 and 6
			/// mean part offsets refer to the file named by encodeIn, the bytes in encodeIn or
			/// inputStream.
			/// </summary>
			private int encodeType = 0;
			private String boundaryPrefix = "boundary";
			private int maxParts = 100;
			private bool dontQuoteBoundary = false;
			private bool includeHeaders = false;
			/// <summary>
			/// Raw header block that applyHeaders parses into the part being filled next; parsing
			/// replaces it for each part.
			/// </summary>
			private byte[] boundaryHeader = ipm80h4.b;
			/// <summary>
			/// Top-level data saved before a parse action resets the parts, so recorded offsets can
			/// be resolved against it later.
			/// </summary>
			private byte[] encodeIn = ipm80h4.b;
			/// <summary>
			/// Total byte count of all parts plus one, set in writeMessage and used to share the 0
			/// to 100 progress range among parts.
			/// </summary>
			private long progLen = 0;
			/// <summary>
			/// Progress value at which the next written part starts reporting.
			/// </summary>
			private int progOffset = 0;
			private bool dontFoldHeaders = false;
			private bool ignoreInvalidQPEncoding = false;
			/// <summary>
			/// Never changed in this class, so writeMessage puts a line break before the first
			/// boundary.
			/// </summary>
			private bool leadingLineBreak = true;
			private String locTemp = ipm80h4.km;
			private ipm80i parts = new ipm80i();
			private ipm80ef buildingPart = null;
			private ipm80g inputStream = null;
			private ipm80g outputStream = null;
			private ipm80fi callback = null;
			private bool requireVersionHeader = false;

			/// <summary>
			/// Creates the MIME layer and its first part.
			/// </summary>
			/// <param name="callback">Receiver of progress and header notifications.</param>
			public ipm80dg(Object callback, Object inc) : base(inc) {
				if(callback is ipm80fi) {
					this.callback = (ipm80fi) callback;
				}
				// The top-level part exists from construction on; e() replaces it with a fresh
				// one.
				buildingPart = p();
			}
			
			/// <summary>
			/// Sets whether headers are written without folding.
			/// </summary>
			public void a(bool p0) {
				dontFoldHeaders = p0;
			}
			
			/// <summary>
			/// Gets whether headers are written without folding.
			/// </summary>
			public bool q() {
				return dontFoldHeaders;
			}
			
			/// <summary>
			/// Returns the config for the given setting.
			/// </summary>
			protected internal override String dk(ipm80f4 setting) {
				// For each known name, setting.b() selects reading, which returns the current
				// value as text; otherwise the value is applied and the method falls through to
				// return ipm80h4.km. Other names go to the base class.
				if (setting.a("TempFilePath")) {
					if (setting.b()) {
						return g();
					} else {
						b(setting.c());
					}
				} else if (setting.a("MaxParts")) {
					if (setting.b()) {
						return ipm80h4.km + a();
					} else {
						c(setting.g());
					}
				} else if (setting.a("IncludeHeaders")) {
					if (setting.b()) {
						return ipm80h4.km + includeHeaders;
					} else {
						includeHeaders = setting.h();
					}
				} else if (setting.a("RequireVersionHeader")) {
					if (setting.b()) {
						return ipm80h4.km + requireVersionHeader;
					} else {
						requireVersionHeader = setting.h();
					}
				} else if (setting.a("DontFoldHeaders")) {
					if (setting.b()) {
						return ipm80h4.km + q();
					} else {
						this.a(setting.h());
					}
				} else if (setting.a("DontQuoteBoundary")) {
					if (setting.b()) {
						return ipm80h4.km + s();
					} else {
						b(setting.h());
					}
				} else if (setting.a("IgnoreInvalidQPEncoding")) {
					if (setting.b()) {
						return ipm80h4.km + ignoreInvalidQPEncoding;
					} else {
						ignoreInvalidQPEncoding = setting.h();
					}
				} else {
					return base.dk(setting);
				}
				return ipm80h4.km;
			}
			
			public void c(int p) {
				maxParts = p;
				// A limit of -1 means no limit, as in the parse loop; only when the list already
				// holds more parts than a limit other than -1 is the limit passed to parts.a.
				if (!(parts.a() <= p || p == -1)) {
					parts.a(p);
				}
			}
			
			public int a() {
				return maxParts;
			}
			
			/// <summary>
			/// Drops all subparts and the top-level part with its headers and data; parse actions
			/// save that data in encodeIn first and restore it afterwards.
			/// </summary>
			public void e() {
				parts.Clear();
				buildingPart = p();
			}
			
			/// <summary>
			/// Action 1: parse the file whose name is held in the top-level data.
			/// </summary>
			public void b() {
				e(1);
			}
			
			/// <summary>
			/// Action 2: parse the top-level data bytes themselves.
			/// </summary>
			public void n() {
				e(2);
			}
			
			public void b(ipm80g p0) {
				// Seeking is required because decoding a part later moves this stream back to
				// where reading started.
				if (!p0.ac()) {
					throw new ipm80o(290, "InputStream must have seeking enabled.");
				}
				inputStream = p0;
				e(6);
			}
			
			/// <summary>
			/// Action 3: write the message to the file named by the top-level data.
			/// </summary>
			public void l() {
				e(3);
			}
			
			/// <summary>
			/// Action 4: write the message into memory and store it as the top-level data.
			/// </summary>
			public void u() {
				e(4);
			}
			
			public void c(ipm80g p0) {
				outputStream = p0;
				e(7);
			}
			
			/// <summary>
			/// Action 5: only reset the parts.
			/// </summary>
			public void h() {
				e(5);
			}
			
			public void b(String p0) {
				locTemp = ipm80dl.j(p0);
			}
			
			public String g() {
				return locTemp;
			}
			
			public String i() {
				return buildingPart.u();
			}
			
			public void c(String p0) {
				buildingPart.g(p0);
			}
			
			public String m() {
				return buildingPart.g();
			}
			
			public void f(String p0) {
				if (p0.Equals(buildingPart.g())) return; // Add in a check to stop a pointless changing of data we're using.
				buildingPart.l(p0);
			}
			
			public String d() {
				return buildingPart.i();
			}
			
			public void a(String p0) {
				if (p0.Equals(buildingPart.i())) return;
				buildingPart.e(p0);
			}
			
			public byte[] k() {
				// After action 1 or 2 the top-level data holds the source, so the top-level body
				// is decoded into memory from its recorded offsets; a decoding error yields an
				// empty array instead of an exception.
				if (encodeType != 2 && encodeType != 1) {
					return buildingPart.mp;
				} else {
					try {
						a(buildingPart, false);
						return buildingPart.mp;
					}
					catch (ipm80o) {
						return ipm80h4.b;
					}
				}
			}
			
			public void a(byte[] p0) {
				buildingPart.mp = p0 != null ? p0 : ipm80h4.b;
			}
			
			public ipm80i r() {
				return buildingPart.s();
			}
			
			public String c() {
				return buildingPart.d();
			}
			
			public void e(String p0) {
				buildingPart.f(p0);
			}
			
			public bool s() {
				return dontQuoteBoundary;
			}
			
			public void b(bool p0) {
				dontQuoteBoundary = p0;
			}
			
			public ipm80i j() {
				return parts;
			}
			
			public ipm80ef b(int p0) {
				if (!(p0 >= 0 && (p0 < parts.a()))) {
					throw new ipm80o(202, "MIMEPart index was outside the bounds of the array.");
				}
				return (ipm80ef) parts.d(p0);
			}
			
			public void b(int p0, String p1) {
				b(p0).j(p1);
			}
			
			public void c(int p0, String p1) {
				b(p0).l(p1);
			}
			
			public void e(int p0, String p1) {
				b(p0).e(p1);
			}
			
			public void f(int p0, String p1) {
				b(p0).h(p1);
			}
			
			public void a(int p0, int p1) {
				b(p0).a(p1);
			}
			
			/// <summary>
			/// Decodes the data of the given part, into a temporary file or into memory.
			/// </summary>
			public void a(ipm80ef part, bool useTempFiles) {
				ipm80g fileBuffer = null;
				long fileStart = 0;
				bool closeWhenDone;
				
				try {
					closeWhenDone = true;
					// The source depends on the last action; for any other code fileBuffer stays
					// null.
					switch (encodeType) {
						case 1: 
							try {
								fileBuffer = new ipm80c(ipm80dl.b(encodeIn));
							} catch (IOException) {
								throw new ipm80o(303, "Could not open file \"" + ipm80dl.b(buildingPart.mp) + "\".");
							}
							break;
						case 2: 
							fileBuffer = new ipm80l(encodeIn);
							break;
						case 6:
							fileBuffer = inputStream;
                            try {
                                // Stores the remaining length, not the position, so the finally
                                // block can seek back by however much decoding consumed.
                                fileStart = inputStream.b3();
                            }
                            catch(IOException){
                            }
                            // The caller's stream is not closed by the reader.
                            closeWhenDone = false;
                            break;
					}
					
					// The reader is limited to the part's recorded start mt and length mu within
					// the source.
					codec.wv = new ipm80dn(fileBuffer, part.mt, part.mu, closeWhenDone);
					
					//make temporary files
					ipm80f encodeToTemp = null;
					if (useTempFiles)
                    {
                        try
                        {
                            // The temporary file is created under locTemp, and its path, not the
                            // bytes, is kept on the part.
                            encodeToTemp = ipm80f.a(locTemp);
                            codec.ww = new ipm80d(encodeToTemp);
                        }
                        catch (IOException) { throw new ipm80o(306, "Could not create temporary file."); }
                    }
                    else
                        codec.ww = new ipm80b();

					//decode according to the part's encoding
					try {
						// Transfer-encoding code 1 takes the IgnoreInvalidQPEncoding flag; code 2
						// has its own codec path; any other code is copied unchanged in 64 KiB
						// chunks.
						switch (part.t()) {
							case 1: 
								codec.d(ignoreInvalidQPEncoding);
								break;
							case 2: 
								codec.k();
								break;
							default: 
								byte[] b = new byte[65536];
								int x;
								while ((x = codec.wv.a0(b)) > 0)
									codec.ww.dz(b, 0, x);
								break;
						}
					} catch (IOException) { throw new ipm80o(304, "Could not write to file."); }
					
					//store the result
					if (useTempFiles) part.k(encodeToTemp.f());
					else part.mp = ((ipm80b) codec.ww).b();
				} finally {
					// inputStream belongs to the caller and stays open.
					if (codec.wv != null && encodeType != 6) {
                        try { codec.wv.d0(); }
                        catch (IOException) { }
                    }
					if (codec.ww != null) {
                        try { codec.ww.d0(); }
                        catch (IOException) { }
                    }
                    if (encodeType == 6) {
                        if (inputStream != null)
                        {
                            // Example: Length 1000 at position 200 gives fileStart 800; after 300
                            // bytes are read b3() is 500, so seeking by 500 - 800 = -300 returns
                            // to 200.
                            try { inputStream.b4((inputStream.b3() - fileStart)); }
                            catch (IOException) { }
                        }
                    }
                    // Cleared so no later operation sees this part's reader or writer.
                    codec.wv = null;
					codec.ww = null;
				}
			}
			
			public void a(int p0, String p1) {
				b(p0).k(p1);
			}
			
			public byte[] h(int p0) {
				return b(p0).r();
			}
			
			public void a(int p0, byte[] p1) {
				b(p0).a(p1);
			}
			
			public void d(int p0, String p1) {
				b(p0).f(p1);
			}
			
			public int g(int p0) {
				return b(p0).c();
			}
			
			public int t() {
				return parts.a();
			}
			
			public void f(int p0) {
				if (!(p0 >= 0 || (p0 < maxParts))) {
					throw new ipm80o(280, "Invalid PartIdx index.");
				}
				parts.a(p0);
			}
			
			/// <summary>
			/// Parses a MIME message from the stream into parts.
			/// </summary>
			internal void a(ipm80g is_, long len) {
				// Reads are counted against len and reported as progress 0 to 100 through d()
				// under the lock on w; the line reader splits on ipm80h4.l.
				ipm80fh sfis = new ipm80fh(is_, len, 0, 100, this, this.w);
				ipm80t lis = new ipm80t(sfis, ipm80h4.l);
				
				ipm80ee mdp;
				
				// Empty only when the top-level part carried no header text before parsing; the
				// block is then read from the start of the stream.
				if (boundaryHeader.Length == 0) {
					mdp = new ipm80ee();
					mdp.a(lis.g());
					mdp.d(ipm80h4.k);
					boundaryHeader = mdp.e();
				}
				
				applyHeaders(buildingPart);
				
				// Comments in parentheses are removed before comparing, so "1.0 (note)" counts as
				// "1.0".
				if (requireVersionHeader) {
					ipm80i mdv = buildingPart.s();
					String ver = "";
					for (int index = 0; index < mdv.a(); index++) {
						ipm80dz tempHeader = (ipm80dz) mdv.b(index);
						 if (tempHeader.b("MIME-Version")) {
							ver = tempHeader.a();
							ver = ipm80hj.a(ver, "(\\([^\\)]*\\))", "").Trim();
							break;
						}
					}
					if (!ver.Equals("1.0")) throw new ipm80o(281, "Unknown MIME Version.");
				}
				// The top-level body starts right after its headers.
				buildingPart.mt = lis.d(); // Dest start
				// Without a boundary, everything after the headers is one part: the top-level part
				// itself is added to the list, with length len - mt.
				if (i().Length == 0) {
					buildingPart.mu = len - buildingPart.mt; // Dest len
					
					// Its own header text becomes the block, so applyHeaders sets the same headers
					// again before the part is listed.
					boundaryHeader = ipm80dl.f(c()); // Whole stream is boundaryless, so dump everything
					
					applyHeaders(buildingPart);
					
					parts.Add(buildingPart);
					
				} else {
					
					lis.a(ipm80dl.f("--" + i()));
					
					lis.a(base.s);
					
					// The preamble length excludes the delimiter "--" plus boundary; for boundary
					// "abc" that is 3 + 2 = 5 bytes.
					buildingPart.mu = lis.d() - buildingPart.mt - (i().Length + 2);
					
					String endboundary = "--" + i();
					// Each part's measured length is reduced by bb; for boundary "abc",
					// endboundary is "--abc" and bb is 7.
					int bb = endboundary.Length + 2;
					
					//read the parts
					while (maxParts == -1 || parts.a() < maxParts) {
						lis.a(ipm80h4.l);
						byte[] netLine = lis.g();
						// A line starting with "--" right after a delimiter marks the end, as in
						// "--abc--".
						if (ipm80ee.d(netLine, ipm80dl.f("--"))) {
							break;
						}
						
						ipm80ef newPart = f();
						// A line beginning with ipm80h4.k holds the part's headers after its first
						// two bytes; otherwise the part gets no headers.
						if (ipm80ee.d(netLine, ipm80h4.k)) {
							mdp = new ipm80ee();
							mdp.a(netLine, 2, netLine.Length - 2);
							mdp.d(ipm80h4.k);
							boundaryHeader = mdp.e();
						} else {
							boundaryHeader = ipm80h4.b;
						}
						
						applyHeaders(newPart);
						
						newPart.mt = lis.d();
						lis.a(ipm80dl.e(endboundary));
						// Each part must be closed by another delimiter, else parsing fails with
						// error 282.
						if (!lis.f()) throw new ipm80o(282, "No MIME-boundary found.");
						newPart.mu = lis.d() - newPart.mt - bb;
						
						// Virtual, so a subclass can handle each parsed part before or instead of
						// listing it.
						c(newPart);
					}
				}
				
				try {
					is_.b4((-lis.e())); // Reposition
				} catch (IOException e) {
					throw new ipm80o(e);
				}
			}
			
			/// <summary>
			/// Make a new part
			/// </summary>
			protected internal virtual ipm80ef p() {
				return new ipm80ef(false, this);
			}
			
			protected internal virtual ipm80ef f() {
				return new ipm80ef(false, this);
			}
			
			/// <summary>
			/// Sets the prefix used for generated boundaries.
			/// </summary>
			internal void d(String p0) {
				boundaryPrefix = p0;
			}
			
			private String makeHeaders(ipm80ef p) {
				ipm80k sb;
				ipm80i v;
				
				// Generate a boundary for the top-level part if none is set
				if (p == buildingPart && i().Length == 0) {
					c(boundaryPrefix + ipm80dl.a(ipm80dl.a(1, ipm80dl.a(random.Next()))));
				}
				
				// The top-level part defaults to multipart
				if (p == buildingPart && p.g().Equals("")) {
					p.l("multipart/mixed");
				}
				sb = new ipm80k();
				v = p.s();
				if (p == buildingPart) {
					ipm80i siv = p.s();
					
					// Add in MIME-Version if not there
					if (!ipm80a.a(siv, "MIME-Version")) {
						// Inserted at index 0 so it comes first.
						siv.a(new ipm80dz("MIME-Version", "1.0"), 0);
					}
				}
				int index = 0;
				while (index < v.a()) {
					ipm80dz iv = (ipm80dz) v.b(index);
					String sb2 = iv.b() + ": ";
					
					// Fold headers unless disabled
					if (!dontFoldHeaders) {
						// Long header lines are folded at width 70 by base.s.
						sb.a(base.s.a(sb2, iv.a(), 70));
					} else {
						sb.a(sb2 + iv.a());
					}
					
					sb.a(ipm80h4.ko);
					index++;
				}
				
				return sb.a();
			}
			
			private void applyHeaders(ipm80ef p) {
				// The block is parsed into name/value headers, each value passed through base.s.d.
				String bh = base.s.a(boundaryHeader);
				
				ipm80i v = new ipm80i();
				ipm80a.b(v, bh);
				int index = 0;
				while (index < v.a()) {
					ipm80dz header = (ipm80dz) v.b(index);
					header.c(base.s.d(header.a()));
					index++;
				}
				
				int startAt = parts.a();
				// Callbacks get -1 for the top-level part, otherwise the current part count, which
				// is the index the new part will have once added.
				if (p == buildingPart) startAt = -1;
				
				index = 0;
				while (index < v.a()) {
					ipm80dz header2 = (ipm80dz) v.b(index);
					a(startAt, header2.b(), ipm80dl.f(header2.a()));
					index++;
				}
				// The headers are then stored on the part; the last argument marks the top-level
				// part.
				p.a(v, true, p == buildingPart);
			}
			
			private void writePart(ipm80g os, int p) {
				writePart(os, b(p));
			}
			
			private void writePart(ipm80g os, ipm80ef p) {
				ipm80g is_;
				try {
					// The data source is chosen in order: the part's stream, then a file path,
					// then its in-memory bytes.
					if (p.e() != null) {
						is_ = p.e();
					} else if (p.p().Length > 0) { // A file path - open and use stream
						try {
							is_ = new ipm80c(p.p());
						} catch (IOException) {
							throw new ipm80o(4, "Could not open file \"" + p.p() + "\" for read.");
						}
					} else {
						is_ = new ipm80l(p.mp);
					}
					long readLen = p.c();
					// Example: parts of 300 and 700 bytes give progLen 1001, so the first reports
					// over 0 to 29 and the second over 29 to 98, as integer division drops the
					// remainders.
					int progAlloc = (int) (readLen * 100 / progLen);
					
					// Get data
					codec.wv = new ipm80fh(is_, readLen, progOffset, progOffset + progAlloc, this, this.w);
					// The output stream belongs to the caller and is not closed here.
					codec.ww = os;
					progOffset += progAlloc;
					
					try {
						switch (p.t()) {
							case 1: 
								codec.u();
								break;
							case 2: 
								codec.z();
								break;
							// Parts with other encodings are copied unchanged in 20000-byte
							// chunks.
							default: 
								byte[] b = new byte[20000];
								int x;
								while ((x = codec.wv.a0(b)) > 0) {
									codec.ww.dz(b, 0, x);
								}
								break;
						}
					} catch (IOException) { throw new ipm80o(304, "Could not write to file."); }
				} finally {
					if (codec.wv != null) {
                        try { codec.wv.d0(); }
                        catch (IOException) { }
                    }
                        codec.wv = null;
					codec.ww = null;
				}
			}
			
			private static void write2(ipm80g os, byte[] b) {
				write2(os, b, 0, b.Length);
			}
			
			private static void write2(ipm80g os, byte[] b, int off, int len) {
				try {
					os.dz(b, off, len);
				} catch (Exception e) {
					// Any failure, not only an IO error, becomes error 304.
					throw new ipm80o(e, 304, "Could not write to file.");
				}
			}
			
			/// <summary>
			/// Writes the whole message with all parts to the stream.
			/// </summary>
			private void writeMessage(ipm80g os) {
				// Built first because it sets a boundary on the top-level part when none exists,
				// and boundaryLine below depends on it.
				String headers = makeHeaders(buildingPart);
				if (includeHeaders) { // Do we want to include the headers that we've been generating and processing in output?
					write2(os, ipm80dl.e(headers));
				}
				
				// With no parts, only the headers are written, and only if includeHeaders is set.
				if (parts.a() > 0) {
					
					if (leadingLineBreak) {
						write2(os, ipm80h4.k);
					}
					
					// Restart progress bar to base on encoding all subparts as 100%
					byte[] boundaryLine = ipm80dl.e("--" + i());
					write2(os, boundaryLine);
					progOffset = 0; // Start current progress bar
					progLen = 1; // Avoid division by zero
					int x;
					
					// Find length of whole thing
					x = 0;
					while (x < parts.a()) {
						// Sums each part's size from g(x).
						progLen += g(x);
						++x;
					}
					x = 0;
					while (x < parts.a()) {
						ipm80ef p = b(x);
						// Each part gets a line break, its headers, a blank separating line, the
						// body, a line break and the next delimiter.
						write2(os, ipm80h4.k);
						write2(os, ipm80dl.e(makeHeaders(p)));
						write2(os, ipm80h4.k);
						writePart(os, x);
						write2(os, ipm80h4.k);
						write2(os, boundaryLine);
						++x;
					}
					// Added after the last delimiter, giving "--abc--" for boundary "abc".
					write2(os, ipm80dl.e("--" + ipm80h4.ko)); // End of MIME
				}
			}
			
			/// <summary>
			/// Performs the given encoding action.
			/// </summary>
			public void e(int p0) {
				encode(p0);
			}
			
			private void encode(int p) {
				Object obj2;
				// Only one action may run at a time; a second caller gets error 284 instead of
				// waiting.
				System.Threading.Monitor.Enter(obj2 = this.w);
				try {
					if (busy != 0) throw new ipm80o(284, "Busy performing current action.");
					busy = p;
				}
				finally{System.Threading.Monitor.Exit(obj2);}
				
				ipm80g os = null;
				ipm80g os2 = null;
				
				try {
					switch (p) {
						case 1: 
							// The top-level data is saved because e() replaces the part; it is put
							// back afterwards so it still names or holds the source.
							encodeIn = buildingPart.mp;
							// The header text from c(), followed by base.s.d() when that is not
							// empty, becomes the block applied to the new top-level part.
							if (base.s.d().Length > 0) boundaryHeader = ipm80dl.a(c(), base.s.d());
							else boundaryHeader = ipm80dl.f(c());
							
							String strDB = ipm80dl.b(encodeIn);
							os = new ipm80c(strDB);
							
							e();
							buildingPart.mp = encodeIn;
							// The whole file's length bounds the parse.
							a(os, new ipm80f(strDB).c());
							break;
						
						case 2: 
							encodeIn = buildingPart.mp;
							if (base.s.d().Length > 0) boundaryHeader = ipm80dl.a(c(), base.s.d());
							else boundaryHeader = ipm80dl.f(c());
							
							os = new ipm80l(buildingPart.mp);
							
							e();
							buildingPart.mp = encodeIn;
							a(os, (long) encodeIn.Length);
							break;
						
						case 6:
							encodeIn = buildingPart.mp;
							if (base.s.d().Length > 0) boundaryHeader = ipm80dl.a(c(), base.s.d());
							else boundaryHeader = ipm80dl.f(c());
							
							os = inputStream;
							
							e();
							buildingPart.mp = encodeIn;
							// Only what lies after the stream's current position is parsed.
							a(os, (long) os.b3());
							break;
						
						case 3: 
							os2 = new ipm80d(ipm80dl.b(buildingPart.mp));
							writeMessage(os2);
							break;
						
						case 4: 
							os2 = new ipm80b();
							writeMessage(os2);
							buildingPart.mp = ((ipm80b) os2).b();
							break;
						
                        case 7:
                            // Unlike inputStream, the caller's output stream is closed in the
                            // finally block.
                            os2 = outputStream;
                            writeMessage(os2);
                            break;
						
						case 5: 
							e();
							break;
					}
				} catch (IOException) { throw new ipm80o(303, "Could not open file."); }
                finally {
                    if (os != null && p != 6) {
                        try { os.d0(); }
                        catch (IOException) { }
                    }
                    if (os2 != null) {
                        try { os2.d0(); }
                        catch (IOException) { }
                    }
                    os = null;
                    os2 = null;
				    // Set even after a failure, so a later decode uses this action's code.
				    encodeType = p;
				    // Reset in finally so an exception never leaves the layer stuck busy.
				    busy = 0;
                }
			}
			
			/// <summary>
			/// Passes a header of a part to the callback.
			/// </summary>
			public virtual void a(int picNum, String uri, byte[] data) {
				// Index -1 denotes the top-level part.
				if (callback != null) callback.a(picNum, uri, data);
			}
			
			/// <summary>
			/// Reports progress to the callback.
			/// </summary>
			public virtual void d(int completedPart) {
				// Receives the values reported by the ipm80fh readers.
				if (callback != null) callback.a(completedPart);
			}
			
			/// <summary>
			/// Adds a parsed part.
			/// </summary>
			public virtual void c(ipm80ef part) {
				// By default the part is only listed; subclasses may override this.
				parts.Add(part);
			}
			
			/// <summary>
			/// Shared by all instances for boundary generation.
			/// </summary>
			private static System.Random random = new System.Random();
		}
}
