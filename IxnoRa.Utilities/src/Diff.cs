/*
 * Aligns two lists, possibly of different element types, by a longest chain of equal pairs under a
 * two-type comparer, and wraps that alignment in a DiffResult. Every equal index pair becomes a
 * DiffItem placed between a start point (-1,-1) and an end point (x.Count, y.Count). The items are
 * sorted by index sum, and each one is offered in turn as a predecessor to the rest. The end
 * point's tied longest chains become routes, and the route whose DiffResult has the highest Ratio
 * is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxnoRa.Utilities
{
    public static class Diff
    {
        public static DiffResult<T, U> Compare<T, U>(IList<T> x, IList<U> y)
        {
            return Compare(x, y, TwoTypesEqualityComparer<T, U>.Default);
        }

        public static DiffResult<T, U> Compare<T, U>(IList<T> x, IList<U> y, DiffOptions options)
        {
            return Compare(x, y, TwoTypesEqualityComparer<T, U>.Default, options);
        }

        public static DiffResult<T, U> Compare<T, U>(IList<T> x, IList<U> y, ITwoTypesEqualityComparer<T, U> comparer)
        {
            return Compare(x, y, comparer, DiffOptions.None);
        }

        public static DiffResult<T, U> Compare<T, U>(IList<T> x, IList<U> y, ITwoTypesEqualityComparer<T, U> comparer, DiffOptions options)
        {
            if (x == null)
                throw new ArgumentNullException("x");
            if (y == null)
                throw new ArgumentNullException("y");
            if (comparer == null)
                throw new ArgumentNullException("comparer");

            List<DiffInternals.DiffItem> diffItems = new List<DiffInternals.DiffItem>();
            diffItems.Add(new DiffInternals.DiffItem(-1, -1));

            int i, j;
            for (i = 0; i < x.Count; i++)
            {
                for (j = 0; j < y.Count; j++)
                {
                    if (comparer.Equals(x[i], y[j]))
                    {
                        diffItems.Add(new DiffInternals.DiffItem(i, j));
                    }
                }
            }

            DiffInternals.DiffItem lastItem = new DiffInternals.DiffItem(x.Count, y.Count);
            diffItems.Add(lastItem);
            // Sorting by X+Y puts every possible predecessor, which is smaller in both indices,
            // ahead of its successors, so an item's Count is final before it is offered onward.
            diffItems.Sort();

            while (diffItems.Count > 0)
            {
                DiffInternals.DiffItem topItem = diffItems[0];
                diffItems.RemoveAt(0);

                diffItems.ForEach((item) => item.AddPrevious(topItem, options));
            }

            List<List<Pair<int, int>>> routes = lastItem.GetRoute();
            DiffResult<T, U> result = null;

            foreach (List<Pair<int, int>> route in routes)
            {
                DiffResult<T, U> candidate = new DiffResult<T, U>(x, y, route);
                // Strict less-than keeps the earliest route when ratios tie.
                if (result == null || result.Ratio < candidate.Ratio)
                    result = candidate;
            }

            return result;
        }
    }
}
