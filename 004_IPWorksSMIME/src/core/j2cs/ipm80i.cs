using System.Collections;

namespace nsoftware.core.j2cs {
	/// <summary>
	/// A growable list of objects (vector).
	/// </summary>
	internal class ipm80i : ArrayList {
		public ipm80i() {
		}

		/// <summary>
		/// A null c throws ArgumentNullException; elements are copied in c's enumeration order.
		/// </summary>
		public ipm80i(ICollection c) : base(c) {
		}

		/// <summary>Number of elements.</summary>
		public int a() { return Count; }

		/// <summary>Appends an element.</summary>
		public void a(object o) { Add(o); }

		/// <summary>Sets the number of elements: cuts the tail or pads with nulls.</summary>
		public void a(int size) {
			// A negative size makes RemoveRange throw. Growing appends nulls: size 5 on 3 elements
			// adds two.
			if (size < Count) RemoveRange(size, Count - size);
			while (Count < size) Add(null);
		}

		/// <summary>Inserts an element at the index.</summary>
		public void a(object o, int index) { Insert(index, o); }

		/// <summary>The element at the index.</summary>
		public object b(int index) { return this[index]; }

		/// <summary>Replaces the element at the index.</summary>
		public void b(object o, int index) { this[index] = o; }

		/// <summary>The last element.</summary>
		public object c() { return this[Count - 1]; }

		/// <summary>Removes the element at the index.</summary>
		public void c(int index) { RemoveAt(index); }

		/// <summary>The element at the index.</summary>
		public object d(int index) { return this[index]; }

		/// <summary>Removes the element at the index.</summary>
		public void Remove(int index) { RemoveAt(index); }
	}
}
