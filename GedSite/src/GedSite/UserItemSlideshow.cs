/*
 * Builds a jQuery Cycle image slideshow from the image files in a configured output folder.
 * EmitContent first calls Initialize, which reads every setting into fields and gives up when the
 * folder holds no images. It then adds the plugin scripts and a document-ready script to the page,
 * and writes the HTML. The script and the markup must agree on ids built from HtmlID:
 * "show"+HtmlID for the image box, HtmlID+"thumbs" for the pager list, and HtmlID plus top/bot
 * plus prev/play/next for the buttons.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Xml;

using CalnoVia.Html;
using CalnoVia.Imaging;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Utility;

namespace GedSite
{

  class UserItemSlideshow : UserItem
  {
    private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);

    private const string kHasSlideshowFiles = "SiteHasSlideshowFiles";
    /// <summary>
    /// Horizontal space added to each thumbnail column when Initialize sizes the pager list.
    /// </summary>
    public const int kThumbMarginPadding = 8;

    private string _folder;
    private string _folderPath;
    private List<string> _files;
    private int _thumbWidth;
    private int _thumbHeight;
    private int _imageWidth;
    private int _imageHeight;
    private string _thumbnailsPosition;
    private bool _showThumbnails;
    private int _listWidth;
    private bool _showTitle;
    private bool _showCaption;
    private int _captionHeight;
    private string _controlLocation;
    private string _cssClass;

    public UserItemSlideshow(OutputContext oc, PropertiesContext pc, XmlElement element, int id)
      : base(oc, pc, element, id)
    {
    }
  
    /// <summary>
    /// Initialize must run first because every later step reads the fields it fills. If there are
    /// no images, neither the page nor the HTML is touched.
    /// </summary>
    public override void EmitContent(Page page, HtmlBuilder html)
    {
      if (!Initialize())
      {
        return;
      }

      AdjustPage(page);

      EmitSlideshow(html);
    }

    private void AdjustPage(Page page)
    {
      AddScriptFiles(page);
      AddReadyScript(page);
    }

    private void AddReadyScript(Page page)
    {
      var s = new StringBuilder();

      // Targets the slide box that EmitImages writes with id "show"+HtmlID.
      s.Append("$('#show").Append(HtmlID).Append("').children().css('overflow','hidden');");

      // The selector looks inside the container div with id HtmlID, where EmitControls writes the
      // control divs; the script shows them unless the location is "none".
      if (!_controlLocation.Equals("none"))
      {
        s.Append($"$('#{HtmlID} .{"gs-slideshow-controls"}').show();");
      }

      s.Append("$('#show").Append(HtmlID).Append("')");

      s.Append(".cycle({");

      string parameters = 
        _pc.File.GetValueString(_valueElement, "item-slideshow-main.parameters");

      // The comma goes in only when user parameters exist, and cleartypeNoBg always follows, so
      // each later ", name value" piece always has an item before it.
      s.Append(parameters)
        .Append(parameters.Length > 0 ? "," : "")
        .Append("cleartypeNoBg:true");
      
      int timeoutVal = _pc.File.GetValueInt(_valueElement,
        "item-slideshow-main.time-per-slide", false);
      
      // Skipped when the user parameters already set timeout, so the user's value wins.
      s.Append(GetCycleParameter(parameters, "timeout:", timeoutVal.ToString()));

      string prevButton = "";
      string playButton = "";
      string nextButton = "";

      // The pager points at the empty list from EmitThumbUL; each pager anchor gets the thumbnail
      // width and height.
      if (_showThumbnails)
      {
        s.Append(", pager: '#").Append(HtmlID).Append("thumbs'")
         .Append(", pagerAnchorBuilder: function(idx, slide) { ")

         .Append("return ss.divAnchorBuilder(idx,slide,")
         .Append(_thumbWidth)
         .Append(',')
         .Append(_thumbHeight)
         .Append(");}");
      }

      // These selectors match the button ids from EmitControlButton. In "top-bottom" each one gets
      // a top and a bottom selector, joined by the comma delimiter.
      if (_controlLocation.Equals("top") || _controlLocation.Equals("top-bottom"))
      {
        prevButton = "#" + HtmlID + "topprev";
        playButton = "#" + HtmlID + "topplay";
        nextButton = "#" + HtmlID + "topnext";
      }
      if (_controlLocation.Equals("bottom") || _controlLocation.Equals("top-bottom"))
      {
        prevButton = prevButton.AppendWithDelimiter(",", "#" + HtmlID + "botprev");
        playButton = playButton.AppendWithDelimiter(",", "#" + HtmlID + "botplay");
        nextButton = nextButton.AppendWithDelimiter(",", "#" + HtmlID + "botnext");
      }
      // Prev and next are filled in the same branches, so testing prev covers both.
      if (prevButton.Length > 0)
      {
        s.Append(", prev:'").Append(prevButton).Append('\'');
        s.Append(", next:'").Append(nextButton).Append('\'');
      }

      // if there are play and stop buttons, pause will be set through click event, below. 
      if (playButton.IsNullOrEmpty())
      {
        s.Append(GetCycleParameter(parameters, "pause:", 
          _pc.File.GetValueBoolean(_valueElement, 
          "item-slideshow-main.pause-on-hover", false).ZeroOrOne()));
      }

      s.Append("})");

      // Without auto-start the slideshow is paused as soon as it is created.
      if (!_pc.File.GetValueBoolean(_valueElement, 
        "item-slideshow-main.auto-start", false))
      {
        s.Append(".cycle('pause')");
      }
      s.Append(';');

      // The handler swaps the icon classes and reads cyclePause on the slide box to choose between
      // resume and pause.
      if (playButton.Length > 0)
      {
        s.Append("$('").Append(playButton).Append("').click( function() {");
        s.Append("$('").Append(playButton).Append("').toggleClass('iconplay iconpause');");
        s.Append("if ($('#show").Append(HtmlID).Append("')[0].cyclePause) {");
        s.Append("$('#show").Append(HtmlID).Append("').cycle('resume', true);");
        s.Append("} else {");
        s.Append("$('#show").Append(HtmlID).Append("').cycle('pause');");
        s.Append("};");
        s.Append("});");
      }
      // Appended, not replaced, so several slideshows on one page each add their own script.
      page.ExtraDocumentReady += s.ToString();
    }
    private void EmitSlideshow(HtmlBuilder html)
    {
      html.TagOpenStart("div")
        .AttributeId(HtmlID.AsSpan())
        .AttributeStart("class".AsSpan(), "gs-slideshow-container".AsSpan())
        .AttributeAdd(_cssClass.AsSpan(), " ")
        .AttributeAdd(GetAlignClass("gs-slideshow-", "item.align").AsSpan(), " ")
        .AttributeEnd(GetClearClass("item.clear").AsSpan(), " ")
        .TagOpenEnd();

      // Fixed order: title, top controls, thumbnail list, slides, bottom controls.
      EmitTitle(html);
      EmitControls(html, true);
      EmitThumbUL(html);
      EmitImages(html);
      EmitControls(html, false);

      html.TagClose();
    }

    private void EmitThumbUL(HtmlBuilder html)
    {
      if (_showThumbnails)
      {
        string thumbposClass = "gs-slideshow-thumbs-" + _thumbnailsPosition;
        // The list is left empty here and filled by the pager in the ready script.
        html.Append($"<ul id=\"{HtmlID}thumbs\" class=\"{"gs-slideshow-thumbs"} {thumbposClass}\"");
        html.Append($" style=\"width:{_listWidth}px;\"></ul>");
      }
    }

    private void EmitCaption(HtmlBuilder html, string filepath)
    {
      if (!_showCaption)
      {
        return;
      }
      // Reads the caption from each image's own metadata. No div is written when the caption is
      // empty.
      var imageMetadata = new ImageMetadata(filepath);
      if (imageMetadata == null || imageMetadata.Caption.IsNullOrEmpty())
      {
        return;
      }
      html.TagOpenStart("div")
        .AttributeClass("gs-slideshow-caption".AsSpan())
        .TagOpenEnd()
        .Append(imageMetadata.Caption)
        .TagClose();
    }

    /// <summary>
    /// Runs once for the top and once for the bottom. Each call writes only if the configured
    /// location includes that side.
    /// </summary>
    private void EmitControls(HtmlBuilder html, bool top)
    {
      if (top && _controlLocation.Equals("top") == false &&
         _controlLocation.Equals("top-bottom") == false)
      {
        return;
      }

      if (!top && _controlLocation.Equals("bottom") == false &&
         _controlLocation.Equals("top-bottom") == false)
      {
        return;
      }

      html.TagOpenStart("div")
        .AttributeStart("class".AsSpan(), "gs-slideshow-controls".AsSpan())
        .AttributeEnd((top ? "gs-slideshow-controls-top" : "gs-slideshow-controls-bot").AsSpan(), " ")
        .TagOpenEnd();
        
        EmitControlButton(html, top, "prev");
        EmitControlButton(html, top, "play");
        EmitControlButton(html, top, "next");
      html.TagClose();
    }

    private void EmitControlButton(HtmlBuilder html, bool top, string button)
    {
      // For an HtmlID of "s3", the top prev button gets id "s3topprev" and class "icon iconprev".
      // The play button gets class "iconpause", which the click handler toggles.
      html.TagOpenStart("button")
        .AttributeStart("id".AsSpan(), HtmlID.AsSpan())
        .Append(top ? "top" : "bot")
        .Append(button)
        .AttributeEnd()
        
        .AttributeStart("class".AsSpan(), "icon".AsSpan())
        .Append(' ')
        .Append("icon")
        .Append(button.Equals("play") ? "pause" : button)
        .AttributeEnd()
        .TagOpenEnd()
        .TagClose();
    }
    private void EmitImages(HtmlBuilder html)
    {
      int divWidth = _imageWidth + 2; // 2 is for the border.
      // For example, 400×300 images with a 40 px caption give a 402×342 box; the caption height is
      // 0 when captions are off.
      int divHeight = _imageHeight + 2 + _captionHeight;
      html.TagOpenStart("div")
        .AttributeStart("id".AsSpan(), "show".AsSpan())
        .Append(HtmlID)
        .AttributeEnd()

        .AttributeClass("gs-slideshow".AsSpan())

        .AttributeStart("style".AsSpan(), "width:".AsSpan())
        .Append(divWidth)
        .Append("px;")
        .Append("height:")
        .Append(divHeight)
        .Append("px;")
        .AttributeEnd()
        .TagOpenEnd();

      for (int i = 0; i < _files.Count; i++)
      {
        EmitImage(html, _files[i], i == 0);
      }

      html.TagClose();
    }

    private void EmitImage(HtmlBuilder html, string file, bool isFirst)
    {
      // Only the first slide is visible before the script runs.
      html.TagOpenStart("div")
        .AttributeStyle(isFirst ? "".AsSpan() : "display:none".AsSpan())
        .TagOpenEnd();

      string src = _pc.Paths.RelativeUrl(file);
      html.TagOpenStart("img")
        .Append(" alt=\"\"")
        .AttributeSrc(src.AsSpan())
        .AttributeStart("style".AsSpan(), "width:".AsSpan())
        .Append(_imageWidth)
        .Append("px;")
        .Append("height:")
        .Append(_imageHeight)
        .Append("px;")
        .AttributeEnd()
        .TagOpenEnd();
        
        EmitCaption(html, file);
      
      html.TagClose();
    }

    private void EmitTitle(HtmlBuilder html)
    {
      if (!_showTitle)
      {
        return;
      }

      html.TagOpenStart("div")
        .AttributeClass("gs-slideshow-title".AsSpan())
        .TagOpenEnd()
        .Append(GetTitle())
        .TagClose();
    }

    /// <summary>
    /// Adds the option only when the user parameters do not already name it, ignoring case. For
    /// example, parameters "fx:'fade',timeout:3000" make the timeout call return an empty string.
    /// Otherwise a timeout of 5000 becomes ", timeout: 5000", and a value of "none" becomes "0".
    /// </summary>
    private static string GetCycleParameter(string parameters, string name, string value)
    {
      value = value.ToLower();
      if (parameters.IndexOf(name, StringComparison.OrdinalIgnoreCase) == -1)
      {
        if (value.Equals("none"))
        {
          value = "0";
        }
        return ", " + name + " " + value;
      }
      return string.Empty;
    }

    /// <summary>
    /// The paths are sorted before filtering, so slide order follows the file paths. Any failure is
    /// logged and gives an empty list, which makes Initialize return false.
    /// </summary>
    private List<string> GetFiles()
    {
      try
      {
        var files = Directory.GetFiles(_folderPath);
        Array.Sort(files);
        var list = files.Where(f => IsImageFile(f)).ToList();
        return list;
      }
      catch (Exception e)
      {
        log.Error("Unable to process input folder '" + _folder + "': " + e.Message);
        return new List<string>();
      }
    }

    private static bool IsImageFile(string f)
    {
      // Lowercased so that, for example, ".JPG" still matches.
      string ext = Path.GetExtension(f).ToLower();
      return ext == ".jpg" ||
        ext == ".jpeg" ||
        ext == ".png" ||
        ext == ".gif";
    }

    /// <summary>
    /// Returns false before reading any other setting when no images are found.
    /// </summary>
    private bool Initialize()
    {
      _folder = _pc.File.GetValueString(_valueElement, "item.user-folder");
      _folderPath = _pc.Paths.OutputFolder(_folder);
      _files = GetFiles();
      if (_files.Count == 0)
      {
        return false;
      }
      _showTitle = _pc.File.GetValueBoolean(_valueElement,
        "item.show-title", false);
      _showCaption = _pc.File.GetValueBoolean(_valueElement, 
        "item-slideshow-main.show-image-caption", false);
      _captionHeight = _pc.File.GetValueInt(_valueElement,
        "item-slideshow-main.caption-height", false);
      if(!_showCaption)
      {
        _captionHeight = 0;
      }
      _controlLocation = _pc.File.GetValueString(_valueElement,
        "item-slideshow-main.control-location");
      _imageWidth = _pc.File.GetValueInt(_valueElement,
        "item-slideshow-main.width", false);
      _imageHeight = _pc.File.GetValueInt(_valueElement,
        "item-slideshow-main.height", false);
      _thumbnailsPosition = _pc.File.GetValueString(_valueElement,
        "item-slideshow-thumbnails.thumbnails-position");
      _showThumbnails = !_thumbnailsPosition.Equals("none");
      _thumbHeight = _pc.File.GetValueInt(_valueElement,
        "item-slideshow-thumbnails.thumb-height", false);
      _thumbWidth = _pc.File.GetValueInt(_valueElement,
        "item-slideshow-thumbnails.thumb-width", false);
      _listWidth = _pc.File.GetValueInt(_valueElement,
        "item-slideshow-thumbnails.list-columns", false);
      // The pager list width is columns × (thumb width + padding). For example, 3 columns of 60 px
      // thumbnails give 3 × 68 = 204 px.
      _listWidth = _listWidth * (_thumbWidth + kThumbMarginPadding);
      _cssClass = _pc.File.GetValueString(_valueElement, "item.css-class");
      return true;
    }

    private void AddScriptFiles(Page page)
    {
      // The page property makes the script tags go in once per page, however many slideshows it
      // holds.
      if (page.GetPropertyBoolean(kHasSlideshowFiles))
      {
        return;
      }
      page.SetProperty(kHasSlideshowFiles, "1");
      var scriptNames = new string[]    
      {
        "jquery.cycle.all.min.js",
        "jquery.easing.min.js"
      };

      // The build stamp is added as a query string, so the script URL changes whenever the stamp
      // changes.
      page.ExtraJavaScript += HtmlUtility.GetScriptTag(GedSitePaths.JavascriptFolderHRef
        + scriptNames[0] + "?s=" + _oc.BuildStamp, "");
      page.ExtraJavaScript += HtmlUtility.GetScriptTag(GedSitePaths.JavascriptFolderHRef
        + scriptNames[1] + "?s=" + _oc.BuildStamp, "");
    }
  }
}
