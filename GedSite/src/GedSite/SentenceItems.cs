using CalnoVia.Genealogy;
using CalnoVia.Properties;
using CalnoVia.Utility;
using CalnoVia.VariableFormatter;
using System.Reflection;

namespace GedSite
{
    /// <summary>
    /// Wraps the details of obtaining a sentence for an event/tag.
    /// </summary>
    internal class SentenceItems
    {
        private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);

        /// <summary>
        /// Items to return if there is no template.
        /// </summary>
        private readonly List<IEmitter> _noItems;

        /// <summary>
        /// The output context.
        /// </summary>
        private readonly OutputContext _outputContext;

        /// <summary>
        /// Properties context.
        /// </summary>
        private readonly PropertiesContext _pc;

        /// <summary>
        /// The parsed default sentence, if any.
        /// </summary>
        private List<IEmitter>? _defaultSentenceItems;

        /// <summary>
        /// The default sentence template, if any.
        /// </summary>
        private string? _defaultSentenceTemplate;

        /// <summary>
        /// Function to retrieve the template for the event/tag.
        /// </summary>
        private TemplateGetter getTemplate = null!;

        /// <summary>
        /// Function to retrieve the parsed items for the event/tag.
        /// </summary>
        private ItemsGetter getItems = null!;

        /// <summary>
        /// Initializes the SentenceItems by determining where each value is to be provided.
        /// </summary>
        /// <param name="outputContext">The output's context.</param>
        public SentenceItems(OutputContext outputContext)
        {
            _outputContext = outputContext;
            _pc = outputContext.PropertiesContext;
            // A template made only of an end emitter; it is returned when no sentence items are
            // found.
            _noItems = [
                new EmitEnd(),
            ];
            Initialize();
        }

        /// <summary>
        /// Returns the parsed sentence items for the event/tag.
        /// </summary>
        public List<IEmitter> GetItems(Person subject, Tag tag, Participant participant)
        {
            var items = getItems(subject, tag, participant);
            // Falls back to _noItems whenever the chosen getter returns null, for example when
            // "default" is missing from format.tag-sentence and no role matches.
            return items ?? _noItems;
        }

        /// <summary>
        /// Returns the template for the specified event/tag.
        /// </summary>
        public string GetTemplate(Person subject, Tag tag, Participant participant)
        {
            return getTemplate(subject, tag, participant);
        }

        /// <summary>
        /// Reads format.tag-sentence to determine which parts are available and sets up the delegate to be used
        /// for getting the proper sentence for the event/tag.
        /// </summary>
        private void Initialize()
        {
            // Starts empty so the default getters never return null, even when "default" is not in
            // format.tag-sentence.
            _defaultSentenceTemplate = string.Empty;

            var tagSettings = _pc.File.GetValueString("format.tag-sentence");

            // format.tag-sentence is matched by substring, so it can name both "default" and
            // "from-tag".
            if (tagSettings.Contains("default"))
            {
                _defaultSentenceTemplate = _pc.File.GetValueString("format.default-sentence");
                var sentenceTemplate = new RoleTemplate(_defaultSentenceTemplate);
                _defaultSentenceItems = sentenceTemplate.GetItems(_outputContext.Parser);
            }

            // With "from-tag", every tag uses its own sentence; otherwise the default sentence is
            // used, except for occupation and education tags.
            if (tagSettings.Contains("from-tag"))
            {
                getItems = GetTagItems;
                getTemplate = GetTagTemplate;
            }
            else
            {
                getItems = GetDefaultItems;
                getTemplate = GetDefaultTemplate;
            }
        }

        private List<IEmitter>? GetDefaultItems(Person subject, Tag tag, Participant participant)
        {
            // Occupation and education tags always use their tag-specific sentence, even in
            // default mode.
            if (tag.TagType.Group == TagGroup.OccupationAndEducation)
            {
                return GetTagItems(subject, tag, participant);
            }

            return _defaultSentenceItems;
        }

