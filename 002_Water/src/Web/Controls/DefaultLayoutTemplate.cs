/*
 * Builds the layout for a Water ListView: a header table of its columns, a scrolling div holding
 * the item placeholder, an optional footer of per-column cells and an optional pager region. The
 * header step rewrites parent.Columns, replacing each matrix BoundField with one column per row of
 * MatrixColumns. Because the header is built before the footer, the footer sees the expanded set.
 * The grid body, footer and pager each sit between two Literals whose text Marker fills at
 * PreRender. Header cells report to parent.OnCellDataBound as they are built, and footer cells
 * report when they data-bind.
 */
using System;
using System.Data;
using System.Web;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Water;

namespace Water.Web.Controls
{
    public class DefaultLayoutTemplate : ITemplate
    {
        /// <summary>
        /// The list view whose columns, sizes and templates drive every part of the layout; the
        /// constructor stores it and every method reads it.
        /// </summary>
        ListView parent;

        bool isEmptyDataTemplate = false;
        /// <summary>
        /// Set to true by DefaultEmptyDataTemplate's constructor; nothing else in this template
        /// changes it.
        /// </summary>
        protected bool IsEmptyDataTemplate
        {
            get { return isEmptyDataTemplate; }
            set { isEmptyDataTemplate = value; }
        }

        public DefaultLayoutTemplate(ListView listView)
        {
            this.parent = listView;
        }

        public void InstantiateIn(Control container)
        {

            #region LayoutTemplate ...

            // layoutTemplate...
            HtmlGenericControl ajaxContainer = new HtmlGenericControl("div");
            ajaxContainer.Attributes["class"] = "default_g_rows_scroll";
            // Height is applied only when GridHeight is set; otherwise it is left to the CSS
            // class.
            if (!parent.GridHeight.IsEmpty)
                ajaxContainer.Style.Add(HtmlTextWriterStyle.Height, parent.GridHeight.ToString());

            string id = parent.ClientID;

            Literal ajaxBegin = new Literal();
            Literal ajaxEnd = new Literal();

            HtmlGenericControl divDefaultGridContainer = new HtmlGenericControl("div");
            divDefaultGridContainer.Attributes["class"] = "default_g_rows_container";
            divDefaultGridContainer.Controls.Add(ItemPlaceholder());

            if (null != parent)
            {
                // The id wraps ClientID in double underscores. The footer and pager use the same
                // pattern with _f and _p appended, matching the keys their begin markers pass to
                // Marker.
                divDefaultGridContainer.Attributes["id"] = "__" + id + "__";
                // Marker text is assigned at PreRender rather than here, so it is computed from
                // the parent's state at render time.
                ajaxBegin.PreRender += new EventHandler(ajaxBegin_PreRender);
                ajaxEnd.PreRender += new EventHandler(ajaxEnd_PreRender);
            }

            ajaxContainer.Controls.Add(ajaxBegin);
            ajaxContainer.Controls.Add(divDefaultGridContainer);
            ajaxContainer.Controls.Add(ajaxEnd);

            // Order matters: the header is built first because InstantiateInHeader rewrites
            // parent.Columns, and the footer, built afterwards, iterates the rewritten list.
            container.Controls.Add(InstantiateInHeader());
            container.Controls.Add(ajaxContainer);
            if (parent.ShowFooter)
                container.Controls.Add(InstantiateInFooter());


            // The pager region exists only when the list view has a PagerTemplate, which is
            // instantiated inside the div between its two markers.
            if (null != parent.PagerTemplate)
            {


                string containerPageId = parent.ClientID + "_p";
                Literal ajaxBeginPage = new Literal();
                Literal ajaxEndPage = new Literal();

                HtmlGenericControl divPagerContainer = new HtmlGenericControl("div");
                divPagerContainer.Attributes["class"] = "default_g_pager";

                if (null != parent)
                {
                    divPagerContainer.Attributes["id"] = "__" + containerPageId + "__";
                    ajaxBeginPage.PreRender += new EventHandler(ajaxBegin_PreRender_p);
                    ajaxEndPage.PreRender += new EventHandler(ajaxEnd_PreRender_p);
                }

                container.Controls.Add(ajaxBeginPage);
                container.Controls.Add(divPagerContainer);
                container.Controls.Add(ajaxEndPage);

                parent.PagerTemplate.InstantiateIn(divPagerContainer);
            }

            #endregion
        }

