/*
 * Presents a place to the place page script: name, latitude and longitude and note are read from
 * the place on each access, while the links HTML is fixed at construction.
 */
using CalnoVia.Genealogy;
using GedSite.ScriptLibrary;

namespace GedSite.Scripting
{
    /// <summary>
    /// The place of a place page, as the place page script sees it.
    /// </summary>
    public class ScriptPlace : IScriptPlace
    {
        private readonly OutputContext _outputContext;
        private readonly Place _place;

        public ScriptPlace(OutputContext outputContext, Place place, string linksHtml)
        {
            _outputContext = outputContext;
            _place = place;
            LinksHtml = linksHtml;
        }

        public LatLongPosition LatLongPosition { get; set; }

        public PlaceNotePosition NotePosition { get; set; }

        public string Name => _place.Format();

        public string LinksHtml { get; }

        public string LatLong => _place.HasLatLong ? _place.LatLong.ToString() : string.Empty;

        /// <summary>
        /// The raw note part goes through the output context's text preparation before the script
        /// sees it.
        /// </summary>
        public string Note => _outputContext.PrepareText(_place.Parts[Place.kNote]);
    }
}
