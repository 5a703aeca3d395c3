/*
 * Wraps CollectionBase so ZipEntry objects can be added, read, searched, inserted and removed
 * without casts, with each call passed straight to the inner non-generic List. The nested
 * enumerator walks the same list and casts each item back to ZipEntry as it is read. Copying from
 * another collection or an array appends the entries one by one in order, so both hold the same
 * entry objects.
 */
using System;
using System.Collections;

namespace SelveLix.Zip 
{
    /// <summary>
    /// A strongly-typed collection of <see cref="ZipEntry"/> objects.
    /// </summary>
    [Serializable()]
    public class ZipEntryCollection : System.Collections.CollectionBase
    {
        public ZipEntryCollection()
        {
        }
        /// <summary>
        /// A null source makes AddRange read Count on null and throw; an empty one leaves this
        /// collection empty.
        /// </summary>
        public ZipEntryCollection(ZipEntryCollection value)
        {
            this.AddRange(value);
        }

        public ZipEntryCollection(ZipEntry[] value)
        {
            this.AddRange(value);
        }

        /// <summary>
        /// The getter casts the stored object back to ZipEntry; the index must lie from 0 to Count
        /// minus 1 or the list throws.
        /// </summary>
        public ZipEntry this[int index] {
            get { return ((ZipEntry)(this.List[index])); }
            set { this.List[index] = value; }
        }

        public int Add(ZipEntry value)
        {
            return (this.List.Add(value));
        }

        public void AddRange(ZipEntry[] value)
        {
            for (int i = 0; (i < value.Length); i = i + 1) {
                this.Add(value[i]);
            }
        }

        public void AddRange(ZipEntryCollection value)
        {
            for (int i = 0; (i < value.Count); i = i + 1) {
                this.Add(value[i]);
            }
        }

        public bool Contains(ZipEntry value)
        {
            return this.List.Contains(value);
        }

        public void CopyTo(ZipEntry[] array, int index)
        {
            this.List.CopyTo(array, index);
        }

        public int IndexOf(ZipEntry value)
        {
            return this.List.IndexOf(value);
        }

        public void Insert(int index, ZipEntry value)
        {
            this.List.Insert(index, value);
        }

        /// <summary>
        /// Hides the base GetEnumerator, so foreach over this collection yields typed ZipEntry
        /// items.
        /// </summary>
        public new ZipEntryEnumerator GetEnumerator()
        {
            return new ZipEntryEnumerator(this);
        }

        public void Remove(ZipEntry value)
        {
            this.List.Remove(value);
        }

        public class ZipEntryEnumerator : object, System.Collections.IEnumerator
        {

            private System.Collections.IEnumerator baseEnumerator;

            private System.Collections.IEnumerable collection;

            /// <summary>
            /// The inner enumerator is taken once here; Reset rewinds it, and both forms of
            /// MoveNext advance that same one.
            /// </summary>
            public ZipEntryEnumerator(ZipEntryCollection mappings)
            {
                this.collection = mappings;
                this.baseEnumerator = collection.GetEnumerator();
            }

            public ZipEntry Current
            {
                get {
                    return ((ZipEntry)(this.baseEnumerator.Current));
                }
            }

            object System.Collections.IEnumerator.Current
            {
                get {
                    return baseEnumerator.Current;
                }
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            bool System.Collections.IEnumerator.MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }

            void System.Collections.IEnumerator.Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}
