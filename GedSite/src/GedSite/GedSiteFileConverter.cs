/*
 * Upgrades a loaded property file in place so that settings saved by older program versions fit
 * the current key layout. Convert compares the file's stored version with the running program's
 * version. Only when the file is older does it run each migration step whose threshold version is
 * later than the file's, in ascending threshold order. Most steps find property elements ("p"
 * elements carrying a "k" key and usually a "v" value) by XPath, then rename keys, rewrite values,
 * or add or remove children, raising ChangeCount per edit; edits made through SetPropertyValue by
 * key, CopyPropertyValue and some other steps are not counted. The paths passed to Convert are
 * kept for the beta fixes, which read the input folder, and ChangeCount is never reset, so a
 * second Convert on the same instance adds to the earlier total.
 */
using System.Reflection;
using System.Xml;
using CalnoVia.Genealogy;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.Xml;

namespace GedSite
{
    internal sealed class GedSiteFileConverter
    {
        /// <summary>
        /// Format for selecting a direct child property element by key; SetItemValueAttribute fills
        /// {0} with the child's key.
        /// </summary>
        private const string kQueryChildByKey = @"p[@k='{0}']";
        readonly PropertyFile _file;
        /// <summary>
        /// Stored by Convert before any step runs; only MakeImageUserItemPathsRelative and
        /// RenameImageUserItemPaths read it.
        /// </summary>
        private IRelativePaths _paths;
        private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());

        public GedSiteFileConverter(PropertyFile file) => _file = file;

        /// <summary>
        /// Counts the counted edits made so far by this instance; Convert logs it and returns it.
        /// </summary>
        public int ChangeCount { get; private set; }

        public int Convert(IRelativePaths paths)
        {
            _paths = paths;
            var version = _file.Version;
            var versionString = ProgramVersion.VersionString(version);
            // A file whose version is equal to or newer than the program's skips every step, and
            // Convert then returns the unchanged count.
            if (version.CompareTo(ProgramVersion.Version) < 0)
            {
                // Each outer major-version check guards a group whose inner thresholds all lie
                // below the group's bound, so a file already past the bound would pass none of
                // them and the whole group is skipped at once.
                if (versionString.LessThan("002"))
                {
                    // Only pre-release files need the beta fixes, which check their own finer
                    // thresholds.
                    if (versionString.LessThan("000.001.000"))
                        DoBetaFixes(versionString);

                    if (versionString.LessThan("001.002.006"))
                        FixMappingServices();
                    if (versionString.LessThan("001.003.009"))
                        ChangeSideBarToSideMenu();
                    if (versionString.LessThan("001.004.001"))
                        ChangeItemTextProperties();
                    if (versionString.LessThan("001.004.005"))
                        RemoveIndexMembership();
                    if (versionString.LessThan("001.005.023"))
                        AddFamilySectionDateFormat();
                    if (versionString.LessThan("001.011.009"))
                        RenameMapSection();
                }

                if (versionString.LessThan("003"))
                {
                    if (versionString.LessThan("002.001.006"))
                        AddSentenceLanguage();
                    if (versionString.LessThan("002.005.001"))
                        FixChartFieldsInCriteriaItems();
                    if (versionString.LessThan("002.005.002"))
                        FixAccentPropertyKeys();
                    if (versionString.LessThan("002.005.003"))
                        FixAccentPropertyReferences();
                    if (versionString.LessThan("002.005.005"))
                        FixPersonEntryPersonExhibits();
                    if (versionString.LessThan("002.008.003"))
                        FixCriteriaLastEdited();
                    if (versionString.LessThan("002.012.011"))
                        FixEthnicityItems();
                }

                if (versionString.LessThan("005"))
                {
                    if (versionString.LessThan("004.006.001"))
                        ChangeUseSharedLibraries();
                    // The tag-set filter conversion works on the same file, but any changes it
                    // makes are not added to ChangeCount here.
                    if (versionString.LessThan("004.006.002"))
                    {
                        var converter = new TagSetFilterConverter(_file);
                        converter.ConvertTagSetFilterCriteria();
                    }
                    if (versionString.LessThan("004.007.000"))
                        ChangeTagGroupToEventGroup();
                    if (versionString.LessThan("004.016.003"))
                        AddCitationRepositories();
                }

                // These later steps sit outside any major-version group and are checked one by
                // one.
                if (versionString.LessThan("005.001.004"))
                    ChangePageItemEnabling();

                if (versionString.LessThan("005.001.009"))
                    ChangeNameLinkDefault();

                if (versionString.LessThan("005.002.005"))
                    RemoveSecondSiteSystemStyle();

                if (versionString.LessThan("005.004.001"))
                    AddCardsPanelUseThemeColors();

                if (versionString.LessThan("005.011.002"))
                    ConvertCanonicalBaseUrl();
            }

            // Nothing is logged when no counted edit was made.
            if (ChangeCount > 0)
                log.Info($"{ChangeCount:d0} conversion change{ChangeCount.Plural("s")}");

            return ChangeCount;
        }

