/*
 * Writes a Gendex data file with one pipe-delimited line per selected person: the link to the
 * person's page, surname, formatted name, then date and place of birth and of death.
 * CreateGendexFile creates or overwrites the file and calls WritePerson for each chosen person,
 * which uses AppendEvent for the two events.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using CalnoVia.Genealogy;
using CalnoVia.Utility;

namespace GedSite
{
    internal sealed class Gendex
    {
        private const char kDelimiter = '|';

        private readonly OutputContext _outputContext;

        private readonly IPartsFormat _nameFormatter;
        private readonly GenDateFormat _dateFormat;

        private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());


        public Gendex(OutputContext outputContext)
        {
            _outputContext = outputContext;
            _nameFormatter = new FormatNameForGendex("?", "?");
            _dateFormat = new GenDateFormat("AAA d MMM yyy");
        }

        public void CreateGendexFile(string dataFilePath)
        {
            log.Info("Writing Gendex file to '{0}'", dataFilePath);

            using (var writer = new StreamWriter(dataFilePath))
            {
                foreach (Person person in Database.People)
                {
                    // Only people whose Included value is PersonIncluded.None are written.
                    if (person.Included == PersonIncluded.None)
                    {
                        WritePerson(writer, person);
                    }
                }

                writer.Close();
            }
        }

        private void WritePerson(StreamWriter writer, Person person)
        {
            var sb = new StringBuilder();

            var href = _outputContext.PersonLink.GetFullHRef(person.ID);

            // Drops the first three characters of the href, so "../abc.htm" becomes "abc.htm"; the
            // href must be at least three characters long.
            sb.Append(href, 3, href.Length - 3).Append(kDelimiter); //cut "../" from start

            sb.Append(person.Name.Parts["Surname"]).Append(kDelimiter);

            string name = person.Name.Format(_nameFormatter, PartsFormatType.None);

            sb.Append(name).Append(kDelimiter);

            AppendEvent(sb, person.Birth);
            AppendEvent(sb, person.Death);

            writer.WriteLine(sb.ToString());
        }

        /// <summary>
        /// Always writes two fields, date then place, each followed by the delimiter; a missing
        /// event, date or place leaves its field empty, e.g. no death gives "||" at the end, so
        /// every line ends in a delimiter.
        /// </summary>
        private void AppendEvent(StringBuilder sb, TagEvent tagEvent)
        {
            string date = string.Empty;
            string place = string.Empty;

            if (tagEvent != null)
            {
                if (tagEvent.Date != null)
                {
                    date = tagEvent.Date.Format(_dateFormat);
                }

                if (tagEvent.Place != null)
                {
                    // The place is formatted with a null format and then passed through
                    // GetCleanedPlace.
                    place = tagEvent.Place.Format(null);
                    place = Place.GetCleanedPlace(place);
                }
            }

            sb.Append(date).Append(kDelimiter);
            sb.Append(place).Append(kDelimiter);
        }
    }
}
