/*
 * Supplies the property-grid editor for an Accordion's nodes at design time. It finds the edited
 * Accordion's AccordionControlDesigner through IDesignerHost and has that designer open its tree
 * node collection editor.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.ComponentModel.Design.Serialization;

using Water.Web.Controls;

namespace Water.Web.Controls.Design
{
    public class AccordionNodeCollectionEditor : UITypeEditor
    {

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IDesignerHost host = (IDesignerHost)context.GetService(typeof(IDesignerHost));
            Accordion accordion = (Accordion)context.Instance;

            AccordionControlDesigner accordionDesigner = (AccordionControlDesigner)host.GetDesigner(accordion);

            accordionDesigner.InvokeTreeNodeCollectionEditor();

            // The value is returned unchanged, because the designer makes the edits itself rather
            // than through this return value.
            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }
}
