using System;
using System.Collections.Generic;
using System.Text;

namespace NL
{
    /// <summary>
    /// Ordered key=value pieces, such as "101=2;102=5" split by ';' or lines split by '\n'.
    /// Pieces with no key or no '=' are skipped; a repeated key is kept in AsArray and the first one
    /// is what the indexer reads.
    /// </summary>
    public class NLIni
    {
        private readonly List<KeyValuePair<string, nill>> mPairs = new List<KeyValuePair<string, nill>>();

        public NLIni()
        {
        }

        public NLIni(string text, char split)
        {
            if (string.IsNullOrEmpty(text))
                return;
            foreach (string _piece in text.Split(split))
            {
                // The value is everything after the first '=', so Base64 padding survives.
                int _index = _piece.IndexOf('=');
                if (_index <= 0)
                    continue;
                string _key = _piece.Substring(0, _index).Trim();
                if (_key.Length == 0)
                    continue;
                mPairs.Add(new KeyValuePair<string, nill>(_key, _piece.Substring(_index + 1).Trim()));
            }
        }

        /// <summary>
        /// Reads the value of a key (exact name first, then ignoring case); a missing key reads as
        /// empty. Writing replaces the value or adds the key at the end.
        /// </summary>
        public nill this[string key]
        {
            get
            {
                int _index = Find(key);
                return _index < 0 ? new nill(null) : mPairs[_index].Value;
            }
            set
            {
                int _index = Find(key);
                if (_index >= 0 && mPairs[_index].Key == key)
                    mPairs[_index] = new KeyValuePair<string, nill>(key, value);
                else
                    mPairs.Add(new KeyValuePair<string, nill>(key, value));
            }
        }

        public KeyValuePair<string, nill>[] AsArray
        {
            get { return mPairs.ToArray(); }
        }

        internal bool Has(string key)
        {
            return Find(key) >= 0;
        }

        private int Find(string key)
        {
            if (key == null)
                return -1;
            int _index = mPairs.FindIndex(p => p.Key == key);
            if (_index < 0)
                _index = mPairs.FindIndex(p => string.Equals(p.Key, key, StringComparison.OrdinalIgnoreCase));
            return _index;
        }

        /// <summary>
        /// "key=value" pieces joined by split, in order.
        /// </summary>
        public string ToString(char split)
        {
            StringBuilder _sb = new StringBuilder();
            for (int i = 0; i < mPairs.Count; i++)
            {
                if (i > 0)
                    _sb.Append(split);
                _sb.Append(mPairs[i].Key).Append('=').Append(mPairs[i].Value.AsString);
            }
            return _sb.ToString();
        }
    }
}
