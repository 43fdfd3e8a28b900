/*
 * Turns one route of matched index pairs into an ordered list of nodes. Runs of diagonally
 * consecutive matches become IsMatch nodes, and the unmatched elements between two route points
 * become mismatch nodes. Each node's Ratio is its smaller side count over its larger, so matches
 * score 1 and one-sided gaps score 0. The result's Ratio averages these, and Compare uses it to
 * choose among tied routes. The nodes are exposed as a read-only collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxnoRa.Utilities
{
    public class DiffResultNode<T, U>
    {
        private readonly bool _isMatch;
        private readonly NamedIndexer<T> _x;
        private readonly NamedIndexer<U> _y;
        private readonly double _ratio;

        public DiffResultNode(bool isMatch, List<T> x, List<U> y)
        {
            _isMatch = isMatch;
            _x = new NamedIndexer<T>(x);
            _y = new NamedIndexer<U>(y);

            // Equal counts give 1, e.g. 2 against 3 elements gives 0.666...; inside DiffResult
            // every node has at least one element, so the divisor is not zero there.
            _ratio = Math.Min(x.Count, y.Count) * 1.0 / Math.Max(x.Count, y.Count);
        }

        public bool IsMatch
        {
            get { return _isMatch; }
        }

        public NamedIndexer<T> X
        {
            get { return _x; }
        }

        public NamedIndexer<U> Y
        {
            get { return _y; }
        }

        public double Ratio
        {
            get { return _ratio; }
        }
    }

    public class DiffResult<T, U> : ICollection<DiffResultNode<T, U>>
    {
        private readonly DiffResultNode<T, U>[] _nodes;
        private readonly double _ratio;

        /// <summary>
        /// Routes from Compare start before both lists and end past them. Example: x=[a,b,c],
        /// y=[a,c], route (-1,-1),(0,0),(2,1),(3,2) gives match [a]/[a], mismatch [b]/[], match
        /// [c]/[c], Ratio (1+0+1)/3.
        /// </summary>
        public DiffResult(IList<T> x, IList<U> y, List<Pair<int, int>> pos)
        {
            List<DiffResultNode<T, U>> nodes = new List<DiffResultNode<T, U>>();

            Pair<int, int> lastPos = null;
            List<Pair<int, int>> successList = new List<Pair<int, int>>();
            foreach (Pair<int, int> pair in pos)
            {
                // The first point never joins a match run; it only serves as the previous point
                // for the next step.
                if(null == lastPos)
                {
                    lastPos = pair;
                    continue;
                }

                // A break in the diagonal, or a point past either list such as the end point,
                // closes the current match run and records the gap before this point.
                if (pair.First != lastPos.First + 1 || pair.Second != lastPos.Second + 1 ||
                        pair.First >= x.Count || pair.Second >= y.Count)
                {
                    AddSuccesses(x, y, nodes, successList);
                    AddFailures(x, y, nodes, lastPos, pair);
                }

                // Only in-range points join the run, which keeps the end point's indices out of
                // the elements.
                if (0 <= pair.First && pair.First < x.Count &&
                        0 <= pair.Second && pair.Second < y.Count)
                {
                    successList.Add(pair);
                }
                lastPos = pair;
            }

            // Flushes a run that no out-of-range point closed.
            AddSuccesses(x, y, nodes, successList);

            _nodes = nodes.ToArray();
            _ratio = 0;
            if (_nodes.Length > 0)
            {
                foreach (DiffResultNode<T, U> node in _nodes)
                {
                    _ratio += node.Ratio;
                }
                _ratio /= _nodes.Length;
            }
        }

        private static void AddFailures(IList<T> x, IList<U> y, List<DiffResultNode<T, U>> nodes, Pair<int, int> lastPos, Pair<int, int> pair)
        {
            List<T> failures_x = new List<T>();
            List<U> failures_y = new List<U>();

            // Takes the indices strictly between the two points on each side; the bounds check
            // drops sentinel positions.
            for (int i = lastPos.First + 1; i < pair.First; i++)
            {
                if(i >= 0 && x.Count > i)
                    failures_x.Add(x[i]);
            }

            for (int i = lastPos.Second + 1; i < pair.Second; i++)
            {
                if(i >= 0 && y.Count > i)
                    failures_y.Add(y[i]);
            }

            // A diagonal step leaves both sides empty and adds no node.
            if(failures_x.Count > 0 || failures_y.Count > 0)
                nodes.Add(new DiffResultNode<T, U>(false, failures_x, failures_y));
        }

        private static void AddSuccesses(IList<T> x, IList<U> y, List<DiffResultNode<T, U>> nodes, List<Pair<int, int>> successList)
        {
            if(successList.Count == 0)
                return;

            List<T> successes_x = new List<T>();
            List<U> successes_y = new List<U>();

            foreach (Pair<int, int> success in successList)
            {
                successes_x.Add(x[success.First]);
                successes_y.Add(y[success.Second]);
            }

            nodes.Add(new DiffResultNode<T, U>(true, successes_x, successes_y));

            // Cleared so the caller's list can collect the next run.
            successList.Clear();
        }

        public double Ratio
        {
            get { return _ratio; }
        }

        public DiffResultNode<T, U> this[int index]
        {
            get {  return _nodes[index]; }
        }

        public void Add(DiffResultNode<T, U> item)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public bool Contains(DiffResultNode<T, U> item)
        {
            // Array.IndexOf uses default equality, and nodes do not override Equals, so this finds
            // the same instance.
            return Array.IndexOf(_nodes, item) >= 0;
        }

        public void CopyTo(DiffResultNode<T, U>[] array, int arrayIndex)
        {
            _nodes.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _nodes.Length; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public bool Remove(DiffResultNode<T, U> item)
        {
            throw new NotSupportedException();
        }

        public IEnumerator<DiffResultNode<T, U>> GetEnumerator()
        {
            return ((IEnumerable<DiffResultNode<T, U>>)_nodes).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
