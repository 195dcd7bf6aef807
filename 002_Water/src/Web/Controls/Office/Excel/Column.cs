/*
 * Holds the settings for one column of an Excel-style report as plain get/set properties: the
 * source field, header and footer text, a numeric data-type code, orientation and position codes,
 * a subtotal flag, two summary functions, a style and a format. Every setter stores its value
 * without checks. Only the header and footer getters do any work: they pass the stored text
 * through PromptProxy.GetPromptDesc on every read. The attributes give each property a
 * description, a category and, for some, a default value in the designer property grid.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.Design;
using Water.Web.Prompt;

namespace Water.Web.Controls.Office.Excel
{
    /// <summary>
    /// ToolboxItem(false) keeps this class off the designer toolbox.
    /// </summary>
    [ToolboxItem(false)]
    public class Column
    {
        private string dataField;
        private string headerText;
        private string footerText;
        /// <summary>
        /// Starts at 1 to match DefaultValue(1) on DataType; the designer resets to that attribute
        /// value and skips serializing it, so the two must change together.
        /// </summary>
        private int dataType = 1;
        /// <summary>
        /// Starts at 0, while the Orientation comment lists only 1 and 2 as codes.
        /// </summary>
        private int orientation;
        private int position;
        /// <summary>
        /// Starts at true, but SubTotals carries no DefaultValue attribute, so the designer treats
        /// either value as non-default.
        /// </summary>
        private bool subTotals = true;
        /// <summary>
        /// Starts at No to match DefaultValue(SummaryType.No) on SummaryFunction, as
        /// pivotTableFunction does for PivotTableFunction.
        /// </summary>
        private SummaryType summaryFunction = SummaryType.No;
        private SummaryType pivotTableFunction = SummaryType.No;
        private string style;
        private string format;

        #region Public Properties
        ///<summary>
        /// 字段名称
        ///</summary>
        [
        GlobalizeDescription("DataField"),
        Browsable(true),
        Category("Data")
        ]
        public string DataField
        {
            get { return dataField; }
            set { dataField = value; }
        }

        ///<summary>
        /// 标题文本
        ///</summary>
        [
        GlobalizeDescription("HeaderText"),
        Browsable(true),
        Category("Data"),
        ]
        public string HeaderText
        {
            get
            {
                // The raw value is stored on set and passed through PromptProxy.GetPromptDesc on
                // every get, so reading back after setting "X" can return text other than "X".
                return PromptProxy.GetPromptDesc(headerText);
            }
            set
            {
                headerText = value;
            }
        }

        ///<summary>
        /// 尾部文本
        ///</summary>
        [
        GlobalizeDescription("FooterText"),
        Browsable(true),
        Category("Data"),
        ]
        public string FooterText
        {
            get
            {
                // Same pattern as HeaderText: the raw footer is kept and passed through
                // PromptProxy.GetPromptDesc each time it is read.
                return PromptProxy.GetPromptDesc(footerText);
            }
            set
            {
                footerText = value;
            }
        }

        ///<summary>
        /// 类型：1-字符型，2-数字型，3-日期
        ///</summary>
        [
        GlobalizeDescription("DataType"),
        Browsable(true),
        Category("Data"),
        DefaultValue(1)
        ]
        public int DataType
        {
            get { return dataType; }
            // Any int is accepted; only 1, 2 and 3 have a documented meaning.
            set { dataType = value; }
        }

        ///<summary>
        /// 显示顺序，1-横向，2-纵向
        ///</summary>
        [
        GlobalizeDescription("Orientation"),
        Browsable(true),
        Category("Appearance"),
        ]
        public int Orientation
        {
            get { return orientation; }
            set { orientation = value; }
        }

        ///<summary>
        /// 显示位置：0-1-2-3-4-5-6-7
        /// 
        /// 在左侧、横向顺序中表示行号
        /// 在右侧、横向顺序中表示列号
        /// 在左侧、纵向顺序中表示列号
        /// 在右侧、纵向顺序中表示行号
        ///</summary>
        [
        GlobalizeDescription("Position"),
        Browsable(true),
        Category("Appearance"),
        ]
        public int Position
        {
            get { return position; }
            // No range check, so values outside the documented 0 to 7 are stored as given.
            set { position = value; }
        }

        ///<summary>
        /// 显示小结
        ///</summary>
        [
        GlobalizeDescription("SubTotals"),
        Browsable(true),
        Category("Appearance"),
        ]
        public bool SubTotals
        {
            get { return subTotals; }
            set { subTotals = value; }
        }

        ///<summary>
        /// 数据透视表的求和方式，如无求和功能，设为no
        ///</summary>
        [
        GlobalizeDescription("PivotTableFunction"),
        Browsable(true),
        Category("Appearance"),
        DefaultValue(SummaryType.No)
        ]
        public SummaryType PivotTableFunction
        {
            get { return pivotTableFunction; }
            // Kept separate from SummaryFunction, so a column can summarise one way in a pivot
            // table and another way in a plain report.
            set { pivotTableFunction = value; }
        }

        ///<summary>
        /// 普通报表的求和方式，如无求和功能，设为no
        ///</summary>
        [
        GlobalizeDescription("SummaryFunction"),
        Browsable(true),
        Category("Appearance"),
        DefaultValue(SummaryType.No)
        ]
        public SummaryType SummaryFunction
        {
            get { return summaryFunction; }
            set { summaryFunction = value; }
        }

        ///<summary>
        /// 数据行的样式
        ///</summary>
        [
        GlobalizeDescription("Style"),
        Browsable(true),
        Category("Appearance"),
        ]
        public string Style
        {
            // Stored and returned as the raw string, with no parsing here.
            get { return style; }
            set { style = value; }
        }

        ///<summary>
        /// 单元格显示格式
        ///</summary>
        [
        GlobalizeDescription("Format"),
        Browsable(true),
        Category("Appearance"),
        ]
        public string Format
        {
            // Stored and returned unchanged, so the string is not checked against the column's
            // DataType.
            get { return format; }
            set { format = value; }
        }
        #endregion
    }
}
