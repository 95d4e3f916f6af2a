/*
 * Wraps an ipm80is engine built from the constructor's two arguments, and most members only
 * forward a value to or from it. f, b and c run one sequence that differs only in the engine step:
 * call j, give the engine ao() and base.ce(), run the step, pass engine.ah() to b, then keep
 * engine.q().
 */
using nsoftware.core;
using nsoftware.core.j2cs;

namespace nsoftware.core {
	internal class ipm80c5 : ipm80hp {
		internal ipm80is engine;
		private string resultHeaders = ipm80h4.km;

		public ipm80c5(object A_0, object A_1) : base(A_0, A_1) {
			engine = new ipm80is(A_0, A_1);
		}

		protected internal override bool ad() {
			return false;
		}

		public void a(ipm80d2 certificate) {
			((ipm80id)engine).b(certificate);
		}

		public ipm80d2 e() {
			return engine.ac();
		}

		public void a(byte[] data) {
			engine.a(data);
		}

		public void a(bool value) {
			engine.e(value);
		}

		public bool a() {
			return engine.z();
		}

		public void b(string value) {
			engine.g(value);
		}

		public string g() {
			return engine.y();
		}

		public void a(string value) {
			engine.h(value);
		}

		public string d() {
			return engine.r();
		}

		public override string ce() {
			// Once an operation has stored non-empty engine headers, ce returns ar() followed by
			// them instead of the base text.
			if (resultHeaders.Length <= 0) return base.ce();
			return ar() + resultHeaders;
		}

		public void f() {
			j();
			engine.h(ao());
			engine.d(base.ce());
			engine.h();
			b(engine.ah());
			resultHeaders = engine.q();
		}

		public void b() {
			j();
			engine.h(ao());
			engine.d(base.ce());
			engine.n();
			b(engine.ah());
			resultHeaders = engine.q();
		}

		public void c() {
			j();
			engine.h(ao());
			engine.d(base.ce());
			engine.g();
			b(engine.ah());
			resultHeaders = engine.q();
		}

		protected internal override string dk(ipm80f4 A_0) {
			// Only the UseCryptoAPI setting is answered by the engine; every other setting falls
			// back to the base handling.
			if (A_0.a("UseCryptoAPI")) {
				return engine.a(A_0);
			}
			return base.dk(A_0);
		}
	}
}
