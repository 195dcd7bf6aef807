/*
 * Renders one normal data item of the parent ListView as a div that holds a one-row table, with
 * one DataControlFieldCell for each column in the parent's Columns. InstantiateIn records the
 * item's DataItemIndex and row state in fields. It then wires each cell's DataBinding to
 * cell_DataBinding, which reads those fields back to raise the parent's OnCellDataBound.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Water.Web.Controls
{
    public class DefaultItemTemplate : ITemplate
    {
        private ListView parent;
        private int rowIndex;
        private DataControlRowState state;
        public DefaultItemTemplate(ListView listView)
        {
            parent = listView;
        }
        public void InstantiateIn(Control container)
        {
            if (null == container) return;
            rowIndex = ((ListViewDataItem)container).DataItemIndex;

            HtmlGenericControl div = new HtmlGenericControl("div");
            div.Attributes["class"] = "default_g_rows";
            Table table = new Table();
            table.CssClass = "default_g_rows_table";
            TableRow row = new TableRow();
            int cellIndex = 0;

            state = DataControlRowState.Normal;
            // Normal is the default and Edit replaces it when the index matches EditIndex; the
            // Selected check that follows wins when both indexes match.
            if (rowIndex == parent.EditIndex) state = DataControlRowState.Edit;
            if (rowIndex == parent.SelectedIndex) state = DataControlRowState.Selected;
            foreach (DataControlField dcf in parent.Columns)
            {
                DataControlFieldCell cell = new DataControlFieldCell(dcf);
                cell.CssClass = "default_gc";
                cell.Attributes["axis"] = (cellIndex++).ToString();
                dcf.InitializeCell(cell, DataControlCellType.DataCell, state, rowIndex);
                // Hidden columns still get a cell, so cell positions keep matching column indexes.
                if (!dcf.Visible) cell.Visible = false;
                Style ItemStyle = dcf.ItemStyle;
                if (null != ItemStyle) cell.MergeStyle(ItemStyle);
                cell.DataBinding += new EventHandler(cell_DataBinding);
                row.Cells.Add(cell);
            }
            table.Rows.Add(row);
            div.Controls.Add(table);
            container.Controls.Add(div);
        }

        void cell_DataBinding(object sender, EventArgs e)
        {
            DataControlFieldCell cell = (DataControlFieldCell)sender;
            // rowIndex and state here are the values stored by the latest InstantiateIn call on
            // this template instance.
            int cellIndex = int.Parse(cell.Attributes["axis"]);
            ListViewCellDataBoundEventArgs cdbe = new ListViewCellDataBoundEventArgs(cell, cellIndex, rowIndex,
                DataControlCellType.DataCell, state);
            parent.OnCellDataBound(cdbe);
        }
    }
}
