/*
 * A help viewer control that lists help topics in a tree on the left and shows the selected topic
 * on the right, in a web browser or, for the license text, in a read-only rich text box.
 * Initialize creates the help provider and fills the tree's image list; InitUILayout then loads
 * the help items and builds the tree, so Initialize must run first (Initialize(CultureInfo) does
 * both in order). Selecting a node swaps the right pane's content and writes the node's tree path
 * into the read-only text box above.
 */
namespace JalteRix.LMP.UI.Win.UIControls
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading;
    using System.Windows.Forms;
    using System.Reflection;
    using System.Resources;
    using System.IO;
    using JalteRix.LMP.Common;
    using JalteRix.LMP.UI.Win.Helper;

    internal partial class ASWorkspaceHelp : UserControl, JalteRix.LMP.Interfaces.IWinUIControl
    {
        /// <summary>
        /// Created in Initialize; BuildTree and the selection handler read its HelpItems.
        /// </summary>
        private JalteRix.LMP.UI.Win.Helper.HelpProvider _prov;
        /// <summary>
        /// Only stored and returned through UIResources.
        /// </summary>
        private ResourceManager _res= null;

        #region Constructors...
        public ASWorkspaceHelp()
        {
            InitializeComponent();
        }

        #endregion            

        #region Private Methods..        
        private void BuildTree()
        {
            try
            {
                this.trvItems.Nodes.Clear();
                // The root's key "0" is the Parent value that marks top-level items.
                TreeNode root = this.trvItems.Nodes.Add("0", string.Format(StaticFunctions.Access2API.Resources.CommonStrings.GetString("ProductName"), StaticFunctions.GetVersionString()), LMPImages.HelpGrey.ToString(),LMPImages.HelpGrey.ToString());
                if (this._prov.HelpItems != null)
                {
                    foreach (KeyValuePair<int, JalteRix.LMP.UI.Win.Helper.HelpProvider.HelpItem> item in this._prov.HelpItems)
                    {
                        // Visibility filter, e.g. IsAdmins=true, IsUsers=false shows only to
                        // admins; IsAdmins=false, IsUsers=true shows only to non-admins; both true
                        // shows to everyone; both false shows to nobody.
                        if (item.Value.IsAdmins == true || item.Value.IsUsers == true)
                        {
                            if ((item.Value.IsAdmins == true && item.Value.IsUsers == false && !StaticFunctions.IsUserAdmin) == false)
                            {
                                if ((item.Value.IsAdmins == false && StaticFunctions.IsUserAdmin) == false)
                                {
                                    string icon = LMPImages.FileDefault.ToString();
                                    if (item.Value.IsChapter == true)
                                        icon = LMPImages.ChapterDefault.ToString();

                                    if (item.Value.Parent == 0)                                        
                                        root.Nodes.Add(item.Value.Index.ToString(), item.Value.Title, icon, icon);                                    
                                    else
                                    {
                                        // Searches the whole subtree by key, so a child is placed
                                        // only if its parent node was already added earlier in the
                                        // enumeration; a child whose parent was filtered out or
                                        // comes later is skipped.
                                        TreeNode[] nodes = root.Nodes.Find(item.Value.Parent.ToString(), true);
                                        if (nodes != null)
                                            if (nodes.Length > 0)
                                                nodes[0].Nodes.Add(item.Value.Index.ToString(), item.Value.Title, icon, icon);
                                    }
                                }
                            }
                        }
                    }
                }

                // The key "Eula" is what the selection handler checks to show the license instead
                // of a web document.
                if (StaticFunctions.IsUserAdmin == true)
                    root.Nodes.Add("Eula", "EULA", LMPImages.FileDefault.ToString(), LMPImages.FileDefault.ToString());

                root.Expand();
                // Setting the selection raises AfterSelect for the root, whose key "0" is then
                // looked up in HelpItems.
                this.trvItems.SelectedNode = root;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void ShowEula()
        {
            try
            {
                Stream input = null;
                // A German UI culture gets EULA.rtf; every other culture gets EULA_EN.rtf.
                if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToUpper() == "DE")                
                    input = System.Reflection.Assembly.LoadFrom("RENRONIX.LMP.Resources.dll").GetManifestResourceStream("JalteRix.LMP.Resources.EULA.rtf");
                else
                    input = System.Reflection.Assembly.LoadFrom("RENRONIX.LMP.Resources.dll").GetManifestResourceStream("JalteRix.LMP.Resources.EULA_EN.rtf");                                

                // With no resource found, the web view that the caller just made visible stays
                // shown.
                if (input == null)
                    return ;

                this.rtfBox.LoadFile(input, RichTextBoxStreamType.RichText);
                // The designer leaves the rich text box small and off to one side, so it is docked
                // here to cover the pane.
                this.rtfBox.Dock = DockStyle.Fill;
                this.rtfBox.Visible = true;
                this.webView.Visible = false;
                
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
         }       
        #endregion

        #region Event Handlers...        
        private void trvItems_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // With nothing selected the path is cleared and the browser shows a blank page.
            if (this.trvItems.SelectedNode == null)
            {
                this.txtPath.Text = string.Empty;
                this.rtfBox.Visible = false;
                this.webView.Dock = DockStyle.Fill; ;
                this.webView.Visible = true;
                this.webView.Navigate("about:blank");
                return;
            }

            // Every selection starts from the web view; ShowEula switches to the rich text box
            // when needed.
            this.rtfBox.Visible = false;
            this.webView.Dock = DockStyle.Fill; ;
            this.webView.Visible = true;

            try
            {
                if (this.trvItems.SelectedNode.Name == "Eula")
                    this.ShowEula();
                else
                {
                    int indx = 0;
                    // A name that does not parse leaves indx at 0, the same value as the root's
                    // key.
                    int.TryParse(this.trvItems.SelectedNode.Name, out indx);
                    if (this._prov.HelpItems.ContainsKey(indx))
                        this.webView.Navigate(this._prov.HelpItems[indx].Document);
                }
            }
            catch
            {
                // Any error while choosing or opening the document falls back to a blank page.
                this.webView.Navigate("about:blank");
            }            
            // FullPath joins node texts with the tree's separator, e.g. root, chapter and topic
            // give "Root\Chapter\Topic".
            this.txtPath.Text = this.trvItems.SelectedNode.FullPath;
        }
        #endregion

        #region IWinUIControl Implementation...
        public ResourceManager UIResources
        {
            get
            {
                return this._res;
            }
            set
            {
                this._res = value;
            }
        }

        public void Initialize()
        {
            this._prov = new JalteRix.LMP.UI.Win.Helper.HelpProvider();

            this.imgImages.Images.Clear();
            // FolderDefault is added first, so it sits at index 0, the tree's default ImageIndex
            // from the designer.
            this.imgImages.Images.Add(LMPImages.FolderDefault.ToString(), CommonFunctions.GetImage(LMPImages.FolderDefault, 16));
            this.imgImages.Images.Add(LMPImages.HelpGrey.ToString(), CommonFunctions.GetImage(LMPImages.HelpGrey, 16));
            this.imgImages.Images.Add(LMPImages.FileDefault.ToString(), CommonFunctions.GetImage(LMPImages.FileDefault, 16));
            this.imgImages.Images.Add(LMPImages.ChapterDefault.ToString(), CommonFunctions.GetImage(LMPImages.ChapterDefault, 16));
            this.imgImages.Images.Add(LMPImages.FileDefault.ToString(), CommonFunctions.GetImage(LMPImages.FileDefault, 16));

            // Replaces the designer's splitter distance of 320.
            this.splitContainer1.SplitterDistance = 40;
        }

        public void Initialize(CultureInfo currentCulture)
        {
            this.Initialize();
            this.InitUILayout(currentCulture);
        }

        public void InitUILayout(CultureInfo currentCulture)
        {
            // BuildTree clears the tree first, so calling this again reloads and rebuilds rather
            // than appending.
            this._prov.LoadHelpItems();
            this.BuildTree();
        }

        public void SetOnlineState(bool IsOnline)
        {
        }
        #endregion
    }
}
