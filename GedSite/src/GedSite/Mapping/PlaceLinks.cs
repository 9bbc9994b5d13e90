/*
 * Builds the HTML links shown next to a place: one anchor per configured map link service, plus an
 * optional link to a generated place-information page. The constructor reads the settings and
 * loads a MapLinkService for each configured key. It then picks the filter delegate that decides
 * which places get map links, and prepares the place page script. GetLinks is called per place and
 * joins both kinds of link into one string. A place page is generated the first time its link is
 * needed, and its href is cached by place ID. Shared citation and subject state on the output
 * context is swapped out while a page is built and restored afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;

using CalnoVia.Utility;
using CalnoVia.Genealogy;
using CalnoVia.Text;
using CalnoVia.Xml;

namespace GedSite.Mapping
{
	public sealed class PlaceLinks : IPlaceLinks
	{
		/// <summary>
		/// Gives the place-information anchor the class "gs-pl-ip", next to the per-service
		/// classes.
		/// </summary>
		private const string					kPlaceInfoClassSuffix = "ip";

		private delegate bool MapLinkFilter(Place place);

		/// <summary>
		/// Set once by InitializeMapLinkFilter; GetLinks calls it for each place to decide whether
		/// any map link is emitted.
		/// </summary>
		private MapLinkFilter					mapLinkFilter;

		private readonly OutputContext			_outputContext;

		private readonly CalnoVia.Properties.PropertiesContext	_propertiesContext;

		private List<MapLinkService>?			_services;

		private readonly bool					_placesWithLatLongOnly;

		private readonly bool					_makePlaceInfoPages;
		private readonly string					_placeInfoLinkText;
		private readonly string					_placeInfoLinkTitle;
		private readonly string					_placeInfoPagesFolderPath;
		/// <summary>
		/// Maps place ID to page href, so each place page is built at most once per instance.
		/// </summary>
		private Dictionary<int, string>?		_placePages;

		private GedSite.ScriptLibrary.IScriptText? _contentScriptInstance;

		private Scripting.ScriptSite?			_scriptSite;

		private readonly GedSite.ScriptLibrary.LatLongPosition	_latLongPosition;

		private readonly GedSite.ScriptLibrary.PlaceNotePosition	_notePosition;

		/// <summary>
		/// When true, a place at event index 2 has the event's place 1 appended to the text sent to
		/// map services.
		/// </summary>
		public bool AddP1toP2			{ get; private set; }

		public int ServiceCount => _services.Count;

		public PlaceLinks(OutputContext outputContext)
		{
			_outputContext = outputContext;
			_propertiesContext = outputContext.PropertiesContext;

			_placesWithLatLongOnly	= _propertiesContext.File.GetValueBoolean("places.only-with-lat-long", false);
			AddP1toP2					= _propertiesContext.File.GetValueBoolean("places.add-p1-to-p2", false);

			_makePlaceInfoPages = _propertiesContext.File.GetValueBoolean("places.place-info-pages", false);
			_placeInfoLinkText			= _propertiesContext.GetStringsValue("strings-places.info-link-text");
			_placeInfoLinkTitle			= _propertiesContext.GetStringsValue("strings-places.info-link-title");
			_placeInfoPagesFolderPath	= outputContext.PropertiesContext.Paths.OutputFolder(GedSitePaths.PlacePagesFolderName);

			_latLongPosition = GetLatLongPosition();
			_notePosition = GetNotePosition();

			// InitializeServices must run before InitializeMapLinkFilter, which chooses its filter
			// from the number of loaded services.
			InitializeServices();
			InitializeMapLinkFilter();
			InitializePageMaker();
		}

		/// <summary>
		/// Each item element names a service by its "k" attribute, e.g. k="abc" resolves
		/// Scripts\MapLinks\abc.xml through the folder set. An unresolved key is logged and
		/// skipped, so ServiceCount can be lower than the item count.
		/// </summary>
		private void InitializeServices()
		{
			_services = new List<MapLinkService>();

			XmlElement? mapLinkServices = _propertiesContext.File.GetValueElement("places.map-link-services");

			// With no map-link-services setting the list stays empty, which later selects the
			// allow-none filter.
			if (mapLinkServices == null)
				return;

			foreach (XmlElement element in mapLinkServices.GetNodeList("item"))
			{
				string key = element.GetAttribute("k");
				string? filePath = GetServiceFilePath("Scripts\\MapLinks", key + ".xml");

				if (!string.IsNullOrEmpty(filePath))
				{
					_services.Add(new MapLinkService(filePath));
				}
				else
				{
					log.Error("No MapLink service definition found for '{0}'", key);
				}
			}
		}

		private string? GetServiceFilePath(string parentFolder, string fileName)
		{
			FolderSet subFolderSet = _propertiesContext.FolderSet.NewFolderSetForSubFolder(parentFolder, false);
			// Resolves the file within the named subfolder of the configured folder set; a null or
			// empty result counts as not found.
			return subFolderSet.GetFilePath(fileName);
		}

		private void InitializeMapLinkFilter()
		{
			// Precedence: no services means no map links at all, then the lat-long-only setting,
			// otherwise every place not explicitly opted out.
			if (_services.Count == 0)
			{
				mapLinkFilter = MapLinkFilterAllowNone;
				return;
			}

			if(_placesWithLatLongOnly)
			{
				mapLinkFilter = MapLinkFilterAllowLatLongOnly;
				return;
			}

			mapLinkFilter = MapLinkFilterAllowAll;
		}

		private bool MapLinkFilterAllowNone(Place _)
		{
			return false;
		}

		private bool MapLinkFilterAllowLatLongOnly(Place place)
		{
			// Checks run in order. A "n" in gs-geo-link (any case) vetoes. Then a non-empty
			// gs-geo-place or a "y" accepts, then coordinates accept. For example, a place with
			// coordinates but gs-geo-link "N" gets no link.
			string gsGeoLink = place.Parts["gs-geo-link"];

			if(gsGeoLink.EqualsIgnoreCase("n"))
			{
				// Link is explicitely off
				return false;
			}

			if(string.IsNullOrEmpty(place.Parts["gs-geo-place"]) == false
				|| gsGeoLink.EqualsIgnoreCase("y"))
			{
				// Link is explicitely on or geocode data is present
				return true;
			}

			if(place.HasLatLong)
			{
				// Lat, Long is present
				return true;
			}

			return false;
		}

		private bool MapLinkFilterAllowAll(Place place)
		{
			// Only an explicit "n" (any case) excludes a place; every other value, including an
			// empty one, allows links.
			if (place.Parts["gs-geo-link"].EqualsIgnoreCase("n"))
			{
				// Link is explicitely off
				return false;
			}

			return true;
		}

		private void InitializePageMaker()
		{
			// The cache and the page script are created up front, so MakePlacePage can use them
			// without checks.
			_placePages = new Dictionary<int, string>();
			_contentScriptInstance = GetPageScript("Place Page");
			_scriptSite = new Scripting.ScriptSite(_propertiesContext, _outputContext.IsXHtml, _outputContext);
		}

		private GedSite.ScriptLibrary.IScriptText? GetPageScript(string scriptFileName)
		{
			CalnoVia.Scripting.PrepareWithTemplate prepareWithTemplate = new CalnoVia.Scripting.PrepareWithTemplate(_propertiesContext.FolderSet, @"Templates\script-file-template.cs");
			return GedSite.Scripting.ScriptManager.GetTextFileScript(GetPageScriptPath(@"Scripts\Content", scriptFileName + ".cs"), prepareWithTemplate);
		}

		private GedSite.ScriptLibrary.PlaceNotePosition GetNotePosition()
		{
			string pos = _propertiesContext.File.GetValueString("places.note-position");

			// A missing or unrecognized value falls back to BelowIndividual.
			return pos switch
			{
				"next-to-exhibits" => GedSite.ScriptLibrary.PlaceNotePosition.NextToExhibits,
				"below-exhibits" => GedSite.ScriptLibrary.PlaceNotePosition.BelowExhibits,
				_ => GedSite.ScriptLibrary.PlaceNotePosition.BelowIndividual,
			};
		}

		private GedSite.ScriptLibrary.LatLongPosition GetLatLongPosition()
		{
			// Any value other than exactly "bottom" gives AtRight.
			return _propertiesContext.File.GetValueString("places.lat-long-position") == "bottom"
				? GedSite.ScriptLibrary.LatLongPosition.AtBottom
				: GedSite.ScriptLibrary.LatLongPosition.AtRight;
		}

		private string? GetPageScriptPath(string parentFolder, string fileName)
		{
			FolderSet subFolderSet = _propertiesContext.FolderSet.NewFolderSetForSubFolder(parentFolder, false);
			return subFolderSet.GetFilePath(fileName);
		}


		public string GetLinks(TagEvent tagEvent, Place place, bool enableLinks, bool enablePlaceInformation)
		{
			// A map link needs the caller's flag and the filter to pass. An info link needs the
			// caller's flag, the place-info-pages setting, and information on the place.
			bool shouldAddMapLink = enableLinks && mapLinkFilter(place);
			bool shouldLinkToInfo = enablePlaceInformation && _makePlaceInfoPages && place.HasInformation();

			if (!shouldLinkToInfo && !shouldAddMapLink)
				return string.Empty;

			var sb = new StringBuilder(256);

			// Map links are appended first because AddPlaceInfoLink passes the text built so far
			// to the place page it creates.
			if (shouldAddMapLink)
				AddMapLinks(sb, tagEvent, place);
			if (shouldLinkToInfo)
				AddPlaceInfoLink(sb, place);

			if (sb.Length > 0)
			{
				// Non-empty markup is bracketed by control character 2 at the start and 1 at the
				// end; empty output stays a plain empty string.
				sb.Append((char)1);
				sb.Insert(0, (char)2);
			}

			return sb.ToString();
		}

		private void AddMapLinks(StringBuilder sb, TagEvent tagEvent, Place place)
		{
			// The place text is URL-encoded once and reused in every service's format.
			string formattedPlace = System.Web.HttpUtility.UrlEncode(GetFormattedPlace(tagEvent, place));

			for (int i = 0; i < _services.Count; i++)
			{
				string href = string.Empty;
				// For each service the href is chosen in order. First the geocode format with {0}
				// = encoded gs-geo-place and {1} = the place. Next the lat/long format with {0}
				// lat, {1} long and {2} place. Last the geocode format with the place in both
				// slots. If none applies, that service gets no anchor.
				string? format = _services[i].GeoCodeHrefFormat;

				// Add option for looking up geo place string

				if (!string.IsNullOrEmpty(format))
				{
					string? geoPlace = place.Parts["gs-geo-place"];

					if (!String.IsNullOrEmpty(geoPlace))
					{
						geoPlace = System.Web.HttpUtility.UrlEncode(geoPlace);
						href = String.Format(format, geoPlace, formattedPlace);
					}
				}

				if (String.IsNullOrEmpty(href))
				{
					// Invariant culture keeps a dot as the decimal separator; the format allows up
					// to 8 decimals, e.g. 51.5 gives "51.5" and -0.123456789 gives "-0.12345679".
					if (place.HasLatLong)
						href = String.Format(_services[i].LatLongHrefFormat,
													place.LatLong.Latitude.ToString("#0.########", System.Globalization.CultureInfo.InvariantCulture),
													place.LatLong.Longitude.ToString("#0.########", System.Globalization.CultureInfo.InvariantCulture),
													formattedPlace);
					else if (!string.IsNullOrEmpty(format))
						href = String.Format(format, formattedPlace, formattedPlace);
				}

				if (!String.IsNullOrEmpty(href))
				{
					// The anchor title is the service name, which is its definition file name
					// without extension.
					sb.Append($"<a class=\"gs-pl gs-pl-{_services[i].ClassSuffix}\" href=\"{href}\" target=\"_top\" title=\"{_services[i].Name}\">{_services[i].LinkText}</a>");
				}
			}
		}

		private string GetFormattedPlace(TagEvent tagEvent, Place place)
		{
			string result = place.Format(null);

			// For example, place 2 formatted "Paris" with place 1 "France" gives "Paris,France"
			// before encoding.
			if (AddP1toP2 && place.EventPlaceIndex == 2)
			{
				Place? previousPlace = tagEvent.Place.GetPlaceByIndex(1);

				if (previousPlace != null)
					result += "," + previousPlace.Format(null);
			}

			return result;
		}

		private void AddPlaceInfoLink(StringBuilder sb, Place place)
		{
			// At this point sb holds only this place's map links, and they are passed to the place
			// page if it is created now.
			string href = GetPlacePageHRef(place, sb.ToString());

			sb.Append($"<a class=\"gs-pl gs-pl-{kPlaceInfoClassSuffix}\" href=\"{href}\" target=\"_top\" title=\"{_placeInfoLinkTitle}\">{_placeInfoLinkText}</a>");
		}

		private string GetPlacePageHRef(Place place, string links)
		{
			// On a cache hit, the links passed in are not used, since the page already exists.
			if (_placePages.TryGetValue(place.ID, out string? pageHRef))
				return pageHRef;

			pageHRef = MakePlacePage(place, links);
			_placePages.Add(place.ID, pageHRef);
			return pageHRef;
		}

		private string MakePlacePage(Place place, string links)
		{
			// The current citation context and references are saved so the finally block can
			// restore them even when building the page fails.
			int citationContextId = _outputContext.CitationContextId;
			CalnoVia.Genealogy.CitationReferences citationReferences = _outputContext.CitationReferences;

			try
			{
				// We have to push things out of the way while making a user page.
				_outputContext.CitationContextId = -1;
				_outputContext.CitationReferences = new CitationReferences(_outputContext.CitationRepositories);
				// Paired with SubjectPop in the finally block; the page is built with no current
				// subject.
				_outputContext.SubjectPush(null);

				string fileName = PlaceLink.GetPageFilename(place.ID);
				string filePath = Path.Combine(_placeInfoPagesFolderPath, fileName);

				// A file that already exists at the path is not rebuilt; only its href is
				// returned.
				if (File.Exists(filePath) == false)
				{
					// Create place information page
					log.Info("Creating place information page {0}", fileName);

					var scriptPlace = new Scripting.ScriptPlace (_outputContext, place, links)
					{
						LatLongPosition = _latLongPosition,
						NotePosition = _notePosition
					};

					var page = new Page(_outputContext)
					{
						PageSet = _outputContext.PageSets["pageset-userpage"],
						Title	= place.Format(null),
						FileName = fileName,
						Place = scriptPlace
					};

					page.ExtraHead = _outputContext.CanonicalUrl.GetLink(GedSitePaths.UserPagesFolderName, page.FileName);

					CalnoVia.Html.HtmlBuilder hb = new CalnoVia.Html.HtmlBuilder();

					// The script context must be applied before EmitHtml, which writes into hb
					// through it.
					Scripting.ScriptManager.ApplyContext(_contentScriptInstance, new Scripting.ScriptContext(_scriptSite, page, hb));
					_contentScriptInstance.EmitHtml();

					// Add built up content to the page
					page.Content.Append(hb.StringBuilder);

					// Add citation list
					UserItemPage.EmitCitationList(_outputContext, page);

					// render and save the page
					PageSet pageSet = (PageSet)page.PageSet;
					// The page set renders the page into page.Html, which is then written to the
					// file.
					pageSet.RenderPage(page);

					FileUtility.WriteAllText(filePath, page.Html.StringBuilder);
				}

				return GedSitePaths.PlacePagesFolderHRef + fileName;
			}
			catch (Exception e)
			{
				// Any failure is rethrown with a prefix and the original exception kept as inner.
				throw new Exception("making place information page: " + e.Message, e);
			}
			finally
			{
				// Restore the state
				_outputContext.CitationContextId = citationContextId;
				_outputContext.CitationReferences = citationReferences;
				_outputContext.SubjectPop();
			}
		}

		private static readonly CalnoVia.Utility.ILogger log = CalnoVia.Utility.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()!);
	}
}
