/*
 * Chooses the property wizard for a data element from its "k" attribute. Several keys share one
 * wizard class, the three list-of-people templates differ only by XML file, and an unknown or
 * missing key throws ArgumentException.
 */
using CalnoVia.Properties;
using CalnoVia.Xml;
using System.Xml;

namespace GedSite.Wizards
{
    internal class WizardFactory : IPropertyWizardFactory
    {
        public IPropertyWizard GetWizard(PropertiesContext context, XmlElement dataElement)
        {
            var key = dataElement.GetAttributeValue("k", "");
            switch (key)
            {
                case "wizard-add-descendant":
                case "wizard-add-pedigree":
                    return new AddChartWizard();
                case "wizard-add-dyn-ped":
                    return new AddDynamicPedigree();
                case "wizard-add-lop-ancestors":
                case "wizard-add-lop-descendants":
                    return new AddLoPWizard();
                case "wizard-add-lop-early-marriage":
                    // These wizards build from the named template file, using the same
                    // "user-items" target arguments for each template.
                    return new AddFromTemplateWizard("wizard-lop-early-marriage.xml", "user-items", "user-items.user-items");
                case "wizard-add-lop-early-death":
                    return new AddFromTemplateWizard("wizard-lop-early-death.xml", "user-items", "user-items.user-items");
                case "wizard-add-lop-late-death":
                    return new AddFromTemplateWizard("wizard-lop-late-death.xml", "user-items", "user-items.user-items");
                case "wizard-add-menubar-link":
                    return new AddMenubarLinkWizard();
            }
            throw new ArgumentException($"No PropertyWizard for {key}");
        }
    }
}
