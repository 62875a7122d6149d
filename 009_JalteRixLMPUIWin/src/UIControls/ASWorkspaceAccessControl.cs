/*
 * A WinForms user control that splits a workspace into two halves: one holds a target area and the
 * other a source area. The target area is a three-tab tree plus a detail panel that swaps between
 * a workspace table, a user table, a property grid, a printer list and printer properties. The
 * source area is a tree plus a printer list or printer properties. SetAssignMode decides which
 * physical half holds which role, and almost every method reads _RightToLeft to map source and
 * target to left and right. Each half can be collapsed to a narrow strip; the click handlers save
 * and restore the splitter position and raise the event for that side's role. Initialize creates
 * the two printer property controls, which the layout, display and online-state methods all touch,
 * so it has to run before them.
 */
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.UI.Win.Helper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace JalteRix.LMP.UI.Win.UIControls
{
    internal class ASWorkspaceAccessControl : UserControl, Interfaces.IWinUIControl, Interfaces.IResetWinUIControl
    {
        #region "EVENT-HANDLER and EVENTS"
        /// <summary>
        /// The collapse handlers raise these events with their own EventArgs. The left button's
        /// events are target events when _RightToLeft is true and source events otherwise; the
        /// right button's are the reverse.
        /// </summary>
        internal EventHandler TargetAreaExpanded;
        internal EventHandler TargetAreaCollapsed;
        internal EventHandler SourceAreaExpanded;
        internal EventHandler SourceAreaCollapsed;
        /// <summary>
        /// Raised on every text change in a search box, carrying the box's full current text.
        /// Clearing a non-empty box also raises it, with an empty string.
        /// </summary>
        internal EventHandler<StringValueChangedEventArgs> SourceSearchStringChanged;
        internal EventHandler<StringValueChangedEventArgs> TargetSearchStringChanged;
        #endregion


        #region "PRIVATE VARIABLES (FIELDS)"
        /// <summary>
        /// Collapse state is kept per physical side, not per role. The Is...Area properties below
        /// translate it through _RightToLeft.
        /// </summary>
        private bool _LeftSideCollapsed = false;
        private bool _Online = false;
        private bool _RightSideCollapsed;
        /// <summary>
        /// The splitWorkspace splitter distance saved when the left side collapses and restored
        /// when it expands again.
        /// </summary>
        private int _LeftSideHistorySize;
        /// <summary>
        /// The same splitWorkspace splitter distance, saved and restored for the right side. The
        /// two sides share one splitter and only keep separate saved copies of it.
        /// </summary>
        private int _RightSideHistorySize;
        /// <summary>
        /// Created only in Initialize, so these stay null until then and the Show and Change
        /// methods fail inside their try blocks if called earlier.
        /// </summary>
        private ASPrinterProperties _TargetPrinterProps;
        private ASPrinterProperties _SourcePrinterProps;

        /// <summary>
        /// Resource keys for the vertical description labels. They are read only in InitUILayout,
        /// so a key set afterwards shows nothing until InitUILayout runs again.
        /// </summary>
        private string _ResSourceDesc;
        private string _ResTargetDesc;
        private ResourceManager _res;
        #endregion




        #region "PROPERTIES"
        /// <summary>
        /// True means target on the left and source on the right, which is also how the designer
        /// code lays out the child controls.
        /// </summary>
        bool _RightToLeft = true;

        /// <summary>
        /// With _RightToLeft true the source is on the right, so this reports the right side's
        /// flag; otherwise it reports the left side's.
        /// </summary>
        internal bool IsSourceAreaCollapsed
        {
            get
            {
                if (_RightToLeft)
                    return _RightSideCollapsed;
                else
                    return _LeftSideCollapsed;
            }
        }
        /// <summary>
        /// The mirror of IsSourceAreaCollapsed: the target lives on the left when _RightToLeft is
        /// true.
        /// </summary>
        internal bool IsTargetAreaCollapsed
        {
            get
            {
                if (_RightToLeft)
                    return _LeftSideCollapsed;
                else
                    return _RightSideCollapsed;
            }
        }

        /// <summary>
        /// Always the negation of IsSourceAreaCollapsed, worked out from the same per-side flag.
        /// </summary>
        internal bool IsSourceAreaEpanded
        {
            get
            {
                if (_RightToLeft)
                    return !_RightSideCollapsed;
                else
                    return !_LeftSideCollapsed;
            }
        }
        /// <summary>
        /// Always the negation of IsTargetAreaCollapsed.
        /// </summary>
        internal bool IsTargetAreaExpanded
        {
            get
            {
                if (_RightToLeft)
                    return !_LeftSideCollapsed;
                else
                    return !_RightSideCollapsed;
            }
        }

        /// <summary>
        /// These accessors hand out the child controls themselves, so callers fill and wire them
        /// directly rather than through this control.
        /// </summary>
        internal TreeViewsOn3Tabs TargetCtrl
        {
            get
            {
                return ctrlTarget3Tabs;
            }
        }
        internal ASViewTree SourceTreeview
        {
            get
            {
                return asListSource;
            }
        }
        internal ASWorkspaceTable TargetCommonTable
        {
            get
            {
                return asWorkspaceTable1;
            }
        }
        internal ASViewUserTable ProgramUserList
        {
            get
            {
                return asViewUserTable;
            }
        }
        internal ASViewPrinterTable TargetPrinterList
        {
            get
            {
                return asViewPrinterTarget;
            }
        }
        internal ASViewPrinterTable SourcePrinterList
        {
            get
            {
                return asViewPrinterSource;
            }
        }

        /// <summary>
        /// Null until Initialize has run.
        /// </summary>
        internal ASPrinterProperties TargetPrinterProperties
        {
            get
            {
                return _TargetPrinterProps;
            }
        }
        internal ASPrinterProperties SourcePrinterProperties
        {
            get
            {
                return _SourcePrinterProps;
            }
        }
        #endregion





        #region "INIT"
        /// <summary>
        /// Builds only the designer controls. The printer property controls and images are added
        /// later in Initialize.
        /// </summary>
        public ASWorkspaceAccessControl()
        {
            InitializeComponent();
        }
        #endregion


        #region "START and EXIT Methods"
        /// <summary>
        /// Clears all four inner panels, then re-adds the target controls to one half and the
        /// source controls to the other. It needs Initialize first so the two printer property
        /// controls exist. Splitter positions and collapse flags are not touched, so a side that is
        /// collapsed stays collapsed but after a swap counts as the other role.
        /// </summary>
        internal void SetAssignMode(bool RightToLeft)
        {
            try
            {
                this._RightToLeft = RightToLeft;
                // Clearing first leaves each panel holding only the controls added below for the
                // chosen mode.
                splitWorkspaceLeft.Panel1.Controls.Clear();
                splitWorkspaceLeft.Panel2.Controls.Clear();
                splitWorkspaceRight.Panel1.Controls.Clear();
                splitWorkspaceRight.Panel2.Controls.Clear();

                if (RightToLeft)
                {
                    // Target looks to the left
                    this.splitWorkspaceLeft.Panel1.Controls.Add(ctrlTarget3Tabs);
                    // All target detail controls share Panel2; the Show and
                    // ChangeTargetPrinterControl methods pick which one is visible and docked to
                    // Fill.
                    this.splitWorkspaceLeft.Panel2.Controls.Add(this.asViewPrinterTarget);
                    this.splitWorkspaceLeft.Panel2.Controls.Add(this.asWorkspaceTable1);
                    this.splitWorkspaceLeft.Panel2.Controls.Add(this.asViewUserTable);
                    this.splitWorkspaceLeft.Panel2.Controls.Add(this.asTargetPropertyGrid);
                    splitWorkspaceLeft.Panel2.Controls.Add(_TargetPrinterProps);

                    // Source looks to the right
                    this.splitWorkspaceRight.Panel1.Controls.Add(this.asListSource);
                    this.splitWorkspaceRight.Panel2.Controls.Add(this.asViewPrinterSource);
                    splitWorkspaceRight.Panel2.Controls.Add(_SourcePrinterProps);
                }
                else
                {
                    // Target looks to the right
                    this.splitWorkspaceRight.Panel1.Controls.Add(ctrlTarget3Tabs);
                    this.splitWorkspaceRight.Panel2.Controls.Add(this.asViewPrinterTarget);
                    this.splitWorkspaceRight.Panel2.Controls.Add(this.asWorkspaceTable1);
                    this.splitWorkspaceRight.Panel2.Controls.Add(this.asViewUserTable);
                    this.splitWorkspaceRight.Panel2.Controls.Add(this.asTargetPropertyGrid);
                    splitWorkspaceRight.Panel2.Controls.Add(_TargetPrinterProps);

                    // Source looks to the left
                    splitWorkspaceLeft.Panel2.Controls.Add(_SourcePrinterProps);
                    this.splitWorkspaceLeft.Panel1.Controls.Add(this.asListSource);
                    this.splitWorkspaceLeft.Panel2.Controls.Add(this.asViewPrinterSource);
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, which can leave the panels only partly
                // filled.
                StaticFunctions.LogError(ex);
            }
        }


        /// <summary>
        /// The click handlers toggle a side, so each Collapse and Expand method calls the handler
        /// only when that side is in the opposite state. Calling twice in a row is harmless. The
        /// handlers get null arguments, so subscribers to the collapse and expand events receive a
        /// null EventArgs.
        /// </summary>
        internal void CollapseSourceArea()
        {
            if (_RightToLeft)
            {
                if (_RightSideCollapsed == false)
                    btnCollapseRight_Click(null, null);
            }
            else
            {
                if (_LeftSideCollapsed == false)
                    btnCollapseLeft_Click(null, null);
            }
        }
        internal void CollapseTargetArea()
        {
            if (_RightToLeft)
            {
                if (_LeftSideCollapsed == false)
                    btnCollapseLeft_Click(null, null);
            }
            else
            {
                if (_RightSideCollapsed == false)
                    btnCollapseRight_Click(null, null);
            }
        }
        internal void ExpandSourceArea()
        {
            if (_RightToLeft)
            {
                if (_RightSideCollapsed == true)
                    btnCollapseRight_Click(null, null);
            }
            else
            {
                if (_LeftSideCollapsed == true)
                    btnCollapseLeft_Click(null, null);
            }
        }
        internal void ExpandTargetArea()
        {
            if (_RightToLeft)
            {
                if (_LeftSideCollapsed == true)
                    btnCollapseLeft_Click(null, null);
            }
            else
            {
                if (_RightSideCollapsed == true)
                    btnCollapseRight_Click(null, null);
            }
        }

        /// <summary>
        /// Writes into the read-only info box of whichever side currently holds the target.
        /// </summary>
        internal void SetTargetInfoText(string Text)
        {
            if (_RightToLeft)
                txtInfoLeft.Text = Text;
            else
                txtInfoRight.Text = Text;
        }
        /// <summary>
        /// Writes into the read-only info box of the side holding the source.
        /// </summary>
        internal void SetSourceInfoText(string Text)
        {
            if (_RightToLeft)
                txtInfoRight.Text = Text;
            else
                txtInfoLeft.Text = Text;
        }


        /// <summary>
        /// Hides the three non-printer target detail controls as well, because the target panel
        /// holds five controls. It then shows either the printer list or the printer properties
        /// docked to Fill.
        /// </summary>
        internal void ChangeTargetPrinterControl(bool ShowList)
        {
            try
            {
                this.asWorkspaceTable1.Visible = false;
                this.asViewUserTable.Visible = false;
                this.asTargetPropertyGrid.Visible = false;

                if (ShowList)
                {
                    _TargetPrinterProps.Visible = false;
                    asViewPrinterTarget.Dock = DockStyle.Fill;
                    asViewPrinterTarget.Visible = true;
                }
                else
                {
                    asViewPrinterTarget.Visible = false;
                    _TargetPrinterProps.Dock = DockStyle.Fill;
                    _TargetPrinterProps.Visible = true;
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
        /// <summary>
        /// The source panel holds only the two printer controls, so only those two are swapped
        /// here.
        /// </summary>
        internal void ChangeSourcePrinterControl(bool ShowList)
        {
            try
            {
                if (ShowList)
                {
                    _SourcePrinterProps.Visible = false;
                    asViewPrinterSource.Dock = DockStyle.Fill;
                    asViewPrinterSource.Visible = true;
                }
                else
                {
                    asViewPrinterSource.Visible = false;
                    _SourcePrinterProps.Dock = DockStyle.Fill;
                    _SourcePrinterProps.Visible = true;
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }


        /// <summary>
        /// Write-only; the key takes effect at the next InitUILayout call.
        /// </summary>
        internal string SourceDescriptionResKey
        {
            set
            {
                _ResSourceDesc = value;
            }
        }
        internal string TargetDescriptionResKey
        {
            set
            {
                _ResTargetDesc = value;
            }
        }

        #endregion


        #region "Display Methods"
        /// <summary>
        /// Each Show method follows the same steps: hide the other target detail controls, dock the
        /// chosen one to Fill, load the data, then make it visible.
        /// </summary>
        internal void ShowADGroups(List<ADGroup> Groups, string ParentID)
        {
            try
            {
                this.asTargetPropertyGrid.Visible = false;
                _TargetPrinterProps.Visible = false;
                this.asViewPrinterTarget.Visible = false;
                this.asViewUserTable.Visible = false;
                this.asWorkspaceTable1.Dock = DockStyle.Fill;

                // The workspace table is filled before it is made visible.
                this.asWorkspaceTable1.ShowADGroups(ParentID, Groups);
                this.asWorkspaceTable1.Visible = true;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// The grid shows a read-only wrapper object built from the computer and the common string
        /// resources rather than the computer itself.
        /// </summary>
        internal void ShowComputerProperties(Computer Machine)
        {
            try
            {
                this.asViewUserTable.Visible = false;
                this.asWorkspaceTable1.Visible = false;
                _TargetPrinterProps.Visible = false;
                this.asViewPrinterTarget.Visible = false;
                this.asTargetPropertyGrid.Dock = DockStyle.Fill;
                this.asTargetPropertyGrid.ReadOnlyProperties = true;
                DisplayComputerProperties CompProps = new DisplayComputerProperties(Machine, StaticFunctions.Access2API.Resources.CommonStrings);

                this.asTargetPropertyGrid.PropertiesSelectedObject = CompProps;
                this.asTargetPropertyGrid.Visible = true;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
        /// <summary>
        /// Hands the parent identifier, objects and item type straight to the workspace table.
        /// </summary>
        internal void ShowBaseObjectsList(string ParentIdentifier, List<BaseObjectClass> Objects, ItemTypes ObjectType)
        {
            try
            {
                this.asTargetPropertyGrid.Visible = false;
                _TargetPrinterProps.Visible = false;
                this.asViewPrinterTarget.Visible = false;
                this.asViewUserTable.Visible = false;
                this.asWorkspaceTable1.Dock = DockStyle.Fill;

                this.asWorkspaceTable1.ShowBaseObjects(ParentIdentifier, Objects, ObjectType);
                this.asWorkspaceTable1.Visible = true;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
        internal void ShowComputers(List<Computer> Computers)
        {
            try
            {
                this.asTargetPropertyGrid.Visible = false;
                _TargetPrinterProps.Visible = false;
                this.asViewPrinterTarget.Visible = false;
                this.asViewUserTable.Visible = false;
                this.asWorkspaceTable1.Dock = DockStyle.Fill;

                this.asWorkspaceTable1.ShowComputers(Computers);
                this.asWorkspaceTable1.Visible = true;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
        internal void ShowDepartments(List<Department> Departments)
        {
            try
            {
                this.asTargetPropertyGrid.Visible = false;
                _TargetPrinterProps.Visible = false;
                this.asViewPrinterTarget.Visible = false;
                this.asViewUserTable.Visible = false;
                this.asWorkspaceTable1.Dock = DockStyle.Fill;

                this.asWorkspaceTable1.ShowDepartments(Departments);
                this.asWorkspaceTable1.Visible = true;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Uses the separate user table instead of the shared workspace table.
        /// </summary>
        internal void ShowUserList(List<ProgramUser> Users)
        {
            try
            {
                this.asWorkspaceTable1.Visible = false;
                this.asTargetPropertyGrid.Visible = false;
                _TargetPrinterProps.Visible = false;
                this.asViewPrinterTarget.Visible = false;
                this.asViewUserTable.Dock = DockStyle.Fill;

                this.asViewUserTable.ShowUser(Users);
                this.asViewUserTable.Visible = true;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
        /// <summary>
        /// Like ShowComputerProperties, but the wrapper also receives the UI languages resource.
        /// </summary>
        internal void ShowUserProperties(ProgramUser User)
        {
            try
            {
                this.asViewUserTable.Visible = false;
                this.asWorkspaceTable1.Visible = false;
                _TargetPrinterProps.Visible = false;
                this.asViewPrinterTarget.Visible = false;

                this.asTargetPropertyGrid.Dock = DockStyle.Fill;
                this.asTargetPropertyGrid.ReadOnlyProperties = true;
                DisplayProgramUserProperties UserProps = new DisplayProgramUserProperties(User, StaticFunctions.Access2API.Resources.CommonStrings, StaticFunctions.Access2API.Resources.UILanguages);
                this.asTargetPropertyGrid.PropertiesSelectedObject = UserProps;
                this.asTargetPropertyGrid.Visible = true;
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
        #endregion


        #region "WinUI IControl Implementation"
        /// <summary>
        /// The setter forwards the manager to the workspace table at once. The other children
        /// receive it only when InitUILayout runs.
        /// </summary>
        public ResourceManager UIResources
        {
            get { return _res; }
            set
            {
                _res = value;
                asWorkspaceTable1.UIResources = value;
            }
        }

        /// <summary>
        /// Intitial only on Startup
        /// </summary>
        public void Initialize()
        {
            // Resource keys and images for the three target tabs, set before that control's
            // Initialize call below.
            ctrlTarget3Tabs.Tab1ResKey = "Departments";
            ctrlTarget3Tabs.Tab2ResKey = "Computers";
            ctrlTarget3Tabs.Tab3ResKey = "ProgramUsers";
            ctrlTarget3Tabs.Tab1ImageKey = LMPImages.OUDefault;
            ctrlTarget3Tabs.Tab2ImageKey = LMPImages.MachineDefault;
            ctrlTarget3Tabs.Tab3ImageKey = LMPImages.ProgramUserDefault;


            asListSource.Initialize();
            ctrlTarget3Tabs.Initialize();
            asViewPrinterTarget.Initialize();
            asViewPrinterSource.Initialize();
            asViewUserTable.Initialize();
            asWorkspaceTable1.Initialize();
            // Both printer property controls are placed for the default target-left layout;
            // SetAssignMode moves them when the mode is chosen.
            _TargetPrinterProps = new ASPrinterProperties();
            _TargetPrinterProps.Initialize();
            splitWorkspaceLeft.Panel2.Controls.Add(_TargetPrinterProps);
            _SourcePrinterProps = new ASPrinterProperties();
            _SourcePrinterProps.Initialize();
            splitWorkspaceRight.Panel2.Controls.Add(_SourcePrinterProps);

            // Because it can be changed in runtime Set the Button Image here
            picSearchLeft.Image = CommonFunctions.GetImage(LMPImages.FindDefault, 16);
            picSearchRight.Image = CommonFunctions.GetImage(LMPImages.FindDefault, 16);
            picCancelLeft.Image = CommonFunctions.GetImage(LMPImages.CancelGrey, 16);
            picCancelRight.Image = CommonFunctions.GetImage(LMPImages.CancelGrey, 16);
        }

        /// <summary>
        /// The full startup sequence: the base setup, then localized layout, then the workspace
        /// table's culture setup. UIResources should be assigned before this, because InitUILayout
        /// reads it.
        /// </summary>
        public void Initialize(CultureInfo currentCulture)
        {
            this.Initialize();
            InitUILayout(currentCulture);
            asWorkspaceTable1.Initialize(currentCulture);
        }

        /// <summary>
        /// Letzt language in GUI ändern.
        /// Solte auch beim Laden aufgerufen werden
        /// </summary>
        public void InitUILayout(CultureInfo currentCulture)
        {
            // Each child gets the current resource manager right before its InitUILayout call, so
            // language changes reach every child in the same pass.
            asListSource.UIResources = this.UIResources;
            ctrlTarget3Tabs.UIResources = this.UIResources;

            asListSource.InitUILayout(currentCulture);
            ctrlTarget3Tabs.InitUILayout(currentCulture);

            asViewPrinterTarget.UIResources = this.UIResources;
            asViewPrinterSource.UIResources = this.UIResources;
            asViewPrinterTarget.InitUILayout(currentCulture);
            asViewPrinterSource.InitUILayout(currentCulture);
            _TargetPrinterProps.UIResources = this.UIResources;
            _SourcePrinterProps.UIResources = this.UIResources;
            _TargetPrinterProps.InitUILayout(currentCulture);
            _SourcePrinterProps.InitUILayout(currentCulture);

            asViewUserTable.UIResources = this.UIResources;
            asViewUserTable.InitUILayout(currentCulture);

            asWorkspaceTable1.UIResources = this.UIResources;
            asWorkspaceTable1.InitUILayout(currentCulture);


            // A label is only rewritten when its key is set. When a key is set, UIResources must
            // be non-null here.
            if (string.IsNullOrWhiteSpace(this._ResSourceDesc) == false)
            {
                SetDescriptionLabel(this.lblSourceDescription, this.UIResources.GetString(_ResSourceDesc));
            }
            if (string.IsNullOrWhiteSpace(this._ResTargetDesc) == false)
            {
                SetDescriptionLabel(this.lblTargetDescription, this.UIResources.GetString(_ResTargetDesc));
            }
        }

        /// <summary>
        /// Sets the UI dependig to server online State
        /// </summary>
        /// <param name="IsOnline"></param>
        public void SetOnlineState(bool IsOnline)
        {
            // Pushes the online state to every child, including both printer property controls,
            // which therefore must already exist.
            this._Online = IsOnline;
            _SourcePrinterProps.SetOnlineState(IsOnline);
            asListSource.SetOnlineState(IsOnline);
            ctrlTarget3Tabs.SetOnlineState(IsOnline);
            this.TargetPrinterList.SetOnlineState(IsOnline);
            this.SourcePrinterList.SetOnlineState(IsOnline);
            this._TargetPrinterProps.SetOnlineState(IsOnline);
            asViewUserTable.SetOnlineState(IsOnline);
            asWorkspaceTable1.SetOnlineState(IsOnline);
        }

        /// <summary>
        /// Resets the UI
        /// </summary>
        public void ResetUIView()
        {
            // The areas are expanded first, because a collapsed side hides its split container and
            // may fix the splitter. The distances set afterwards overwrite the ones the expand
            // calls restored.
            ExpandSourceArea();
            ExpandTargetArea();
            // Integer halves and thirds. For example, at the designer width of 967 the main
            // splitter lands at 483, and a 395-wide inner container splits at 131.
            splitWorkspace.SplitterDistance = splitWorkspace.Width / 2;
            splitWorkspaceLeft.SplitterDistance = splitWorkspaceLeft.Width / 3;
            splitWorkspaceRight.SplitterDistance = splitWorkspaceRight.Width / 3;
            // Clearing non-empty boxes fires their TextChanged handlers, so both search events are
            // raised with empty strings.
            txtInputLeft.Text = string.Empty;
            txtInputRight.Text = string.Empty;
        }
        #endregion


        #region "GUI Methods"
        /// <summary>
        /// Puts the full text in the tooltip and writes one character per line into the label, so
        /// it reads vertically in the 25-pixel strip. For example, "Source" becomes S, o, u, r, c,
        /// e, each followed by a newline. Empty or whitespace text leaves both label and tooltip
        /// unchanged.
        /// </summary>
        private void SetDescriptionLabel(Label ToSet, string Text)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(Text))
                    return;

                this.ttpWorkspace.SetToolTip(ToSet, Text);
                StringBuilder sb = new StringBuilder();
                foreach (char C in Text.ToCharArray())
                {
                    sb.Append(C);
                    sb.Append(Environment.NewLine);
                }
                ToSet.Text = sb.ToString();
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
        #endregion




        #region "GUI EVENT-Handling"
        /// <summary>
        /// EInklappen von Target
        /// </summary>
        private void btnCollapseLeft_Click(object sender, EventArgs e)
        {
            // Toggles the left half. Collapsing saves the splitter distance, narrows the left
            // panel to 25 pixels, hides its content, clears its search box and shows the
            // description strip filling the panel. Expanding restores the saved distance and the
            // normal view. The other side's button text is blanked while this side is collapsed.
            try
            {
                if (_LeftSideCollapsed)
                {
                    splitWorkspace.SplitterDistance = _LeftSideHistorySize;
                    splitWorkspace.IsSplitterFixed = false;
                    splitWorkspace.SplitterWidth = 4;
                    btnCollapseRight.Text = ">";
                    btnCollapseLeft.Text = "<";
                    pnlViewCollapsedLeft.Visible = false;
                    pnlViewCollapsedLeft.Dock = DockStyle.Right;
                    txtInfoLeft.Visible = true;
                    txtInputLeft.Visible = true;
                    splitWorkspaceLeft.Visible = true;
                }
                else
                {
                    // For example, with the splitter at the designer value of 420, that value is
                    // saved and the splitter moves to 25. This matches the strip's 25-pixel width.
                    _LeftSideHistorySize = splitWorkspace.SplitterDistance;
                    splitWorkspace.SplitterDistance = 25;
                    splitWorkspace.SplitterWidth = 1;
                    btnCollapseRight.Text = "";
                    btnCollapseLeft.Text = ">";
                    pnlViewCollapsedLeft.Visible = true;
                    pnlViewCollapsedLeft.Dock = DockStyle.Fill;
                    txtInfoLeft.Visible = false;
                    // Clearing the text fires txtInputLeft_TextChanged, so the search event for
                    // this side's role is raised with an empty string.
                    txtInputLeft.Text = string.Empty;
                    txtInputLeft.Visible = false;
                    splitWorkspaceLeft.Visible = false;
                }
                // The flag flips only after the layout has changed, so event subscribers that read
                // the Is...Area properties see the new state. If a step above throws, the flag is
                // not flipped.
                _LeftSideCollapsed = !_LeftSideCollapsed;

                // Picks the event for the role the left side holds in the current mode.
                if (_LeftSideCollapsed)
                {
                    EventHandler CollapseEventHandler = null;

                    if (_RightToLeft)
                        CollapseEventHandler = TargetAreaCollapsed;
                    else
                        CollapseEventHandler = SourceAreaCollapsed;

                    if (CollapseEventHandler != null)
                        CollapseEventHandler(this, e);
                }
                else
                {
                    EventHandler ExpandEventHandler = null;

                    if (_RightToLeft)
                        ExpandEventHandler = TargetAreaExpanded;
                    else
                        ExpandEventHandler = SourceAreaExpanded;

                    if (ExpandEventHandler != null)
                        ExpandEventHandler(this, e);
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Eimklappen von Source
        /// </summary>
        private void btnCollapseRight_Click(object sender, EventArgs e)
        {
            // Mirrors btnCollapseLeft_Click for the right half. The collapsed splitter distance is
            // measured from the parent's width, and the splitter is fixed while collapsed.
            try
            {
                if (_RightSideCollapsed)
                {
                    splitWorkspace.SplitterDistance = _RightSideHistorySize;
                    splitWorkspace.IsSplitterFixed = false;
                    splitWorkspace.SplitterWidth = 4;
                    btnCollapseLeft.Text = "<";
                    btnCollapseRight.Text = ">";
                    pnlViewCollapsedRight.Visible = false;
                    pnlViewCollapsedRight.Dock = DockStyle.Left;
                    txtInfoRight.Visible = true;
                    txtInputRight.Visible = true;
                    splitWorkspaceRight.Visible = true;
                }
                else
                {
                    _RightSideHistorySize = splitWorkspace.SplitterDistance;
                    // For example, a parent 967 pixels wide puts the splitter at 942, leaving the
                    // right panel about 25 pixels.
                    splitWorkspace.SplitterDistance = splitWorkspace.Parent.Width - 25;
                    splitWorkspace.IsSplitterFixed = true;
                    splitWorkspace.SplitterWidth = 1;
                    btnCollapseLeft.Text = "";
                    btnCollapseRight.Text = "<";
                    pnlViewCollapsedRight.Visible = true;
                    pnlViewCollapsedRight.Dock = DockStyle.Fill;
                    txtInfoRight.Visible = false;
                    txtInputRight.Text = string.Empty;
                    txtInputRight.Visible = false;
                    splitWorkspaceRight.Visible = false;
                }
                // As on the left side, the flag flips after the layout change and before the event
                // is raised.
                _RightSideCollapsed = !_RightSideCollapsed;

                if (_RightSideCollapsed)
                {
                    EventHandler CollapseEventHandler = null;

                    if (_RightToLeft)
                        CollapseEventHandler = SourceAreaCollapsed;
                    else
                        CollapseEventHandler = TargetAreaCollapsed;

                    if (CollapseEventHandler != null)
                        CollapseEventHandler(this, e);
                }
                else
                {
                    EventHandler ExpandEventHandler = null;

                    if (_RightToLeft)
                        ExpandEventHandler = SourceAreaExpanded;
                    else
                        ExpandEventHandler = TargetAreaExpanded;

                    if (ExpandEventHandler != null)
                        ExpandEventHandler(this, e);
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }



        /// <summary>
        /// The cancel icon is enabled only while the box has text; the highlight colour and images
        /// follow that state. The search event for the left side's current role is then raised on
        /// every change, including each keystroke.
        /// </summary>
        private void txtInputLeft_TextChanged(object sender, EventArgs e)
        {
            try
            {
                picCancelLeft.Enabled = !string.IsNullOrEmpty(txtInputLeft.Text);
                if (picCancelLeft.Enabled)
                {
                    txtInputLeft.BackColor = UIAPIAgent.BUTTON_HIHGLIGHT_COLOR;
                    picCancelLeft.Image = CommonFunctions.GetImage(LMPImages.CancelWhite, 16);
                    picSearchLeft.Image = CommonFunctions.GetImage(LMPImages.FindOrange, 16);
                }
                else
                {
                    txtInputLeft.BackColor = SystemColors.Window;
                    picCancelLeft.Image = CommonFunctions.GetImage(LMPImages.CancelGrey, 16);
                    picSearchLeft.Image = CommonFunctions.GetImage(LMPImages.FindDefault, 16);
                }

                EventHandler<StringValueChangedEventArgs> TXTchangedEvent = null;

                if (_RightToLeft)
                    TXTchangedEvent = TargetSearchStringChanged;
                else
                    TXTchangedEvent = SourceSearchStringChanged;

                if (TXTchangedEvent != null)
                    TXTchangedEvent(this, new StringValueChangedEventArgs(txtInputLeft.Text));
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
        /// <summary>
        /// Escape reuses the cancel handler, which clears the box and so raises the search event.
        /// </summary>
        private void txtInputLeft_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                picCancelLeft_Click(picCancelLeft, null);
            }
        }


        /// <summary>
        /// Mirrors txtInputLeft_TextChanged for the right box and the right side's role.
        /// </summary>
        private void txtInputRight_TextChanged(object sender, EventArgs e)
        {
            try
            {
                picCancelRight.Enabled = !string.IsNullOrEmpty(txtInputRight.Text);
                if (picCancelRight.Enabled)
                {
                    txtInputRight.BackColor = UIAPIAgent.BUTTON_HIHGLIGHT_COLOR;
                    picSearchRight.Image = CommonFunctions.GetImage(LMPImages.FindOrange, 16);
                    picCancelRight.Image = CommonFunctions.GetImage(LMPImages.CancelWhite, 16);
                }
                else
                {
                    txtInputRight.BackColor = SystemColors.Window;
                    picSearchRight.Image = CommonFunctions.GetImage(LMPImages.FindDefault, 16);
                    picCancelRight.Image = CommonFunctions.GetImage(LMPImages.CancelGrey, 16);
                }
                EventHandler<StringValueChangedEventArgs> TXTchangedEvent = null;

                if (_RightToLeft)
                    TXTchangedEvent = SourceSearchStringChanged;
                else
                    TXTchangedEvent = TargetSearchStringChanged;

                if (TXTchangedEvent != null)
                    TXTchangedEvent(this, new StringValueChangedEventArgs(txtInputRight.Text));
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }
        private void txtInputRight_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                picCancelRight_Click(picCancelRight, null);
            }
        }

        /// <summary>
        /// Selects all text on focus so that typing replaces the previous search. The cast assumes
        /// the sender is a TextBox; it is wired only to the two input boxes.
        /// </summary>
        private void Textbox_Enter(object sender, EventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }

        /// <summary>
        /// Setting an empty text triggers TextChanged. That updates the icons and raises the search
        /// event when the box was not already empty.
        /// </summary>
        private void picCancelLeft_Click(object sender, EventArgs e)
        {
            txtInputLeft.Text = string.Empty;
        }

        private void picCancelRight_Click(object sender, EventArgs e)
        {
            txtInputRight.Text = string.Empty;
        }

        /// <summary>
        /// Double-clicking the vertical description label expands the target area through
        /// ExpandTargetArea.
        /// </summary>
        private void lblTargetDescription_DoubleClick(object sender, EventArgs e)
        {
            this.ExpandTargetArea();
        }
        private void lblSourceDescription_DoubleClick(object sender, EventArgs e)
        {
            this.ExpandSourceArea();
        }
        #endregion


        #region "Component Designer generated code"
        private IContainer components = null;

        /// <summary>
        /// Disposes the components container, which owns the image lists and the tooltip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It places the target tree and detail controls on the left and the
        /// source tree and printer list on the right, which matches _RightToLeft being true.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitWorkspace = new System.Windows.Forms.SplitContainer();
            this.splitWorkspaceLeft = new System.Windows.Forms.SplitContainer();
            this.ctrlTarget3Tabs = new TreeViewsOn3Tabs();
            this.asWorkspaceTable1 = new ASWorkspaceTable();
            this.asTargetPropertyGrid = new ASPropertyGrid();
            this.asViewUserTable = new ASViewUserTable();
            this.asViewPrinterTarget = new ASViewPrinterTable();
            this.txtInfoLeft = new System.Windows.Forms.TextBox();
            this.panSearchLeft = new System.Windows.Forms.Panel();
            this.txtInputLeft = new System.Windows.Forms.TextBox();
            this.picCancelLeft = new System.Windows.Forms.PictureBox();
            this.picSearchLeft = new System.Windows.Forms.PictureBox();
            this.pnlViewCollapsedLeft = new System.Windows.Forms.Panel();
            this.lblTargetDescription = new System.Windows.Forms.Label();
            this.pnlCollapseLeft = new System.Windows.Forms.Panel();
            this.btnCollapseLeft = new System.Windows.Forms.Button();
            this.splitWorkspaceRight = new System.Windows.Forms.SplitContainer();
            this.asListSource = new ASViewTree();
            this.asViewPrinterSource = new ASViewPrinterTable();
            this.txtInfoRight = new System.Windows.Forms.TextBox();
            this.panSearchRight = new System.Windows.Forms.Panel();
            this.txtInputRight = new System.Windows.Forms.TextBox();
            this.picCancelRight = new System.Windows.Forms.PictureBox();
            this.picSearchRight = new System.Windows.Forms.PictureBox();
            this.pnlViewCollapsedRight = new System.Windows.Forms.Panel();
            this.lblSourceDescription = new System.Windows.Forms.Label();
            this.pnlCollapseRight = new System.Windows.Forms.Panel();
            this.btnCollapseRight = new System.Windows.Forms.Button();
            this.imgLeft = new System.Windows.Forms.ImageList(this.components);
            this.imgRight = new System.Windows.Forms.ImageList(this.components);
            this.ttpWorkspace = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitWorkspace)).BeginInit();
            this.splitWorkspace.Panel1.SuspendLayout();
            this.splitWorkspace.Panel2.SuspendLayout();
            this.splitWorkspace.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitWorkspaceLeft)).BeginInit();
            this.splitWorkspaceLeft.Panel1.SuspendLayout();
            this.splitWorkspaceLeft.Panel2.SuspendLayout();
            this.splitWorkspaceLeft.SuspendLayout();
            this.panSearchLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCancelLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSearchLeft)).BeginInit();
            this.pnlViewCollapsedLeft.SuspendLayout();
            this.pnlCollapseLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitWorkspaceRight)).BeginInit();
            this.splitWorkspaceRight.Panel1.SuspendLayout();
            this.splitWorkspaceRight.Panel2.SuspendLayout();
            this.splitWorkspaceRight.SuspendLayout();
            this.panSearchRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCancelRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSearchRight)).BeginInit();
            this.pnlViewCollapsedRight.SuspendLayout();
            this.pnlCollapseRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitWorkspace
            // 
            this.splitWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitWorkspace.Location = new System.Drawing.Point(0, 0);
            this.splitWorkspace.Name = "splitWorkspace";
            // 
            // splitWorkspace.Panel1
            // 
            this.splitWorkspace.Panel1.Controls.Add(this.splitWorkspaceLeft);
            this.splitWorkspace.Panel1.Controls.Add(this.txtInfoLeft);
            this.splitWorkspace.Panel1.Controls.Add(this.panSearchLeft);
            this.splitWorkspace.Panel1.Controls.Add(this.pnlViewCollapsedLeft);
            this.splitWorkspace.Panel1.Controls.Add(this.pnlCollapseLeft);
            // 
            // splitWorkspace.Panel2
            // 
            this.splitWorkspace.Panel2.Controls.Add(this.splitWorkspaceRight);
            this.splitWorkspace.Panel2.Controls.Add(this.txtInfoRight);
            this.splitWorkspace.Panel2.Controls.Add(this.panSearchRight);
            this.splitWorkspace.Panel2.Controls.Add(this.pnlViewCollapsedRight);
            this.splitWorkspace.Panel2.Controls.Add(this.pnlCollapseRight);
            this.splitWorkspace.Size = new System.Drawing.Size(967, 493);
            this.splitWorkspace.SplitterDistance = 420;
            this.splitWorkspace.TabIndex = 0;
            // 
            // splitWorkspaceLeft
            // 
            this.splitWorkspaceLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitWorkspaceLeft.Location = new System.Drawing.Point(0, 56);
            this.splitWorkspaceLeft.Name = "splitWorkspaceLeft";
            // 
            // splitWorkspaceLeft.Panel1
            // 
            this.splitWorkspaceLeft.Panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.splitWorkspaceLeft.Panel1.Controls.Add(this.ctrlTarget3Tabs);
            // 
            // splitWorkspaceLeft.Panel2
            // 
            this.splitWorkspaceLeft.Panel2.Controls.Add(this.asWorkspaceTable1);
            this.splitWorkspaceLeft.Panel2.Controls.Add(this.asTargetPropertyGrid);
            this.splitWorkspaceLeft.Panel2.Controls.Add(this.asViewUserTable);
            this.splitWorkspaceLeft.Panel2.Controls.Add(this.asViewPrinterTarget);
            this.splitWorkspaceLeft.Size = new System.Drawing.Size(395, 437);
            this.splitWorkspaceLeft.SplitterDistance = 179;
            this.splitWorkspaceLeft.TabIndex = 3;
            // 
            // ctrlTarget3Tabs
            // 
            this.ctrlTarget3Tabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlTarget3Tabs.Location = new System.Drawing.Point(0, 0);
            this.ctrlTarget3Tabs.Name = "ctrlTarget3Tabs";
            this.ctrlTarget3Tabs.Size = new System.Drawing.Size(179, 437);
            this.ctrlTarget3Tabs.TabIndex = 0;
            this.ctrlTarget3Tabs.UIResources = null;
            // 
            // asWorkspaceTable1
            // 
            this.asWorkspaceTable1.Location = new System.Drawing.Point(7, 187);
            this.asWorkspaceTable1.Name = "asWorkspaceTable1";
            this.asWorkspaceTable1.Size = new System.Drawing.Size(84, 150);
            this.asWorkspaceTable1.TabIndex = 3;
            this.asWorkspaceTable1.UIResources = null;
            // 
            // asTargetPropertyGrid
            // 
            this.asTargetPropertyGrid.AutoSize = true;
            this.asTargetPropertyGrid.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.asTargetPropertyGrid.Location = new System.Drawing.Point(0, 0);
            this.asTargetPropertyGrid.MinimumSize = new System.Drawing.Size(200, 100);
            this.asTargetPropertyGrid.Name = "asTargetPropertyGrid";
            this.asTargetPropertyGrid.Size = new System.Drawing.Size(200, 100);
            this.asTargetPropertyGrid.TabIndex = 2;
            this.asTargetPropertyGrid.Visible = false;
            // 
            // asViewUserTable
            // 
            this.asViewUserTable.Location = new System.Drawing.Point(0, 0);
            this.asViewUserTable.Name = "asViewUserTable";
            this.asViewUserTable.Size = new System.Drawing.Size(150, 150);
            this.asViewUserTable.TabIndex = 1;
            this.asViewUserTable.UIResources = null;
            this.asViewUserTable.Visible = false;
            // 
            // asViewPrinterTarget
            // 
            this.asViewPrinterTarget.Location = new System.Drawing.Point(97, 160);
            this.asViewPrinterTarget.Name = "asViewPrinterTarget";
            this.asViewPrinterTarget.Size = new System.Drawing.Size(115, 277);
            this.asViewPrinterTarget.TabIndex = 0;
            this.asViewPrinterTarget.UIResources = null;
            // 
            // txtInfoLeft
            // 
            this.txtInfoLeft.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtInfoLeft.Location = new System.Drawing.Point(0, 36);
            this.txtInfoLeft.Name = "txtInfoLeft";
            this.txtInfoLeft.ReadOnly = true;
            this.txtInfoLeft.Size = new System.Drawing.Size(395, 20);
            this.txtInfoLeft.TabIndex = 2;
            // 
            // panSearchLeft
            // 
            this.panSearchLeft.Controls.Add(this.txtInputLeft);
            this.panSearchLeft.Controls.Add(this.picCancelLeft);
            this.panSearchLeft.Controls.Add(this.picSearchLeft);
            this.panSearchLeft.Dock = System.Windows.Forms.DockStyle.Top;
            this.panSearchLeft.Location = new System.Drawing.Point(0, 16);
            this.panSearchLeft.Name = "panSearchLeft";
            this.panSearchLeft.Size = new System.Drawing.Size(395, 20);
            this.panSearchLeft.TabIndex = 6;
            // 
            // txtInputLeft
            // 
            this.txtInputLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtInputLeft.Location = new System.Drawing.Point(40, 0);
            this.txtInputLeft.Name = "txtInputLeft";
            this.txtInputLeft.Size = new System.Drawing.Size(355, 20);
            this.txtInputLeft.TabIndex = 2;
            this.txtInputLeft.TextChanged += new System.EventHandler(this.txtInputLeft_TextChanged);
            this.txtInputLeft.Enter += new System.EventHandler(this.Textbox_Enter);
            this.txtInputLeft.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtInputLeft_KeyDown);
            // 
            // picCancelLeft
            // 
            this.picCancelLeft.BackColor = System.Drawing.SystemColors.Window;
            this.picCancelLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picCancelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.picCancelLeft.Enabled = false;
            this.picCancelLeft.Location = new System.Drawing.Point(20, 0);
            this.picCancelLeft.Name = "picCancelLeft";
            this.picCancelLeft.Size = new System.Drawing.Size(20, 20);
            this.picCancelLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picCancelLeft.TabIndex = 7;
            this.picCancelLeft.TabStop = false;
            this.picCancelLeft.Click += new System.EventHandler(this.picCancelLeft_Click);
            // 
            // picSearchLeft
            // 
            this.picSearchLeft.BackColor = System.Drawing.SystemColors.Window;
            this.picSearchLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picSearchLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.picSearchLeft.Location = new System.Drawing.Point(0, 0);
            this.picSearchLeft.Name = "picSearchLeft";
            this.picSearchLeft.Size = new System.Drawing.Size(20, 20);
            this.picSearchLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picSearchLeft.TabIndex = 5;
            this.picSearchLeft.TabStop = false;
            // 
            // pnlViewCollapsedLeft
            // 
            this.pnlViewCollapsedLeft.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pnlViewCollapsedLeft.Controls.Add(this.lblTargetDescription);
            this.pnlViewCollapsedLeft.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlViewCollapsedLeft.Location = new System.Drawing.Point(395, 16);
            this.pnlViewCollapsedLeft.Name = "pnlViewCollapsedLeft";
            this.pnlViewCollapsedLeft.Size = new System.Drawing.Size(25, 477);
            this.pnlViewCollapsedLeft.TabIndex = 5;
            this.pnlViewCollapsedLeft.Visible = false;
            // 
            // lblTargetDescription
            // 
            this.lblTargetDescription.BackColor = System.Drawing.SystemColors.Control;
            this.lblTargetDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTargetDescription.Location = new System.Drawing.Point(0, 0);
            this.lblTargetDescription.Name = "lblTargetDescription";
            this.lblTargetDescription.Size = new System.Drawing.Size(25, 477);
            this.lblTargetDescription.TabIndex = 1;
            this.lblTargetDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblTargetDescription.DoubleClick += new System.EventHandler(this.lblTargetDescription_DoubleClick);
            // 
            // pnlCollapseLeft
            // 
            this.pnlCollapseLeft.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pnlCollapseLeft.Controls.Add(this.btnCollapseLeft);
            this.pnlCollapseLeft.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCollapseLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlCollapseLeft.Name = "pnlCollapseLeft";
            this.pnlCollapseLeft.Size = new System.Drawing.Size(420, 16);
            this.pnlCollapseLeft.TabIndex = 0;
            // 
            // btnCollapseLeft
            // 
            this.btnCollapseLeft.AutoSize = true;
            this.btnCollapseLeft.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCollapseLeft.FlatAppearance.BorderSize = 0;
            this.btnCollapseLeft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCollapseLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCollapseLeft.Location = new System.Drawing.Point(395, 0);
            this.btnCollapseLeft.Name = "btnCollapseLeft";
            this.btnCollapseLeft.Size = new System.Drawing.Size(25, 16);
            this.btnCollapseLeft.TabIndex = 0;
            this.btnCollapseLeft.Text = "<";
            this.btnCollapseLeft.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCollapseLeft.UseVisualStyleBackColor = true;
            this.btnCollapseLeft.Click += new System.EventHandler(this.btnCollapseLeft_Click);
            // 
            // splitWorkspaceRight
            // 
            this.splitWorkspaceRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitWorkspaceRight.Location = new System.Drawing.Point(26, 56);
            this.splitWorkspaceRight.Name = "splitWorkspaceRight";
            // 
            // splitWorkspaceRight.Panel1
            // 
            this.splitWorkspaceRight.Panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.splitWorkspaceRight.Panel1.Controls.Add(this.asListSource);
            // 
            // splitWorkspaceRight.Panel2
            // 
            this.splitWorkspaceRight.Panel2.Controls.Add(this.asViewPrinterSource);
            this.splitWorkspaceRight.Size = new System.Drawing.Size(517, 437);
            this.splitWorkspaceRight.SplitterDistance = 172;
            this.splitWorkspaceRight.TabIndex = 3;
            // 
            // asListSource
            // 
            this.asListSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asListSource.Location = new System.Drawing.Point(0, 0);
            this.asListSource.Name = "asListSource";
            this.asListSource.Size = new System.Drawing.Size(172, 437);
            this.asListSource.TabIndex = 0;
            this.asListSource.UIResources = null;
            // 
            // asViewPrinterSource
            // 
            this.asViewPrinterSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asViewPrinterSource.Location = new System.Drawing.Point(0, 0);
            this.asViewPrinterSource.Name = "asViewPrinterSource";
            this.asViewPrinterSource.Size = new System.Drawing.Size(341, 437);
            this.asViewPrinterSource.TabIndex = 0;
            this.asViewPrinterSource.UIResources = null;
            // 
            // txtInfoRight
            // 
            this.txtInfoRight.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtInfoRight.Location = new System.Drawing.Point(26, 36);
            this.txtInfoRight.Name = "txtInfoRight";
            this.txtInfoRight.ReadOnly = true;
            this.txtInfoRight.Size = new System.Drawing.Size(517, 20);
            this.txtInfoRight.TabIndex = 2;
            // 
            // panSearchRight
            // 
            this.panSearchRight.Controls.Add(this.txtInputRight);
            this.panSearchRight.Controls.Add(this.picCancelRight);
            this.panSearchRight.Controls.Add(this.picSearchRight);
            this.panSearchRight.Dock = System.Windows.Forms.DockStyle.Top;
            this.panSearchRight.Location = new System.Drawing.Point(26, 16);
            this.panSearchRight.Name = "panSearchRight";
            this.panSearchRight.Size = new System.Drawing.Size(517, 20);
            this.panSearchRight.TabIndex = 7;
            // 
            // txtInputRight
            // 
            this.txtInputRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtInputRight.Location = new System.Drawing.Point(40, 0);
            this.txtInputRight.Name = "txtInputRight";
            this.txtInputRight.Size = new System.Drawing.Size(477, 20);
            this.txtInputRight.TabIndex = 2;
            this.txtInputRight.TextChanged += new System.EventHandler(this.txtInputRight_TextChanged);
            this.txtInputRight.Enter += new System.EventHandler(this.Textbox_Enter);
            this.txtInputRight.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtInputRight_KeyDown);
            // 
            // picCancelRight
            // 
            this.picCancelRight.BackColor = System.Drawing.SystemColors.Window;
            this.picCancelRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picCancelRight.Dock = System.Windows.Forms.DockStyle.Left;
            this.picCancelRight.Enabled = false;
            this.picCancelRight.Location = new System.Drawing.Point(20, 0);
            this.picCancelRight.Name = "picCancelRight";
            this.picCancelRight.Size = new System.Drawing.Size(20, 20);
            this.picCancelRight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picCancelRight.TabIndex = 6;
            this.picCancelRight.TabStop = false;
            this.picCancelRight.Click += new System.EventHandler(this.picCancelRight_Click);
            // 
            // picSearchRight
            // 
            this.picSearchRight.BackColor = System.Drawing.SystemColors.Window;
            this.picSearchRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picSearchRight.Dock = System.Windows.Forms.DockStyle.Left;
            this.picSearchRight.Location = new System.Drawing.Point(0, 0);
            this.picSearchRight.Name = "picSearchRight";
            this.picSearchRight.Size = new System.Drawing.Size(20, 20);
            this.picSearchRight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picSearchRight.TabIndex = 0;
            this.picSearchRight.TabStop = false;
            // 
            // pnlViewCollapsedRight
            // 
            this.pnlViewCollapsedRight.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pnlViewCollapsedRight.Controls.Add(this.lblSourceDescription);
            this.pnlViewCollapsedRight.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlViewCollapsedRight.Location = new System.Drawing.Point(0, 16);
            this.pnlViewCollapsedRight.Name = "pnlViewCollapsedRight";
            this.pnlViewCollapsedRight.Size = new System.Drawing.Size(26, 477);
            this.pnlViewCollapsedRight.TabIndex = 5;
            this.pnlViewCollapsedRight.Visible = false;
            // 
            // lblSourceDescription
            // 
            this.lblSourceDescription.BackColor = System.Drawing.SystemColors.Control;
            this.lblSourceDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSourceDescription.Location = new System.Drawing.Point(0, 0);
            this.lblSourceDescription.Name = "lblSourceDescription";
            this.lblSourceDescription.Size = new System.Drawing.Size(26, 477);
            this.lblSourceDescription.TabIndex = 0;
            this.lblSourceDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSourceDescription.DoubleClick += new System.EventHandler(this.lblSourceDescription_DoubleClick);
            // 
            // pnlCollapseRight
            // 
            this.pnlCollapseRight.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pnlCollapseRight.Controls.Add(this.btnCollapseRight);
            this.pnlCollapseRight.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCollapseRight.Location = new System.Drawing.Point(0, 0);
            this.pnlCollapseRight.Name = "pnlCollapseRight";
            this.pnlCollapseRight.Size = new System.Drawing.Size(543, 16);
            this.pnlCollapseRight.TabIndex = 0;
            // 
            // btnCollapseRight
            // 
            this.btnCollapseRight.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnCollapseRight.FlatAppearance.BorderSize = 0;
            this.btnCollapseRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCollapseRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCollapseRight.Location = new System.Drawing.Point(0, 0);
            this.btnCollapseRight.Name = "btnCollapseRight";
            this.btnCollapseRight.Size = new System.Drawing.Size(16, 16);
            this.btnCollapseRight.TabIndex = 0;
            this.btnCollapseRight.Text = ">";
            this.btnCollapseRight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCollapseRight.UseVisualStyleBackColor = true;
            this.btnCollapseRight.Click += new System.EventHandler(this.btnCollapseRight_Click);
            // 
            // imgLeft
            // 
            this.imgLeft.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgLeft.ImageSize = new System.Drawing.Size(16, 16);
            this.imgLeft.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imgRight
            // 
            this.imgRight.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgRight.ImageSize = new System.Drawing.Size(12, 12);
            this.imgRight.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ASWorkspaceAccessControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitWorkspace);
            this.Name = "ASWorkspaceAccessControl";
            this.Size = new System.Drawing.Size(967, 493);
            this.splitWorkspace.Panel1.ResumeLayout(false);
            this.splitWorkspace.Panel1.PerformLayout();
            this.splitWorkspace.Panel2.ResumeLayout(false);
            this.splitWorkspace.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitWorkspace)).EndInit();
            this.splitWorkspace.ResumeLayout(false);
            this.splitWorkspaceLeft.Panel1.ResumeLayout(false);
            this.splitWorkspaceLeft.Panel2.ResumeLayout(false);
            this.splitWorkspaceLeft.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitWorkspaceLeft)).EndInit();
            this.splitWorkspaceLeft.ResumeLayout(false);
            this.panSearchLeft.ResumeLayout(false);
            this.panSearchLeft.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCancelLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSearchLeft)).EndInit();
            this.pnlViewCollapsedLeft.ResumeLayout(false);
            this.pnlCollapseLeft.ResumeLayout(false);
            this.pnlCollapseLeft.PerformLayout();
            this.splitWorkspaceRight.Panel1.ResumeLayout(false);
            this.splitWorkspaceRight.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitWorkspaceRight)).EndInit();
            this.splitWorkspaceRight.ResumeLayout(false);
            this.panSearchRight.ResumeLayout(false);
            this.panSearchRight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCancelRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSearchRight)).EndInit();
            this.pnlViewCollapsedRight.ResumeLayout(false);
            this.pnlCollapseRight.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.SplitContainer splitWorkspace;
        private System.Windows.Forms.SplitContainer splitWorkspaceLeft;
        private System.Windows.Forms.TextBox txtInfoLeft;
        private System.Windows.Forms.Panel pnlCollapseLeft;
        private System.Windows.Forms.Button btnCollapseLeft;
        private System.Windows.Forms.SplitContainer splitWorkspaceRight;
        private System.Windows.Forms.TextBox txtInfoRight;
        private System.Windows.Forms.Panel pnlCollapseRight;
        private System.Windows.Forms.Button btnCollapseRight;
        /// <summary>
        /// These strips replace a side's content while it is collapsed and host the vertical
        /// description labels.
        /// </summary>
        private System.Windows.Forms.Panel pnlViewCollapsedLeft;
        private System.Windows.Forms.Panel pnlViewCollapsedRight;
        private ASViewPrinterTable asViewPrinterTarget;
        private ASViewPrinterTable asViewPrinterSource;
        private System.Windows.Forms.ImageList imgLeft;
        private System.Windows.Forms.ImageList imgRight;
        private System.Windows.Forms.Label lblSourceDescription;
        private System.Windows.Forms.Label lblTargetDescription;
        /// <summary>
        /// Holds the full description text for the vertical labels, set by SetDescriptionLabel.
        /// </summary>
        private System.Windows.Forms.ToolTip ttpWorkspace;
        private System.Windows.Forms.Panel panSearchLeft;
        private System.Windows.Forms.TextBox txtInputLeft;
        private System.Windows.Forms.Panel panSearchRight;
        private System.Windows.Forms.TextBox txtInputRight;
        private System.Windows.Forms.PictureBox picSearchRight;
        private System.Windows.Forms.PictureBox picSearchLeft;
        private TreeViewsOn3Tabs ctrlTarget3Tabs;
        private ASViewTree asListSource;
        private ASViewUserTable asViewUserTable;
        private ASPropertyGrid asTargetPropertyGrid;
        private ASWorkspaceTable asWorkspaceTable1;
        private System.Windows.Forms.PictureBox picCancelRight;
        private System.Windows.Forms.PictureBox picCancelLeft;
        #endregion
    }
}
