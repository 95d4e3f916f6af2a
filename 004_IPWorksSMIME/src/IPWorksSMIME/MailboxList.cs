/*
 * Presents a backing IList of MailboxData records as a list of Mailbox objects. Writes store each
 * value's unwrapped data, and reads and enumeration build a new Mailbox around the stored element
 * each time. A readOnly flag chosen at construction makes Add, Insert, Remove, RemoveAt, Clear and
 * both indexer setters throw NotSupportedException. Count, IsFixedSize, IsSynchronized and
 * SyncRoot come straight from the backing list, so locking on SyncRoot locks the same object the
 * backing list reports.
 */
namespace nsoftware.IPWorksSMIME {
    using System;
    using System.Collections.Generic;
    using nsoftware.core;
    using System.Collections;
    using nsoftware.core.j2cs;
    using MailboxData = nsoftware.core.ipm80hd;
    using ObjectWrapper = nsoftware.core.ipm80y;
    using WrappingEnumerator = nsoftware.core.ipm80i8;
    using ObjectList = nsoftware.core.j2cs.ipm80i;

    public sealed class MailboxList : ICloneable, IList<Mailbox>, IList {
        /// <summary>
        /// Shared with whoever built this list, not copied. It holds MailboxData objects, or
        /// Mailbox objects after Clone.
        /// </summary>
        private IList m_List = null;
        private bool readOnly = false;

        internal MailboxList(IList list,bool readOnly) {
            m_List = list;
            this.readOnly = readOnly;
        }

        #region IList<Mailbox> Members

        public void Add(Mailbox value) {
            if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
            m_List.Add(UnwrapHelper(value));
        }

        public bool Contains(Mailbox value) {

            return m_List.Contains(UnwrapHelper(value));
        }

        public int IndexOf(Mailbox value) {

            return m_List.IndexOf(UnwrapHelper(value));
        }

        public void Insert(int index, Mailbox value) {
            if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
            m_List.Insert(index, UnwrapHelper(value));
        }

        /// <summary>
        /// Reports the result of a Contains check taken before the removal. If readOnly is set, the
        /// call throws whether or not the value is present.
        /// </summary>
        public bool Remove(Mailbox value) {
            if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
            bool ret = m_List.Contains(UnwrapHelper(value));
            m_List.Remove(UnwrapHelper(value));
            return ret;
        }

        /// <summary>
        /// Fills the array from index onward until the list or the array is exhausted, without an
        /// overflow error. For example, 2 items copied into an array of length 2 at index 1 fill
        /// only slot 1. The typed enumerator already returns Mailbox objects, which Wrap passes
        /// through unchanged.
        /// </summary>
        public void CopyTo(Mailbox[] array, int index) {
            IEnumerator ienum = GetEnumerator();
            while (ienum.MoveNext() && index < array.Length)
                array.SetValue(WrapHelper(ienum.Current), index++);
        }

        public IEnumerator<Mailbox> GetEnumerator() {
            return new MailboxEnumerator(m_List.GetEnumerator(),new ObjectWrapper(Wrap));
        }

        #endregion

        #region IList Members

        /// <summary>
        /// Takes a Mailbox, a MailboxData or null. Any other object causes InvalidCastException in
        /// Unwrap before the backing list changes.
        /// </summary>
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
            get {
                return WrapHelper(m_List[index]);
            }
            set {
                if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
                m_List[index] = UnwrapHelper(value);
            }
        }

        public void Remove(object value) {
            if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
            m_List.Remove(UnwrapHelper(value));
        }

        public void CopyTo(Array array, int index) {
            IEnumerator ienum = m_List.GetEnumerator();
            while (ienum.MoveNext() && index < array.Length) 
                array.SetValue(WrapHelper(ienum.Current), index++);
        }

        #endregion

