using System.Collections.Generic;

namespace NL
{
    /// <summary>
    /// A text table: rows split by rowSplit, cells by colSplit. The first non-blank row is the
    /// header and names the columns; every later non-blank row is a data row.
    /// </summary>
    public class NLTable
    {
        private readonly List<string> mColumns = new List<string>();

        public readonly List<NLTableRow> Rows = new List<NLTableRow>();

        public NLTable(string text, char rowSplit, char colSplit)
        {
            if (string.IsNullOrEmpty(text))
                return;
            // A byte order mark left at the start would otherwise end up in the first column name.
            text = text.TrimStart('\uFEFF');
            foreach (string _line in text.Split(rowSplit))
            {
                string _row = _line.Trim('\r', '\n');
                if (_row.Trim().Length == 0)
                    continue;
                string[] _cells = _row.Split(colSplit);
                if (mColumns.Count == 0)
                {
                    foreach (string _cell in _cells)
                        mColumns.Add(_cell.Trim());
                    continue;
                }
                Rows.Add(new NLTableRow(mColumns, _cells));
            }
        }

        /// <summary>
        /// The name of a column, or empty past the last one.
        /// </summary>
        public string GetColumn(int index)
        {
            if (index < 0 || index >= mColumns.Count)
                return string.Empty;
            return mColumns[index];
        }
    }

    /// <summary>
    /// One data row of an NLTable; cells are read by column name.
    /// </summary>
    public class NLTableRow
    {
        private readonly List<string> mColumns;
        private readonly string[] mCells;

        internal NLTableRow(List<string> columns, string[] cells)
        {
            mColumns = columns;
            mCells = cells;
        }

        /// <summary>
        /// The cell under that column; empty for an unknown column or a short row.
        /// </summary>
        public nill this[string column]
        {
            get
            {
                int _index = mColumns.IndexOf(column);
                if (_index < 0 || _index >= mCells.Length)
                    return new nill(string.Empty);
                return new nill(mCells[_index].Trim());
            }
        }

        /// <summary>
        /// The row as column=cell pairs, in column order.
        /// </summary>
        public NLIni ToIni()
        {
            NLIni _ini = new NLIni();
            foreach (string _column in mColumns)
            {
                if (_column.Length > 0)
                    _ini[_column] = this[_column];
            }
            return _ini;
        }
    }
}
