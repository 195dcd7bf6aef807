/*
 * Holds the settings for one sheet of an Excel report. These are the top-left cell of its imported
 * table, whether a table header is created, the footer style, the column list, whether the sheet
 * is a chart and the table type. Row and column default to 1, and Columns is created on first read
 * so it is never null.
 */
using System.Collections.Generic;
using Water.Web.Controls.Office.Excel.Util;

namespace Water.Web.Controls.Office.Excel
{
    /// <summary>
    /// One sheet of an Excel report: where its query table starts, its columns and how it is drawn.
    /// </summary>
    public class Sheet
    {
        /// <summary>
        /// Both start at 1, which Util.GetCellCharacterName turns into A1; a column of 0 would give
        /// an empty letter part, since that loop never runs.
        /// </summary>
        private int row = 1;
        private int col = 1;
        private string tableFooterStyle;
        private bool createTableHeader = true;
        private ColumnItemCollection columns;
        private bool isChart;
        private TableType tableType = TableType.Table;

        /// <summary>
        /// 导入区左上角单元格的行号
        /// </summary>
        public int Row
        {
            get { return row; }
            set { row = value; }
        }

        /// <summary>
        /// 导入区左上角单元格的列号
        /// </summary>
        public int Col
        {
            get { return col; }
            set { col = value; }
        }

        public string TableFooterStyle
        {
            get { return tableFooterStyle; }
            set { tableFooterStyle = value; }
        }

        public bool CreateTableHeader
        {
            get { return createTableHeader; }
            set { createTableHeader = value; }
        }

        public ColumnItemCollection Columns
        {
            get
            {
                if (columns == null)
                    columns = new ColumnItemCollection();
                return columns;
            }
        }

        public bool IsChart
        {
            get { return isChart; }
            set { isChart = value; }
        }

        public TableType TableType
        {
            get { return tableType; }
            set { tableType = value; }
        }
    }

    /// <summary>
    /// The columns of a sheet.
    /// </summary>
    public class ColumnItemCollection : List<Column>
    {
    }
}
