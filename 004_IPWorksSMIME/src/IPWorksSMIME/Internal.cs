/*
 * Exposes a typed GroupInfo collection over an untyped list, and gathers internal helpers that
 * call Windows CryptoAPI to encrypt, decrypt and verify messages. GroupInfoList converts values at
 * every boundary: values going in are passed through GroupInfo.Unwrap, and values coming out are
 * wrapped in GroupInfo. GroupInfoEnumerator does the same conversion during enumeration. The
 * encrypt path takes an ipm80g holding an acquired CSP handle, and releases it together with the
 * recipient certificate contexts when it finishes. ipm80ae binds its native entry points per
 * platform in its static constructor, and most of the remaining classes forward calls one-to-one
 * to private implementations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using nsoftware.core;

namespace nsoftware.IPWorksSMIME {

/// <summary>
/// A collection of GroupInfo objects.
/// </summary>
public sealed class GroupInfoList: System.ICloneable, IList<GroupInfo>, IList {

	/// <summary>
	/// Backing store adopted by reference from the constructor. Elements are held in unwrapped form
	/// and every member below delegates to it, so changes made through this wrapper or through the
	/// original list object are visible to both.
	/// </summary>
	private IList m_List = null;

	/// <summary>
	/// Set once by the constructor. Every mutating member checks it and throws
	/// NotSupportedException, while reads, Contains, IndexOf, Count and enumeration stay allowed.
	/// </summary>
	private bool readOnly = false;

	/// <summary>
	/// Only internal code can build a list. The passed list is stored as-is, not copied, and the
	/// read-only flag cannot be changed afterwards.
	/// </summary>
	internal GroupInfoList(IList list, bool readOnly)
	{
		m_List = list;
		this.readOnly = readOnly;
	}


	/// <summary>
	/// Converts a stored element for callers. A GroupInfo passes through unchanged; anything else
	/// must be an ipm80iv and gets a new GroupInfo around it. Two reads of the same stored ipm80iv
	/// therefore yield distinct wrapper objects. A stored object of any other type makes the cast
	/// throw InvalidCastException.
	/// </summary>
	private static object Wrap(object o)
	{
		return o is GroupInfo ? o : new GroupInfo((ipm80iv)o);
	}

	/// <summary>
	/// Reverse of Wrap: an ipm80iv passes through, anything else must be a GroupInfo and is
	/// replaced by what its Unwrap returns. Searches and stores in m_List therefore compare and
	/// hold the unwrapped form, never the wrapper.
	/// </summary>
	private static object Unwrap(object o)
	{
		return o is ipm80iv ? o : ((GroupInfo)o).Unwrap();
	}

	/// <summary>
	/// Null-tolerant Wrap, so null entries in m_List come back as null instead of reaching the
	/// cast.
	/// </summary>
	private object WrapHelper(object o)
	{
		return o == null ? null : Wrap(o);
	}

	/// <summary>
	/// Null-tolerant Unwrap, used by every member that accepts a value, so a null argument reaches
	/// m_List as null.
	/// </summary>
	private object UnwrapHelper(object o)
	{
		return o == null ? null : Unwrap(o);
	}


///Adds an element to the end of the collection.
/// <summary>
/// Adds an element to the end of the collection.
/// </summary>
/// <param name="value">The object to be added.</param>
	public void Add(GroupInfo value)
	{
		if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
		m_List.Add(UnwrapHelper(value));
	}

///Indicates whether the collection contains the specified element.
/// <summary>
/// Indicates whether the specified value is in the collection.
/// </summary>
/// <param name="value">The object to search for in the collection.</param>
/// <returns>true if the value is found in the collection; otherwise, false.</returns>
	public bool Contains(GroupInfo value)
	{
		return m_List.Contains(UnwrapHelper(value));
	}

///Returns the zero-based index of the specified value.
/// <summary>
/// Returns the zero-based index of the specified value.
/// </summary>
/// <param name="value">The value to look for in the collection.</param>
/// <returns>The zero-based index of the value, or -1 if not found.</returns>
	public int IndexOf(GroupInfo value)
	{
		return m_List.IndexOf(UnwrapHelper(value));
	}

///Inserts an element into the collection at the specified position.
/// <summary>
/// Inserts an element into the collection at the specified index position.
/// Subsequent elements are moved down the list.
/// </summary>
/// <param name="index">The zero-based position to insert the element.</param>
/// <param name="value">The object to be inserted.</param>
	public void Insert(int index, GroupInfo value)
	{
		if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
		m_List.Insert(index, UnwrapHelper(value));
	}

///Removes the specified element from the collection.
/// <summary>
/// Removes the specified object from the collection.
/// </summary>
/// <param name="value">The object to be removed.</param>
	public bool Remove(GroupInfo value)
	{
		if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
		// Membership is checked before removal because the untyped m_List.Remove returns nothing;
		// the result tells whether an element was present to remove.
		bool contained = m_List.Contains(UnwrapHelper(value));
		m_List.Remove(UnwrapHelper(value));
		return contained;
	}

///Copies all the elements from the list to an existing one-dimensional array, starting at the specified index.
/// <summary>
/// Copies items from the list to the specified array, starting at the array index.
/// </summary>
/// <param name="array">The destination array.</param>
/// <param name="index">The zero-based array index at which copying begins.</param>
	public void CopyTo(GroupInfo[] array, int index)
	{
		// Elements come from the typed enumerator, already wrapped, so WrapHelper hands them back
		// unchanged. Copying stops quietly once the array is full instead of throwing: five
		// elements copied into a four-slot array starting at index 2 fill slots 2 and 3 and drop
		// the rest.
		IEnumerator e = GetEnumerator();
		while (e.MoveNext() && index < array.Length)
			array.SetValue(WrapHelper(e.Current), index++);
	}

///Returns an enumerator for the list.
/// <summary>
/// IEnumerable implementation returns typed enumerator.
/// </summary>
	public IEnumerator<GroupInfo> GetEnumerator()
	{
		// Passes Wrap as the converter, so each element is wrapped only when enumeration reaches
		// it.
		return new GroupInfoEnumerator(m_List.GetEnumerator(), Wrap);
	}

	/**
	 * IList non-typed members beneath
	 **/

	public int Add(object value)
	{
		if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
		// Returns the position that m_List.Add reports for the new element.
		return m_List.Add(UnwrapHelper(value));
	}

	public bool Contains(object value)
	{
		return m_List.Contains(UnwrapHelper(value));
	}

	public int IndexOf(object value)
	{
		return m_List.IndexOf(UnwrapHelper(value));
	}

	public void Insert(int index, object value)
	{
		if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
		m_List.Insert(index, UnwrapHelper(value));
	}

	object System.Collections.IList.this[int index] {
		// The untyped indexer applies the same conversions as the typed one, so IList callers also
		// receive GroupInfo instances rather than raw stored objects.
		get { return WrapHelper(m_List[index]); }
		set {
			if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
			m_List[index] = UnwrapHelper(value);
		}
	}

	public void Remove(object value)
	{
		if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
		m_List.Remove(UnwrapHelper(value));
	}

	public void CopyTo(Array array, int index)
	{
		// Unlike the typed overload, this reads m_List directly and wraps each raw element itself.
		// The same stop-when-full rule applies.
		IEnumerator e = m_List.GetEnumerator();
		while (e.MoveNext() && index < array.Length)
			array.SetValue(WrapHelper(e.Current), index++);
	}

	/**
	 * ICollection members beneath.
	 **/
	public int Count {
		get { return m_List.Count; }
	}

	/// <summary>
	/// Synchronization properties report m_List's values, since all element state lives there.
	/// </summary>
	public bool IsSynchronized {
		get { return m_List.IsSynchronized; }
	}

	public object SyncRoot {
		get { return m_List.SyncRoot; }
	}

	/**
	 * Type-specific members beneath
	 **/

