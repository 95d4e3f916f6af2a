/*
 * Presents a list of FirewallData records as a list of Firewall objects, through both the generic
 * and non-generic list interfaces. Every write passes its value through UnwrapHelper, so the
 * backing IList stores the data object. Every read passes the stored element through WrapHelper,
 * which builds a new Firewall around it. A readOnly flag fixed at construction makes each mutating
 * member throw NotSupportedException, while reads, Count and both enumerators keep working.
 * FirewallEnumerator and the non-generic WrappingEnumerator walk the backing list and wrap each
 * element only when Current is read.
 */
using ObjectList = nsoftware.core.j2cs.ipm80i;
using ObjectWrapper = nsoftware.core.ipm80y;
using WrappingEnumerator = nsoftware.core.ipm80i8;
using FirewallData = nsoftware.core.ipm80a9;
namespace nsoftware.IPWorksSMIME {
    using System;
    using System.Collections.Generic;
    using nsoftware.core;
    using System.Collections;
    using nsoftware.core.j2cs;

    public sealed class FirewallList : ICloneable, IList<Firewall>, IList {
        /// <summary>
        /// Taken by reference from the constructor and never copied, so changes made here also
        /// appear in the list the caller kept. Elements are FirewallData objects, or Firewall
        /// objects in a list built by Clone.
        /// </summary>
        private IList m_List = null;
        private bool readOnly = false;

        internal FirewallList(IList list,bool readOnly) {
            m_List = list;
            this.readOnly = readOnly;
        }

        #region IList<Firewall> Members

        public void Add(Firewall value) {
            if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
            m_List.Add(UnwrapHelper(value));
        }

        public bool Contains(Firewall value) {

            return m_List.Contains(UnwrapHelper(value));
        }

        public int IndexOf(Firewall value) {

            return m_List.IndexOf(UnwrapHelper(value));
        }

        public void Insert(int index, Firewall value) {
            if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
            m_List.Insert(index, UnwrapHelper(value));
        }

        /// <summary>
        /// The result comes from a Contains check made before the removal, so it is true only when
        /// a matching element existed. With readOnly set, the call throws even when the value is
        /// absent.
        /// </summary>
        public bool Remove(Firewall value) {
            if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
            bool ret = m_List.Contains(UnwrapHelper(value));
            m_List.Remove(UnwrapHelper(value));
            return ret;
        }

        /// <summary>
        /// Copies until either the list or the array runs out, without throwing. For example, with
        /// 3 items, an array of length 4 and index 2, slots 2 and 3 are filled and the third item
        /// is left out. The typed enumerator already yields Firewall objects, and Wrap returns
        /// those unchanged.
        /// </summary>
        public void CopyTo(Firewall[] array, int index) {
            IEnumerator ienum = GetEnumerator();
            while (ienum.MoveNext() && index < array.Length)
                array.SetValue(WrapHelper(ienum.Current), index++);
        }

        public IEnumerator<Firewall> GetEnumerator() {
            return new FirewallEnumerator(m_List.GetEnumerator(),new ObjectWrapper(Wrap));
        }

        #endregion

        #region IList Members

        /// <summary>
        /// Accepts a Firewall, a FirewallData or null. Any other type fails the cast in Unwrap with
        /// InvalidCastException before the backing list is touched.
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
        /// Builds a new Firewall for each call, so reading one index twice gives two separate
        /// wrappers over the same FirewallData. An element that is already a Firewall is returned
        /// as is.
        /// </summary>
        private static object Wrap(object o) {
            if (o is Firewall) return o;
            return new Firewall((FirewallData)o);
        }

        /// <summary>
        /// Does the reverse of Wrap: data objects pass straight through and Firewall values are
        /// reduced to their inner data. Because of this, Contains, IndexOf and Remove compare
        /// stored data rather than wrapper instances.
        /// </summary>
        private static object Unwrap(object o) {
            if (o is FirewallData) return o;
            return ((Firewall)o).Unwrap();
        }

        /// <summary>
        /// Together with UnwrapHelper, lets null elements pass through unchanged instead of
        /// reaching the casts in Wrap and Unwrap.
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
        /// Adds the object returned by each item's Clone rather than the item itself. The readOnly
        /// check happens inside Add, so a read-only list throws only when coll is non-empty.
        /// </summary>
        public void AddRange(FirewallList coll) {
            foreach (Firewall item in coll) Add((Firewall)item.Clone());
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
        /// Each read builds a new wrapper. Writes are refused when readOnly is set; otherwise the
        /// unwrapped value replaces the element in place.
        /// </summary>
        public Firewall this[int index] {
            get {
                return (Firewall)WrapHelper(m_List[index]);
            }
            set {
                if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
                m_List[index] = UnwrapHelper(value);
            }
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Serves foreach over the non-generic interface and uses the same Wrap delegate as the
        /// typed enumerator, so both yield Firewall objects.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() {
            return new WrappingEnumerator(m_List.GetEnumerator(),new ObjectWrapper(Wrap));
        }

        #endregion

        /// <summary>
        /// Copies element by element through each Firewall's Clone and keeps the readOnly flag. The
        /// new backing list holds Firewall objects rather than data, which is why Wrap and Unwrap
        /// accept either form.
        /// </summary>
        public object Clone() {
            ObjectList ret = new ObjectList();
            for (int i = 0; i < Count; i++) {
                ret.Add(this[i].Clone());
            }
            return new FirewallList(ret,readOnly);
        }
    }

    /// <summary>
    /// Forwards MoveNext and Reset to the backing list's enumerator and wraps the current element
    /// every time Current is read.
    /// </summary>
    public class FirewallEnumerator:IEnumerator<Firewall> {
        private ObjectWrapper Wrap;
        private IEnumerator m_Enumerator = null;

        internal FirewallEnumerator(IEnumerator enumerator,ObjectWrapper wrap) {
            m_Enumerator = enumerator;
            Wrap = wrap;
        }

        protected object WrapHelper(object o) {
            return o == null ? null : Wrap(o);
        }

        #region IEnumerator<Firewall> Members

        public Firewall Current {
            get { return (Firewall)WrapHelper(m_Enumerator.Current); }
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
        /// Drops the inner enumerator, so any later MoveNext, Reset or Current call on this
        /// instance throws NullReferenceException.
        /// </summary>
        public void Dispose() {
            m_Enumerator=null;
        }

        #endregion
    }
}