        /// <summary>
        /// Appends a themed option with value "0" to every cards panel item anywhere in the file,
        /// counting one change per panel; it does not look for an existing themed child first.
        /// </summary>
        private void AddCardsPanelUseThemeColors()
        {
            var nodes = _file.DocumentElement.GetNodeList("//p[@k='pe-item-tag-set-cards']");
            foreach (XmlElement node in nodes)
            {
                node.AppendChild(new PropertyElement(node.OwnerDocument, "pe-item-tag-set-cards-options.themed", "0"));
                ChangeCount++;
            }
        }

        /// <summary>
        /// Seeds the citation repository list from the bundled new-file template. A file whose
        /// repositories element already has any child property is left as is; otherwise the element
        /// is created or emptied, counted once, and the template's repository children are copied
        /// under it.
        /// </summary>
        private void AddCitationRepositories()
        {
            if (_file.DocumentElement.SelectSingleNode("p[@k='citation-repositories']/p") != null)
                return;

            _file.SetPropertyValue("citation-repositories", "");
            ChangeCount++;

            var citations = _file.DocumentElement.SelectSingleNode("p[@k='citation-repositories']");
            if (citations is null)
                return;

            // The template is read from the Templates folder under the application base directory;
            // a missing or malformed template makes Load throw out of Convert.
            XmlDocument referenceFile = new XmlDocument();
            referenceFile.Load(Path.Combine(ApplicationInformation.RtPath.BaseDirectory, @"Templates\new.gsfile"));

            XmlElement referenceCitations = referenceFile.DocumentElement.SelectSingleElement("p[@k='citation-repositories']");
            // Nodes from another XmlDocument cannot be appended directly, so the template element
            // is imported, deep, into this file's document first.
            referenceCitations = (XmlElement)citations.OwnerDocument.ImportNode(referenceCitations, true);
            var properties = referenceCitations.GetNodeList("p");
            for (int i = 0; i < properties.Count; i++)
                citations.AppendChild(properties[i]);
        }

        /// <summary>
        /// Sets the default for name links; this edit is not counted in ChangeCount.
        /// </summary>
        private void ChangeNameLinkDefault()
            => _file.SetPropertyValue("names.name-links", "all-references");

        /// <summary>
        /// Turns off any enabled page item that sits inside a disabled page item, so nested pages
        /// follow their enclosing page. These edits are not counted.
        /// </summary>
        private void ChangePageItemEnabling()
        {
            string itemKeyQuery = GetSelectForNodesByKey("item-page", true);
            foreach (XmlElement node in _file.DocumentElement.GetNodeList(itemKeyQuery))
            {
                if (_file.GetValueBoolean(node, "item.enabled", false) && AnyParentPageDisabled(node))
                    _file.SetPropertyValue(node, "item.enabled", "0");
            }
        }

