using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard
{
    /// <summary>
    /// Support class for the WizardPageDesigner.
    /// </summary>
    public class WizardPageDesigner : ParentControlDesigner
    {
        /// <summary>
        /// The verbs associated with this designer.
        /// </summary>
        public override DesignerVerbCollection Verbs
        {
            get
            {
                DesignerVerbCollection collection = new DesignerVerbCollection();
                collection.Add(new DesignerVerb("Remove Page", 
                    new EventHandler(handleRemovePage)));
                return collection;
            }
        }

        /// <summary>
        /// Removes the selected page from the wizard.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The event.</param>
        private void handleRemovePage(Object sender, EventArgs e)
        {
            WizardPage page = this.Control as WizardPage;
            IDesignerHost host = (IDesignerHost)GetService
                (typeof(IDesignerHost));
            IComponentChangeService changeService = 
                (IComponentChangeService)GetService
                (typeof(IComponentChangeService));
            DesignerTransaction transaction = host.CreateTransaction
                ("Remove Page");

            if(page.Parent is Wizard)
            {
                Wizard w = (Wizard)page.Parent;
                // first notify changing Wizard
                changeService.OnComponentChanging(w, null);
                // remove Page
                w.Pages.Remove(page);
                w.Controls.Remove(page);
                // now notify that changes to Wizard happened
                changeService.OnComponentChanged(w, null, null, null);
                host.DestroyComponent(page);
            }
            else
            {
                // First notify changing Page
                changeService.OnComponentChanging(page, null);
                page.Dispose();
                // notify that change happened
                changeService.OnComponentChanged(page, null, null, null);
            }
            
            transaction.Commit();
        }
    }
}
