using System.Globalization;

namespace NL
{
#pragma warning disable CS8981 // the callers name the type in lower case
    /// <summary>
    /// A text value as read from an NLIni piece or an NLTable cell. A missing value reads as an
    /// empty string and as 0.
    /// </summary>
    public struct nill
    {
        private readonly string mValue;

        public nill(string _value)
        {
            mValue = _value;
        }

        public string AsString
        {
            get { return mValue ?? string.Empty; }
        }

        /// <summary>
        /// "12" gives 12, "2.7" gives 2 (truncated), anything else 0.
        /// </summary>
        public int AsInt
        {
            get
            {
                string _s = AsString.Trim();
                int _i;
                if (int.TryParse(_s, NumberStyles.Integer, CultureInfo.InvariantCulture, out _i))
                    return _i;
                float _f;
                if (float.TryParse(_s, NumberStyles.Float, CultureInfo.InvariantCulture, out _f))
                    return (int)_f;
                return 0;
            }
        }

        public static implicit operator nill(string _value)
        {
            return new nill(_value);
        }

        public static explicit operator string(nill _value)
        {
            return _value.AsString;
        }

        public override string ToString()
        {
            return AsString;
        }
    }
}