        /// <summary>
        /// The end markers of all three regions call the same Marker method with only the parent;
        /// only the begin markers carry a region key.
        /// </summary>
        void ajaxEnd_PreRender(object sender, EventArgs e)
        {
            Literal l = (Literal)sender;
            l.Text = Marker.GetAJAXEndMarker(parent);
        }
        void ajaxBegin_PreRender(object sender, EventArgs e)
        {
            Literal l = (Literal)sender;
            // The grid body's key is the bare ClientID; the footer and pager handlers below append
            // _f and _p.
            l.Text = Marker.GetAJAXBeginMarker(parent, parent.ClientID);
        }

        void ajaxEnd_PreRender_f(object sender, EventArgs e)
        {
            Literal l = (Literal)sender;
            l.Text = Marker.GetAJAXEndMarker(parent);
        }
        void ajaxBegin_PreRender_f(object sender, EventArgs e)
        {
            Literal l = (Literal)sender;
            l.Text = Marker.GetAJAXBeginMarker(parent, parent.ClientID + "_f");
        }

        void ajaxEnd_PreRender_p(object sender, EventArgs e)
        {
            Literal l = (Literal)sender;
            l.Text = Marker.GetAJAXEndMarker(parent);
        }
        void ajaxBegin_PreRender_p(object sender, EventArgs e)
        {
            Literal l = (Literal)sender;
            l.Text = Marker.GetAJAXBeginMarker(parent, parent.ClientID + "_p");
        }

        Control InstantiateInHeader()
        {

            HtmlGenericControl divDefaultGridHeader = new HtmlGenericControl("div");
            divDefaultGridHeader.Attributes["class"] = "default_g_header";

            HtmlGenericControl divDefaultGridHeaderContainer = new HtmlGenericControl("div");
            divDefaultGridHeaderContainer.Attributes["class"] = "default_g_header_container";

            Table table = new Table();
            table.CssClass = "default_g_header_table";

            TableRow row = new TableRow();

            int cellIndex = 0;

            List<DataControlField> additionFields = new List<DataControlField>();
            List<DataControlField> deleteFields = new List<DataControlField>();
            Dictionary<DataControlField, DataControlField> matrixFields = new Dictionary<DataControlField, DataControlField>();

            foreach (DataControlField item in parent.Columns)
            {
                if (item is BoundField)
                {
                    BoundField matrixColumnField = (item as BoundField);
                    // Each BoundField flagged MatrixColumn yields one new BoundField per row of
                    // MatrixColumns.Table. The new field is named by that row's first cell and
                    // copies the flagged field's styles, formatting and summary settings.
                    if (matrixColumnField.MatrixColumn)
                    {
                        foreach (DataRow subitem in parent.MatrixColumns.Table.Rows)
                        {
                            string itemValue = subitem[0].ToString();

                            BoundField field = new BoundField();
                            field.DataField = itemValue;
                            field.HeaderText = itemValue;
                            field.HeaderStyle.CopyFrom(matrixColumnField.HeaderStyle);
                            field.ItemStyle.CopyFrom(matrixColumnField.ItemStyle);
                            field.FooterStyle.CopyFrom(matrixColumnField.FooterStyle);
                            field.SummaryFunction = matrixColumnField.SummaryFunction;
                            field.NullDisplayText = matrixColumnField.NullDisplayText;
                            field.HeaderImageUrl = matrixColumnField.HeaderImageUrl;
                            field.AccessibleHeaderText = matrixColumnField.AccessibleHeaderText;
                            field.ApplyFormatInEditMode = matrixColumnField.ApplyFormatInEditMode;
                            field.ControlStyle.CopyFrom(matrixColumnField.ControlStyle);
                            field.ConvertEmptyStringToNull = matrixColumnField.ConvertEmptyStringToNull;
                            field.DataFormatString = matrixColumnField.DataFormatString;
                            field.HtmlEncode = matrixColumnField.HtmlEncode;
                            field.HtmlEncodeFormatString = matrixColumnField.HtmlEncodeFormatString;
                            field.ReadOnly = matrixColumnField.ReadOnly;
                            field.ShowHeader = matrixColumnField.ShowHeader;
                            field.Visible = matrixColumnField.Visible;
                            additionFields.Add(field);
                            // matrixFields maps each new field back to its source so it can be
                            // inserted at the source's position. Additions and removals are
                            // applied after this loop because the loop is still enumerating
                            // parent.Columns.
                            matrixFields.Add(field, item);
                        }
                        deleteFields.Add(item);
                    }
                }
            }

            // Each expanded column takes the place of its matrix field, in order.
            foreach (DataControlField item in additionFields)
            {
                // Example: with columns [A, M, B] and matrix rows x and y, x goes in at
                // IndexOf(M)=1 giving [A, x, M, B]; y goes in at IndexOf(M)=2 giving [A, x, y, M,
                // B]; removing M below leaves [A, x, y, B].
                parent.Columns.Insert(parent.Columns.IndexOf(matrixFields[item]), item);
            }
            foreach (DataControlField item in deleteFields)
            {
                parent.Columns.Remove(item);
            }

            // Cells are created from the final column list, so cellIndex counts expanded columns,
            // for example 0 to 3 for [A, x, y, B].
            foreach (DataControlField dcf in parent.Columns)
            {
                CellProcess(dcf, ref cellIndex, row);
            }

            table.Rows.Add(row);
            divDefaultGridHeaderContainer.Controls.Add(table);
            divDefaultGridHeader.Controls.Add(divDefaultGridHeaderContainer);

            return divDefaultGridHeader;
        }

