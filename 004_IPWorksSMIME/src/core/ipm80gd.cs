/*
 * Keeps a running 32-bit checksum over bytes using a shared 256-entry lookup table, one byte per
 * step, shifting the running value right by eight bits each time. The static constructor sets the
 * mask acb to all ones and fills the table, and each instance starts at zero. The single-value a
 * and the block br can be called in any order and mixed, because each call removes the mask on
 * entry and puts it back on exit, so the stored value is the finished result after every call. bq
 * reads that result as a non-negative long, and bs gives it as four bytes, most significant first.
 */
namespace nsoftware.core
{
	/* package */ 
	internal class ipm80gd : ipm80g6
	{

		/// <summary>
		/// XOR mask applied before and after every update, set to uint.MaxValue by the static
		/// constructor; since it is a non-readonly internal static field, changing it alters the
		/// result of every instance.
		/// </summary>
		internal static uint acb;
		/// <summary>
		/// Lookup table shared by all instances, indexed by the low eight bits of the running value
		/// XOR the input byte.
		/// </summary>
		private static uint[] table;
		/// <summary>
		/// Runs once before the type is first used and sets the mask before filling the table, so
		/// the first update of any instance sees both.
		/// </summary>
		static ipm80gd()
		{
			acb = uint.MaxValue;
			table = new uint[256];
			BuildTable();
		}

