using System.Xml;

namespace CalnoVia.Xml;

/// <summary>
/// Brings an XML document written by an older version up to date, in place.
/// </summary>
public interface IXmlConverter
{
    void Convert(XmlDocument document);
}
