/*
 * Flattens a list of diff items into a fixed sequence of DiffResult entries, built once by the
 * constructor and then read through Count, the indexer and enumeration.
 */
using System.Collections.Generic;
using IxnoRa.Utilities.DiffInternals;

namespace IxnoRa.Utilities
{
    public class DiffResultCollection<T, U> : IEnumerable<DiffResult<T, U>>
    {
        readonly List<DiffResult<T, U>> _results;
        
        internal DiffResultCollection(IList<T> x, IList<U> y, List<DiffItem> items)
        {
            _results = new List<DiffResult<T, U>>();

            foreach (var item in items)
            {
                // Results keep item order, then route order within each item, and each one is
                // given both source lists; an empty items list yields an empty collection.
                foreach (var result in item.GetRoute())
                {
                    _results.Add(new DiffResult<T, U>(x, y, result));
                }
            }
        }

        public int Count
        {
            get { return _results.Count; }
        }

        public DiffResult<T, U> this[int index]
        {
            // An index outside 0 to Count minus one throws ArgumentOutOfRangeException from the
            // underlying List.
            get { return _results[index]; }
        }

        #region IEnumerable<DiffResult<T,U>> Members

        public IEnumerator<DiffResult<T, U>> GetEnumerator()
        {
            return _results.GetEnumerator();
        }

        #endregion


        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
