/*
 * A node in the longest-chain search over matched index pairs, recording its position, the length
 * of the longest chain ending here, and every predecessor that ties for that length. AddPrevious
 * is fed candidate predecessors in index-sum order. It keeps only those strictly before this item
 * in both indices that reach the maximum length, subject to the continuity options. GetRoute then
 * walks the kept predecessors recursively to list every tied chain from its start to this
 * position.
 */
using System;
using System.Collections.Generic;

namespace IxnoRa.Utilities.DiffInternals
{
    internal class DiffItem : IComparable<DiffItem>
    {
        private int _count;
        private readonly Pair<int, int> _position;
        private readonly List<DiffItem> _previous;

        public DiffItem(int x, int y)
        {
            _position = new Pair<int, int>(x, y);
            _count = 0;
            _previous = new List<DiffItem>();
        }

        public int X
        {
            get { return _position.First; }
        }

        public int Y
        {
            get { return _position.Second; }
        }

        public int Count
        {
            get { return _count; }
        }

        public void AddPrevious(DiffItem item, DiffOptions options)
        {
            if (item.X >= this.X || item.Y >= this.Y) // at the wrong direction
                return;

            if (item.Count + 1 < _count)
                return;

            // With this flag, a step of exactly one in Y must also be exactly one in X; e.g. (2,4)
            // may follow (1,3) but not (0,3).
            if ((options & DiffOptions.XContinuousIfYContinuous) == DiffOptions.XContinuousIfYContinuous &&
                    item.Y + 1 == this.Y && item.X + 1 != this.X)
                return;

            if ((options & DiffOptions.YContinuousIfXContinuous) == DiffOptions.YContinuousIfXContinuous &&
                    item.X + 1 == this.X && item.Y + 1 != this.Y)
                return;

            if (item.Count + 1 == _count)
            {
                _previous.Add(item);
            }
            else
            {
                _previous.Clear();
                _previous.Add(item);

                _count = item.Count + 1;
            }
        }

        public ICollection<DiffItem> Previous
        {
            get
            {
                return _previous.AsReadOnly();
            }
        }

        public List<List<Pair<int, int>>> GetRoute()
        {
            List<List<Pair<int, int>>> routes = null;

            // Each predecessor's call builds fresh lists, so merged routes share no list objects
            // and appending the position below touches each route once.
            foreach (DiffItem item in _previous)
            {
                if (routes == null)
                {
                    routes = item.GetRoute();
                }
                else
                {
                    routes.AddRange(item.GetRoute());
                }
            }

            // With no predecessors, this item starts a single new route.
            if (routes == null)
            {
                routes = new List<List<Pair<int, int>>>();
                routes.Add(new List<Pair<int, int>>());
            }

            foreach (List<Pair<int, int>> route in routes)
            {
                route.Add(_position);
            }

            return routes;
        }

        public int CompareTo(DiffItem other)
        {
            if(Object.ReferenceEquals(other, this))
                return 0;

            if(Object.ReferenceEquals(other, null))
                return 1;

            return Comparer<int>.Default.Compare(X + Y, other.X + other.Y);
        }
    }
}
