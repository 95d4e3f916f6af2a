using System;
using nsoftware.core;
using nsoftware.core.j2cs;
using System.Collections;
using System.Collections.Generic;
namespace nsoftware.IPWorksSMIME {
  /// <summary>
  /// A collection of Certificate objects.
  /// </summary>
  public sealed class CertificateList : ICloneable, IList<Certificate>, IList
  {
    /// <summary>
    /// Holds inner engine objects, not Certificate wrappers. Each read wraps anew, so two reads of
    /// one index give different wrappers over the same inner object.
    /// </summary>
    private IList m_List = null;

    /// <summary>
    /// When set, every mutating member throws NotSupportedException. Reads, lookups and enumeration
    /// still work.
    /// </summary>
    bool readOnly = false;

    internal CertificateList(IList list, bool readOnly) {
      m_List = list;

      this.readOnly = readOnly;
    }

    public void Add(Certificate value) {
      if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Add(UnwrapHelper(value));
    }

    /// <summary>
    /// Lookup compares the unwrapped inner objects, so a wrapper read from this list is found even
    /// though it is a new instance.
    /// </summary>
    public bool Contains(Certificate value) {
      return m_List.Contains(UnwrapHelper(value));
    }

    public int IndexOf(Certificate value) {
      return m_List.IndexOf(UnwrapHelper(value));
    }

    public void Insert(int index, Certificate value) {
      if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Insert(index, UnwrapHelper(value));
    }

    public bool Remove(Certificate value) {
      if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      // IList.Remove returns nothing, so presence is tested first to produce the bool result.
      bool containsValue = m_List.Contains(UnwrapHelper(value));
      m_List.Remove(UnwrapHelper(value));
      return containsValue;
    }

    public void CopyTo(Certificate[] array, int index) {
      IEnumerator e = GetEnumerator();
      // Copying stops quietly once the array is full, and later items are skipped. Items from the
      // typed enumerator are already wrapped, and Wrap passes those through.
      for (;e.MoveNext() && index < array.Length;) array.SetValue(WrapHelper(e.Current), index++);
    }

    public IEnumerator<Certificate> GetEnumerator() {
      return new CertificateEnumerator(m_List.GetEnumerator(), new ipm80y(Wrap));
    }

    public int Add(object value) {
      if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      return m_List.Add(UnwrapHelper(value));
    }

    public bool Contains(object value) {
      return m_List.Contains(UnwrapHelper(value));
    }

    public int IndexOf(object value) {
      return m_List.IndexOf(UnwrapHelper(value));
    }

    public void Insert(int index, object value) {
      if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Insert(index, UnwrapHelper(value));
    }

    object IList.this[int index] {
      get { return WrapHelper(m_List[index]); }
      set { 
	if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
	m_List[index] = UnwrapHelper(value); }
    }

    public void Remove(object value) {
      if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Remove(UnwrapHelper(value));
    }

    public void CopyTo(Array array, int index) {
      IEnumerator e = m_List.GetEnumerator();
      for (;e.MoveNext() && index < array.Length;) array.SetValue(WrapHelper(e.Current), index++);
    }

    private static object Wrap(object o) {
      // Wrappers pass through unchanged, because CopyTo wraps items that the typed enumerator has
      // already wrapped.
      if (o is Certificate) return o;
      else return new Certificate((ipm80d2)o);
    }

    private static object Unwrap(object o) {
      // Inner objects are accepted as they are, so the untyped members take either form. Any other
      // type throws InvalidCastException.
      if (o is ipm80d2) return o;
      else return ((Certificate)o).Unwrap();
    }

    private object WrapHelper(object o) {
      // Null stays null in both directions.
      return o == null ? null : Wrap(o);
    }

    private object UnwrapHelper(object o) {
      return o == null ? null : Unwrap(o);
    }

	public int Count { get { return m_List.Count; } }

	public bool IsSynchronized { get { return m_List.IsSynchronized; } }

	public object SyncRoot { get { return m_List.SyncRoot; } }

	public void AddRange(CertificateList coll) {
    	// Certificate.Clone wraps the same inner object, so both lists end up holding the same
    	// inner certificates. On a read-only list the first Add throws.
    	foreach (Certificate item in coll) Add((Certificate)item.Clone());
	}

	public void Clear() {
      if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Clear();
    }

	public bool IsFixedSize { get { return m_List.IsFixedSize; } }

	public bool IsReadOnly { get { return readOnly; } }

	public void RemoveAt(int index) {
      if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      m_List.RemoveAt(index);
    }

	public Certificate this[int index] {
      get { return (Certificate)WrapHelper(m_List[index]); }
      set { 
	if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
	m_List[index] = UnwrapHelper(value); }
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return new ipm80i8(m_List.GetEnumerator(), new ipm80y(Wrap));
    }

	public object Clone() {
      // The backing list is new, but Certificate.Clone shares inner objects, so the copy holds the
      // same certificates. The read-only flag is kept.
      ipm80i coll = new ipm80i();
      for (int i = 0; i < Count; i++) {
        coll.Add(UnwrapHelper(this[i].Clone()));
      }
      return new CertificateList(coll, readOnly);
    }
  }
  /// <summary>
  /// Provides a strongly typed enumerator for CertificateList objects.
  /// </summary>
  public class CertificateEnumerator : IEnumerator<Certificate> {
    private ipm80y Wrap;

    IEnumerator m_Enumerator = null;

    internal CertificateEnumerator(IEnumerator enumerator, ipm80y wrap) {
      m_Enumerator = enumerator;
      Wrap = wrap;
    }

    protected object WrapHelper(object o) {
      return o == null ? null : Wrap(o);
    }

    public Certificate Current {
      get { return (Certificate)WrapHelper(m_Enumerator.Current); }
    }

	object System.Collections.IEnumerator.Current {
      get { return WrapHelper(m_Enumerator.Current); }
    }

    public bool MoveNext() {
      return m_Enumerator.MoveNext();
    }

    public void Reset() {
      m_Enumerator.Reset();
    }

    public void Dispose() {
      // Only drops the inner enumerator. Any later call on this enumerator throws
      // NullReferenceException.
      m_Enumerator = null;
    }
  }
}
