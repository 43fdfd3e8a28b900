namespace IxnoRa.Utilities
{
    /// <summary>
    /// Two values kept together; a class, so a Pair may be compared with null.
    /// </summary>
    public class Pair<T, U>
    {
        private readonly T _first;
        private readonly U _second;

        public Pair(T first, U second)
        {
            _first = first;
            _second = second;
        }

        public T First
        {
            get { return _first; }
        }

        public U Second
        {
            get { return _second; }
        }
    }
}
