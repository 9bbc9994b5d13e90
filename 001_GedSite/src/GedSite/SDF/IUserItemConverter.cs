using System;
using System.Xml;
using CalnoVia.Properties;

namespace GedSite.SDF {
	internal interface IUserItemConverter {
		/// <summary>
		/// The default is false. Only converters that build table rows override it.
		/// </summary>
		public bool CreatesTableRow { get { return false; } }

		public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement);
	}
}
