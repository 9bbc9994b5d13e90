using System;
using System.Collections.Generic;
using System.Text;
using GedSite.ScriptLibrary;
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.Xml;
using System.Xml;

namespace GedSite
{
	/// <summary>
	/// Represents a user-defined item.
	/// </summary>
	public abstract class UserItem
	{
		protected OutputContext _oc;
		protected PropertiesContext _pc;
		protected XmlElement _valueElement;
		private readonly string _itemKey;
		private bool _listItem;
		private bool _pageItem;
		private int _pageId;
		private bool _tableRow;
		private string _htmlId;
		private int _id;
		private MenuLocation _menuLocation;

		/// <summary>
		/// Writes content for this page this item may be part of.
		/// </summary>
		/// <param name="page">The current page being constructed.</param>
		/// <param name="html">The HtmlBuilder to write onto.</param>
		public abstract void EmitContent(Page page, HtmlBuilder html);

		/// <summary>
		/// Creates a new UserItem.
		/// </summary>
		/// <param name="outputContext">The current output context.</param>
		/// <param name="propertiesContext">The current properties context.</param>
		/// <param name="valueElement">The user configuration element for this item.</param>
		/// <param name="id">The ID of this item.</param>
		public UserItem(OutputContext outputContext, PropertiesContext propertiesContext, XmlElement valueElement, int id)
		{
			_oc = outputContext;
			_pc = propertiesContext;
			_valueElement = valueElement;
			// ItemKey is read once here and never changes, while other settings are read from the
			// element each time they are used.
			_itemKey = valueElement.GetAttributeValue("k", "");
			ID = id;

			// Must run after the fields above are set, because GetMenuLocation reads _pc and
			// _valueElement.
			MenuLocation = GetMenuLocation();
		}

		/// <summary>
		/// Gets the accesskey value.
		/// </summary>
		/// <value>The accesskey value.</value>
		public string AccessKey
		{
			get { return _pc.File.GetValueString(_valueElement, "item.access-key"); }
		}

		/// <summary>
		/// Gets the value of the 'k' attribute of the user item element.
		/// </summary>
		/// <value>The value.</value>
		public string ItemKey
		{
			get { return _itemKey; }
		}

		/// <summary>
		/// Gets a value indicating whether the item can be a list item.
		/// </summary>
		/// <value><c>true</c> if a list item; otherwise, <c>false</c>.</value>
		public bool ListItem
		{
			get { return _listItem; }
			protected set { _listItem = value; }
		}

		/// <summary>
		/// Gets a value indicating whether the item can be the page.
		/// </summary>
		/// <value><c>true</c> if the page item; otherwise, <c>false</c>.</value>
		public bool PageItem
		{
			get { return _pageItem; }
			protected set { _pageItem = value; }
		}

		/// <summary>
		/// Gets or sets the page ID.
		/// </summary>
		/// <value>The page ID.</value>
		public virtual int PageId
		{
			get { return _pageId; }
			set { _pageId = value; }
		}

		/// <summary>
		/// Gets a value indicating whether the item can be a table row.
		/// </summary>
		/// <value><c>true</c> if a table row; otherwise, <c>false</c>.</value>
		public bool TableRow
		{
			get { return _tableRow; }
			protected set { _tableRow = value; }
		}

		/// <summary>
		/// Gets the user configuration value element for this user item.
		/// </summary>
		/// <value>The value element.</value>
		public XmlElement ValueElement
		{
			get { return _valueElement; }
		}

		/// <summary>
		/// Gets the general HTML ID for the item, derived from the ID number.
		/// </summary>
		/// <value>
		/// The HTML ID.
		/// </value>
		public string HtmlID
		{
			get { return _htmlId; }
			private set { _htmlId = value; }
		}

		/// <summary>
		/// Gets or sets the user item ID.
		/// </summary>
		/// <value>The user item ID.</value>
		public int ID
		{
			get { return _id; }
			set
			{
				_id = value;
				// Setting ID also resets HtmlID, so for ID 7 the HTML ID becomes "ui7" and the two
				// always agree.
				HtmlID = "ui" + _id;
			}
		}

		/// <summary>
		/// Gets or sets the menu location where the user item appears.
		/// </summary>
		/// <value>
		/// The menu location.
		/// </value>
		public MenuLocation MenuLocation
		{
			get { return _menuLocation; }
			protected set { _menuLocation = value; }
		}

