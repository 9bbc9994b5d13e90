using System.Xml;

namespace CalnoVia.Xml;

/// <summary>
/// Data kept outside the settings file that is edited as a properties element: Load gives the
/// element to edit and Save stores the edited one.
/// </summary>
public interface IExternalDocument
{
    XmlElement Load();

    void Save(XmlElement dataElement);
}