        /// <summary>
        /// Walks up through directly enclosing page items and returns true at the first one found
        /// disabled. It returns false as soon as the parent is not a page item, so a disabled page
        /// further up, above some other element, is not seen. Example: a tree disabled A, enabled
        /// B, enabled C returns true for C after checking B, then A.
        /// </summary>
        private bool AnyParentPageDisabled(XmlElement node)
        {
            do
            {
                if (node.ParentNode is not XmlElement parentElement)
                    return false;

                if (!parentElement.GetAttribute("k").Equals("item-page"))
                    return false;

                if (!_file.GetValueBoolean(parentElement, "item.enabled", false))
                    return true;

                node = parentElement;
            } while (node != null);

            return false;
        }

        /// <summary>
        /// Renames the group item and both of its child keys, anywhere in the file.
        /// </summary>
        private void ChangeTagGroupToEventGroup()
        {
            RekeyItem("criteria-tag-group", "criteria-event-group");
            RekeyItem("criteria-tag-group.group", "criteria-event-group.group");
            RekeyItem("criteria-tag-group.operator", "criteria-event-group.operator");
        }

        private void ChangeUseSharedLibraries()
            => RekeyItem("media.use-shared-libraries", "publish.use-shared-libraries");

        /// <summary>
        /// Moves the canonical URL value to the plain base URL key; when that key then holds a
        /// non-empty value, canonical links are switched on so the output keeps carrying them. That
        /// switch is not counted.
        /// </summary>
        private void ConvertCanonicalBaseUrl()
        {
            RekeyItem("publish.canonical-base-url", "publish.base-url");

            if (!_file.GetValueString("publish.base-url").IsNullOrEmpty())
                _file.SetPropertyValue("publish.add-canonical-links", "1");
        }

        /// <summary>
        /// Renames items saved under the misspelled key "critera-person-last-edited".
        /// </summary>
        private void FixCriteriaLastEdited()
            => RekeyItem("critera-person-last-edited", "criteria-person-last-edited");

        /// <summary>
        /// Gives each person exhibits item in the person-entry item list a "Person Exhibits" title.
        /// </summary>
        private void FixPersonEntryPersonExhibits() => AddPersonEntryChildItems("pe-item-person-exhibits", "item.title", "Person Exhibits");

        /// <summary>
        /// Moves accent keys from the chart prefix to the accent prefix, e.g. "theme-chart.ac1"
        /// becomes "theme-accent.ac1"; each matched element counts once.
        /// </summary>
        private void FixAccentPropertyKeys()
        {
            string query = @"//p[starts-with(@k,'theme-chart.ac')]";
            var nodes = _file.DocumentElement.GetNodeList(query);
            foreach (XmlElement node in nodes)
            {
                var key = node.GetAttribute("k");
                key = key.Replace("theme-chart.", "theme-accent.");
                node.SetAttribute("k", key);
                ChangeCount++;
            }
        }

        /// <summary>
        /// Renames nationality items to ethnicity items and their ".tag-name" keys to ".tag".
        /// Example: key "pe-item-nationality.tag-name" with v "x" becomes key
        /// "pe-item-ethnicity.tag" with v "db.tag-type-x". Each matched element counts once.
        /// </summary>
        private void FixEthnicityItems()
        {
            string query = @"//p[starts-with(@k,'pe-item-nationality')]";
            var nodes = _file.DocumentElement.GetNodeList(query);
            foreach (XmlElement node in nodes)
            {
                var key = node.GetAttribute("k");
                key = key.Replace("pe-item-nationality", "pe-item-ethnicity");
                key = key.Replace("unknown-nationality", "unknown-ethnicity");
                key = key.Replace(".tag-name", ".tag");

                // Only the exact tag key gets its value prefixed with "db.tag-type-"; other
                // renamed keys keep their values.
                if (key.Equals("pe-item-ethnicity.tag"))
                {
                    var value = node.GetAttribute("v");
                    node.SetAttribute("v", "db.tag-type-" + value);
                }

                node.SetAttribute("k", key);
                ChangeCount++;
            }
        }

