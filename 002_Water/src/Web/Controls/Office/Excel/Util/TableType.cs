namespace Water.Web.Controls.Office.Excel.Util
{
    /// <summary>
    /// table type
    /// </summary>
    public enum TableType
    {
        /// <summary>
        /// normal table
        /// </summary>
        Table,
        /// <summary>
        /// pivot table
        /// </summary>
        PivotTable
    }
}
