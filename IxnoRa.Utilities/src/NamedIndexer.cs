/*
 * Wraps a list as a read-only view offering only count, index, copy to an array and enumeration.
 * The list is kept by reference, so changes made to it through other references show up in the
 * view.
 */
using System.Collections.Generic;

namespace IxnoRa.Utilities
{
    /// <summary>
    /// Read-only view of a list, exposed as a named indexed property.
    /// </summary>
    public class NamedIndexer<T> : IEnumerable<T>
    {
        private readonly List<T> _list;

        public NamedIndexer(List<T> list)
        {
            _list = list;
        }

        public int Count
        {
            get { return _list.Count; }
        }

        public T this[int index]
        {
            get { return _list[index]; }
        }

        public T[] ToArray()
        {
            return _list.ToArray();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