///Shortcut method to add all members of one GroupInfoList to this one.
/// <summary>
/// Shortcut method to add all members of one GroupInfoList to this one.
/// </summary>
/// <param name="coll">GroupInfoList to add to this one.</param>
	public void AddRange(GroupInfoList coll)
	{
		// Each element is cloned before Add, so this list receives its own copies rather than the
		// same GroupInfo objects. Because Add checks the flag, a read-only target throws on the
		// first element. An empty coll adds nothing and never throws.
		foreach (GroupInfo value in coll)
			Add((GroupInfo)value.Clone());
	}

///Removes all elements from the collection.
/// <summary>
/// Removes all objects from the collection.
/// </summary>
	public void Clear()
	{
		if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
		m_List.Clear();
	}

//IsFixedSize: returns true if the list has a fixed size.
	public bool IsFixedSize {
		// Comes from m_List and is independent of the readOnly flag.
		get { return m_List.IsFixedSize; }
	}

///IsReadOnly: returns true if the list is read-only.
/// <summary>
/// Gets a value indicating whether the collection is read-only.
/// </summary>
/// <value><b>true</b> if the collection is read-only; otherwise, <b>false</b>.</value>
	public bool IsReadOnly {
		// Reports only this wrapper's flag, not whether m_List itself refuses changes.
		get { return readOnly; }
	}

///Removes the element at the specified index.
/// <summary>
/// Removes the object at the specified index.
/// </summary>
/// <param name="index">The zero-based position of the object.</param>
	public void RemoveAt(int index)
	{
		if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
		m_List.RemoveAt(index);
	}

///Indexer into the collection. Returns a strongly-typed object.
/// <summary>
/// Returns the object at the specified index.
/// </summary>
/// <param name="index">The zero-based position of the object.</param>
	public GroupInfo this[int index] {
		// Each get builds a fresh wrapper for an element stored as ipm80iv. Setting null stores
		// null.
		get { return (GroupInfo)WrapHelper(m_List[index]); }
		set {
			if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
			m_List[index] = UnwrapHelper(value);
		}
	}

///Returns an enumerator for the list.
/// <summary>
/// IEnumerable implementation returns non-typed enumerator.
/// </summary>
	IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		// The non-generic enumerator is an ipm80i8 given the same Wrap converter as the typed one.
		return new ipm80i8(m_List.GetEnumerator(), Wrap);
	}

