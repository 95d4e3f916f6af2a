/*
 * Exposes message, message-part, article and group records as read-only public objects. Each
 * object is a thin shell over an internal ipm80bs, ipm80iu, ipm80bg or ipm80iv instance, and that
 * instance's getters supply every property value. The list classes keep the internal instances in
 * an untyped IList and convert at the boundary: writes go through UnwrapHelper so the backing
 * object is stored, and reads, CopyTo and the enumerators go through WrapHelper. When the stored
 * item is a backing object, WrapHelper builds a fresh shell each time, so two reads of one index
 * give distinct shells that share state. Cloning a record or a list goes through the backing
 * object's own Clone.
 */
using System;
using nsoftware.core;
using nsoftware.core.j2cs;
using System.ComponentModel;

namespace nsoftware.IPWorksSMIME {

  /// <summary>
  /// The ExpandableObjectConverter lets property grids expand this object into its properties. The
  /// shell holds nothing but the obj reference, and all six properties are get-only.
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class MessageInfo: ICloneable, IDisposable, ipm80d4 {
    /// <summary>
    /// The public constructor creates its own backing instance, so obj is non-null until Dispose
    /// runs.
    /// </summary>
    public MessageInfo() {
      obj = new ipm80bs();
    }

    /// <summary>
    /// Adopts the given instance as is, without copying. The list classes wrap stored items through
    /// this constructor, so every shell built on one instance sees the same data.
    /// </summary>
    internal MessageInfo(ipm80bs obj) {
      this.obj = obj;
    }

    /// <summary>
    /// Returns the very backing reference the shell holds, not a copy. The list's Unwrap calls this
    /// so the inner list stores the backing object rather than the shell.
    /// </summary>
    internal ipm80bs Unwrap() {
      return (ipm80bs)obj;
    }
    /// <summary>
    /// Each getter forwards to one call on obj and caches nothing, so repeated reads reflect the
    /// backing instance's current state. After Dispose, obj is null and every getter throws
    /// NullReferenceException. DefaultValue only tells designers and serializers the default; it is
    /// not applied to the value.
    /// </summary>
    [DefaultValue("")]
    public String Date { get {
        return obj.a();
      }
    }

    [DefaultValue("")]
    public String Flags { get {
        return obj.f();
      }
    }

    [DefaultValue("")]
    public String From { get {
        return obj.c();
      }
    }

    [DefaultValue("")]
    public String MessageId { get {
        return obj.b();
      }
    }

    /// <summary>
    /// Size is an int, so its declared default is 0 rather than an empty string.
    /// </summary>
    [DefaultValue(0)]
    public int Size { get {
        return obj.e();
      }
    }

    [DefaultValue("")]
    public String Subject { get {
        return obj.d();
      }
    }

    /// <summary>
    /// Set by both constructors and cleared by Dispose; no other member assigns it.
    /// </summary>
    private ipm80bs obj = null;

    /// <summary>
    /// Disposes the backing instance only when it implements IDisposable, then drops the reference.
    /// A second call finds obj null and does nothing. Because shells from a list share the stored
    /// instance, disposing such a shell also disposes the object the list still holds, if that
    /// object is disposable.
    /// </summary>
    public void Dispose() {
      if (obj != null && obj is IDisposable) ((IDisposable)obj).Dispose();
      obj = null;
    }

    /// <summary>
    /// Wraps the backing instance's own Clone through the internal constructor, so the new shell
    /// does not share obj with this one. After Dispose this throws NullReferenceException.
    /// </summary>
    public object Clone() {
      return new MessageInfo((ipm80bs)obj.Clone());
    }

    /// <summary>
    /// Hidden from IntelliSense. Returns the backing instance's list when it implements ipm80d4,
    /// and an empty array otherwise, so callers never get null from this fallback.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public String[] GetDescriptiveProps() {
      if (obj is ipm80d4) {
        return ((ipm80d4)obj).GetDescriptiveProps();
      }

      return new string[0];
    }

