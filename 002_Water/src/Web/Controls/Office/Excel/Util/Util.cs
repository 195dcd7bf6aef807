namespace Water.Web.Controls.Office.Excel.Util
{
    /// <summary>
    /// Excel cell and column names.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// The letters of a column: 1 gives A, 26 Z, 27 AA.
        /// </summary>
        public static string GetColumnCharacterName(int col)
        {
            string name = string.Empty;
            for (; col > 0; col = (col - 1) / 26)
                name = (char)('A' + (col - 1) % 26) + name;
            return name;
        }

        /// <summary>
        /// The name of a cell: row 3, column 2 gives B3.
        /// </summary>
        public static string GetCellCharacterName(int row, int col)
        {
            return GetColumnCharacterName(col) + row;
        }

        /// <summary>
        /// The Range expression of a cell, e.g. Range("B3").
        /// </summary>
        public static string GetCellName(int row, int col)
        {
            return "Range(\"" + GetCellCharacterName(row, col) + "\")";
        }
    }
}
