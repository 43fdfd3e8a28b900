namespace IxnoRa.Utilities
{
    /// <summary>
    /// Tells whether a value of one type equals a value of another.
    /// </summary>
    public interface ITwoTypesEqualityComparer<T, U>
    {
        bool Equals(T x, U y);
    }
}