///Performs a deep copy of the collection.
	public object Clone()
	{
		// Deep copy: each element is cloned, unwrapped and stored in a fresh ipm80i list. The copy
		// keeps this list's readOnly setting, so cloning a read-only list gives a read-only copy.
		nsoftware.core.j2cs.ipm80i coll = new nsoftware.core.j2cs.ipm80i();
		for (int i = 0; i < Count; i++) 
			coll.Add(UnwrapHelper(this[i].Clone()));
		return new GroupInfoList(coll, readOnly);
	}

}

	/// <summary>
	/// Adapts an untyped enumerator to IEnumerator&lt;GroupInfo&gt; by passing each Current through
	/// the supplied converter. MoveNext and Reset go straight to the underlying enumerator.
	/// </summary>
	public class GroupInfoEnumerator : IEnumerator<GroupInfo>
	{
		IEnumerator m_Enumerator = null;
		/// <summary>
		/// Converter applied to each non-null element; GroupInfoList supplies its Wrap method here.
		/// </summary>
		ipm80y Wrap;

		internal GroupInfoEnumerator(IEnumerator enumerator, ipm80y wrap)
		{
			m_Enumerator = enumerator;
			Wrap = wrap;
		}

		protected object WrapHelper(object o)
		{
			return o == null ? null : Wrap(o);
		}

		public GroupInfo Current
		{
			// Converted on every access, so reading Current twice on an element stored as ipm80iv
			// gives two different GroupInfo objects.
			get { return (GroupInfo)WrapHelper(m_Enumerator.Current); }
		}

		object System.Collections.IEnumerator.Current
		{
			get { return WrapHelper(m_Enumerator.Current); }
		}

		public bool MoveNext()
		{
			return m_Enumerator.MoveNext();
		}

		public void Reset()
		{
			m_Enumerator.Reset();
		}

		public void Dispose()
		{
			// Only drops the reference to the underlying enumerator. Any MoveNext, Reset or
			// Current call after Dispose throws NullReferenceException.
			m_Enumerator = null;
		}
	}
}

