namespace nsoftware.core
{

/// <summary>A PKCS #12 PFX: version (a), authenticated safe (b, a ContentInfo), MAC data (c).</summary>
internal class ipm80cq : ipm80d9
{

	/// <summary>
	/// Version defaults to 3.
	/// </summary>
	internal ipm80d9.Int a = new ipm80d9.Int { a = 3 };

	internal ipm80i5 b = new ipm80i5();

	/// <summary>
	/// Optional, so a PFX without MAC data still decodes.
	/// </summary>
	internal Mac c = (Mac)new Mac().Opt();

	public ipm80cq() : base(0x30)
	{
	}

	protected internal override ipm80d9[] jk()
	{
		return new ipm80d9[] { a, b, c };
	}

	/// <summary>MacData: the MAC as a DigestInfo (a), salt (b), iterations (c).</summary>
	internal class Mac : ipm80d9
	{
		internal ipm80hc a = new ipm80hc();

		internal ipm80gq b = new ipm80gq();

		/// <summary>
		/// The iteration count defaults to 1 when none is given.
		/// </summary>
		internal ipm80d9.Int c = new ipm80d9.Int { a = 1 };

		public Mac() : base(0x30)
		{
		}

		protected internal override ipm80d9[] jk()
		{
			return new ipm80d9[] { a, b, c };
		}
	}

}

}