        private string GetDefaultTemplate(Person subject, Tag tag, Participant participant)
        {
            if (tag.TagType.Group == TagGroup.OccupationAndEducation)
            {
                return GetTagTemplate(subject, tag, participant);
            }

            return _defaultSentenceTemplate!;
        }

        private string GetTagTemplate(Person subject, Tag tag, Participant participant)
        {
            // If present, the LocalSentenceParser will contain the parser for a stylesite-local sentence
            // configuration for this tag type.
            string? localSentence = null;
            // A participant's own sentence is used only when a local sentence parser is
            // configured.
            if (_outputContext.LocalSentenceParser is not null)
            {
                localSentence = participant.Sentence;
            }

            if (string.IsNullOrEmpty(localSentence))
            {
                // Use a .ged role
                var role = _outputContext.GetRole(tag, participant);
                if (role is not null)
                {
                    var template = role.GetSentenceByGender(subject.Gender);
                    return template.Template;
                }
                // Use default
                return _defaultSentenceTemplate!;
            }

            // Sentence from local Sentences.xml file
            return localSentence;
        }

        private List<IEmitter>? GetTagItems(Person subject, Tag tag, Participant participant)
        {
            // If present, the LocalSentenceParser will contain the parser for a stylesite-local sentence
            // configuration for this tag type.
            var local = GetLocalSentenceItems(participant);
            if (local is not null)
            {
                return local;
            }

            Role? role = _outputContext.GetRole(tag, participant);
            if (role is not null)
            {
                IRoleTemplate template = role.GetSentenceByGender(subject.Gender);

                // Roles that come from GEDCOM are parsed with the global sentence parser; all
                // other roles use the output parser.
                if (role.IsFromGedcom)
                {
                    return template.GetItems(_outputContext.GlobalSentenceParser!);
                }

                return template.GetItems(_outputContext.Parser);
            }

            // Only use tag default
            return _defaultSentenceItems;
        }

        private List<IEmitter>? GetLocalSentenceItems(Participant participant)
        {
            // If present, the LocalSentenceParser will contain the parser for a stylesite-local sentence
            // configuration for this tag type.
            if (_outputContext.LocalSentenceParser is null)
            {
                return null;
            }

            List<IEmitter>? localItems = null;

            // With no sentence text on the participant this returns null, so the caller moves on
            // to the role sentence.
            if (!string.IsNullOrEmpty(participant.Sentence))
            {
                try
                {
                    localItems = _outputContext.LocalSentenceParser.ParseFormat(participant.Sentence);
                    return localItems;
                }
                catch (UnbalancedException ex)
                {
                    // Known parse errors are logged and give null, so the caller falls back to the
                    // role or default sentence; any other exception is logged and rethrown.
                    log.Error("{2} sentence for ID #{3}: " + GedSiteConstants.SentenceUnbalancedCharacters, ex.Message, participant.Sentence, Database.SourceApplication, participant.Person.ID.ToString("N0"));
                }
                catch (UnsupportedException ex)
                {
                    log.Error("{2} sentence for ID #{3}: " + GedSiteConstants.SentenceUnsupported, ex.Message, participant.Sentence, Database.SourceApplication, participant.Person.ID.ToString("N0"));
                }
                catch (ParserException ex)
                {
                    log.Error("{2} sentence for ID #{3}: " + GedSiteConstants.SentenceParseError, ex.Message, participant.Sentence, Database.SourceApplication, participant.Person.ID.ToString("N0"));
                }
                catch (Exception ex)
                {
                    log.Error("{2} sentence for ID #{3}: " + GedSiteConstants.SentenceFormatError, ex.Message, participant.Sentence, Database.SourceApplication, participant.Person.ID.ToString("N0"));
                    throw;
                }
            }

            return localItems;
        }

        private delegate List<IEmitter>? ItemsGetter(Person subject, Tag tag, Participant participant);

        private delegate string TemplateGetter(Person subject, Tag tag, Participant participant);
    }
}
