/*
 * Shows the wizard form on a shallow copy of the context switched to the menu-wizards definitions.
 * On OK it applies the chosen wizard to the original context, marks the file changed, and
 * refreshes the control, moving it to the wizard's target group and item when one is set.
 */
using System.Windows.Forms;

using GedSite.Wizards;

using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.PropertyControls;

namespace GedSite
{
  static class Wizard
  {
    public static void Launch(PropertiesContext pc, PropertiesControl psc, string key)
    {
      var newPc = pc.ShallowCopy();
      newPc.DefinitionsGroupKey = "menu-wizards";
      newPc.FormGroupKey = "";

      var form = new WizardForm(newPc);
      if (form.Show(key) == DialogResult.OK)
      {
        var wiz = new WizardFactory().GetWizard(pc, form.Data);
        wiz.Apply(pc, form.Data);
        pc.File.Changed = true;

        if (!wiz.TargetGroup.IsNullOrEmpty())
        {
          psc.Group = wiz.TargetGroup;
          psc.RefreshGroup();
          if (wiz.TargetItem != null)
          {
            psc.Item = wiz.TargetItem;
          }
        }
        else 
        {
          psc.RefreshGroup();
        }
      }
    }
  }
}