		/// <summary>
		/// Writes the same 256 fixed entries in index order; it is called from both the static and
		/// the instance constructor, so each call overwrites the shared table with identical
		/// values.
		/// </summary>
		private static void BuildTable()
		{
			int idx = 0;
			table[idx++] = 0;
			table[idx++] = 1996959894;
			table[idx++] = 3993919788;
			table[idx++] = 2567524794u;
			table[idx++] = 124634137;
			table[idx++] = 1886057615;
			table[idx++] = 3915621685u;
			table[idx++] = 2657392035u;
			table[idx++] = 249268274;
			table[idx++] = 2044508324;
			table[idx++] = 3772115230u;
			table[idx++] = 2547177864u;
			table[idx++] = 162941995;
			table[idx++] = 2125561021;
			table[idx++] = 3887607047u;
			table[idx++] = 2428444049u;
			table[idx++] = 498536548;
			table[idx++] = 1789927666;
			table[idx++] = 4089016648u;
			table[idx++] = 2227061214u;
			table[idx++] = 450548861;
			table[idx++] = 1843258603;
			table[idx++] = 4107580753u;
			table[idx++] = 2211677639u;
			table[idx++] = 325883990;
			table[idx++] = 1684777152;
			table[idx++] = 4251122042u;
			table[idx++] = 2321926636u;
			table[idx++] = 335633487;
			table[idx++] = 1661365465;
			table[idx++] = 4195302755u;
			table[idx++] = 2366115317u;
			table[idx++] = 997073096;
			table[idx++] = 1281953886;
			table[idx++] = 3579855332u;
			table[idx++] = 2724688242u;
			table[idx++] = 1006888145;
			table[idx++] = 1258607687;
			table[idx++] = 3524101629u;
			table[idx++] = 2768942443u;
			table[idx++] = 901097722;
			table[idx++] = 1119000684;
			table[idx++] = 3686517206u;
			table[idx++] = 2898065728u;
			table[idx++] = 853044451;
			table[idx++] = 1172266101;
			table[idx++] = 3705015759u;
			table[idx++] = 2882616665u;
			table[idx++] = 651767980;
			table[idx++] = 1373503546;
			table[idx++] = 3369554304u;
			table[idx++] = 3218104598u;
			table[idx++] = 565507253;
			table[idx++] = 1454621731;
			table[idx++] = 3485111705u;
			table[idx++] = 3099436303u;
			table[idx++] = 671266974;
			table[idx++] = 1594198024;
			table[idx++] = 3322730930u;
			table[idx++] = 2970347812u;
			table[idx++] = 795835527;
			table[idx++] = 1483230225;
			table[idx++] = 3244367275u;
			table[idx++] = 3060149565u;
			table[idx++] = 1994146192;
			table[idx++] = 31158534;
			table[idx++] = 2563907772u;
			table[idx++] = 4023717930u;
			table[idx++] = 1907459465;
			table[idx++] = 112637215;
			table[idx++] = 2680153253u;
			table[idx++] = 3904427059u;
			table[idx++] = 2013776290;
			table[idx++] = 251722036;
			table[idx++] = 2517215374u;
			table[idx++] = 3775830040u;
			table[idx++] = 2137656763;
			table[idx++] = 141376813;
			table[idx++] = 2439277719u;
			table[idx++] = 3865271297u;
			table[idx++] = 1802195444;
			table[idx++] = 476864866;
			table[idx++] = 2238001368u;
			table[idx++] = 4066508878u;
			table[idx++] = 1812370925;
			table[idx++] = 453092731;
			table[idx++] = 2181625025;
			table[idx++] = 4111451223u;
			table[idx++] = 1706088902;
			table[idx++] = 314042704;
			table[idx++] = 2344532202u;
			table[idx++] = 4240017532u;
			table[idx++] = 1658658271;
			table[idx++] = 366619977;
			table[idx++] = 2362670323u;
			table[idx++] = 4224994405u;
			table[idx++] = 1303535960;
			table[idx++] = 984961486;
			table[idx++] = 2747007092u;
			table[idx++] = 3569037538u;
			table[idx++] = 1256170817;
			table[idx++] = 1037604311;
			table[idx++] = 2765210733u;
			table[idx++] = 3554079995u;
			table[idx++] = 1131014506;
			table[idx++] = 879679996;
			table[idx++] = 2909243462u;
			table[idx++] = 3663771856u;
			table[idx++] = 1141124467;
			table[idx++] = 855842277;
			table[idx++] = 2852801631u;
			table[idx++] = 3708648649u;
			table[idx++] = 1342533948;
			table[idx++] = 654459306;
			table[idx++] = 3188396048u;
			table[idx++] = 3373015174u;
			table[idx++] = 1466479909;
			table[idx++] = 544179635;
			table[idx++] = 3110523913u;
			table[idx++] = 3462522015u;
			table[idx++] = 1591671054;
			table[idx++] = 702138776;
			table[idx++] = 2966460450u;
			table[idx++] = 3352799412u;
			table[idx++] = 1504918807;
			table[idx++] = 783551873;
			table[idx++] = 3082640443u;
			table[idx++] = 3233442989u;
			table[idx++] = 3988292384u;
			table[idx++] = 2596254646u;
			table[idx++] = 62317068;
			table[idx++] = 1957810842;
			table[idx++] = 3939845945u;
			table[idx++] = 2647816111u;
			table[idx++] = 81470997;
			table[idx++] = 1943803523;
			table[idx++] = 3814918930u;
			table[idx++] = 2489596804u;
			table[idx++] = 225274430;
			table[idx++] = 2053790376;
			table[idx++] = 3826175755u;
			table[idx++] = 2466906013u;
			table[idx++] = 167816743;
			table[idx++] = 2097651377;
			table[idx++] = 4027552580u;
			table[idx++] = 2265490386u;
			table[idx++] = 503444072;
			table[idx++] = 1762050814;
			table[idx++] = 4150417245u;
			table[idx++] = 2154129355u;
			table[idx++] = 426522225;
			table[idx++] = 1852507879;
			table[idx++] = 4275313526u;
			table[idx++] = 2312317920u;
			table[idx++] = 282753626;
			table[idx++] = 1742555852;
			table[idx++] = 4189708143u;
			table[idx++] = 2394877945u;
			table[idx++] = 397917763;
			table[idx++] = 1622183637;
			table[idx++] = 3604390888u;
			table[idx++] = 2714866558u;
			table[idx++] = 953729732;
			table[idx++] = 1340076626;
			table[idx++] = 3518719985u;
			table[idx++] = 2797360999u;
			table[idx++] = 1068828381;
			table[idx++] = 1219638859;
			table[idx++] = 3624741850u;
			table[idx++] = 2936675148u;
			table[idx++] = 906185462;
			table[idx++] = 1090812512;
			table[idx++] = 3747672003u;
			table[idx++] = 2825379669u;
			table[idx++] = 829329135;
			table[idx++] = 1181335161;
			table[idx++] = 3412177804u;
			table[idx++] = 3160834842u;
			table[idx++] = 628085408;
			table[idx++] = 1382605366;
			table[idx++] = 3423369109u;
			table[idx++] = 3138078467u;
			table[idx++] = 570562233;
			table[idx++] = 1426400815;
			table[idx++] = 3317316542u;
			table[idx++] = 2998733608u;
			table[idx++] = 733239954;
			table[idx++] = 1555261956;
			table[idx++] = 3268935591u;
			table[idx++] = 3050360625u;
			table[idx++] = 752459403;
			table[idx++] = 1541320221;
			table[idx++] = 2607071920u;
			table[idx++] = 3965973030u;
			table[idx++] = 1969922972;
			table[idx++] = 40735498;
			table[idx++] = 2617837225u;
			table[idx++] = 3943577151u;
			table[idx++] = 1913087877;
			table[idx++] = 83908371;
			table[idx++] = 2512341634u;
			table[idx++] = 3803740692u;
			table[idx++] = 2075208622;
			table[idx++] = 213261112;
			table[idx++] = 2463272603u;
			table[idx++] = 3855990285u;
			table[idx++] = 2094854071;
			table[idx++] = 198958881;
			table[idx++] = 2262029012u;
			table[idx++] = 4057260610u;
			table[idx++] = 1759359992;
			table[idx++] = 534414190;
			table[idx++] = 2176718541u;
			table[idx++] = 4139329115u;
			table[idx++] = 1873836001;
			table[idx++] = 414664567;
			table[idx++] = 2282248934u;
			table[idx++] = 4279200368u;
			table[idx++] = 1711684554;
			table[idx++] = 285281116;
			table[idx++] = 2405801727u;
			table[idx++] = 4167216745u;
			table[idx++] = 1634467795;
			table[idx++] = 376229701;
			table[idx++] = 2685067896u;
			table[idx++] = 3608007406u;
			table[idx++] = 1308918612;
			table[idx++] = 956543938;
			table[idx++] = 2808555105u;
			table[idx++] = 3495958263u;
			table[idx++] = 1231636301;
			table[idx++] = 1047427035;
			table[idx++] = 2932959818u;
			table[idx++] = 3654703836u;
			table[idx++] = 1088359270;
			table[idx++] = 936918000;
			table[idx++] = 2847714899u;
			table[idx++] = 3736837829u;
			table[idx++] = 1202900863;
			table[idx++] = 817233897;
			table[idx++] = 3183342108u;
			table[idx++] = 3401237130u;
			table[idx++] = 1404277552;
			table[idx++] = 615818150;
			table[idx++] = 3134207493u;
			table[idx++] = 3453421203u;
			table[idx++] = 1423857449;
			table[idx++] = 601450431;
			table[idx++] = 3009837614u;
			table[idx++] = 3294710456u;
			table[idx++] = 1567103746;
			table[idx++] = 711928724;
			table[idx++] = 3020668471u;
			table[idx++] = 3272380065u;
			table[idx++] = 1510334235;
			table[idx++] = 755167117;
		}

