/*
 * Upgrades a property XML document by renaming the "strings-family-explorer.children-heading" key
 * to "strings-family-explorer.partners-and-children-heading". The rename is skipped when the new
 * key already exists.
 */
using CalnoVia.Xml;

namespace GedSite;

internal class StringsConverter : IXmlConverter
{
    public void Convert(System.Xml.XmlDocument document)
    {
        FixChildrenAndPartners(document);
    }

    // Family Explorer was changed from "Children" to "Partners and Children."
    private static void FixChildrenAndPartners(System.Xml.XmlDocument document)
    {
        // Checking for the new key first stops the rename from creating a second element with the
        // same key.
        System.Xml.XmlElement element = document.SelectSingleElement($"p/p[@k='{"strings-family-explorer.partners-and-children-heading"}']");
        if (element != null)
        {
            return; // No need to convert.
        }

        element = document.SelectSingleElement($"p/p[@k='{"strings-family-explorer.children-heading"}']");
        if (element != null)
        {
            element.SetAttribute("k", "strings-family-explorer.partners-and-children-heading");
        }
    }
}
