/*
 * Inserts the contents of a chosen text or HTML file into a page and registers any anchors found
 * in that text. AddAnchors and EmitContent each read the file through GetIncludeFileText, so the
 * file is read once for each call.
 */
using System.Xml;

using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;

namespace GedSite
{
	public sealed class UserItemInclude : UserItem, IAnchorSource
	{
        public UserItemInclude(OutputContext oc, PropertiesContext pc, XmlElement element, int id) : base(oc, pc, element, id)
        {
        }

        #region IAnchorSource methods

		public void AddAnchors(AnchorManager anchors, string parentHRef)
		{
			string text = GetIncludeFileText();
			AddAnchorsFromText(anchors, parentHRef, text);
		}

		#endregion

		public override void EmitContent(Page page, HtmlBuilder html)
		{
			string clear = _pc.File.GetValueString(_valueElement,
						"item.clear");
			// A clear value other than none wraps the content in a div; for example, both gives
			// style clear:both. The close is guarded by the same test, so tags stay balanced.
			if (clear.Equals("none") == false)
			{                
				html.TagOpen(HtmlTag.Div, HtmlUtility.GetAttribute(HtmlAttribute.Style, "clear:" + clear));
			}
			AppendIncludeFileContent(html);
			if (clear.Equals("none") == false)
			{
				html.TagClose();
			}
		}

		private IHtmlBuilder AppendIncludeFileContent(HtmlBuilder html)
		{
			string content = GetIncludeFileText();
			if (string.IsNullOrEmpty(content))
			{
				return html;
			}

			// Assume it's html if it contains '<'
            bool includeHtml = content.IndexOf('<') != -1;
            // The HTML-or-text decision also controls how text codes are resolved.
            content = _oc.ResolveTextCodes(content, includeHtml);

            // insert <br/> at line breaks if not providing html
	
			if (!includeHtml)
			{
				content = content.Replace(Environment.NewLine, _oc.BreakTag);
            }

			return html.Append(content);
		}

		private string GetIncludeFileText()
		{
			string filePath = _pc.File.GetValueString(_valueElement, "item-include.filepath");
			try
			{
				// Use short name, even if name entered on some other machine doesn't have a corresponding folder here
				if (filePath.StartsWithIgnoreCase(GedSitePaths.IncludeFolderName))
				{
					// A path starting with the include folder name keeps only its file name, which
					// is then looked up in this machine's input include folder.
					string fileName = Path.GetFileName(filePath);
					filePath = Path.Combine(_pc.Paths.InputFolder(GedSitePaths.IncludeFolderName), fileName);
				}

				return TextDecoder.DetectAndDecode(filePath, -1);
			}
			catch (Exception e)
			{
				// Any read or decode failure is rethrown with the file path in the message and the
				// original exception kept as the inner exception.
				throw new Exception("Error reading '" + filePath + "': " + e.Message, e);
			}
		}
	}
}