namespace nsoftware.Sys.Internal.Public {

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	internal class ipm80u: IDisposable
	{
		/// <summary>
		/// True on every platform other than Win32NT, including Windows CE and the Win32Windows
		/// line, not only under Mono. It is computed once, when the type initializes.
		/// </summary>
		protected static bool m_bMono = System.Environment.OSVersion.Platform != System.PlatformID.Win32NT;

		/// <summary>
		/// The finalizer routes to the virtual Dispose, so a subclass override runs both on
		/// explicit disposal and on finalization. The base Dispose does nothing.
		/// </summary>
		~ipm80u() { Dispose(); }
		public virtual void Dispose() { }
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	internal partial class ipm80k
	{

		#region Public Methods
		// Raw CryptVerifyDetachedMessageSignature call--see CryptoAPI for details and documentation
		internal unsafe static bool a(ref ipm80z verifyPara, uint signerIndex, byte[] signature, byte[] content, int contentLength, IntPtr signerCert)
		{
			ipm80f* pSignerCert = (ipm80f*)signerCert;
			// Both arrays stay pinned for the whole native call because raw pointers to them are
			// handed over.
			fixed (byte* pSignature = signature)
			{
				fixed (byte* pContent = content)
				{
					// The content is passed as a single part (the count of 1): contentParts acts
					// as a one-element pointer array and contentLength as its matching length.
					// contentLength may be smaller than content.Length to cover only a prefix, but
					// must not exceed it.
					byte* contentParts = pContent;
					return nsoftware.Sys.Internal.Private.ipm80i.CryptVerifyDetachedMessageSignature(ref verifyPara, signerIndex, pSignature, signature.Length, 1, &contentParts, &contentLength, &pSignerCert);
				}
			}
		}


		// Raw CryptEncryptMessage call--see CryptoAPI for details and documentation.
		// The recipients are passed as certificate context handles, which are released afterwards together with the CSP.
		internal unsafe static byte[] a(byte[] algorithmOid, byte[] data, IntPtr[] recipientCerts, int keyLength, ipm80g provider)
		{
			// Encrypts data for all recipient certificates in one native call. The finally block
			// releases the CSP and every recipient handle whether encryption succeeds or throws,
			// so callers must neither free those handles nor reuse the provider's CSP afterwards.
			// Both the provider's CSP release and the frees also run if an exception is raised
			// before the native calls.
			ipm80e algorithm = new ipm80e();
			// Copies the handles into a pointer array that can be pinned and passed as the
			// recipient list. The finally block frees each entry from this array.
			ipm80f*[] certContexts = new ipm80f*[recipientCerts.Length];
			for (int i = 0; i < recipientCerts.Length; i++)
			{
				certContexts[i] = (ipm80f*)recipientCerts[i];
			}
			nsoftware.Sys.Internal.Private.ipm80e encryptPara = new nsoftware.Sys.Internal.Private.ipm80e();
			nsoftware.Sys.Internal.Private.ipm80c auxInfo = new nsoftware.Sys.Internal.Private.ipm80c();
			try
			{
				fixed (byte* pAlgorithmOid = algorithmOid)
				{
					fixed (byte* pData = data)
					{
						fixed (ipm80f** rgpRecipientCerts = certContexts)
						{
							// The structure's own size goes in its first field, as CryptoAPI
							// requires for its versioned parameter structures.
							encryptPara.a = sizeof(nsoftware.Sys.Internal.Private.ipm80e);
							encryptPara.b = 65537; // msg encoding type
							encryptPara.c = IntPtr.Zero;
							algorithm.b.a = 0;
							algorithm.b.b = IntPtr.Zero;
							// algorithmOid stays pinned until both native calls return, because
							// only its address is stored in algorithm.
							algorithm.a = pAlgorithmOid;
							encryptPara.d = algorithm;
							// A keyLength of 0 omits the auxiliary info entirely. Any other value
							// travels through auxInfo, a local whose address stays valid because
							// both native calls happen inside this scope.
							if (keyLength != 0)
							{
								auxInfo.a = sizeof(nsoftware.Sys.Internal.Private.ipm80c);
								auxInfo.b = keyLength;
								encryptPara.e = (void*)&auxInfo;
							}
							else
								encryptPara.e = null;

							encryptPara.f = 0; // flags
							encryptPara.g = 0; // inner content type
							// call the CAPI function...
							int size = 0;
							bool ok = nsoftware.Sys.Internal.Private.ipm80i.CryptEncryptMessage(&encryptPara, recipientCerts.Length, rgpRecipientCerts, pData, data.Length, null, &size);
							// On failure the message is ipm80w.b()'s text alone; the finally block
							// still releases the provider and certificates.
							if (!ok)
								throw new ipm80aa(ipm80w.b());
							byte[] buffer = new byte[size];
							fixed (byte* pBuffer = buffer)
							{
								// The second call fills the buffer and updates size to the number
								// of bytes actually written.
								ok = nsoftware.Sys.Internal.Private.ipm80i.CryptEncryptMessage(&encryptPara, recipientCerts.Length, rgpRecipientCerts, pData, data.Length, pBuffer, &size);
								if (!ok)
									throw new ipm80aa(ipm80w.b());
							}
							// size after the second call can be smaller than the first estimate,
							// so the result is trimmed to it. For example, if 300 bytes were
							// estimated and 288 were written, 288 bytes are returned.
							byte[] result = new byte[size];
							System.Array.Copy(buffer, 0, result, 0, size);
							return result;
						}
					}
				}
			}
			finally
			{
				// provider.b() does nothing when the CSP was never acquired. Each context entry is
				// nulled after it is freed, so this loop frees a context at most once.
				provider.b();
				for (int i = 0; i < certContexts.Length; i++)
				{
					if (certContexts[i] != null)
					{
						nsoftware.Sys.Internal.Private.ipm80i.CertFreeCertificateContext(certContexts[i]);
						certContexts[i] = null;
					}
				}
			}
		}

		// Raw CryptDecryptMessage call--see CryptoAPI for details and documentation
		internal unsafe static byte[] a(byte[] encrypted, IntPtr certStore)
		{
			// Decrypts using keys reachable through certStore, with the same size-query-then-fill
			// pattern as encryption. Nothing is released here, so the caller still owns certStore.
			fixed (byte* pEncrypted = encrypted)
			{
				nsoftware.Sys.Internal.Private.ipm80o decryptPara = new nsoftware.Sys.Internal.Private.ipm80o();
				decryptPara.a = sizeof(nsoftware.Sys.Internal.Private.ipm80o);
				decryptPara.b = 65537; // Msg encoding type
				// Points at this method's copy of the handle parameter. That address stays valid
				// because both native calls finish before the method returns.
				decryptPara.d = (void**)&certStore; // the certificate store to search
				decryptPara.c = 1; // one store

				int size;
				bool ok = nsoftware.Sys.Internal.Private.ipm80i.CryptDecryptMessage(&decryptPara, pEncrypted, encrypted.Length, null, &size, null);
				// The exception text joins ipm80w.a()'s integer and ipm80w.b()'s string with ": ",
				// unlike the encrypt path, which uses ipm80w.b() alone.
				if (!ok)
					throw new ipm80aa(ipm80w.a() + ": " + ipm80w.b());
				byte[] buffer = new byte[size];
				fixed (byte* pBuffer = buffer)
				{
					ok = nsoftware.Sys.Internal.Private.ipm80i.CryptDecryptMessage(&decryptPara, pEncrypted, encrypted.Length, pBuffer, &size, null);
					if (!ok)
						throw new ipm80aa(ipm80w.a() + ": " + ipm80w.b());
				}
				// Trimmed to the final size, as in the encrypt path.
				byte[] result = new byte[size];
				System.Array.Copy(buffer, 0, result, 0, size);
				return result;
			}
		}
		#endregion
	}

	internal class ipm80aa : System.Exception
	{
		/// <summary>
		/// The two-argument constructor takes the inner exception first, the reverse of
		/// System.Exception's (message, inner) order. This one-argument form passes a null inner
		/// exception.
		/// </summary>
		public ipm80aa(string message) : this(null, message) {}
		public ipm80aa(System.Exception innerException, string message) : base(message , innerException) {}
	}

	internal class ipm80g
	{
		/// <summary>
		/// Zero means no CSP is held. b() releases a held CSP through ipm80ae.ash and resets the
		/// field to zero, so calling b() again is harmless. a() returns the handle unchanged.
		/// </summary>
		private IntPtr provider = IntPtr.Zero;

		public void b()
		{
			if (provider != IntPtr.Zero)
			{
				ipm80ae.ash(provider, 0);
				provider = IntPtr.Zero;
			}
		}
		public IntPtr a()
		{
			return provider;
		}

		/// <summary>
		/// Delegates with flags 0.
		/// </summary>
		public ipm80g(string providerName) : this(providerName, 0) {}

		public ipm80g(string providerName, uint flags)
		{
			uint providerType = 1; // PROV_RSA_FULL
			string container = null;
			b();
			// A null or empty provider name returns without acquiring anything, rather than
			// throwing. The object then holds no CSP, so a() returns IntPtr.Zero and b() does
			// nothing.
			if (providerName == null || providerName.Length == 0)
				return;

			// Acquire the CSP
			if (ipm80ae.asg(ref provider, container, providerName, providerType, flags))
				return;

			// The key container does not exist yet (NTE_BAD_KEYSET)
			if (ipm80w.a() == unchecked((int)0x80090016))
			{
				// Create the key container
				if (ipm80ae.asg(ref provider, container, providerName, providerType, 8u | flags))
					return;
			}
			// Reached when the first attempt fails with any other error code, or when the retry
			// with the create flag also fails. The message carries no native error text.
			throw new ipm80aa("Could not acquire CSP.");
		}
	}

	#region DLL Imports

	// Abstract away differences in entry point names, string type (ANSI/Unicode), and calling convention

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	internal class ipm80ae
	{
		/// <summary>
		/// Delegate slots assigned in the static constructor below. The runtime runs that
		/// constructor before any of these fields can be read, so callers never see the initial
		/// null.
		/// </summary>
		public static ipm80ae.j asc = null;
		public static ipm80ae.n asd = null;
		public static ipm80ae.l ase = null;
		public static ipm80ae.ey asf = null;
		public static ipm80ae.g asg = null;
		public static ipm80ae.m ash = null;
		public static ipm80ae.f asi = null;
		public static ipm80ae.e asj = null;
		public static ipm80ae.h ask = null;
		public static ipm80ae.ez asl = null;
		public static ipm80ae.i asm = null;
		public static ipm80ae.fa asn = null;
		public static ipm80ae.k aso = null;

		/// <summary>
		/// Binds each delegate to a platform-specific overload. The first group picks among three
		/// variants: Windows CE, Win32Windows, and Win32NT or any other platform. The second group
		/// picks between two: Windows CE or anything else. Within that group, asj and ask use a
		/// different pair of overloads from the rest. Unknown platforms, including non-Windows
		/// ones, take the default branches.
		/// </summary>
		static unsafe ipm80ae()
		{
			switch (Environment.OSVersion.Platform)
			{
				case PlatformID.WinCE:
					asc = new ipm80ae.j(nsoftware.Sys.Internal.Private.ipm80i.b);
					asd = new ipm80ae.n(nsoftware.Sys.Internal.Private.ipm80i.b);
					ase = new ipm80ae.l(nsoftware.Sys.Internal.Private.ipm80i.b);
					asf = new ipm80ae.ey(nsoftware.Sys.Internal.Private.ipm80i.b);
					break;
				case PlatformID.Win32Windows:
					asc = new ipm80ae.j(nsoftware.Sys.Internal.Private.ipm80i.a);
					asd = new ipm80ae.n(nsoftware.Sys.Internal.Private.ipm80i.a);
					ase = new ipm80ae.l(nsoftware.Sys.Internal.Private.ipm80i.a);
					asf = new ipm80ae.ey(nsoftware.Sys.Internal.Private.ipm80i.a);
					break;
				case PlatformID.Win32NT:
				default:
					asc = new ipm80ae.j(nsoftware.Sys.Internal.Private.ipm80i.c);
					asd = new ipm80ae.n(nsoftware.Sys.Internal.Private.ipm80i.c);
					ase = new ipm80ae.l(nsoftware.Sys.Internal.Private.ipm80i.c);
					asf = new ipm80ae.ey(nsoftware.Sys.Internal.Private.ipm80i.c);
					break;
			}
			switch (Environment.OSVersion.Platform)
			{
				case PlatformID.WinCE:
					asg = new ipm80ae.g(nsoftware.Sys.Internal.Private.ipm80i.a);
					ash = new ipm80ae.m(nsoftware.Sys.Internal.Private.ipm80i.a);
					asi = new ipm80ae.f(nsoftware.Sys.Internal.Private.ipm80i.a);
					asj = new ipm80ae.e(nsoftware.Sys.Internal.Private.ipm80i.c);
					ask = new ipm80ae.h(nsoftware.Sys.Internal.Private.ipm80i.c);
					asl = new ipm80ae.ez(nsoftware.Sys.Internal.Private.ipm80i.a);
					asm = new ipm80ae.i(nsoftware.Sys.Internal.Private.ipm80i.a);
					asn = new ipm80ae.fa(nsoftware.Sys.Internal.Private.ipm80i.a);
					aso = new ipm80ae.k(nsoftware.Sys.Internal.Private.ipm80i.a);
					break;
				default:
					asg = new ipm80ae.g(nsoftware.Sys.Internal.Private.ipm80i.b);
					ash = new ipm80ae.m(nsoftware.Sys.Internal.Private.ipm80i.b);
					asi = new ipm80ae.f(nsoftware.Sys.Internal.Private.ipm80i.b);
					asj = new ipm80ae.e(nsoftware.Sys.Internal.Private.ipm80i.d);
					ask = new ipm80ae.h(nsoftware.Sys.Internal.Private.ipm80i.d);
					asl = new ipm80ae.ez(nsoftware.Sys.Internal.Private.ipm80i.b);
					asm = new ipm80ae.i(nsoftware.Sys.Internal.Private.ipm80i.b);
					asn = new ipm80ae.fa(nsoftware.Sys.Internal.Private.ipm80i.b);
					aso = new ipm80ae.k(nsoftware.Sys.Internal.Private.ipm80i.b);
					break;
			}
		}
		public static bool a(IntPtr store, int flags)
		{
			return nsoftware.Sys.Internal.Private.ipm80i.a(store, flags);
		}

		/// <summary>
		/// Callback signature for the enumeration wrapper a(int, IntPtr, IntPtr, ex) below. The
		/// delegate instance must stay referenced while native code may still call it.
		/// </summary>
		public delegate bool ex(IntPtr systemStore, uint flags, IntPtr storeInfo, IntPtr reserved, IntPtr arg);
		public static IntPtr a(int encodingType, byte[] encoded, int length)
		{
			return nsoftware.Sys.Internal.Private.ipm80i.a(encodingType, encoded, length);
		}

		public static bool a(int encodingType, int structType, byte[] encoded, int length, int flags, byte[] output, ref int outputLength)
		{
			return nsoftware.Sys.Internal.Private.ipm80i.a(encodingType, structType, encoded, length, flags, output, ref outputLength);
		}

		public unsafe static bool a(IntPtr store, IntPtr cert, int disposition)
		{
			return nsoftware.Sys.Internal.Private.ipm80i.CertAddCertificateContextToStore(store, (ipm80f*)cert, disposition, null);
		}

		public static bool d(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80i.b(handle);
		}
		public unsafe static IntPtr c(IntPtr cert)
		{
			// CertDuplicateCertificateContext returns the same context with its reference count
			// raised, so each handle returned here needs its own matching free, for example
			// through a(IntPtr).
			return (IntPtr)(ipm80f*)nsoftware.Sys.Internal.Private.ipm80i.CertDuplicateCertificateContext((ipm80f*)cert);
		}

		public static bool a(int flags, IntPtr location, IntPtr arg, ex callback)
		{
			return nsoftware.Sys.Internal.Private.ipm80i.a(flags, location, arg, callback);
		}
		public unsafe static IntPtr a(IntPtr store, int encodingType, int findFlags, int findType, IntPtr findPara, IntPtr previous)
		{
			// CertFindCertificateInStore frees a non-null previous context on every call, so a
			// handle passed as previous must not be freed again. Pass IntPtr.Zero to start a
			// search.
			return (IntPtr)nsoftware.Sys.Internal.Private.ipm80i.CertFindCertificateInStore(store, encodingType, findFlags, findType, findPara, (ipm80f*)previous);
		}

		public static void b(IntPtr handle)
		{
			nsoftware.Sys.Internal.Private.ipm80i.a(handle);
		}
		public unsafe static int a(IntPtr cert)
		{
			// Returns the native result as an int rather than a bool.
			return nsoftware.Sys.Internal.Private.ipm80i.CertFreeCertificateContext((ipm80f*)cert);
		}

		public unsafe static bool a(IntPtr cert, int propertyId, IntPtr data, ref int dataLength)
		{
			// Passing IntPtr.Zero as data lets the native call report the needed length in
			// dataLength, for a second call with a buffer of that size.
			return nsoftware.Sys.Internal.Private.ipm80i.CertGetCertificateContextProperty((ipm80f*)cert, propertyId, data, ref dataLength);
		}

		public static IntPtr a(int storeProvider, int encodingType, IntPtr provider, int flags, string storeName)
		{
			return nsoftware.Sys.Internal.Private.ipm80i.a(storeProvider, encodingType, provider, flags, storeName);
		}

		public static bool a(IntPtr handle, uint type, uint flags, char[] buffer)
		{
			return nsoftware.Sys.Internal.Private.ipm80i.a(handle, type, flags, buffer);
		}

		public delegate bool e(IntPtr handle);
		public unsafe static bool a(IntPtr cert, int flags, ref IntPtr provider, ref int keySpec, ref bool callerFree)
		{
			// callerFree reports whether the caller must release the acquired provider handle.
			return nsoftware.Sys.Internal.Private.ipm80i.CryptAcquireCertificatePrivateKey((ipm80f*)cert, flags, null, ref provider, ref keySpec, ref callerFree);
		}

		public delegate bool f(IntPtr provider, int algorithm, uint flags, ref IntPtr key);
		/// <summary>
		/// Signature of asg, which ipm80g's constructor calls to fill provider, first with the
		/// given flags and then with the create flag added.
		/// </summary>
		public delegate bool g(ref IntPtr provider, string container, string providerName, uint providerType, uint flags);
		public delegate bool h(IntPtr key, uint param, byte[] data, ref int dataLength, uint flags);
		public delegate bool i(IntPtr provider, int keySpec, ref IntPtr key);

		public delegate int j(ipm80af handle);
		public static string a(uint type, byte[] data, int length)
		{
			return nsoftware.Sys.Internal.Private.ipm80i.a(type, data, length);
		}

		public delegate bool k(IntPtr provider, byte[] data, int dataLength, IntPtr publicKey, uint flags, ref IntPtr key);
		public unsafe static bool a(IntPtr handle, ipm80ah info, string name, uint flags)
		{
			// info is a by-value copy, so the native side receives the address of this method's
			// copy, and anything written there is not seen by the caller.
			return nsoftware.Sys.Internal.Private.ipm80i.a(handle, &info, name, null, flags);
		}

		public unsafe delegate int l(ipm80af handle, uint param, void* data, uint flags);

		/// <summary>
		/// Signature of ash, which ipm80g.b() calls with flags 0 to release its CSP.
		/// </summary>
		public delegate bool m(IntPtr provider, uint flags);
		public unsafe delegate int n(ipm80af handle, void* data, uint length, int* written);

		public delegate int ey(ipm80af handle, ref ipm80ad info);
		public delegate bool fa(IntPtr key, IntPtr hash, int final, int flags, byte[] data, ref int dataLength);
		public delegate bool ez(IntPtr provider, uint param, byte[] data, ref int dataLength, uint flags);
	}

	#endregion

	#region CertUtil class

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	internal class ipm80l
	{
		/// <summary>
		/// Each member of this class forwards unchanged to ipm80p, but the letters rarely match: o
		/// calls g, n calls i, m calls h. Match members by their target, not by their own name.
		/// </summary>
		public static ipm80af a(int type, bool first, bool second, bool third, int flags, string name, string password, IntPtr handle, ipm80af store)
		{
			return nsoftware.Sys.Internal.Private.ipm80p.a(type, first, second, third, flags, name, password, handle, store);
		}
		public static void a(IntPtr store, IntPtr cert, int flags)
		{
			nsoftware.Sys.Internal.Private.ipm80p.a(store, cert, flags);
		}
		public static void a(IntPtr handle, byte[] data, int length, ref IntPtr result)
		{
			nsoftware.Sys.Internal.Private.ipm80p.a(handle, data, length, ref result);
		}
		public static void p(IntPtr handle)
		{
			nsoftware.Sys.Internal.Private.ipm80p.a(handle);
		}
		public static IntPtr a(IntPtr handle, string name, byte[] data)
		{
			return nsoftware.Sys.Internal.Private.ipm80p.a(handle, name, data);
		}
		public static byte[] o(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80p.g(handle);
		}
		public static string n(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80p.i(handle);
		}
		public static string m(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80p.h(handle);
		}
		public static int l(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80p.e(handle);
		}
		public static string k(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80p.d(handle);
		}
		public static byte[] j(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80p.c(handle);
		}
		public static string i(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80p.j(handle);
		}
		public static IntPtr a(IntPtr handle, IntPtr other)
		{
			return nsoftware.Sys.Internal.Private.ipm80p.a(handle, other);
		}
		/// <summary>
		/// b(ipm80c) routes to ipm80p.a, and a(ipm80c) further down routes to ipm80p.b, the reverse
		/// of their own names.
		/// </summary>
		public static byte[] b(ipm80c blob)
		{
			return nsoftware.Sys.Internal.Private.ipm80p.a(blob);
		}
		public static string h(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80p.b(handle);
		}
		public static int g(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80p.m(handle);
		}
		public static string f(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80p.l(handle);
		}
		public static byte[] a(ipm80c blob)
		{
			return nsoftware.Sys.Internal.Private.ipm80p.b(blob);
		}
		public static string e(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80p.p(handle);
		}
		public static string d(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80p.o(handle);
		}
		public static string c(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80p.k(handle);
		}
		public static ipm80c b(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80p.f(handle);
		}
		public static string a(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80p.n(handle);
		}
		public static IntPtr a(byte[] data, string password)
		{
			return nsoftware.Sys.Internal.Private.ipm80p.a(data, password);
		}
		public static IntPtr a(ipm80ah info, string name)
		{
			return nsoftware.Sys.Internal.Private.ipm80p.a(info, name);
		}
		public static string a(string value)
		{
			return nsoftware.Sys.Internal.Private.ipm80p.a(value);
		}
	}

	#endregion

	#region CryptoAPI util class
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	internal class ipm80d
	{
		#region Error wrappers

		/// <summary>
		/// b() returns ipm80n.a()'s string, a(int) forwards a specific code to ipm80n.a(int), and
		/// a() returns ipm80n.c()'s integer.
		/// </summary>
		public static string b()
		{
			return nsoftware.Sys.Internal.Private.ipm80n.a();
		}

		public static string a(int errorCode)
		{
			return nsoftware.Sys.Internal.Private.ipm80n.a(errorCode);
		}

		public static int a()
		{
			return nsoftware.Sys.Internal.Private.ipm80n.c();
		}

		#endregion // Error wrappers
	}
	#endregion // CryptoAPI util class

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	internal class ipm80w
	{

		#region Error wrappers

		/// <summary>
		/// b() supplies the text and a() the integer that the encrypt, decrypt and CSP code above
		/// put into exceptions or compare against.
		/// </summary>
		public static string b()
		{
			return nsoftware.Sys.Internal.Private.ipm80r.a();
		}

		public static int a()
		{
			return nsoftware.Sys.Internal.Private.ipm80r.b();
		}

		#endregion // Error wrappers
		/// <summary>
		/// Both overloads forward to ipm80r.a; the second also passes status by reference.
		/// </summary>
		public static bool a(ref ipm80ab info)
		{
			return nsoftware.Sys.Internal.Private.ipm80r.a(ref info);
		}
		public static bool a(ref ipm80ab info, ref ipm80s status)
		{
			return nsoftware.Sys.Internal.Private.ipm80r.a(ref info, ref status);
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	internal class ipm80v
	{
		/// <summary>
		/// Created in the constructor and never replaced, so both a setters and the a() getter on
		/// one ipm80v act on the same ipm80m instance.
		/// </summary>
		private nsoftware.Sys.Internal.Private.ipm80m helper = null;

		public ipm80v()
		{
			helper = new nsoftware.Sys.Internal.Private.ipm80m();
		}
		public void a(int value)
		{
			helper.a(value);
		}
		public ipm80ah a()
		{
			return helper.a();
		}
		public void a(string value)
		{
			helper.a(value);
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	internal class ipm80a : System.Exception
	{
		int errcode = 0;

		/// <summary>
		/// The message is read from ipm80n.a() when the exception is constructed, not when it is
		/// thrown or caught.
		/// </summary>
		public ipm80a() : base(nsoftware.Sys.Internal.Private.ipm80n.a())
		{}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	internal class ipm80n
	{
		#region Public Methods
		// Simplified interface, hides out parameters and checks for errors automatically
		public static void a(byte[] data, ref ipm80t result)
		{
			nsoftware.Sys.Internal.Private.ipm80q.a(data, ref result);
		}

		public static void a(int type, IntPtr handle, int flags, ref ipm80c result)
		{
			nsoftware.Sys.Internal.Private.ipm80q.a(type, handle, flags, ref result);
		}

		public static void a(string name, string providerName, uint providerType, int keySpec, uint flags, IntPtr handle)
		{
			nsoftware.Sys.Internal.Private.ipm80q.a(name, providerName, providerType, keySpec, flags, handle);
		}

		public static void a(IntPtr handle, int flags, ipm80t info, ipm80e algorithm, byte[] output, ref int outputLength)
		{
			nsoftware.Sys.Internal.Private.ipm80q.a(handle, flags, info, algorithm, output, ref outputLength);
		}
		/// <summary>
		/// l and k call ipm80q.k and ipm80q.j, while i down to b call the ipm80q members of the
		/// same letter. Check the target before renaming anything here.
		/// </summary>
		public static ipm80e l(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80q.k(handle);
		}
		public static ipm80ah k(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80q.j(handle);
		}
		public static void a(IntPtr handle, int flags, byte[] data, ipm80o info, byte[] output, ref int outputLength)
		{
			nsoftware.Sys.Internal.Private.ipm80q.a(handle, flags, data, info, output, ref outputLength);
		}

		public static byte[] a(int type, IntPtr handle, ipm80ah info, string name, uint flags)
		{
			return nsoftware.Sys.Internal.Private.ipm80q.a(type, handle, info, name, flags);
		}
		public static ipm80o a(byte[] data)
		{
			return nsoftware.Sys.Internal.Private.ipm80q.a(data);
		}

		/// <summary>
		/// Same as a(handle, 0): forwards index 0 to ipm80q.a(handle, index).
		/// </summary>
		public static IntPtr j(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80q.a(handle, 0);
		}

		public static IntPtr a(IntPtr handle, int index)
		{
			return nsoftware.Sys.Internal.Private.ipm80q.a(handle, index);
		}
		public static IntPtr i(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80q.i(handle);
		}
		public static int h(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80q.h(handle);
		}
		public static IntPtr g(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80q.g(handle);
		}
		public static IntPtr f(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80q.f(handle);
		}
		public static int e(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80q.e(handle);
		}
		public static IntPtr d(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80q.d(handle);
		}
		public static IntPtr c(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80q.c(handle);
		}
		public static ipm80ag b(IntPtr handle)
		{
			return nsoftware.Sys.Internal.Private.ipm80q.b(handle);
		}
		public static IntPtr a(IntPtr handle)
		{
			// The single-argument overload routes to ipm80q.a(IntPtr), which is distinct from the
			// two-argument a that j uses.
			return nsoftware.Sys.Internal.Private.ipm80q.a(handle);
		}
		#endregion
	}
}
