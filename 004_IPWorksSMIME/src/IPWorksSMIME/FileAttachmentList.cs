/*
 * Presents an internal untyped IList of ipm80bo objects as a list of FileAttachment. Incoming
 * values are unwrapped to their inner object before being stored or searched. Outgoing values are
 * wrapped in a new FileAttachment on every read, so two reads of one index give different wrappers
 * over the same inner object. Every mutating member checks readOnly first and throws
 * NotSupportedException when it is set.
 */
using System;
using nsoftware.core;
using nsoftware.core.j2cs;
using System.Collections;
using System.Collections.Generic;
namespace nsoftware.IPWorksSMIME {
  /// <summary>
  /// A collection of FileAttachment objects.
  /// </summary>
  public sealed class FileAttachmentList : ICloneable, IList<FileAttachment>, IList
  {
    /// <summary>
    /// Held by reference from the constructor, so the creator and this list see each other's
    /// changes.
    /// </summary>
    private IList m_List = null;

    bool readOnly = false;

    internal FileAttachmentList(IList list, bool readOnly) {
      m_List = list;

      this.readOnly = readOnly;
    }

    public void Add(FileAttachment value) {
      if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Add(UnwrapHelper(value));
    }

    /// <summary>
    /// Matches on the unwrapped inner object, so a fresh wrapper taken from the indexer is still
    /// found, because it unwraps to the stored item.
    /// </summary>
    public bool Contains(FileAttachment value) {
      return m_List.Contains(UnwrapHelper(value));
    }

    public int IndexOf(FileAttachment value) {
      return m_List.IndexOf(UnwrapHelper(value));
    }

    public void Insert(int index, FileAttachment value) {
      if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Insert(index, UnwrapHelper(value));
    }

    /// <summary>
    /// IList.Remove returns nothing, so membership is checked first to supply the result; an absent
    /// value yields false.
    /// </summary>
    public bool Remove(FileAttachment value) {
      if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      bool containsValue = m_List.Contains(UnwrapHelper(value));
      m_List.Remove(UnwrapHelper(value));
      return containsValue;
    }

    /// <summary>
    /// Items already arrive wrapped from GetEnumerator, and Wrap passes a FileAttachment through
    /// unchanged. Copying stops silently at the array's end: with 5 items, a length-4 array and
    /// index 2, only items 0 and 1 are written, at positions 2 and 3.
    /// </summary>
    public void CopyTo(FileAttachment[] array, int index) {
      IEnumerator e = GetEnumerator();
      for (;e.MoveNext() && index < array.Length;) array.SetValue(WrapHelper(e.Current), index++);
    }

    public IEnumerator<FileAttachment> GetEnumerator() {
      return new FileAttachmentEnumerator(m_List.GetEnumerator(), new ipm80y(Wrap));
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

    /// <summary>
    /// Passes an existing FileAttachment through and wraps anything else after a cast to ipm80bo; a
    /// value of any other type throws InvalidCastException.
    /// </summary>
    private static object Wrap(object o) {
      if (o is FileAttachment) return o;
      else return new FileAttachment((ipm80bo)o);
    }

    /// <summary>
    /// A value that is neither ipm80bo nor FileAttachment throws InvalidCastException at the cast.
    /// </summary>
    private static object Unwrap(object o) {
      if (o is ipm80bo) return o;
      else return ((FileAttachment)o).Unwrap();
    }

    /// <summary>
    /// Null skips Wrap and is passed on as null.
    /// </summary>
    private object WrapHelper(object o) {
      return o == null ? null : Wrap(o);
    }

    private object UnwrapHelper(object o) {
      return o == null ? null : Unwrap(o);
    }

	public int Count { get { return m_List.Count; } }

	public bool IsSynchronized { get { return m_List.IsSynchronized; } }

	public object SyncRoot { get { return m_List.SyncRoot; } }

	/// <summary>
	/// Each source item is cloned before Add unwraps and stores it. On a read-only list the first
	/// Add throws before anything is stored.
	/// </summary>
	public void AddRange(FileAttachmentList coll) {
    	foreach (FileAttachment item in coll) Add((FileAttachment)item.Clone());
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

	public FileAttachment this[int index] {
      get { return (FileAttachment)WrapHelper(m_List[index]); }
      set { 
	if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
	m_List[index] = UnwrapHelper(value); }
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return new ipm80i8(m_List.GetEnumerator(), new ipm80y(Wrap));
    }

	/// <summary>
	/// Builds a new ipm80i from an unwrapped clone of each element and carries the readOnly flag
	/// over, so a clone of a read-only list is also read-only.
	/// </summary>
	public object Clone() {
      ipm80i coll = new ipm80i();
      for (int i = 0; i < Count; i++) {
        coll.Add(UnwrapHelper(this[i].Clone()));
      }
      return new FileAttachmentList(coll, readOnly);
    }
  }
  /// <summary>
  /// Provides a strongly typed enumerator for FileAttachmentList objects.
  /// </summary>
  public class FileAttachmentEnumerator : IEnumerator<FileAttachment> {
    private ipm80y Wrap;

    IEnumerator m_Enumerator = null;

    /// <summary>
    /// The wrap delegate is applied when Current is read, not when MoveNext advances.
    /// </summary>
    internal FileAttachmentEnumerator(IEnumerator enumerator, ipm80y wrap) {
      m_Enumerator = enumerator;
      Wrap = wrap;
    }

    protected object WrapHelper(object o) {
      return o == null ? null : Wrap(o);
    }

    public FileAttachment Current {
      get { return (FileAttachment)WrapHelper(m_Enumerator.Current); }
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

    /// <summary>
    /// Drops the inner enumerator without disposing it; afterwards MoveNext, Reset and Current
    /// throw NullReferenceException.
    /// </summary>
    public void Dispose() {
      m_Enumerator = null;
    }
  }
}
