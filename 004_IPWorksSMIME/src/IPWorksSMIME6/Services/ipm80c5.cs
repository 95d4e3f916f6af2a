using nsoftware.core;
using nsoftware.core.j2cs;

namespace nsoftware.core {
	internal class SmimeEntity : ipm80hp {
		internal ipm80is engine;
		private string resultHeaders = ipm80h4.km;

		public SmimeEntity(object A_0, object A_1) : base(A_0, A_1) {
			engine = new ipm80is(A_0, A_1);
		}

		protected internal override bool ad() {
			return false;
		}

		public void SetCertificate(ipm80d2 certificate) {
			((ipm80id)engine).b(certificate);
		}

		public ipm80d2 GetCertificate() {
			return engine.ac();
		}

		public void SetData(byte[] data) {
			engine.a(data);
		}

		public void SetFlag(bool value) {
			engine.e(value);
		}

		public bool GetFlag() {
			return engine.z();
		}

		public void SetMessage(string value) {
			engine.g(value);
		}

		public string GetMessage() {
			return engine.y();
		}

		public void SetInput(string value) {
			engine.h(value);
		}

		public string GetInput() {
			return engine.r();
		}

		public override string ce() {
			if (resultHeaders.Length <= 0) return base.ce();
			return ar() + resultHeaders;
		}

		public void ApplyPrimary() {
			j();
			engine.h(ao());
			engine.d(base.ce());
			engine.h();
			SetMessage(engine.ah());
			resultHeaders = engine.q();
		}

		public void ApplySecondary() {
			j();
			engine.h(ao());
			engine.d(base.ce());
			engine.n();
			SetMessage(engine.ah());
			resultHeaders = engine.q();
		}

		public void ApplyTertiary() {
			j();
			engine.h(ao());
			engine.d(base.ce());
			engine.g();
			SetMessage(engine.ah());
			resultHeaders = engine.q();
		}

		protected internal override string dk(ipm80f4 A_0) {
			if (A_0.a("UseCryptoAPI")) {
				return engine.a(A_0);
			}
			return base.dk(A_0);
		}
	}
}
