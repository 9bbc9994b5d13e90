/*
 * Walks the configured person-entry items and lets each enabled tag-set-blocks item append its CSS
 * to sb. The index counts only enabled items, so the sequence disabled, enabled, tag-set-blocks
 * gives the tag-set-blocks item index 2. ParentElement points at each enabled item while it is
 * handled and is restored in the finally block even if an exception is thrown.
 */
using System.Text;
using System.Xml;
using CalnoVia.Properties;
using CalnoVia.Xml;

namespace GedSite;

internal class PersonEntryCss
{
	private readonly PropertiesContext _pc;
	
	public PersonEntryCss(PropertiesContext propertiesContext)
	{
		_pc = propertiesContext;
	}
	
	internal void MakeCss(StringBuilder sb)
	{
		var parentElement = _pc.ParentElement;
		
		try
		{
			var itemList = _pc.File.GetValueElement("person-entry.pe-items").GetNodeList("p");

			int index = 0;

			foreach (XmlElement itemElement in itemList)
			{
				var item = itemElement.GetAttribute("k");
				var enabled = _pc.File.GetValueBoolean(itemElement, "item.enabled", false);

				if (enabled)
				{
					_pc.ParentElement = itemElement;
					++index;
					
					if (item == "pe-item-tag-set-blocks")
					{
						PersonEntryTagSetBlocks.MakeCss(sb, _pc, itemElement, index);
					}
				}
			}
		}
		finally
		{
			_pc.ParentElement = parentElement;
		}
	}
}
