/*
 * Builds a flat dictionary of help entries from an XML index supplied by the program
 * configuration. Keys are sequential indices, and each entry's Parent links back to form a tree.
 * LoadHelpItems clears the state and builds a language-specific folder path from the current UI
 * culture. It then hands the root child nodes to ReadLevel, which recurses depth-first into
 * "Entries" elements. Any exception during loading is logged, and whatever was added before it
 * remains in the dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;

namespace JalteRix.LMP.UI.Win.Helper
{
    class HelpProvider
    {
        /// <summary>
        /// One help entry. Parent holds the Index of the enclosing entry, with 0 for top level, and
        /// the flags select which user groups may see it.
        /// </summary>
        internal class HelpItem
        {
            internal string Title;
            internal string Description;
            internal string Document;
            internal int Index;
            internal int Parent;
            internal bool IsChapter;
            internal bool IsAdmins;
            internal bool IsUsers;

            public HelpItem() { Clear(); }

            internal void Clear()
            {
                Title = string.Empty;
                Description = string.Empty;
                Document = string.Empty;
                // Index -1 marks an entry not yet numbered. Both visibility flags default to true,
                // so entries without a "ReadLevel" node are visible to everyone.
                Index = -1;
                Parent = 0;
                IsChapter = false;
                IsAdmins = true;
                IsUsers = true;
            }

            /// <summary>
            /// ReadLevel reuses a single HelpItem per level, so a copy must be stored; otherwise
            /// every dictionary entry would point to the same changing object.
            /// </summary>
            internal HelpItem Copy()
            {
                return new HelpItem()
                {
                    Description = this.Description,
                    Document = this.Document,
                    Index = this.Index,
                    IsChapter = this.IsChapter,
                    Parent = this.Parent,
                    Title = this.Title,
                    IsAdmins = this.IsAdmins,
                    IsUsers = this.IsUsers
                };
            }
        }

        const string CHAPTER_NAME = "Chapter";

        Dictionary<int, HelpItem> _Items = new Dictionary<int, HelpItem>();
        /// <summary>
        /// Numbering starts at 1 so that 0 stays free as the Parent value of top-level entries.
        /// </summary>
        int _index = 1;

        internal Dictionary<int, HelpItem> HelpItems { get { return _Items; } }

        internal void LoadHelpItems()
        {
            _Items.Clear();
            _index = 1;

            try
            {
                XmlDocument doc = StaticFunctions.Access2API.ProgramConfig.GetHelpIndices();

                if (doc == null) { return; }

                string helpPath = StaticFunctions.Access2API.ProgramConfig.HelpFolder;

                // For example, a culture "de" gives "DE", so documents are looked up under
                // HelpFolder\DE\.
                string currLang = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToUpper();
                helpPath += @"\" + currLang + @"\";

                // If the language folder does not exist, nothing is read and the dictionary stays
                // empty.
                if (Directory.Exists(helpPath)) { ReadLevel(helpPath, doc.DocumentElement.ChildNodes, 0, currLang); }
            }
            catch (Exception ex) { StaticFunctions.LogError(ex); }
        }

        void ReadLevel(string HelpPath, XmlNodeList Nodes, int ParentIndex, string Language)
        {
            // One instance is cleared and refilled for each node; Copy keeps stored entries
            // independent of it.
            HelpItem item = new HelpItem();
            string showNode = "Site";

            foreach (XmlNode node in Nodes)
            {
                if (node is XmlComment) { continue; }

                showNode = "Site";
                item.Clear();
                item.Parent = ParentIndex;

                XmlNode lang_info = node.SelectSingleNode(Language); // language

                // When no node exists for the current language, the "DE" node is used instead.
                if (lang_info == null) { lang_info = node.SelectSingleNode("DE"); }

                // This returns rather than continuing, so the remaining sibling nodes at this
                // level are not read.
                if (lang_info == null) { return; }

                // "All" enables both groups, "Admins" or "Users" enable only that group, and any
                // other text disables both.
                if (node.SelectSingleNode("ReadLevel") != null)
                {
                    string levelString = node.SelectSingleNode("ReadLevel").InnerText;

                    if (string.Compare(levelString, "All", true) == 0)
                    {
                        item.IsAdmins = true;
                        item.IsUsers = true;
                    }
                    else
                    {
                        item.IsAdmins = string.Compare(levelString, "Admins", true) == 0;
                        item.IsUsers = string.Compare(levelString, "Users", true) == 0;
                    }
                }

                item.Title = lang_info.SelectSingleNode("Title").InnerText;

                // Admin users get the "SiteAdmins" document when it is present and non-blank;
                // everyone else gets "Site".
                if (StaticFunctions.IsUserAdmin && lang_info.SelectSingleNode("SiteAdmins") != null && !string.IsNullOrWhiteSpace(lang_info.SelectSingleNode("SiteAdmins").InnerText)) { showNode = "SiteAdmins"; }

                // Values starting with "http" are stored as given. Other values count as file
                // names under HelpPath and are kept only if the file exists; otherwise Document
                // stays empty.
                if (!string.IsNullOrEmpty(lang_info.SelectSingleNode(showNode).InnerText))
                {
                    if (lang_info.SelectSingleNode(showNode).InnerText.StartsWith("http")) { item.Document = lang_info.SelectSingleNode(showNode).InnerText; }
                    else if (File.Exists(HelpPath + lang_info.SelectSingleNode(showNode).InnerText)) { item.Document = HelpPath + lang_info.SelectSingleNode(showNode).InnerText; }
                }

                // The index is consumed even when the title turns out empty, so the numbering can
                // have gaps.
                item.Index = _index;
                _index++;
                item.IsChapter = string.Compare(node.Name, CHAPTER_NAME, true) == 0;

                if (!string.IsNullOrEmpty(item.Title))
                {
                    if (!HelpItems.ContainsKey(item.Index))
                    {
                        HelpItems.Add(item.Index, item.Copy());
                    }

                    // Children are numbered right after their parent (depth-first), get this
                    // item's Index as Parent, and are only read when the item has a title.
                    if (node.SelectSingleNode("Entries") != null && node.SelectSingleNode("Entries").HasChildNodes) { ReadLevel(HelpPath, node.SelectSingleNode("Entries").ChildNodes, item.Index, Language); }
                }
            }
        }
    }
}
