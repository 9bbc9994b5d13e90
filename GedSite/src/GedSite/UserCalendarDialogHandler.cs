	/*
	 * For a new calendar item, builds a default event-restriction block as XML text and parses it
	 * into a separate document. The root is then deep-imported under ParentElement and its items
	 * are enabled. Every other dialog callback is a no-op, and saving is always allowed.
	 */
	using System.Text;
	using System.Xml;
	using CalnoVia.Properties;
	
	namespace GedSite
	{
	   /// <summary>
	   /// 'Restrict events used for calendar' property handler.
	   /// </summary>	
	   public sealed class UserCalendarDialogHandler : IGroupDialogHandler
	   {
	   	public UserCalendarDialogHandler(PropertiesContext propertiesContext, string key, bool newItem)
	   	{
	   		if (newItem)
	   		{
	   			AddInitialEventsItem(propertiesContext);
	   		}
	   	}
	
	   	public bool CanSave()
	   	{
	   		return true;
	   	}
	
	   	public void DialogOpen()
	   	{
	   	}
	
	   	public void PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
	   	{
	   	}
	
	   	public void DialogClose(bool saving)
	   	{
	   	}
	
	   	private static void AddInitialEventsItem(PropertiesContext propertiesContext)
	   	{
	   		XmlDocument doc = new XmlDocument();
	   		doc.LoadXml(GetDefaultCalendarEvents());
	   
	   		XmlNode node = propertiesContext.ParentElement.OwnerDocument.ImportNode(doc.DocumentElement, true);
	   		propertiesContext.ParentElement.AppendChild(node);
	   		// EnableItems is applied to the imported root, not to ParentElement.
	   		propertiesContext.File.EnableItems((XmlElement)node);
	   	}
	
	   	private static string GetDefaultCalendarEvents()
	   	{
	   		var sb = new StringBuilder();
	   
	   		// add XML definitions for initial calendar event
	   		sb.AppendPropertyTagOpen(@"item-calendar-items");
	         sb.AppendPropertyTagOpen(@"item-calendar-events");
	         // An empty criteria-tree tag sits next to the events tree inside the calendar-events
	         // group.
	         sb.AppendPropertyTag(@"criteria-tree");
	         sb.AppendPropertyTagOpen(@"criteria-tree-events");
	         sb.AppendPropertyTagOpen(@"criteria-tag-primary");
	         sb.AppendPropertyTag(@"item.tag-filter-primary", @"primary-only");
	         sb.AppendPropertyTagClose();
	         sb.AppendPropertyTagOpen(@"criteria-event-tag-type");
	         sb.AppendPropertyTag(@"item.tag-filter-event-list");
	         sb.AppendPropertyTag(@"item.tag-filter-type", @"bmdb-only");
	         sb.AppendPropertyTag(@"item.title", @"BMDB");
	         sb.AppendPropertyTagClose();
	         sb.AppendPropertyTagClose();
	         // This title belongs to item-calendar-events; the one above belongs to the tag-type
	         // criterion.
	         sb.AppendPropertyTag(@"item.title", @"BMDB");
	         sb.AppendPropertyTagClose();
	         sb.AppendPropertyTagClose();
	   
	   		return sb.ToString();
	   	}
	   }
	}
