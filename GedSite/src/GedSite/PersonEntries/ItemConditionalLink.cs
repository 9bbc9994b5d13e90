/*
 * Holds a prebuilt HTML link for a person entry item, plus an optional criteria filter. Items
 * keyed "pe-item-link" link to the configured URL. Other items link to the page of the person
 * given by item.id. The markup is built once in the constructor. TryGetLink hands it out only for
 * persons who pass the filter, or for every person when no criteria tree is configured.
 */
using System;
using System.Xml;

using CalnoVia.Html;
using CalnoVia.Xml;
using CalnoVia.Text;
using CalnoVia.Properties;

namespace GedSite.PersonEntries
{
	internal sealed class ItemConditionalLink
	{
		private readonly CalnoVia.Genealogy.Criteria.TermAndOr?					_personFilter;

		public ItemConditionalLink(OutputContext oc, PropertiesContext pc, XmlElement valueElement)
		{
			// Title must be set before Link, because both link initializers append Title as the
			// anchor text.
			Title				= pc.File.GetValueString(valueElement, "item.title");
			if (valueElement.GetAttribute("k").Equals("pe-item-link"))
				Link				= InitializeLinkUrl(pc, valueElement);
			else
				Link				= InitializeLinkPerson(oc, pc, valueElement);
			_personFilter		= GetPersonFilter(pc, valueElement);
		}

		public string Link			{ get; }
		public string Title			{ get; }

		private string InitializeLinkPerson(OutputContext oc, PropertiesContext pc, XmlElement valueElement)
		{
			int personId				= pc.File.GetValueInt(valueElement, "item.id", false);
			string href					= oc.PersonLink.GetHRef(oc.CurrentPersonPage, personId);
			HtmlBuilder hb				= new HtmlBuilder(128);

			// If no href is found for that person, the title is emitted as plain text with no
			// anchor.
			if (!href.IsNullOrEmpty())
				hb.TagOpen("a", HtmlUtility.GetHRefAttribute(href));

			hb.Append(Title);

			if (!href.IsNullOrEmpty())
				hb.TagClose();

			return hb.ToString();
		}

		private string InitializeLinkUrl(PropertiesContext pc, XmlElement valueElement)
		{
			string urlLink				= pc.File.GetValueString(valueElement, "item.url");
			HtmlBuilder hb				= new HtmlBuilder(128);

			hb		.TagOpenStart("a")
					.AttributeHRef(urlLink.AsSpan())
					.TagOpenEnd()
					.Append(Title)
					.TagClose();

			return hb.ToString();
		}

		private static CalnoVia.Genealogy.Criteria.TermAndOr? GetPersonFilter(PropertiesContext propertiesContext,
			XmlElement valueElement)
		{
			XmlElement? criteriaTree				= valueElement.SelectSingleElement("p[@k='criteria-tree']");

			if (criteriaTree == null)
			{
				return null;
			}

			// IsAnd set to true combines the criteria terms with AND.
			return new CalnoVia.Genealogy.Criteria.TermAndOr(propertiesContext, criteriaTree, useParenthesis	: true){ IsAnd = true	};
		}

		public bool TryGetLink(CalnoVia.Genealogy.Person person, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out string link)
		{
			// With no filter every person gets the link; otherwise link is null whenever false is
			// returned.
			if (_personFilter == null || _personFilter.Evaluate(person))
			{
				link	= Link;
				return true;
			}

			link	= null;
			return false;
		}
	}
}