        private void FixAccentPropertyReferences()
        {
            string query = @"//p/@v[starts-with(.,'@theme-chart.ac')]";
            foreach (XmlAttribute referenceAttribute in _file.DocumentElement.GetNodeList(query))
            {
                var value = referenceAttribute.Value;
                value = value.Replace("theme-chart.", "theme-accent.");
                referenceAttribute.Value = value;
                ChangeCount++;
            }
        }

        /// <summary>
        /// Within criteria tree items only, keys beginning "chart." are changed to begin
        /// "criteria."; chart keys elsewhere stay as they are. Replace changes every "chart." in
        /// the key, not just the leading one.
        /// </summary>
        private void FixChartFieldsInCriteriaItems()
        {
            var nodes = _file.DocumentElement.GetNodeList(@"//p[@k='criteria-tree' or @k='criteria-tree-events']");
            foreach (var treeNode in nodes)
            {
                // The descendant axis reaches criteria properties nested at any depth below the
                // tree item.
                var nodes2 = ((XmlElement)treeNode).GetNodeList("descendant::p[starts-with(@k,'chart.')]");
                foreach (XmlElement node in nodes2)
                {
                    var key = node.GetAttribute("k");
                    key = key.Replace("chart.", "criteria.");
                    node.SetAttribute("k", key);
                    ChangeCount++;
                }
            }
        }

        /// <summary>
        /// Starts the new sentence language at the site language; the copy is not counted.
        /// </summary>
        private void AddSentenceLanguage() => CopyPropertyValue("language.site-language", "language.sentence-language");

        /// <summary>
        /// Renames properties only where they are direct children of a map item.
        /// </summary>
        private void RenameMapSection()
        {
            RekeyChildItems("item-map", "item-map-item.width", "item-map-main.width");
            RekeyChildItems("item-map", "item-map-item.height", "item-map-main.height");
            RekeyChildItems("item-map", "item-map-item.caption", "item.caption");
        }

        /// <summary>
        /// Starts the new family-section formats at the person-entry formats, without counting.
        /// </summary>
        private void AddFamilySectionDateFormat()
        {
            CopyPropertyValue("dates.person-entry-date-format", "dates.family-section-date-format");
            CopyPropertyValue("dates.person-entry-lifespan-format", "dates.family-section-lifespan-format");
        }

        /// <summary>
        /// Drops index membership items that are direct children of the person-entry item list.
        /// </summary>
        private void RemoveIndexMembership() => RemoveChildItems("person-entry.pe-items", "pe-item-index-membership");

        /// <summary>
        /// In the three text item types, the direct child "item.text" becomes "item.text-only".
        /// </summary>
        private void ChangeItemTextProperties()
        {
            RekeyChildItems("item-css-text", "item.text", "item.text-only");
            RekeyChildItems("item-head-text", "item.text", "item.text-only");
            RekeyChildItems("item-javascript-text", "item.text", "item.text-only");
        }

        private void ChangeSideBarToSideMenu()
        {
            ChangeSideBarProperties();
            ChangeSideBarMenuValues();
        }