		/// <summary>
		/// Substring matching means one setting can name several locations, for example
		/// "top,bottom" gives Top | Bottom. Any text holding "menubar" counts as MenuBar.
		/// </summary>
		private MenuLocation GetMenuLocation()
		{
			var result = MenuLocation.None;
			var menu = _pc.File.GetValueString(_valueElement, "item.menu");
			if (menu.IndexOf("top") != -1)
				result |= MenuLocation.Top;
			if (menu.IndexOf("menubar") != -1)
				result |= MenuLocation.MenuBar;
			if (menu.IndexOf("sidemenu") != -1)
				result |= MenuLocation.SideMenu;
			if (menu.IndexOf("bottom") != -1)
				result |= MenuLocation.Bottom;
			return result;
		}

		/// <summary>
		/// Gets the URL for the user item.
		/// </summary>
		/// <returns>The URL.</returns>
		public virtual string GetUrl()
		{
			// An empty "item.url" falls back to "item.url-fixed".
			var result = _pc.File.GetValueString(_valueElement, "item.url");
			if (string.IsNullOrEmpty(result))
				result = _pc.File.GetValueString(_valueElement, "item.url-fixed");
			return result;
		}

		/// <summary>
		/// Gets the user item title.
		/// </summary>
		/// <returns>The title.</returns>
		public virtual string GetTitle()
		{
			return _oc.ResolveTextCodes(_pc.File.GetValueString(_valueElement, "item.title"));
		}

		/// <summary>
		/// Writes the link.
		/// </summary>
		/// <param name="page">The current page.</param>
		/// <param name="html">The html builder to write onto.</param>
		public virtual void EmitLink(Page page, HtmlBuilder html)
		{
			// The scraper keeps what is written from here on, so the finished anchor tag can also
			// go to the list builder.
			var idxBuilder = new StringBuilderScraper(html.StringBuilder);

			var accessKey = _pc.File.GetValueString(_valueElement, "item.access-key");
			html.TagOpenStart("a").AttributeHRef(GetUrl().AsSpan());
			if (!accessKey.IsNullOrEmpty())
				html.Attribute("accesskey".AsSpan(), accessKey.AsSpan());
			html.TagOpenEnd();

			html.Append(GetTitle());
			html.TagClose();

			// The scraped link holds only the anchor written above.
			var link = idxBuilder.Scrape();
			var description = _pc.File.GetValueString(_valueElement, "item.description");

			html.ListBuilder.Add(link, description);
		}

		/// <summary>
		/// Gets the 'align' CSS class for this item.
		/// </summary>
		/// <param name="classPrefix">The class prefix.</param>
		/// <returns>The 'align' CSS class.</returns>
		protected string GetAlignClass(string classPrefix, string key = "item.align")
		{
			var align = _pc.File.GetValueString(_valueElement, key);
			return classPrefix + align;
		}

		/// <summary>
		/// Gets the 'clear' CSS class.
		/// </summary>
		/// <returns>The CSS class.</returns>
		protected string GetClearClass(string key = "item.clear")
		{
			var clear = _pc.File.GetValueString(_valueElement, key);
			// "none" gives no class. Any other value, empty included, gives "gs-clear-" plus that
			// value.
			if (!clear.Equals("none"))
				return "gs-clear-" + clear;
			return string.Empty;
		}

		/// <summary>
		/// Gets the 'clear' style parameter.
		/// </summary>
		/// <returns>The 'clear' style value.</returns>
		protected string GetClearParameter()
		{
			var clear = _pc.File.GetValueString(_valueElement, "item.clear");
			if (!clear.Equals("none"))
				return "clear:" + clear + ";";
			return string.Empty;
		}

		/// <summary>
		/// Returns the title as it is when it has no '['. Otherwise [S], [P] and [P1] all become
		/// the subject's name.
		/// </summary>
		protected static string TitlePersonSubstitution(string title, Person subject)
		{
			if (title.IndexOf('[') == -1)
				return title;
			string s = subject.Name.Format(null, PartsFormatType.None);
			title = title.Replace("[S]", s);
			title = title.Replace("[P]", s);
			title = title.Replace("[P1]", s);
			return title;
		}