        /// <summary>
        /// Held in finished, masked form; 0 stands for no bytes yet, because the first update XORs
        /// it with the mask and so starts from all ones.
        /// </summary>
        private uint crc = 0u;

		public ipm80gd() : base()
		{
			BuildTable();
		}

		/// <summary>
		/// Widening the uint to long keeps the result in 0..4294967295, never negative.
		/// </summary>
		public long bq()
		{
			return crc;
		}

		/// <summary>
		/// Only the low eight bits of value reach the table index; higher bits are dropped by the
		/// &amp; 0xff.
		/// </summary>
		public void a(int value)
		{
            // Undoes the mask left by the previous call, so the table step works on the raw
            // running value.
            this.crc = this.crc ^ (uint)acb;
            // One table step: the low byte of running value XOR input picks an entry, which is
            // XORed with the running value shifted right by one byte.
            this.crc = (uint)((uint)table[(this.crc ^ value) & 0xff]) ^ (this.crc >> 8);
            // Reapplies the mask so bq sees the finished value and the next call can undo it
            // again.
            this.crc = this.crc ^ (uint)acb;
		}

		/// <summary>
		/// Processes len bytes of buf from pos with the same step as a, unmasking once and masking
		/// once for the whole block instead of per byte; a len of zero or less leaves crc unchanged
		/// because the two XORs cancel, and an out-of-range pos or len throws
		/// IndexOutOfRangeException from the array index.
		/// </summary>
		public void br(byte[] buf, int pos, int len)
		{
            this.crc = this.crc ^ (uint)acb;
			while (--len >= 0)
			{
				// & binds tighter than ^, so 0xffffff masks only the shifted value, whose top
				// eight bits are already zero after >> 8; the result matches the step in a.
				this.crc = table[((int)this.crc ^ buf[pos++]) & 0xff] ^ (this.crc >> 8) & 0xffffff;
			}
            this.crc = this.crc ^ (uint)acb;
		}

		public byte[] bs()
		{
			long crc = bq();
			byte[] retVal = new byte[4];
			for (int i = 0; i < 4; i++)
			{
				// Big-endian order: i = 0 shifts by 24, so a result of 0x12345678 becomes {0x12,
				// 0x34, 0x56, 0x78}.
				retVal[i] = unchecked((byte)((crc >> (24 - (8 * i))) & 0xff));
			}
			return retVal;
		}

	}
}
