/*
 * Builds the name-index and surname-index pages on a background worker. The constructor sets up a
 * tag-type filter and the missing-surname character. AddPersonFilter and AddNameFilter can then
 * narrow which people and names are taken, and must be called before DoWork. DoWork collects and
 * sorts the index entries and pages the names. It then renders a surname-character index from the
 * surname handler's Surnames and finally pages the surnames with that index attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using GedSite.UserItems;
using CalnoVia.Genealogy;
using CalnoVia.Genealogy.Criteria;
using CalnoVia.Properties;
using CalnoVia.Utility;
using CalnoVia.Windows;
using CalnoVia.Xml;

namespace GedSite {

    /// <summary>
    /// Producess the NameIndex and SurnameIndex pages.
    /// </summary>
    internal sealed class NameIndexMakerAsync {

        /* ==================================================================== Fields */

        private readonly char _missingSurnameCharacter;
        private readonly OutputContext _oc;
        private readonly PropertiesContext _pc;
        private readonly NameIndexOptions _options;

        /// <summary>
        /// Filters applied to each name tag. It starts with a tag-type filter and gains a criteria
        /// filter from each AddNameFilter call.
        /// </summary>
        private List<ITagSetPredicate> _filters;
        private CriteriaTerm _personFilter;
        /// <summary>
        /// While true, a person's primary name is indexed even when it fails the name filters.
        /// AddNameFilter turns this off.
        /// </summary>
        private bool _forcePrimaryName;

        /* ========================================================= Constructor */

        /// <summary>
        /// Constructor.
        /// </summary>
        public NameIndexMakerAsync(OutputContext outputContext, NameIndexOptions options) {
            _oc = outputContext;
            _options = options;
            _pc = outputContext.PropertiesContext;
            _forcePrimaryName = true;
            // Default person filter, replaced by AddPersonFilter.
            _personFilter = new TermTrue();
            AddTagFilters();
            _missingSurnameCharacter = InitializeMissingSurnameCharacter();
        }

        /* ================================================================== Public methods */

        public void AddPersonFilter(XmlElement valueElement) {
            XmlElement pFilter = valueElement.SelectSingleElement("p[@k='criteria-tree']");
            _personFilter = CriteriaTree.GetFilter(_pc, pFilter);
        }

        public void AddNameFilter(XmlElement valueElement) {
            _forcePrimaryName = false;
            _filters.AddFilter(new TagPredicateCriteria(_pc, valueElement));
        }

        /* =============================================== Perform operations functions */

        private void AddTagFilters() {
            _filters = new List<ITagSetPredicate>();
            _filters.AddFilter(new TagSetPredicateTagType(_pc, true));
        }

        /* ======================================================= Fancy logic functions */

        private char InitializeMissingSurnameCharacter() {
            string s = _pc.GetStringsValue("strings-names.missing-surname-character");
            // A blank or whitespace-only setting falls back to '?'. Otherwise only the first
            // character is used, so '-x' gives '-'.
            if(string.IsNullOrEmpty(s.Trim())) {
                s = "?";
            }
            return s[0];
        }

        /// <summary>
        /// DoWork operations for a worker thread.
        /// </summary>
        public void DoWork(BackgroundWorker worker, DoWorkEventArgs e) {
            // The worker argument is expected to be the progress form.
            FormProgress progress = e.Argument as FormProgress;
            progress.Message = _pc.GetName("ui.making-name-index-pages");
            List<NameIndexEntry> names = GetNames();
            SurnameIndexPageHandler surnameIndexPageHandler = new SurnameIndexPageHandler(worker, progress, _oc, _options);
            NameIndexPageHandler nameIndexPageHandler = new NameIndexPageHandler(worker, progress, _oc, surnameIndexPageHandler, _options);
            // The names are paged first; the surname handler is passed to the name handler, and
            // its Surnames are read only after that.
            PagerByGroups<NameIndexEntry> npa = new PagerByGroups<NameIndexEntry>(names, nameIndexPageHandler, _oc.SortCulture);
            npa.RenderCollection();
            // The surname character index is rendered from the surnames and stored on the surname
            // handler before its own pages are rendered.
            SurnameCharacterIndexHandler surnameCharacterIndexHandler = new SurnameCharacterIndexHandler(_oc, _options);
            PagerByGroups<SurnameIndexEntry> spa = new PagerByGroups<SurnameIndexEntry>(surnameIndexPageHandler.Surnames, surnameCharacterIndexHandler, _oc.SortCulture);
            spa.RenderCollection();
            surnameIndexPageHandler.SurnameCharacterIndex = surnameCharacterIndexHandler.Html.ToString();
            spa = new PagerByGroups<SurnameIndexEntry>(surnameIndexPageHandler.Surnames, surnameIndexPageHandler, _oc.SortCulture);
            spa.RenderCollection();
        }

        private List<NameIndexEntry> GetNames() {
            TagSetTag tagSet = new TagSetTag(null);
            List<NameIndexEntry> names = new List<NameIndexEntry>();
            foreach(Person person in Database.People) {
                // Only people whose Included value is PersonIncluded.False and who pass the person
                // filter are considered. Name tags marked excluded are skipped.
                if(person.Included == PersonIncluded.False && _personFilter.Evaluate(person)) {
                    for(int i = 0; i < person.Tags.Count; ++i) {
                        TagName? tagName = person.Tags[i] as TagName;
                        if(tagName != null) {
                            if(!tagName.Excluded) {
                                // For people not limited, every name passing the filters is
                                // indexed, plus primary names while _forcePrimaryName is set.
                                if(person.Limited == PersonLimited.False) {
                                    // A single TagSetTag is reused, with its tag swapped for each
                                    // name.
                                    tagSet.Tag = tagName;
                                    Participant participant = tagName.Participants.Get(person);
                                    if(_filters.Evaluate(participant, tagSet)) {
                                        names.Add(new NameIndexEntry(tagName, _missingSurnameCharacter));
                                    } else if(_forcePrimaryName) {
                                        if(tagName.Participants.IsPrimaryFor(person)) {
                                            names.Add(new NameIndexEntry(tagName, _missingSurnameCharacter));
                                        }
                                    }
                                } else {
                                    // For limited people only the first primary name is indexed,
                                    // and the loop stops there.
                                    if(tagName.Participants.IsPrimaryFor(person)) {
                                        names.Add(new NameIndexEntry(tagName, _missingSurnameCharacter));
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            names.Sort(NameComparer);
            return names;
        }

        /// <summary>
        /// Comparison function to sort names.
        /// The order of parts is:
        ///   SurnameIndex letter
        ///   Surname
        ///   Given
        ///   BirthDate (earliest first)
        ///   Title
        /// </summary>
        /// <returns>Less-than zero if a is before b</returns>
        public int NameComparer(NameIndexEntry a, NameIndexEntry b) {
            // The index letter and surname compare case-insensitively in the sort culture. Given
            // and Title use their own CompareTo instead.
            int c = string.Compare(a.SurnameIndexCharacter.ToString(), b.SurnameIndexCharacter.ToString(), true, _oc.SortCulture);
            if(c != 0) {
                return c;
            }
            c = string.Compare(a.TagName.Parts["Surname"], b.TagName.Parts["Surname"], true, _oc.SortCulture);
            if(c != 0) {
                return c;
            }
            c = a.TagName.Parts["Given"].CompareTo(b.TagName.Parts["Given"]);
            if(c != 0) {
                return c;
            }
            // A missing birth event is replaced by the default date so such entries still compare.
            // Entries with equal names are then ordered by their birth dates' CompareTo.
            GenDateRange ad = a.TagName.Person.Birth?.Date ?? GenDate.genDefaultDate;
            GenDateRange bd = b.TagName.Person.Birth?.Date ?? GenDate.genDefaultDate;
            c = ad.CompareTo(bd);
            if(c != 0) {
                return c;
            }
            c = a.TagName.Parts["Title"].CompareTo(b.TagName.Parts["Title"]);
            return c;
        }
    }

}