        Control InstantiateInFooter()
        {
            // The footer's container id and begin-marker key both use the _f suffix.
            string footerId = parent.ClientID + "_f";
            Literal ajaxBeginFooter = new Literal();
            Literal ajaxEndFooter = new Literal();

            HtmlGenericControl divDefaultGridFooter = new HtmlGenericControl("div");
            divDefaultGridFooter.Attributes["class"] = "default_g_footer";

            HtmlGenericControl divDefaultGridFooterContainer = new HtmlGenericControl("div");
            divDefaultGridFooterContainer.Attributes["class"] = "default_g_footer_container";

            if (null != parent)
            {
                divDefaultGridFooterContainer.Attributes["id"] = "__" + footerId + "__";
                ajaxBeginFooter.PreRender += new EventHandler(ajaxBegin_PreRender_f);
                ajaxEndFooter.PreRender += new EventHandler(ajaxEnd_PreRender_f);
            }

            Table table = new Table();
            table.CssClass = "default_g_footer_table";

            TableRow row = new TableRow();
            int cellIndex = 0;
            foreach (DataControlField dcf in parent.Columns)
            {
                DataControlFieldCell cell = new DataControlFieldCell(dcf);

                cell.CssClass = "default_gfc";

                // axis stores the column index as text, and cell_DataBinding parses it back, so
                // the value must stay a plain integer.
                cell.Attributes["axis"] = "" + cellIndex++;
                // -1 is the row index passed for cells outside any data row, as with the header.
                dcf.InitializeCell(cell, DataControlCellType.Footer, DataControlRowState.Normal, -1);
                // Hidden columns keep their cell but mark it invisible, so axis indexes still line
                // up with parent.Columns.
                if (!dcf.Visible)
                {
                    cell.Visible = false;
                }
                Style style = dcf.FooterStyle;
                if (null != style)
                    cell.MergeStyle(style);

                // Footer cells report to OnCellDataBound when they data-bind, and fill in summary
                // text at PreRender.
                cell.DataBinding += new EventHandler(cell_DataBinding);
                cell.PreRender += new EventHandler(cell_PreRender);

                row.Cells.Add(cell);
            }

            table.Rows.Add(row);
            divDefaultGridFooterContainer.Controls.Add(table);
            divDefaultGridFooter.Controls.Add(ajaxBeginFooter);
            divDefaultGridFooter.Controls.Add(divDefaultGridFooterContainer);
            divDefaultGridFooter.Controls.Add(ajaxEndFooter);

            return divDefaultGridFooter;
        }

        private void cell_PreRender(object sender, EventArgs e)
        {
            DataControlFieldCell cell = (DataControlFieldCell)sender;
            if (cell.ContainingField is Water.Web.Controls.BaseInterface.IDataControlFieldEx)
            {
                Water.Web.Controls.BaseInterface.IDataControlFieldEx extension = cell.ContainingField as Water.Web.Controls.BaseInterface.IDataControlFieldEx;
                // Only fields implementing IDataControlFieldEx with a SummaryFunction other than
                // No get their text replaced by the formatted aggregate; other footer cells keep
                // what InitializeCell put in them.
                if (SummaryType.No != extension.SummaryFunction)
                    cell.Text = extension.GetFormatAggregateDataValue(cell);
            }
        }

