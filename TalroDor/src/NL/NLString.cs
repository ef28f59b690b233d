namespace NL
{
    public static class NLString
    {
        /// <summary>
        /// Splits s at the first sep: "3=10,0.5" with "=" gives left "3" and right "10,0.5". Without
        /// sep the whole text is the left part and the right part is empty.
        /// </summary>
        public static void LeftAndRight(string s, string sep, out nill left, out nill right)
        {
            if (s == null)
                s = string.Empty;
            int _index = string.IsNullOrEmpty(sep) ? -1 : s.IndexOf(sep, System.StringComparison.Ordinal);
            if (_index < 0)
            {
                left = s;
                right = string.Empty;
                return;
            }
            left = s.Substring(0, _index);
            right = s.Substring(_index + sep.Length);
        }
    }
}