        /// <summary>
        /// Returns a new Mailbox on every call, so reading one index twice gives two objects over
        /// the same data. Elements stored as Mailbox come back unchanged.
        /// </summary>
        private static object Wrap(object o) {
            if (o is Mailbox) return o;
            return new Mailbox((MailboxData)o);
        }

        /// <summary>
        /// The reverse of Wrap: data objects pass through and Mailbox values yield their inner
        /// data, so Contains and IndexOf compare data objects.
        /// </summary>
        private static object Unwrap(object o) {
            if (o is MailboxData) return o;
            return ((Mailbox)o).Unwrap();
        }

        /// <summary>
        /// This and UnwrapHelper keep null as null instead of letting Wrap or Unwrap cast it.
        /// </summary>
        private object WrapHelper(object o) {
            return o == null ? null : Wrap(o);
        }

        private object UnwrapHelper(object o) {
            return o == null ? null : Unwrap(o);
        }

        #region ICollection Members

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

        public object SyncRoot {
            get {
                return m_List.SyncRoot;
            }
        }

        #endregion


        /// <summary>
        /// Stores each item's Clone, not the item itself. The readOnly check is in Add, so it only
        /// fires when coll has at least one item.
        /// </summary>
        public void AddRange(MailboxList coll) {
            foreach (Mailbox item in coll) Add((Mailbox)item.Clone());
        }
        #region IList Members


        public void Clear() {
            if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
            m_List.Clear();
        }

        public bool IsFixedSize {
            get { return m_List.IsFixedSize; }
        }

        public bool IsReadOnly {
            get { return readOnly; }
        }

        public void RemoveAt(int index) {
            if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
            m_List.RemoveAt(index);
        }

        /// <summary>
        /// The getter builds a new wrapper on each read. The setter refuses when readOnly is set
        /// and otherwise replaces the element with the unwrapped value.
        /// </summary>
        public Mailbox this[int index] {
            get {
                return (Mailbox)WrapHelper(m_List[index]);
            }
            set {
                if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
                m_List[index] = UnwrapHelper(value);
            }
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Backs non-generic enumeration with the same Wrap delegate as the typed enumerator.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() {
            return new WrappingEnumerator(m_List.GetEnumerator(),new ObjectWrapper(Wrap));
        }

        #endregion

        /// <summary>
        /// Clones element by element and keeps readOnly. The result stores Mailbox objects in its
        /// backing list, which Wrap and Unwrap both tolerate.
        /// </summary>
        public object Clone() {
            ObjectList ret = new ObjectList();
            for (int i = 0; i < Count; i++) {
                ret.Add(this[i].Clone());
            }
            return new MailboxList(ret,readOnly);
        }
    }

    /// <summary>
    /// Forwards movement to the inner enumerator and wraps the stored element each time Current is
    /// read.
    /// </summary>
    public class MailboxEnumerator:IEnumerator<Mailbox> {
        private ObjectWrapper Wrap;
        private IEnumerator m_Enumerator = null;

        internal MailboxEnumerator(IEnumerator enumerator,ObjectWrapper wrap) {
            m_Enumerator = enumerator;
            Wrap = wrap;
        }

        protected object WrapHelper(object o) {
            return o == null ? null : Wrap(o);
        }

        #region IEnumerator<Mailbox> Members

        public Mailbox Current {
            get { return (Mailbox)WrapHelper(m_Enumerator.Current); }
        }

        #endregion

        #region IEnumerator Members


        object IEnumerator.Current {
            get { return WrapHelper(m_Enumerator.Current); }
        }

        public bool MoveNext() {
            return m_Enumerator.MoveNext();
        }

        public void Reset() {
            m_Enumerator.Reset();
        }

        #endregion

        #region IDisposable Members
        /// <summary>
        /// After this, the inner enumerator is gone and any further call on this instance throws
        /// NullReferenceException.
        /// </summary>
        public void Dispose() {
            m_Enumerator=null;
        }

        #endregion
    }
}
