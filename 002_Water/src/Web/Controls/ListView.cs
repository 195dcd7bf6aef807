using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Water.Web.Controls
{
    /// <summary>
    /// A list view drawn as a grid from its Columns. A template that the markup does not give is
    /// the matching default one.
    /// </summary>
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class ListView : System.Web.UI.WebControls.ListView
    {
        private DataControlFieldCollection columns;
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [MergableProperty(false)]
        public virtual DataControlFieldCollection Columns
        {
            get
            {
                if (columns == null) columns = new DataControlFieldCollection();
                return columns;
            }
        }

        private Unit gridHeight = Unit.Empty;
        public Unit GridHeight
        {
            get { return gridHeight; }
            set { gridHeight = value; }
        }

        private bool showFooter = false;
        [DefaultValue(false)]
        public bool ShowFooter
        {
            get { return showFooter; }
            set { showFooter = value; }
        }

        private ITemplate pagerTemplate;
        [Browsable(false)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateContainer(typeof(ListView))]
        public ITemplate PagerTemplate
        {
            get { return pagerTemplate; }
            set { pagerTemplate = value; }
        }

        /// <summary>
        /// The values of the first column become the columns of a MatrixColumn field.
        /// </summary>
        private DataView matrixColumns;
        [Browsable(false)]
        public DataView MatrixColumns
        {
            get { return matrixColumns; }
            set { matrixColumns = value; }
        }

        public event ListViewCellDataBoundEventHandler CellDataBound;

        protected internal virtual void OnCellDataBound(ListViewCellDataBoundEventArgs e)
        {
            if (CellDataBound != null) CellDataBound(this, e);
        }

        protected override int CreateChildControls(IEnumerable dataSource, bool dataBinding)
        {
            if (LayoutTemplate == null) LayoutTemplate = new DefaultLayoutTemplate(this);
            if (ItemTemplate == null) ItemTemplate = new DefaultItemTemplate(this);
            if (AlternatingItemTemplate == null) AlternatingItemTemplate = new DefaultAlternatingItemTemplate(this);
            if (EmptyDataTemplate == null) EmptyDataTemplate = new DefaultEmptyDataTemplate(this);
            // A new binding gathers the footer's values again.
            if (dataBinding)
                foreach (DataControlField field in Columns)
                    if (field is BaseInterface.IDataControlFieldEx) ((BaseInterface.IDataControlFieldEx)field).Values.Clear();
            return base.CreateChildControls(dataSource, dataBinding);
        }

        /// <summary>
        /// Mono's ListView also hands over the placeholder's parent, to move it to the top of the
        /// layout; it stays where the layout template put it.
        /// </summary>
        protected override void AddControlToContainer(Control control, Control container, int addLocation)
        {
            if (control.Parent != null) return;
            base.AddControlToContainer(control, container, addLocation);
        }
    }
}