        /// <summary>
        /// Every descendant whose key starts with a part name plus "." gets the part name with
        /// "-sidemenu" in place of "-sidebar", and its suffix is kept.
        /// </summary>
        private void ChangeSideBarProperties()
        {
            // The trailing "." in the query keeps "styles-nav-sidebar" from also matching the
            // longer names. Example: "styles-nav-sidebar-item.color" is matched only by the second
            // entry and becomes "styles-nav-sidemenu-item.color".
            string[] partItems = ["styles-nav-sidebar", "styles-nav-sidebar-item", "styles-nav-sidebar-disabled-item", "styles-nav-sidebar-link-hover"];
            for (int i = 0; i < partItems.Length; i++)
            {
                string query = string.Format(@"//p[starts-with(@k,'{0}.')]", partItems[i]);
                var nodes = _file.DocumentElement.GetNodeList(query);
                string newKey = partItems[i].Replace("-sidebar", "-sidemenu");
                foreach (XmlElement node in nodes)
                {
                    // The suffix after the old part name, starting at its ".", is kept unchanged.
                    node.SetAttribute("k", newKey + node.GetAttribute("k").Substring(partItems[i].Length));
                    ChangeCount++;
                }
            }
        }

        private void ChangeSideBarMenuValues()
        {
            // Menu placement values beginning "sidebar" are renamed to match the renamed style
            // keys; Replace changes every "sidebar" in the value.
            string query = @"//p[@k='item.menu' and starts-with(@v,'sidebar')]";
            foreach (XmlElement node in _file.DocumentElement.GetNodeList(query))
            {
                var value = node.GetAttribute("v");
                value = value.Replace("sidebar", "sidemenu");
                node.SetAttribute("v", value);
                ChangeCount++;
            }
        }

        /// <summary>
        /// Each beta fix has its own threshold, so a file gets only the fixes for builds after the
        /// one that saved it.
        /// </summary>
        private void DoBetaFixes(string fileVersionString)
        {
            if (fileVersionString.LessThan("000.000.011"))
                MakeImageUserItemPathsRelative();
            if (fileVersionString.LessThan("000.000.014"))
                RenameImageUserItemPaths();
            if (fileVersionString.LessThan("000.000.015"))
                FixSourcePageLinks();
            if (fileVersionString.LessThan("000.000.016"))
                FixNameIndexLinks();
        }

        /// <summary>
        /// Reduces each map link service entry's key, held on "item" elements rather than "p"
        /// elements, to a bare file name, e.g. "dir\name.ext" becomes "name". Every entry counts,
        /// even one already bare.
        /// </summary>
        private void FixMappingServices()
        {
            foreach (XmlElement item in _file.DocumentElement.GetNodeList("//p[@k='places.map-link-services']/item"))
            {
                var itemValue = item.GetAttributeValue("k", "");
                var itemFileName = Path.GetFileNameWithoutExtension(itemValue);
                item.SetAttribute("k", itemFileName);
                ChangeCount++;
            }
        }

        /// <summary>
        /// Fixed links that still point at the old source page location are moved to the "sp"
        /// folder.
        /// </summary>
        private void FixSourcePageLinks()
        {
            foreach (XmlElement node in _file.DocumentElement.GetNodeList(@"//p[@k='item-link-fixed']"))
            {
                string url = _file.GetValueString(node, "item.url-fixed");
                // Only an exact match, ignoring case, is rewritten; other URLs are left alone.
                if (url.Equals(@"../s/s1.htm", StringComparison.OrdinalIgnoreCase))
                {
                    SetItemValueAttribute(node, "item.url-fixed", @"../sp/s1.htm");
                    ChangeCount++;
                }
            }
        }

        /// <summary>
        /// The two index pages moved from the "ni" folder to the "up" folder; each rewritten link
        /// counts once.
        /// </summary>
        private void FixNameIndexLinks()
        {
            foreach (XmlElement node in _file.DocumentElement.GetNodeList(@"//p[@k='item-link-fixed']"))
            {
                string url = _file.GetValueString(node, "item.url-fixed");
                if (url.Equals(@"../ni/ni1.htm", StringComparison.OrdinalIgnoreCase))
                {
                    SetItemValueAttribute(node, "item.url-fixed", @"../up/ni1.htm");
                    ChangeCount++;
                }
                if (url.Equals(@"../ni/si1.htm", StringComparison.OrdinalIgnoreCase))
                {
                    SetItemValueAttribute(node, "item.url-fixed", @"../up/si1.htm");
                    ChangeCount++;
                }
            }
        }