		/// <summary>
		/// [S], [P] and [P1] take the first person's name and [P2] the second's.
		/// </summary>
		protected static string TitlePersonSubstitution(string title, Person p1, Person p2)
		{
			if (title.IndexOf('[') == -1)
				return title;
			string s = p1.Name.Format(null, PartsFormatType.None);
			title = title.Replace("[S]", s);
			title = title.Replace("[P]", s);
			title = title.Replace("[P1]", s);
			s = p2.Name.Format(null, PartsFormatType.None);
			title = title.Replace("[P2]", s);
			return title;
		}

		/// <summary>
		/// Appends the specified property value to an HTML builder.
		/// </summary>
		/// <param name="html">The html builder.</param>
		/// <param name="key">The value key.</param>
		/// <returns>The HTML builder (for chaining purposes).</returns>
		protected IHtmlBuilder AppendTextProperty(IHtmlBuilder html, string key)
		{
			var text = _pc.File.GetValueString(_valueElement, key);
			if (string.IsNullOrEmpty(text))
				return html;
			// Text with '<' is appended as given. Other text is wrapped in a paragraph.
			var hasTags = (text.IndexOf('<') != -1);
			text = _oc.ResolveTextCodes(text, hasTags);
			if (hasTags)
				return html.Append(text);
			html.TagOpen("p");
			html.Append(text);
			html.TagClose();
			return html;
		}

		/// <summary>
		/// Unlike AppendTextProperty, empty text still goes through TextToHtml.
		/// </summary>
		protected string GetTextProperty(string key)
		{
			var text = _pc.File.GetValueString(_valueElement, key);
			var hasTags = (text.IndexOf('<') != -1);
			text = _oc.ResolveTextCodes(text, hasTags);
			if (hasTags)
				return text;
			return text.TextToHtml("p", true);
		}

		protected void AddAnchorsFromText(AnchorManager anchors, string href, string text)
		{
			var idxAnchor = text.IndexOfIgnoreCase("[anchor:");
			if (idxAnchor == -1)
				return;
			// The scan starts at the first "[anchor:" tag, so brackets before it are skipped.
			List<string> anchorList = GetAnchorsInText(text, idxAnchor);
			for (int i = 0; i < anchorList.Count; ++i)
			{
				anchors.Add(anchorList[i], href);
			}
		}

		/// <summary>
		/// Reads each non-escaped [..] tag from startIndex on and keeps the names of
		/// "[anchor:name]" tags. For "[anchor:top]" the colon is at 7, the length is 12 - 7 - 2 = 3
		/// and the name is "top". A "[anchor:]" tag gives no name. Reading stops at a '[' that has
		/// no closing ']'.
		/// </summary>
		private static List<string> GetAnchorsInText(string text, int startIndex)
		{
			// assumes text[startIndex] == '['
			var result = new List<string>();
			while (true)
			{
				startIndex = text.IndexOfNonEscaped('[', startIndex);
				if (startIndex == -1)
					break;
				var idxEnd = text.IndexOfNonEscaped(']', startIndex);
				if (idxEnd == -1)
					break;
				var tag = text.Substring(startIndex, idxEnd - startIndex + 1);
				startIndex = idxEnd + 1;
				if (tag.StartsWithIgnoreCase("[anchor:"))
				{
					var idx = tag.IndexOfNonEscaped(':', 1);
					if (idx != -1)
					{
						var length = tag.Length - idx - 2;
						if (length > 0)
						{
							var anchorName = tag.Substring(idx + 1, length);
							result.Add(anchorName);
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Joins the titles from this element up through its ancestors with '.', outermost first,
		/// so a parent "A" and a child "B" give "A.B". Elements without a title are skipped, and
		/// "(unknown)" is returned when no element has one.
		/// </summary>
		internal static string GetTitlePath(XmlElement element)
		{
			var path = "";
			while (element != null)
			{
				var pTitle = element.SelectSingleElement("p[@k='item.title']");
				if (pTitle != null)
				{
					var title = pTitle.GetAttributeOrElementText("v", "");
					if (!title.IsNullOrEmpty())
					{
						if (!path.IsNullOrEmpty())
							path = "." + path;
						path = title + path;
					}
				}

				element = element.ParentNode as XmlElement;
			}

			if (path.IsNullOrEmpty())
				return "(unknown)";

			return path;
		}
	}
}
