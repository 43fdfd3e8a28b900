/*
 * Compares a value of one type with a value of another through one abstract Equals method. Default
 * gives a shared instance built once per pair of type arguments, which defers to object.Equals.
 */
namespace IxnoRa.Utilities
{
    public abstract class TwoTypesEqualityComparer<T, U> : ITwoTypesEqualityComparer<T, U>
    {
        private static readonly TwoTypesEqualityComparer<T, U> _default = new DefaultComparer();

        /// <summary>
        /// Compares with object.Equals.
        /// </summary>
        public static TwoTypesEqualityComparer<T, U> Default
        {
            get { return _default; }
        }

        public abstract bool Equals(T x, U y);

        private sealed class DefaultComparer : TwoTypesEqualityComparer<T, U>
        {
            public override bool Equals(T x, U y)
            {
                // object.Equals returns true when both are null, false when only one is, and
                // otherwise calls x.Equals(y), so T's own override decides.
                return object.Equals(x, y);
            }
        }
    }
}