        /// <summary>
        /// Makes absolute image paths inside the input folder relative to it. Example: input folder
        /// "C:\P\s-i" and image "C:\P\s-i\if\a.jpg" give "if\a.jpg"; paths outside the folder are
        /// kept. Needs _paths, set by Convert.
        /// </summary>
        private void MakeImageUserItemPathsRelative()
        {
            string inputRoot = _paths.InputFolder() + Path.DirectorySeparatorChar;
            string queryForItemImage = GetSelectForNodesByKey("item-image", true);
            foreach (XmlElement node in _file.DocumentElement.GetNodeList(queryForItemImage))
            {
                string itemImage = _file.GetValueString(node, "item.image");
                if (itemImage.StartsWith(inputRoot))
                {
                    itemImage = itemImage.Substring(inputRoot.Length);
                    _file.SetPropertyValue(node, "item.image", itemImage);
                    ChangeCount++;
                }
            }
        }

        /// <summary>
        /// Renames the "if" folder on disk to "ui" when it exists, then rewrites image values under
        /// the old folder to point into the new one. The folder move is logged but not counted, and
        /// Directory.Move throws if the destination already exists.
        /// </summary>
        private void RenameImageUserItemPaths()
        {
            string inputFolderPath = _paths.InputFolder();

            if (Directory.Exists(Path.Combine(inputFolderPath, "if")))
            {
                Directory.Move(Path.Combine(inputFolderPath, "if"), Path.Combine(inputFolderPath, "ui"));
                log.Info("Renamed Input folder '{0}' to '{1}'", "if", "ui");
            }

            string queryForItemImage = GetSelectForNodesByKey("item-image", true);
            foreach (XmlElement node in _file.DocumentElement.GetNodeList(queryForItemImage))
            {
                string oldUserUrl = _file.GetValueString(node, "item.image");
                if (oldUserUrl.StartsWith(@"if\"))
                {
                    // Example: "if\a.jpg" drops its three-character prefix to "a.jpg", then is
                    // combined into "ui\a.jpg".
                    string newUserUrl = Path.Combine("ui", oldUserUrl.Substring(3));
                    _file.SetPropertyValue(node, "item.image", newUserUrl);
                    ChangeCount++;
                }
            }
        }

        /// <summary>
        /// Cleans up the first user style item carrying the system styles title. Only when slot 1
        /// holds exactly the old list margin rule is slot 1 cleared and one change counted. Then,
        /// if slot 2 exists, its selector and parameters move into slot 1, with "p, ol, ul"
        /// narrowed to "p", and slot 2 is cleared.
        /// </summary>
        private void RemoveSecondSiteSystemStyle()
        {
            var node = _file.DocumentElement.SelectSingleElement(@"//p[@k='user-style' and p[@k='item.title' and @v='Second Site System Styles']]");
            if (node is null)
                return;

            var selector1 = node.GetChild(PropertyFile.GetSelectKey("user-style.selector-1"));
            var parameters1 = node.GetChild(PropertyFile.GetSelectKey("user-style.parameters-1"));
            if (selector1 != null && parameters1 != null
                && selector1.GetAttribute("v").Equals("ol, ul")
                && parameters1.GetAttribute("v").Equals("margin-left:2.5em"))
            {
                selector1.SetAttribute("v", string.Empty);
                parameters1.SetAttribute("v", string.Empty);
                ChangeCount++;

                var selector2 = node.GetChild(PropertyFile.GetSelectKey("user-style.selector-2"));
                var parameters2 = node.GetChild(PropertyFile.GetSelectKey("user-style.parameters-2"));
                if (selector2 != null && parameters2 != null)
                {
                    var selector = selector2.GetAttribute("v");
                    if (selector.Equals("p, ol, ul"))
                        selector = "p";
                    // Slot 2 is moved into slot 1 whatever its selector, as long as both of its
                    // elements exist.
                    selector1.SetAttribute("v", selector);
                    parameters1.SetAttribute("v", parameters2.GetAttribute("v"));
                    selector2.SetAttribute("v", string.Empty);
                    parameters2.SetAttribute("v", string.Empty);
                }
            }
        }

        /// <summary>
        /// Copies a value by key without counting, so steps built on it add nothing to ChangeCount.
        /// </summary>
        private void CopyPropertyValue(string fromKey, string toKey)
        {
            string oldValue = _file.GetValueString(fromKey);
            _file.SetPropertyValue(toKey, oldValue);
        }

        /// <summary>
        /// Renames every property element in the whole document whose key equals oldKey, counting
        /// each.
        /// </summary>
        private void RekeyItem(string oldKey, string newKey)
        {
            var nodes = _file.DocumentElement.GetNodeList(@"//p[@k='" + oldKey + "']");
            foreach (XmlElement node in nodes)
            {
                node.SetAttribute("k", newKey);
                ChangeCount++;
            }
        }

        /// <summary>
        /// Renames only direct children with oldKey under each element keyed parentKey, wherever
        /// that parent sits in the document.
        /// </summary>
        private void RekeyChildItems(string parentKey, string oldKey, string newKey)
        {
            string childKeyQuery = @"p[@k='" + oldKey + "']";
            var parentNodes = _file.DocumentElement.GetNodeList(@"//p[@k='" + parentKey + "']");
            foreach (var parentNode in parentNodes)
            {
                var nodes = ((XmlElement)parentNode).GetNodeList(childKeyQuery);
                foreach (var node in nodes)
                {
                    ((XmlElement)node).SetAttribute("k", newKey);
                    ChangeCount++;
                }
            }
        }

        /// <summary>
        /// Matches items that are direct children of the person-entry item list.
        /// </summary>
        static string GetPersonEntryParentQuery(string itemKey)
        {
            return @"//p[@k='person-entry.pe-items']/p[@k='" + itemKey + "']";
        }

        /// <summary>
        /// Sets itemKey to value on each matching person-entry item, counting one change per item.
        /// </summary>
        private void AddPersonEntryChildItems(string parentKey, string itemKey, string value)
        {
            string parentKeyQuery = GetPersonEntryParentQuery(parentKey);

            var parentNodes = _file.DocumentElement.GetNodeList(parentKeyQuery);
            foreach (var parentNode in parentNodes)
            {
                _file.SetPropertyValue((XmlElement)parentNode, itemKey, value);
                ChangeCount++;
            }
        }

        /// <summary>
        /// Removes direct children keyed oldKey from every element keyed parentKey, counting each
        /// removal.
        /// </summary>
        private void RemoveChildItems(string parentKey, string oldKey)
        {
            string childKeyQuery = @"p[@k='" + oldKey + "']";
            var parentNodes = _file.DocumentElement.GetNodeList(@"//p[@k='" + parentKey + "']");

            foreach (var parentNode in parentNodes)
            {
                var nodes = ((XmlElement)parentNode).GetNodeList(childKeyQuery);
                foreach (XmlElement node in nodes)
                {
                    node.ParentNode.RemoveChild(node);
                    ChangeCount++;
                }
            }
        }

        static string GetSelectForNodesByKey(string groupKey, bool global)
        {
            return (global ? "//" : string.Empty) + "p[@k='" + groupKey + "']";
        }

        /// <summary>
        /// Looks up the direct child with the given key; despite the parameter's name, any key can
        /// be passed.
        /// </summary>
        static void SetItemValueAttribute(XmlElement parent, string kItemUrlFixed, string value)
        {
            XmlElement itemElement = (XmlElement)parent.SelectSingleNode(string.Format(kQueryChildByKey, kItemUrlFixed));
            itemElement.SetAttribute("v", value);
            itemElement.RemoveTextNode();
        }
    }
}