    /// <summary>
    /// Uses the same delegation as GetDescriptiveProps, with false as the fallback when the backing
    /// instance does not implement ipm80d4.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool GetShouldSerialize() {
      if (obj is ipm80d4) {
        return ((ipm80d4)obj).GetShouldSerialize();
      }

      return false;
    }

  }

  /// <summary>
  /// Presents an untyped IList of backing objects as a typed list of MessageInfo. The readOnly flag
  /// is fixed at construction, and every mutating member checks it before touching m_List. Lookups,
  /// Count, IsFixedSize, IsSynchronized and SyncRoot come straight from the inner list.
  /// </summary>
  public sealed class MessageInfoList: System.Collections.Generic.IList<MessageInfo>, System.Collections.IList, ICloneable {

    /// <summary>
    /// The inner list is shared by reference with whoever built this wrapper, so changes made there
    /// show up here and the other way round.
    /// </summary>
    private System.Collections.IList m_List = null;
    /// <summary>
    /// When true, each mutator throws NotSupportedException before doing anything, so a rejected
    /// call leaves the list unchanged.
    /// </summary>
    private bool readOnly = false;
    internal MessageInfoList(System.Collections.IList list, bool readOnly) {
      m_List = list;
      this.readOnly = readOnly;
    }

    /// <summary>
    /// Stores the unwrapped backing object, not the shell passed in. Later reads build new shells
    /// around it.
    /// </summary>
    public void Add(MessageInfo value) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Add(UnwrapHelper(value));
    }
    /// <summary>
    /// Compares the unwrapped object using the inner list's equality. Another shell built on the
    /// same backing instance therefore matches, while a clone matches only if the backing type's
    /// Equals treats it as equal.
    /// </summary>
    public bool Contains(MessageInfo value) {
      return m_List.Contains(UnwrapHelper(value));
    }
    public int IndexOf(MessageInfo value) {
      return m_List.IndexOf(UnwrapHelper(value));
    }
    public void Insert(int index, MessageInfo value) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Insert(index, UnwrapHelper(value));
    }
    /// <summary>
    /// IList.Remove returns void, so membership is tested first and that result is returned: true
    /// only if the item was present before removal. Both UnwrapHelper calls yield the same
    /// reference.
    /// </summary>
    public bool Remove(MessageInfo value) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      Boolean contains = m_List.Contains(UnwrapHelper(value));
      m_List.Remove(UnwrapHelper(value));
      return contains;
    }
    /// <summary>
    /// The typed enumerator already yields shells, and Wrap passes MessageInfo instances through
    /// unchanged, so no second shell is built. Copying stops at the array's end instead of
    /// throwing. For example, with three items, an array of length 4 and index 2, only the first
    /// two items land in slots 2 and 3.
    /// </summary>
    public void CopyTo(MessageInfo[] array, int index) {
      System.Collections.IEnumerator en = GetEnumerator();
      while (en.MoveNext() && index < array.Length) array.SetValue(WrapHelper(en.Current), index++);
    }

    /// <summary>
    /// Passing the static Wrap as an ipm80y delegate lets the enumerator convert each item lazily
    /// as Current is read.
    /// </summary>
    public System.Collections.Generic.IEnumerator<MessageInfo> GetEnumerator() {
      return new MessageInfoEnumerator(m_List.GetEnumerator(), new ipm80y(Wrap));
    }

    /// <summary>
    /// The non-generic Add returns the inner list's index. Unwrap casts, so a non-null value that
    /// is neither ipm80bs nor MessageInfo throws InvalidCastException.
    /// </summary>
    public int Add(object value) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      return m_List.Add(UnwrapHelper(value));
    }
    public bool Contains(object value) {
      return m_List.Contains(UnwrapHelper(value));
    }
    public int IndexOf(object value) {
      return m_List.IndexOf(UnwrapHelper(value));
    }
    public void Insert(int index, object value) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Insert(index, UnwrapHelper(value));
    }

    /// <summary>
    /// Explicit IList indexer. It performs the same conversions as the typed indexer but returns
    /// object.
    /// </summary>
    object System.Collections.IList.this[int index] {
      get {
        return WrapHelper(m_List[index]);
      }
      set {
        if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
        m_List[index] = UnwrapHelper(value);
      }
    }

    /// <summary>
    /// Unlike the typed Remove, this one reports nothing, matching the void signature of
    /// IList.Remove.
    /// </summary>
    public void Remove(object value) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Remove(UnwrapHelper(value));
    }
    /// <summary>
    /// Reads the inner enumerator directly, so here WrapHelper is what builds the shells. It shares
    /// the typed CopyTo's rule of stopping silently when the array is full.
    /// </summary>
    public void CopyTo(Array array, int index) {
      System.Collections.IEnumerator en = m_List.GetEnumerator();
      while (en.MoveNext() && index < array.Length) array.SetValue(WrapHelper(en.Current), index++);
    }

    /// <summary>
    /// Items that are already shells are returned as they are. Anything else is cast to ipm80bs, so
    /// an inner item of another type throws InvalidCastException.
    /// </summary>
    private static object Wrap(object o) {
      if (o is MessageInfo) return o;
      return new MessageInfo((ipm80bs)o);
    }
    /// <summary>
    /// The reverse of Wrap: backing objects pass through, and shells give up their obj reference.
    /// </summary>
    private static object Unwrap(object o) {
      if (o is ipm80bs) return o;
      return ((MessageInfo)o).Unwrap();
    }
    /// <summary>
    /// Null maps to null, so null entries survive both directions without reaching the casts.
    /// </summary>
    private object WrapHelper(object o) {
      return (o == null) ? null : Wrap(o);
    }
    private object UnwrapHelper(object o) {
      return (o == null) ? null : Unwrap(o);
    }

    /// <summary>
    /// Counts the inner list directly, since each stored item corresponds to exactly one position.
    /// </summary>
    public int Count {
      get {
        return m_List.Count;
      }
    }

    /// <summary>
    /// Both synchronization members come from the inner list, so callers lock the same root as any
    /// other holder of that list.
    /// </summary>
    public bool IsSynchronized {
      get {
        return m_List.IsSynchronized;
      }
    }

    public Object SyncRoot {
      get {
        return m_List.SyncRoot;
      }
    }

    /// <summary>
    /// Adds clones, so after this call the two lists share no backing instances. On a read-only
    /// list, the first Add throws before anything is added. The finally block disposes the
    /// enumerator even when Add or Clone throws partway through.
    /// </summary>
    public void AddRange(MessageInfoList coll) {
      System.Collections.Generic.IEnumerator<MessageInfo> en = coll.GetEnumerator();
      try {
        while (en.MoveNext()) {
          MessageInfo elem = en.Current;
          Add((MessageInfo)elem.Clone());
        }
      } finally {
        if (en != null) en.Dispose();
      }
    }

    /// <summary>
    /// Clears the shared inner list, so any other holder of it also sees it emptied.
    /// </summary>
    public void Clear() {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Clear();
    }

    /// <summary>
    /// Reported from the inner list, independently of the readOnly flag.
    /// </summary>
    public bool IsFixedSize {
      get {
        return m_List.IsFixedSize;
      }
    }

    /// <summary>
    /// Reports this wrapper's flag, not the inner list's own IsReadOnly.
    /// </summary>
    public bool IsReadOnly {
      get {
        return readOnly;
      }
    }

    /// <summary>
    /// Bounds checking is left to the inner list's RemoveAt.
    /// </summary>
    public void RemoveAt(int index) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      m_List.RemoveAt(index);
    }

    /// <summary>
    /// Each get builds a new shell around the stored instance, so reference equality between two
    /// reads of one index is false.
    /// </summary>
    public MessageInfo this[int index] {
      get {
        return (MessageInfo)WrapHelper(m_List[index]);
      }
      set {
        if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
        m_List[index] = UnwrapHelper(value);
      }
    }

    /// <summary>
    /// The non-generic enumerator is built with the same Wrap delegate, so both enumeration paths
    /// yield identical conversions.
    /// </summary>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return new ipm80i8(m_List.GetEnumerator(), new ipm80y(Wrap));
    }

    /// <summary>
    /// Fills a new ipm80i with clones of each item and keeps the readOnly flag, so a read-only list
    /// clones to a read-only list. The clone's inner list receives MessageInfo shells, which the
    /// pass-through branches in Wrap and Unwrap accept as they are.
    /// </summary>
    public object Clone() {
      ipm80i v = new ipm80i();
      for (int i = 0; i < Count; i++) {
        v.Add(this[i].Clone());
      }
      return new MessageInfoList(v, this.readOnly);
    }
  }

  /// <summary>
  /// Forwards MoveNext and Reset to the inner enumerator and converts items only when Current is
  /// read. Each read of Current therefore builds a new shell for a backing object.
  /// </summary>
  public class MessageInfoEnumerator: System.Collections.Generic.IEnumerator<MessageInfo> {

    private System.Collections.IEnumerator m_Enumerator = null;
    /// <summary>
    /// The conversion delegate supplied by the owning list; null items bypass it.
    /// </summary>
    ipm80y Wrap;
    internal MessageInfoEnumerator(System.Collections.IEnumerator enumerator, ipm80y wrap) {
      m_Enumerator = enumerator;
      Wrap = wrap;
    }
    protected object WrapHelper(object o) {
      return (o == null) ? null : Wrap(o);
    }

    public MessageInfo Current {
      get {
        return (MessageInfo)WrapHelper(m_Enumerator.Current);
      }
    }

    object System.Collections.IEnumerator.Current {
      get {
        return WrapHelper(m_Enumerator.Current);
      }
    }

    public bool MoveNext() {
      return m_Enumerator.MoveNext();
    }

    public void Reset() {
      m_Enumerator.Reset();
    }

    /// <summary>
    /// Only drops the inner reference. It does not dispose the inner enumerator, and any later call
    /// throws NullReferenceException.
    /// </summary>
    public void Dispose() {
      m_Enumerator = null;
    }
  }

  /// <summary>
  /// Uses the MessageInfo shell pattern over an ipm80iu, with seven get-only properties that each
  /// forward to one call on obj.
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class MessagePart: ICloneable, IDisposable, ipm80d4 {
    public MessagePart() {
      obj = new ipm80iu();
    }

    /// <summary>
    /// Adopts the instance without copying; MessagePartList wraps its stored items through this
    /// constructor.
    /// </summary>
    internal MessagePart(ipm80iu obj) {
      this.obj = obj;
    }

    internal ipm80iu Unwrap() {
      return (ipm80iu)obj;
    }
    [DefaultValue("")]
    public String ContentEncoding { get {
        return obj.f();
      }
    }

    [DefaultValue("")]
    public String ContentType { get {
        return obj.b();
      }
    }

    [DefaultValue("")]
    public String FileName { get {
        return obj.d();
      }
    }

    [DefaultValue("")]
    public String Id { get {
        return obj.g();
      }
    }

    [DefaultValue("")]
    public String MultipartMode { get {
        return obj.c();
      }
    }

    [DefaultValue("")]
    public String Parameters { get {
        return obj.a();
      }
    }

    /// <summary>
    /// The only int property here, hence the default of 0.
    /// </summary>
    [DefaultValue(0)]
    public int Size { get {
        return obj.e();
      }
    }

    private ipm80iu obj = null;

    /// <summary>
    /// Disposable backing instances are released, and repeat calls do nothing because obj is then
    /// null.
    /// </summary>
    public void Dispose() {
      if (obj != null && obj is IDisposable) ((IDisposable)obj).Dispose();
      obj = null;
    }

    /// <summary>
    /// The copy comes from ipm80iu's own Clone, so the result shares no backing reference with this
    /// shell.
    /// </summary>
    public object Clone() {
      return new MessagePart((ipm80iu)obj.Clone());
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public String[] GetDescriptiveProps() {
      if (obj is ipm80d4) {
        return ((ipm80d4)obj).GetDescriptiveProps();
      }

      return new string[0];
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool GetShouldSerialize() {
      if (obj is ipm80d4) {
        return ((ipm80d4)obj).GetShouldSerialize();
      }

      return false;
    }

  }

  /// <summary>
  /// The MessagePart counterpart of MessageInfoList. The backing type is ipm80iu, and the read-only
  /// and wrapping rules are the same.
  /// </summary>
  public sealed class MessagePartList: System.Collections.Generic.IList<MessagePart>, System.Collections.IList, ICloneable {

    private System.Collections.IList m_List = null;
    private bool readOnly = false;
    internal MessagePartList(System.Collections.IList list, bool readOnly) {
      m_List = list;
      this.readOnly = readOnly;
    }

    public void Add(MessagePart value) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Add(UnwrapHelper(value));
    }
    public bool Contains(MessagePart value) {
      return m_List.Contains(UnwrapHelper(value));
    }
    public int IndexOf(MessagePart value) {
      return m_List.IndexOf(UnwrapHelper(value));
    }
    public void Insert(int index, MessagePart value) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Insert(index, UnwrapHelper(value));
    }
    /// <summary>
    /// Returns the membership found before removal, because IList.Remove gives no result.
    /// </summary>
    public bool Remove(MessagePart value) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      Boolean contains = m_List.Contains(UnwrapHelper(value));
      m_List.Remove(UnwrapHelper(value));
      return contains;
    }
    /// <summary>
    /// Stops quietly at the array's end. Already-wrapped items from the typed enumerator are passed
    /// through by Wrap.
    /// </summary>
    public void CopyTo(MessagePart[] array, int index) {
      System.Collections.IEnumerator en = GetEnumerator();
      while (en.MoveNext() && index < array.Length) array.SetValue(WrapHelper(en.Current), index++);
    }

    public System.Collections.Generic.IEnumerator<MessagePart> GetEnumerator() {
      return new MessagePartEnumerator(m_List.GetEnumerator(), new ipm80y(Wrap));
    }

    public int Add(object value) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      return m_List.Add(UnwrapHelper(value));
    }
    public bool Contains(object value) {
      return m_List.Contains(UnwrapHelper(value));
    }
    public int IndexOf(object value) {
      return m_List.IndexOf(UnwrapHelper(value));
    }
    public void Insert(int index, object value) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Insert(index, UnwrapHelper(value));
    }

    object System.Collections.IList.this[int index] {
      get {
        return WrapHelper(m_List[index]);
      }
      set {
        if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
        m_List[index] = UnwrapHelper(value);
      }
    }

    public void Remove(object value) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Remove(UnwrapHelper(value));
    }
    public void CopyTo(Array array, int index) {
      System.Collections.IEnumerator en = m_List.GetEnumerator();
      while (en.MoveNext() && index < array.Length) array.SetValue(WrapHelper(en.Current), index++);
    }

    /// <summary>
    /// An inner item that is neither a MessagePart nor an ipm80iu throws InvalidCastException here.
    /// </summary>
    private static object Wrap(object o) {
      if (o is MessagePart) return o;
      return new MessagePart((ipm80iu)o);
    }
    private static object Unwrap(object o) {
      if (o is ipm80iu) return o;
      return ((MessagePart)o).Unwrap();
    }
    private object WrapHelper(object o) {
      return (o == null) ? null : Wrap(o);
    }
    private object UnwrapHelper(object o) {
      return (o == null) ? null : Unwrap(o);
    }

    public int Count {
      get {
        return m_List.Count;
      }
    }

    public bool IsSynchronized {
      get {
        return m_List.IsSynchronized;
      }
    }

    public Object SyncRoot {
      get {
        return m_List.SyncRoot;
      }
    }

    /// <summary>
    /// Copies clones in, and the enumerator is disposed even if an Add on a read-only list throws.
    /// </summary>
    public void AddRange(MessagePartList coll) {
      System.Collections.Generic.IEnumerator<MessagePart> en = coll.GetEnumerator();
      try {
        while (en.MoveNext()) {
          MessagePart elem = en.Current;
          Add((MessagePart)elem.Clone());
        }
      } finally {
        if (en != null) en.Dispose();
      }
    }

    public void Clear() {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Clear();
    }

    public bool IsFixedSize {
      get {
        return m_List.IsFixedSize;
      }
    }

    public bool IsReadOnly {
      get {
        return readOnly;
      }
    }

    public void RemoveAt(int index) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      m_List.RemoveAt(index);
    }

    public MessagePart this[int index] {
      get {
        return (MessagePart)WrapHelper(m_List[index]);
      }
      set {
        if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
        m_List[index] = UnwrapHelper(value);
      }
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return new ipm80i8(m_List.GetEnumerator(), new ipm80y(Wrap));
    }

    /// <summary>
    /// The new list keeps the readOnly flag and holds cloned MessagePart shells in a fresh ipm80i.
    /// </summary>
    public object Clone() {
      ipm80i v = new ipm80i();
      for (int i = 0; i < Count; i++) {
        v.Add(this[i].Clone());
      }
      return new MessagePartList(v, this.readOnly);
    }
  }

  /// <summary>
  /// Converts lazily on each Current read through the list's delegate, and its Dispose only clears
  /// the inner reference.
  /// </summary>
  public class MessagePartEnumerator: System.Collections.Generic.IEnumerator<MessagePart> {

    private System.Collections.IEnumerator m_Enumerator = null;
    ipm80y Wrap;
    internal MessagePartEnumerator(System.Collections.IEnumerator enumerator, ipm80y wrap) {
      m_Enumerator = enumerator;
      Wrap = wrap;
    }
    protected object WrapHelper(object o) {
      return (o == null) ? null : Wrap(o);
    }

    public MessagePart Current {
      get {
        return (MessagePart)WrapHelper(m_Enumerator.Current);
      }
    }

    object System.Collections.IEnumerator.Current {
      get {
        return WrapHelper(m_Enumerator.Current);
      }
    }

    public bool MoveNext() {
      return m_Enumerator.MoveNext();
    }

    public void Reset() {
      m_Enumerator.Reset();
    }

    public void Dispose() {
      m_Enumerator = null;
    }
  }

  /// <summary>
  /// Uses the MessageInfo shell pattern over an ipm80bg, with nine get-only properties, three of
  /// them ints defaulting to 0.
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class ArticleInfo: ICloneable, IDisposable, ipm80d4 {
    public ArticleInfo() {
      obj = new ipm80bg();
    }

    /// <summary>
    /// Shares the given instance; ArticleInfoList wraps stored items through this constructor.
    /// </summary>
    internal ArticleInfo(ipm80bg obj) {
      this.obj = obj;
    }

    internal ipm80bg Unwrap() {
      return (ipm80bg)obj;
    }
    [DefaultValue(0)]
    public int ArticleLines { get {
        return obj.i();
      }
    }

    [DefaultValue(0)]
    public int ArticleNumber { get {
        return obj.c();
      }
    }

    [DefaultValue(0)]
    public int ArticleSize { get {
        return obj.d();
      }
    }

    [DefaultValue("")]
    public String Date { get {
        return obj.h();
      }
    }

    [DefaultValue("")]
    public String From { get {
        return obj.a();
      }
    }

    [DefaultValue("")]
    public String MessageId { get {
        return obj.b();
      }
    }

    [DefaultValue("")]
    public String OtherHeaders { get {
        return obj.e();
      }
    }

    [DefaultValue("")]
    public String References { get {
        return obj.g();
      }
    }

    [DefaultValue("")]
    public String Subject { get {
        return obj.f();
      }
    }

    private ipm80bg obj = null;

    /// <summary>
    /// After this call every getter throws NullReferenceException, since obj is cleared.
    /// </summary>
    public void Dispose() {
      if (obj != null && obj is IDisposable) ((IDisposable)obj).Dispose();
      obj = null;
    }

    /// <summary>
    /// Cloning delegates to ipm80bg's Clone and wraps the copy in a new shell.
    /// </summary>
    public object Clone() {
      return new ArticleInfo((ipm80bg)obj.Clone());
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public String[] GetDescriptiveProps() {
      if (obj is ipm80d4) {
        return ((ipm80d4)obj).GetDescriptiveProps();
      }

      return new string[0];
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool GetShouldSerialize() {
      if (obj is ipm80d4) {
        return ((ipm80d4)obj).GetShouldSerialize();
      }

      return false;
    }

  }

  /// <summary>
  /// The ArticleInfo counterpart of the list wrapper, storing ipm80bg objects and enforcing the
  /// same readOnly checks on each mutator.
  /// </summary>
  public sealed class ArticleInfoList: System.Collections.Generic.IList<ArticleInfo>, System.Collections.IList, ICloneable {

    private System.Collections.IList m_List = null;
    private bool readOnly = false;
    internal ArticleInfoList(System.Collections.IList list, bool readOnly) {
      m_List = list;
      this.readOnly = readOnly;
    }

    public void Add(ArticleInfo value) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Add(UnwrapHelper(value));
    }
    public bool Contains(ArticleInfo value) {
      return m_List.Contains(UnwrapHelper(value));
    }
    public int IndexOf(ArticleInfo value) {
      return m_List.IndexOf(UnwrapHelper(value));
    }
    public void Insert(int index, ArticleInfo value) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Insert(index, UnwrapHelper(value));
    }
    /// <summary>
    /// Returns whether the item was present before removal, since the inner Remove is void.
    /// </summary>
    public bool Remove(ArticleInfo value) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      Boolean contains = m_List.Contains(UnwrapHelper(value));
      m_List.Remove(UnwrapHelper(value));
      return contains;
    }
    /// <summary>
    /// Copies only while slots remain in the array, so a short array receives a prefix of the list.
    /// </summary>
    public void CopyTo(ArticleInfo[] array, int index) {
      System.Collections.IEnumerator en = GetEnumerator();
      while (en.MoveNext() && index < array.Length) array.SetValue(WrapHelper(en.Current), index++);
    }

    public System.Collections.Generic.IEnumerator<ArticleInfo> GetEnumerator() {
      return new ArticleInfoEnumerator(m_List.GetEnumerator(), new ipm80y(Wrap));
    }

    public int Add(object value) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      return m_List.Add(UnwrapHelper(value));
    }
    public bool Contains(object value) {
      return m_List.Contains(UnwrapHelper(value));
    }
    public int IndexOf(object value) {
      return m_List.IndexOf(UnwrapHelper(value));
    }
    public void Insert(int index, object value) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Insert(index, UnwrapHelper(value));
    }

    object System.Collections.IList.this[int index] {
      get {
        return WrapHelper(m_List[index]);
      }
      set {
        if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
        m_List[index] = UnwrapHelper(value);
      }
    }

    public void Remove(object value) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Remove(UnwrapHelper(value));
    }
    public void CopyTo(Array array, int index) {
      System.Collections.IEnumerator en = m_List.GetEnumerator();
      while (en.MoveNext() && index < array.Length) array.SetValue(WrapHelper(en.Current), index++);
    }

    /// <summary>
    /// Non-null inner items must be ArticleInfo or ipm80bg, or the cast throws.
    /// </summary>
    private static object Wrap(object o) {
      if (o is ArticleInfo) return o;
      return new ArticleInfo((ipm80bg)o);
    }
    private static object Unwrap(object o) {
      if (o is ipm80bg) return o;
      return ((ArticleInfo)o).Unwrap();
    }
    private object WrapHelper(object o) {
      return (o == null) ? null : Wrap(o);
    }
    private object UnwrapHelper(object o) {
      return (o == null) ? null : Unwrap(o);
    }

    public int Count {
      get {
        return m_List.Count;
      }
    }

    public bool IsSynchronized {
      get {
        return m_List.IsSynchronized;
      }
    }

    public Object SyncRoot {
      get {
        return m_List.SyncRoot;
      }
    }

    /// <summary>
    /// Adds clones so this list never shares backing instances with coll.
    /// </summary>
    public void AddRange(ArticleInfoList coll) {
      System.Collections.Generic.IEnumerator<ArticleInfo> en = coll.GetEnumerator();
      try {
        while (en.MoveNext()) {
          ArticleInfo elem = en.Current;
          Add((ArticleInfo)elem.Clone());
        }
      } finally {
        if (en != null) en.Dispose();
      }
    }

    public void Clear() {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Clear();
    }

    public bool IsFixedSize {
      get {
        return m_List.IsFixedSize;
      }
    }

    public bool IsReadOnly {
      get {
        return readOnly;
      }
    }

    public void RemoveAt(int index) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      m_List.RemoveAt(index);
    }

    public ArticleInfo this[int index] {
      get {
        return (ArticleInfo)WrapHelper(m_List[index]);
      }
      set {
        if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
        m_List[index] = UnwrapHelper(value);
      }
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return new ipm80i8(m_List.GetEnumerator(), new ipm80y(Wrap));
    }

    /// <summary>
    /// The clone keeps the read-only flag and fills a new ipm80i with ArticleInfo clones.
    /// </summary>
    public object Clone() {
      ipm80i v = new ipm80i();
      for (int i = 0; i < Count; i++) {
        v.Add(this[i].Clone());
      }
      return new ArticleInfoList(v, this.readOnly);
    }
  }

  /// <summary>
  /// Each Current read builds a new shell through the list's delegate, and Dispose only clears the
  /// inner reference.
  /// </summary>
  public class ArticleInfoEnumerator: System.Collections.Generic.IEnumerator<ArticleInfo> {

    private System.Collections.IEnumerator m_Enumerator = null;
    ipm80y Wrap;
    internal ArticleInfoEnumerator(System.Collections.IEnumerator enumerator, ipm80y wrap) {
      m_Enumerator = enumerator;
      Wrap = wrap;
    }
    protected object WrapHelper(object o) {
      return (o == null) ? null : Wrap(o);
    }

    public ArticleInfo Current {
      get {
        return (ArticleInfo)WrapHelper(m_Enumerator.Current);
      }
    }

    object System.Collections.IEnumerator.Current {
      get {
        return WrapHelper(m_Enumerator.Current);
      }
    }

    public bool MoveNext() {
      return m_Enumerator.MoveNext();
    }

    public void Reset() {
      m_Enumerator.Reset();
    }

    public void Dispose() {
      m_Enumerator = null;
    }
  }

  /// <summary>
  /// Uses the same shell pattern over an ipm80iv, with four get-only properties, one of them a bool
  /// whose declared default is false.
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class GroupInfo: ICloneable, IDisposable, ipm80d4 {
    public GroupInfo() {
      obj = new ipm80iv();
    }

    internal GroupInfo(ipm80iv obj) {
      this.obj = obj;
    }

    internal ipm80iv Unwrap() {
      return (ipm80iv)obj;
    }
    [DefaultValue(false)]
    public bool CanPost { get {
        return obj.d();
      }
    }

    [DefaultValue(0)]
    public int FirstArticle { get {
        return obj.a();
      }
    }

    [DefaultValue("")]
    public String Group { get {
        return obj.b();
      }
    }

    [DefaultValue(0)]
    public int LastArticle { get {
        return obj.c();
      }
    }

    /// <summary>
    /// Cleared by Dispose, after which each getter throws NullReferenceException.
    /// </summary>
    private ipm80iv obj = null;

    public void Dispose() {
      if (obj != null && obj is IDisposable) ((IDisposable)obj).Dispose();
      obj = null;
    }

    /// <summary>
    /// Copies through ipm80iv's Clone, so the new GroupInfo shares no backing reference with this
    /// one.
    /// </summary>
    public object Clone() {
      return new GroupInfo((ipm80iv)obj.Clone());
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public String[] GetDescriptiveProps() {
      if (obj is ipm80d4) {
        return ((ipm80d4)obj).GetDescriptiveProps();
      }

      return new string[0];
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool GetShouldSerialize() {
      if (obj is ipm80d4) {
        return ((ipm80d4)obj).GetShouldSerialize();
      }

      return false;
    }

  }

}
