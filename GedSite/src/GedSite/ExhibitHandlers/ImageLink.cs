/*
 * Renders an image exhibit as an icon link to a standalone page for that exhibit, writing the page
 * the first time it is needed. If the page file already exists it is not rebuilt, but the link and
 * exhibit registration are produced either way. While the page is built, citation context and
 * subject are swapped out and restored in a finally block, so citations gathered for the image
 * page do not mix with those of the page being rendered. The image page also lists links to the
 * people who refer to the exhibit.
 */
using System.Text;

using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Utility;

namespace GedSite.ExhibitHandlers;

class ImageLink : ImageHandler {
	private readonly string _referencesPrefix;

	private ImageExhibit? _imageExhibit;

	public ImageLink(OutputContext outputContext, FileCopier fileCopier)
		: base(outputContext, fileCopier) {
		_referencesPrefix = outputContext.PropertiesContext.GetStringsValue("strings-exhibits.references-prefix");
	}

	public override void Render(HtmlBuilder html, bool isFirst, IHasExhibits parent, IHasExhibits parentForLinks) {
		if (!Exhibit.IsExternal) {
			log.Error(kNoExternalFile, Exhibit);
			return;
		}

		_imageExhibit = Exhibit as ImageExhibit;
		var href = MakeImagePage();
		html.TagOpen("a", HtmlUtility.GetAttribute("href", href));
		// The icon is picked from the site file name, and the caption, after exhibit text
		// preparation, becomes the title tooltip.
		html.Tag("img", string.Empty, HtmlUtility.GetAttribute("alt", string.Empty), HtmlUtility.GetAttribute("src", GedSitePaths.StylesFolderHRef + GedIcon.GetIconFilename(SiteFileName)), HtmlUtility.GetTitleAttribute(PrepareExhibitText(_imageExhibit!.Caption(outputContext.CaptionPreference))));
		html.TagClose();
		outputContext.AddExhibit(this, href, parent);
	}

	private string MakeImagePage() {
		string result;
		var nameExhibit = string.Format(GedSitePaths.ExhibitPageNameFormat, _imageExhibit!.ID);
		var pathExhibit = Path.Combine(linkedPagesFolderPath, nameExhibit);
		if (!File.Exists(pathExhibit)) {
			int saveContextId = outputContext.CitationContextId;
			var saveReferences = outputContext.CitationReferences;
			// Pushed before the try so the pop in finally always has a matching push.
			outputContext.SubjectPush(null);

			try {
				outputContext.CitationReferences = new(outputContext.CitationRepositories);
				// A fresh reference list and a context id of -1 give the image page its own
				// citation numbering; the saved values are put back afterwards.
				outputContext.CitationContextId = -1;

				log.Info(kCreatingExhibitPageFormat, nameExhibit);
				var image = _imageExhibit.ToHtmlImage(outputContext.CaptionPreference);
				image.ReferenceLinks = GetRefererLinks();
				image.HRef = GedSitePaths.ExhibitFolderHRef + SiteFileName;
				image.FullSizeHRef = image.HRef;
				image.ImageMapLinkResolver = LinkResolver;
				image.Caption = PrepareExhibitText(image.Caption);
				image.Note = PrepareExhibitText(image.Note);
				Page page = new(outputContext) {
					PageSet = outputContext.PageSets["pageset-imagepage"],
					Title = HtmlUtility.GetPageTitleValue(image.Caption),
					FileName = nameExhibit,
					Image = image,
				};
				page.ExtraHead += outputContext.CanonicalUrl.GetLink(GedSitePaths.ExhibitPagesFolderName, page.FileName);
				UserItemPage.EmitCitationList(outputContext, page);
				page.PageSet.RenderPage(page);
				FileUtility.WriteAllText(pathExhibit, page.Html.StringBuilder!);
			} finally {
				outputContext.CitationContextId = saveContextId;
				outputContext.CitationReferences = saveReferences;
				outputContext.SubjectPop();
			}
		} else {
			log.Debug(kExhibitPageExistsFormat, nameExhibit);
		}

		result = GedSitePaths.ExhibitPagesFolderHRef + nameExhibit;

		return result;
	}

	/// <summary>
	/// Persons referring directly and participants of referring tags are listed in referer order.
	/// With a prefix P and two linkable persons A and B, the text is P followed by a link to A,
	/// then a comma and a link to B.
	/// </summary>
	private string GetRefererLinks() {
		if (Exhibit.Referers != null) {
			StringBuilder sb = new();
			string prefix = _referencesPrefix;
			for (int i = 0; i < Exhibit.Referers.Count; i++) {
				var referer = Exhibit.Referers[i];
				if (referer is Person) {
					var person = referer as Person;
					prefix = AddRefererLink(sb, prefix, person!);
				} else if (referer is Tag) {
					var tag = referer as Tag;
					for (int j = 0; j < tag!.Participants.Count; j++) {
						var participant = tag.Participants[j];
						prefix = AddRefererLink(sb, prefix, participant.Person);
					}
				}
			}

			return sb.ToString();
		}

		return string.Empty;
	}

	/// <summary>
	/// A person is skipped unless marked included and given a non-empty href. The returned comma
	/// becomes the prefix for every later link, while a skipped person leaves the prefix unchanged,
	/// so the references prefix always precedes the first written link.
	/// </summary>
	private string AddRefererLink(StringBuilder sb, string prefix, Person person) {
		if (person.Included == PersonIncluded.Yes) {
			var text = person.Name.Format(null);
			var href = outputContext.PersonLink.GetFullHRef(person.ID);
			if (!string.IsNullOrEmpty(href)) {
				sb.Append(prefix).Append(' ');
				sb.Append($"<a href=\"{href}\">{text}</a>");
				return ",";
			}
		}

		return prefix;
	}
}
