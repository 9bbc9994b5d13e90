/*
 * Declares a single method contract that converts one XML element into another.
 */
using System;
using System.Xml;
using CalnoVia.Properties;

namespace GedSite.SDF {
	internal interface IUserItemConverter {
		public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement);
	}
}
