/*
 * Turns a group of people into a schema.org JSON-LD object by writing raw characters to a
 * TextWriter. The constructor reads the publish base URL once and makes sure it ends in a slash.
 * AddPeople then writes the context. A single person's properties go straight into the outer
 * object, while two or more go into a @graph array of Person objects. Private helpers write each
 * key/value pair and add the leading comma themselves unless told the pair is first, so callers
 * must track which pair opens an object. Details beyond id, name and gender are written only for
 * people whose Limited value is PersonLimited.False.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalnoVia.Genealogy;
using CalnoVia.Text;
using CalnoVia.Utility;

namespace GedSite {

    /// <summary>
    /// Create JSON+LD for a Person.
    /// </summary>
    internal class JsonLd {

        /* ============================================================== Fields */

        private OutputContext outputContext;
        /// <summary>
        /// Base URL for the url property, kept with a trailing slash. It is null or empty when not
        /// configured, and then no url is written.
        /// </summary>
        private string _canonical;

        /* ======================================================= Constructor */

        public JsonLd(OutputContext outputContext) { 
            this.outputContext = outputContext;
            _canonical = outputContext.PropertiesContext.File.GetValueString("publish.base-url");
            // The slash is added only when it is missing, so WriteUrl can append a path directly.
            // For example a base ending in 'site' becomes 'site/', and one already ending in '/'
            // is kept as is.
            if(!_canonical.IsNullOrEmpty()) {
                if(!_canonical.EndsWith("/", StringComparison.Ordinal)) {
                    _canonical = _canonical + '/';
                }
            }
        }
        
        /* =================================================== Internal methods */

        internal void AddPeople(TextWriter writer, IGrouping<int, Person> people) {
            // cnt counts the persons written so far. It only decides whether a comma separates one
            // Person object from the previous one.
            int cnt = 0;
            // With one person, the Person properties sit in the outer object next to @context.
            // With more, each becomes its own object in a @graph array; two people give
            // {"@context":...,"@graph":[{...},{...}]}.
            bool multiples = people.Count() > 1;
            writer.Write('{');
            WriteKeyAndString(writer, "@context", "https://schema.org", true);
            writer.Write(',');
            if(multiples) {
                WriteKey(writer, "@graph");
                writer.Write('[');
            }
            foreach(Person person in people) {
                if(cnt > 0) {
                    writer.Write(',');
                }
                if(multiples) {
                    writer.Write('{');
                }
                // @type is passed first=true because it opens either the outer object (after the
                // comma written above) or a new graph object. Every later pair writes its own
                // leading comma.
                WriteKeyAndString(writer, "@type", "Person", true);
                WriteKeyAndString(writer, "id", person.ID.ToString(), false);
                WriteKeyAndString(writer, "name", person.Name.Format(), false);
                // Gender is written only for the codes 'F' and 'M'; any other value leaves the key
                // out.
                if(person.Gender == 'F') {
                    WriteKeyAndString(writer, "gender", "Female", false);
                } else if(person.Gender == 'M') {
                    WriteKeyAndString(writer, "gender", "Male", false);
                }
                // Other names, events and parents are written only for people whose Limited value
                // is PersonLimited.False. For other people, only id, name, gender and url can
                // appear.
                if(person.Limited == PersonLimited.False) {
                    AddOtherNames(writer, person);
                    WriteEventDateAndPlace(writer, "birth", person.Birth);
                    WriteEventDateAndPlace(writer, "death", person.Death);
                    // Each parent key is written only when that parent and its name exist. The
                    // value is the parent's formatted name, not an id.
                    string? parent = person.Father?.Name?.Format(); 
                    if(parent != null) {
                        WriteKeyAndString(writer, "father", parent, false);
                    }
                    parent = person.Mother?.Name?.Format(); 
                    if(parent != null) {
                        WriteKeyAndString(writer, "mother", parent, false);
                    }
                }
                // The url property needs the configured base URL; without one it is omitted.
                if(!string.IsNullOrEmpty(_canonical)) {
                    WriteUrl(writer, person);
                }
                if(multiples) {
                    writer.Write('}');
                }
                ++cnt;
            }
            if(multiples) {
                writer.Write(']');
            }
            writer.Write('}');
        }

        /// <summary>
        /// GetOtherNames returns null rather than an empty list, so additionalName is written only
        /// when at least one name was found.
        /// </summary>
        private void AddOtherNames(TextWriter writer, Person person) {
            List<TagName>? names = GetOtherNames(person);
            if(names == null) {
                return;
            }
            WriteOtherNames(writer, names);
        }

        /// <summary>
        /// Collects the person's name tags where the person is not the primary participant and the
        /// output's person filter allows the tag to be shown. The list is created on the first
        /// match, so null means none.
        /// </summary>
        private List<TagName>? GetOtherNames(Person person) {
            List<TagName>? names = null;
            for(int i = 0; i < person.Tags.Count; ++i) {
                TagName? tagName = person.Tags[i] as TagName;
                if(tagName != null) {
                    Participant participant = tagName.Participants.Get(person);
                    if(!participant.IsPrimary && outputContext.PersonFilter.ShowTag(participant, tagName)) {
                        names ??= new List<TagName>();
                        names.Add(tagName);
                    }
                }
            }
            return names;
        }

        /// <summary>
        /// Writes its own leading comma, since it always follows earlier keys. A single name is a
        /// bare string, and two or more become an array such as ["A","B"].
        /// </summary>
        private void WriteOtherNames(System.IO.TextWriter writer, List<TagName> names) {
            writer.Write(',');
            WriteKey(writer, "additionalName");
            bool multiples = names.Count > 1;
            if(multiples) {
                writer.Write('[');
            }
            for(int n = 0; n < names.Count; ++n) {
                if(n > 0) {
                    writer.Write(',');
                }
                WriteString(writer, names[n].Format());
            }
            if(multiples) {
                writer.Write(']');
            }
        }

        /// <summary>
        /// Builds the url by dropping the first three characters of the person's full link and
        /// appending the rest to the base URL. For example base 'B/' and link 'xyzpeople/p1.html'
        /// give 'B/people/p1.html'. Links of three characters or fewer write nothing.
        /// </summary>
        private void WriteUrl(System.IO.TextWriter writer, Person person) {
            string? href = outputContext.PersonLink.GetFullHRef(person.ID);
            if(!href.IsNullOrEmpty() && href.Length > 3) {
                WriteKeyAndString(writer, "url", _canonical +href.Substring(3), false);
            }
        }

        /// <summary>
        /// Write a date and place for an event.
        /// </summary>
        /// <param name="prefix">For example, birth or death</param>
        /// <param name="tagEvent">For example Birth or Death</param>
        private void WriteEventDateAndPlace(TextWriter writer, string prefix, TagEvent? tagEvent) {
            // A missing event writes nothing. Date and place are checked separately, so either can
            // appear without the other.
            if(tagEvent == null) {
                return;
            }
            // Only regular dates are written, as both a formatted date and its year, under keys
            // built from the prefix such as birthDate and birthYear.
            if(tagEvent.Date != null && tagEvent.Date.IsRegular) {
                WriteKeyAndString(writer, prefix + "Date", tagEvent.Date.Format(), false);
                WriteKeyAndString(writer, prefix + "Year", tagEvent.Date.Year.ToString(), false);
            }
            if(tagEvent.Place != null) {
                WriteKeyAndString(writer, prefix + "Place", tagEvent.Place.Format(), false);
            }
        }

        /// <summary>
        /// Write a key-and-string pair. This will put a comma before the key unless first is True.
        /// </summary>
        /// <param name="writer">Target</param>
        private void WriteKeyAndString(TextWriter writer, string key, string s, bool first) {
            // Every pair except the first in an object needs a separating comma, so passing first
            // wrongly yields invalid JSON.
            if(!first) {
                writer.Write(',');
            }
            WriteKey(writer, key);
            WriteString(writer, s);
        }

        /// <summary>
        /// Write a quoted key followed by colon.
        /// </summary>
        /// <param name="writer">Target</param>
        private void WriteKey(TextWriter writer, string key) {
            WriteString(writer, key);
            writer.Write(':');
        }

        /// <summary>
        /// Write a quoted string. If the string contains any double quotes, they are escaped.
        /// </summary>
        /// <param name="writer">Target</param>
        private void WriteString(TextWriter writer, string s) {
            // Only double quotes are escaped: He said "hi" becomes "He said \"hi\"". All other
            // characters are written unchanged.
            writer.Write('"');
            if(s.Contains('"')) {
                s = s.Replace("\"", "\\\"");
            }
            writer.Write(s);
            writer.Write('"');
        }
    }
}
