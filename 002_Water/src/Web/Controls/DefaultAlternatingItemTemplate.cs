/*
 * Renders one alternating data item of the parent ListView as a div that holds a one-row table,
 * with one DataControlFieldCell for each entry in the parent's Columns. InstantiateIn builds the
 * cells and stores the item's row index and row state in fields. Each cell's DataBinding event
 * later runs cell_DataBinding, which reads those fields and passes a
 * ListViewCellDataBoundEventArgs to the parent's OnCellDataBound.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace Water.Web.Controls
{
    public class DefaultAlternatingItemTemplate : ITemplate
    {
        private ListView parent;
        private int rowIndex;
        private DataControlRowState state;
        public DefaultAlternatingItemTemplate(ListView listView)
        {
            parent = listView;
        }
        public void InstantiateIn(Control container)
        {
            if (null == container) return;
            // The cast throws if the container is not a ListViewDataItem, while a null container
            // has already returned with nothing added.
            rowIndex = ((ListViewDataItem)container).DataItemIndex;

            HtmlGenericControl div = new HtmlGenericControl("div");
            div.Attributes["class"] = "default_g_a_rows";
            Table table = new Table();
            table.CssClass = "default_g_a_rows_table";
            TableRow row = new TableRow();
            int cellIndex = 0;

            state = DataControlRowState.Alternate;
            if (rowIndex == parent.EditIndex) state = DataControlRowState.Edit;
            // Selected is tested last, so a row whose index equals both EditIndex and
            // SelectedIndex ends in the Selected state.
            if (rowIndex == parent.SelectedIndex) state = DataControlRowState.Selected;
            foreach (DataControlField dcf in parent.Columns)
            {
                DataControlFieldCell cell = new DataControlFieldCell(dcf);
                cell.CssClass = "default_gac";
                // The axis attribute keeps the column position as text so that cell_DataBinding
                // can parse it back; for example, the third column stores "2".
                cell.Attributes["axis"] = (cellIndex++).ToString();
                dcf.InitializeCell(cell, DataControlCellType.DataCell, state, rowIndex);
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
            int cellIndex = int.Parse(cell.Attributes["axis"]);
            ListViewCellDataBoundEventArgs cdbe;
            cdbe = new ListViewCellDataBoundEventArgs(cell, cellIndex, rowIndex,
                DataControlCellType.DataCell, state);
            parent.OnCellDataBound(cdbe);
        }
    }
}