        protected virtual Control ItemPlaceholder()
        {
            // Overridable so the empty-data template can put a message where the items would go;
            // the default is a placeholder with the fixed ID itemPlaceholder.
            return new PlaceHolder() { ID = "itemPlaceholder" };
        }

        private void cell_DataBinding(object sender, EventArgs e)
        {

            DataControlFieldCell cell = (DataControlFieldCell)sender;
            // int.Parse would throw if axis were missing or not numeric; InstantiateInFooter sets
            // it on every cell that has this handler attached.
            int cellIndex = int.Parse(cell.Attributes["axis"]);
            ListViewCellDataBoundEventArgs args = new ListViewCellDataBoundEventArgs(cell, cellIndex, -1, DataControlCellType.Footer,
                DataControlRowState.Normal);

            parent.OnCellDataBound(args);

        }

        private void CellProcess(DataControlField dcf, ref int cellIndex, TableRow row)
        {
            // A DataControlFieldHeaderCell renders as a th element, so the header row gets header
            // cells rather than data cells.
            DataControlFieldCell cell = new DataControlFieldHeaderCell(dcf);
            cell.CssClass = "default_ghc";

            cell.Attributes["axis"] = "" + cellIndex++;
            // Fields with a SortExpression are initialized with sorting enabled and the parent as
            // owner before their cell is built, so InitializeCell sees sorting turned on.
            if (!string.IsNullOrEmpty(dcf.SortExpression))
                dcf.Initialize(true, parent);

            dcf.InitializeCell(cell, DataControlCellType.Header, DataControlRowState.Normal, -1);
            if (!dcf.Visible)
            {
                cell.Visible = false;
            }
            Style style = dcf.HeaderStyle;
            string width = dcf.HeaderStyle.Width.ToString();

            if (null != style)
                cell.MergeStyle(style);

            // An empty Unit turns into an empty string, which falls back to a width of 150; a set
            // width such as 80px is copied as written.
            if (!string.IsNullOrEmpty(width))
            {
                cell.Attributes["width"] = width;
            }
            else
                cell.Attributes["width"] = "150";

            // cellIndex was already incremented above, so cellIndex - 1 is this cell's index. The
            // event fires now, while the template is being instantiated, not during data binding.
            ListViewCellDataBoundEventArgs args = new ListViewCellDataBoundEventArgs(cell, cellIndex - 1, -1, DataControlCellType.Header, DataControlRowState.Normal);
            parent.OnCellDataBound(args);

            row.Cells.Add(cell);
        }

    }

    public class DefaultEmptyDataTemplate : DefaultLayoutTemplate
    {

        public DefaultEmptyDataTemplate(ListView listView)
            : base(listView)
        {
            // Marks the template as the empty-data variant; the layout differs only in what
            // ItemPlaceholder returns.
            IsEmptyDataTemplate = true;
        }

        protected override Control ItemPlaceholder()
        {
            // Shows the localized no-data message in the grid body in place of the item
            // placeholder, keeping the normal layout's header, footer and pager.
            Label label = new Label();
            label.Text = Water.Resources.Globalize.MessageResource.NoDataFound;

            return label;
        }
    }

    public class ListViewCellDataBoundEventArgs : EventArgs
    {

        /// <summary>
        /// Carries one cell and its position to OnCellDataBound. The values are fixed at
        /// construction and exposed read-only, and the templates here pass -1 as the row index for
        /// header and footer cells.
        /// </summary>
        private int cellIndex;
        private int rowIndex;
        private DataControlCellType cellType;
        private DataControlRowState rowState;
        private DataControlFieldCell cell;

        public ListViewCellDataBoundEventArgs(DataControlFieldCell cell, int cellIndex, int rowIndex, DataControlCellType cellType, DataControlRowState rowState)
        {
            this.cell = cell;
            this.cellIndex = cellIndex;
            this.rowIndex = rowIndex;
            this.cellType = cellType;
            this.rowState = rowState;
        }

        public int CellIndex
        {
            get { return cellIndex; }
        }

        public int RowIndex
        {
            get { return rowIndex; }
        }

        public DataControlCellType CellType
        {
            get { return cellType; }
        }

        public DataControlRowState RowState
        {
            get { return rowState; }
        }

        public DataControlFieldCell Cell
        {
            get { return cell; }
        }
    }
}
