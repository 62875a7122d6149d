/*
 * Shows two workspace halves side by side, each with a tree view, a printer table and a printer
 * properties panel, and maps the logical source and target areas onto the physical left and right
 * halves. With _RightToLeft true, which is the default, the target sits left and the source right;
 * SetAssignMode(false) moves them to the opposite halves. Each half can collapse to a thin strip
 * showing a vertical description label. The collapse buttons, the Collapse/Expand methods and
 * label double-clicks all go through the two click handlers, which flip per-side flags and raise
 * the source or target events. Initialize must run before InitUILayout, SetOnlineState or
 * SetAssignMode, since it creates the properties panels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Text;

using JalteRix.LMP.Common;
using JalteRix.LMP.Classes;
using JalteRix.LMP.UI.Win.Helper;
using JalteRix.LMP.Interfaces;


namespace JalteRix.LMP.UI.Win.UIControls
{
    internal partial class ASWorkspaceTreesX : UserControl, IWinUIControl, IResetWinUIControl
    {
        /// <summary>
        /// Raised by the click handlers after a side changes state. When triggered through
        /// CollapseTargetArea, ExpandTargetArea or a label double-click, the EventArgs passed on is
        /// null.
        /// </summary>
        internal EventHandler TargetAreaExpanded, TargetAreaCollapsed;
        internal EventHandler SourceAreaExpanded, SourceAreaCollapsed;
        /// <summary>
        /// Raised with the current text each time the search box of the source area changes. This
        /// includes the box being cleared by the cancel image, Escape, a collapse or ResetUIView.
        /// </summary>
        internal EventHandler<StringValueChangedEventArgs> SourceSearchStringChanged;
        internal EventHandler<StringValueChangedEventArgs> TargetSearchStringChanged;

        #region Properties

        /// <summary>
        /// Collapse state is stored per physical side, so the source area reads the right-side flag
        /// in right-to-left mode and the left-side flag otherwise.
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
        /// Mirror of IsSourceAreaCollapsed: in right-to-left mode the target lives in the left
        /// half.
        /// </summary>
        internal bool IsTargetAreaCollapsed
        {
            get
            {
                if (!_RightToLeft)
                    return _RightSideCollapsed;
                else
                    return _LeftSideCollapsed;
            }
        }

        /// <summary>
        /// Always the negation of IsSourceAreaCollapsed.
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
                if (!_RightToLeft)
                    return !_RightSideCollapsed;
                else
                    return !_LeftSideCollapsed;
            }
        }

        internal ASViewTree TargetTreeview
        {
            get
            {
                return this.trvCtrlTarget;
            }
        }

        internal ASViewTree SourceTreeview
        {
            get
            {
                return this.trvCtrlSource;
            }
        }

        /// <summary>
        /// Created lazily on first read via AddPrintserverListControl. If that creation throws, the
        /// exception is logged and null is returned.
        /// </summary>
        internal ASViewPrintserverTable PrintserverList
        {
            get
            {
                if (_PrintserverCtrl == null)
                    AddPrintserverListControl();
                return _PrintserverCtrl;
            }
        }

        internal ASViewPrinterTable TargetPrinterList
        {
            get
            {
                return this.asViewPrinterTarget;
            }
        }

        internal ASViewPrinterTable SourcePrinterList
        {
            get
            {
                return this.asViewPrinterSource;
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

        #endregion Properties

        #region Methods

        /// <summary>
        /// Toggles only when the side holding the source is expanded, so repeated calls change
        /// nothing. The handler then raises SourceAreaCollapsed with null EventArgs.
        /// </summary>
        internal void CollapseSourceArea()
        {
            if (_RightToLeft)
            {
                if (!_RightSideCollapsed) btnCollapseRight_Click(null, null);
            }
            else
            {
                if (!_LeftSideCollapsed) btnCollapseLeft_Click(null, null);
            }
        }

        /// <summary>
        /// Same pattern as CollapseSourceArea with the sides swapped, because in right-to-left mode
        /// the target is on the left.
        /// </summary>
        internal void CollapseTargetArea()
        {
            if (_RightToLeft)
            {
                if (!_LeftSideCollapsed) btnCollapseLeft_Click(null, null);
            }
            else
            {
                if (!_RightSideCollapsed) btnCollapseRight_Click(null, null);
            }
        }

        /// <summary>
        /// Reuses the toggling click handler, guarded so that it runs only when that side is
        /// actually collapsed.
        /// </summary>
        internal void ExpandSourceArea()
        {
            if (_RightToLeft)
            {
                if (_RightSideCollapsed) btnCollapseRight_Click(null, null);
            }
            else
            {
                if (_LeftSideCollapsed) btnCollapseLeft_Click(null, null);
            }
        }

        internal void ExpandTargetArea()
        {
            if (_RightToLeft)
            {
                if (_LeftSideCollapsed) btnCollapseLeft_Click(null, null);
            }
            else
            {
                if (_RightSideCollapsed) btnCollapseRight_Click(null, null);
            }
        }

        /// <summary>
        /// Writes to the read-only info box above the target half; which box that is depends on the
        /// assign mode.
        /// </summary>
        internal void SetTargetInfoText(string Text)
        {
            if (_RightToLeft)
            {
                txtInfoLeft.Text = Text;
            }
            else
            {
                txtInfoRight.Text = Text;
            }
        }

        /// <summary>
        /// Counterpart of SetTargetInfoText for the half that holds the source area.
        /// </summary>
        internal void SetSourceInfoText(string Text)
        {
            if (_RightToLeft)
            {
                txtInfoRight.Text = Text;
            }
            else
            {
                txtInfoLeft.Text = Text;
            }
        }

        #endregion Methods

        #region Variables
        private bool _LeftSideCollapsed = false;

        /// <summary>
        /// Last value passed to SetOnlineState.
        /// </summary>
        private bool _Online;
        private bool _RightSideCollapsed = false;
        /// <summary>
        /// Holds the outer splitter distances saved when each side collapses, restored when it
        /// expands. Both sides share the one splitWorkspace splitter, so each value is a position
        /// of that splitter.
        /// </summary>
        private int _LeftSideHistorySize;
        private int _RightSideHistorySize;

        /// <summary>
        /// Created in Initialize and placed in the same panel as the matching printer table.
        /// ChangeTargetPrinterControl and ChangeSourcePrinterControl switch between the two.
        /// </summary>
        private ASPrinterProperties _TargetPrinterProps;
        private ASPrinterProperties _SourcePrinterProps;
        private ASViewPrintserverTable _PrintserverCtrl;

        /// <summary>
        /// Resource keys rather than display text; InitUILayout resolves them through UIResources.
        /// </summary>
        private string _ResSourceDesc;
        private string _ResTargetDesc;

        private System.Resources.ResourceManager _res;

        #endregion Variables

        #region Constructor

        public ASWorkspaceTreesX()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region IWinUIControl member

        /// <summary>
        /// Must be set before InitUILayout for the collapsed-strip label to get text; a blank key
        /// leaves the label as it is.
        /// </summary>
        internal string SourceDescriptionResKey { set { _ResSourceDesc = value; } }
        internal string TargetDescriptionResKey { set { _ResTargetDesc = value; } }

        /// <summary>
        /// InitUILayout passes this on to every child control, so it must be assigned before that
        /// call.
        /// </summary>
        public System.Resources.ResourceManager UIResources
        {
            get
            {
                return _res;
            }
            set
            {
                _res = value;
            }
        }

        /// <summary>
        /// Creates the two printer properties panels and adds them to the default layout, with the
        /// target panel on the left and the source panel on the right.
        /// </summary>
        public void Initialize()
        {
            this.trvCtrlTarget.Initialize();
            this.trvCtrlSource.Initialize();
            this.asViewPrinterTarget.Initialize();
            this.asViewPrinterSource.Initialize();

            _TargetPrinterProps = new ASPrinterProperties();
            _TargetPrinterProps.Initialize();
            splitWorkspaceLeft.Panel2.Controls.Add(_TargetPrinterProps);

            _SourcePrinterProps = new ASPrinterProperties();
            _SourcePrinterProps.Initialize();
            splitWorkspaceRight.Panel2.Controls.Add(_SourcePrinterProps);

            // Search and cancel images start in their idle state; the TextChanged handlers swap
            // them once text is entered.
            this.picSearchLeft.Image = CommonFunctions.GetImage(Common.LMPImages.FindDefault, 16);
            this.picSearchRight.Image = CommonFunctions.GetImage(Common.LMPImages.FindDefault, 16);
            this.picCancelLeft.Image = CommonFunctions.GetImage(Common.LMPImages.CancelGrey, 16);
            this.picCancelRight.Image = CommonFunctions.GetImage(Common.LMPImages.CancelGrey, 16);
        }

        public void Initialize(CultureInfo currentCulture)
        {
            this.Initialize();
            this.InitUILayout(currentCulture);
        }

        /// <summary>
        /// Requires Initialize to have run first. _TargetPrinterProps and _SourcePrinterProps are
        /// dereferenced here with no catch, so a null panel throws to the caller.
        /// </summary>
        public void InitUILayout(System.Globalization.CultureInfo currentCulture)
        {
            this.trvCtrlTarget.UIResources = this.UIResources;
            this.trvCtrlSource.UIResources = this.UIResources;
            this.trvCtrlTarget.InitUILayout(currentCulture);
            this.trvCtrlSource.InitUILayout(currentCulture);

            this.asViewPrinterTarget.UIResources = this.UIResources;
            this.asViewPrinterSource.UIResources = this.UIResources;
            this.asViewPrinterTarget.InitUILayout(currentCulture);
            this.asViewPrinterSource.InitUILayout(currentCulture);

            _TargetPrinterProps.UIResources = this.UIResources;
            _SourcePrinterProps.UIResources = this.UIResources;
            _TargetPrinterProps.InitUILayout(currentCulture);
            _SourcePrinterProps.InitUILayout(currentCulture);

            // The print server table exists only after AddPrintserverListControl, so it is skipped
            // until then.
            if (_PrintserverCtrl != null)
            {
                _PrintserverCtrl.UIResources = this.UIResources;
                _PrintserverCtrl.InitUILayout(currentCulture);
            }

            // The resolved text goes onto the collapsed-strip labels. Resolving it calls
            // UIResources.GetString, so UIResources must be set whenever a key is.
            if (!String.IsNullOrWhiteSpace(_ResSourceDesc)) SetDescriptionLabel(lblSourceDescription, this.UIResources.GetString(_ResSourceDesc));
            if (!String.IsNullOrWhiteSpace(_ResTargetDesc)) SetDescriptionLabel(lblTargetDescription, this.UIResources.GetString(_ResTargetDesc));
        }

        /// <summary>
        /// Stores the state and forwards it to every child control, including the print server
        /// table once it exists.
        /// </summary>
        public void SetOnlineState(bool IsOnline)
        {
            _Online = IsOnline;
            _SourcePrinterProps.SetOnlineState(IsOnline);
            this.TargetTreeview.SetOnlineState(IsOnline);
            this.SourceTreeview.SetOnlineState(IsOnline);
            this.TargetPrinterList.SetOnlineState(IsOnline);
            this.SourcePrinterList.SetOnlineState(IsOnline);
            _TargetPrinterProps.SetOnlineState(IsOnline);

            if (_PrintserverCtrl != null)
                _PrintserverCtrl.SetOnlineState(IsOnline);
        }

        /// <summary>
        /// Expands both halves before resizing, because a collapsed side holds the outer splitter
        /// at 25 pixels or near the right edge. For a width of 967 the outer splitter lands at 483,
        /// and a 395-wide inner container splits at 131.
        /// </summary>
        public void ResetUIView()
        {
            ExpandSourceArea();
            ExpandTargetArea();
            splitWorkspace.SplitterDistance = splitWorkspace.Width / 2;
            splitWorkspaceLeft.SplitterDistance = splitWorkspaceLeft.Width / 3;
            splitWorkspaceRight.SplitterDistance = splitWorkspaceRight.Width / 3;
            // Clearing the search boxes raises TextChanged, so the search-string events fire with
            // an empty string if a box had text.
            txtInputLeft.Text = String.Empty;
            txtInputRight.Text = String.Empty;
        }

        #endregion IWinUIControl member

        #region Private methods

        /// <summary>
        /// True puts the target controls in the left half and the source controls in the right
        /// half; false swaps them. Every mapping between source/target and left/right in this class
        /// reads this flag.
        /// </summary>
        private bool _RightToLeft = true;

        #region Assign Mode

        /// <summary>
        /// Rebuilds both halves by clearing every panel and re-adding the controls on the chosen
        /// sides. Collapse flags stay tied to physical sides, so a collapsed side stays collapsed
        /// and now holds the other area.
        /// </summary>
        internal void SetAssignMode(bool RightToLeft)
        {
            try
            {
                _RightToLeft = RightToLeft;
                splitWorkspaceLeft.Panel1.Controls.Clear();
                splitWorkspaceLeft.Panel2.Controls.Clear();
                splitWorkspaceRight.Panel1.Controls.Clear();
                splitWorkspaceRight.Panel2.Controls.Clear();

                if (RightToLeft)
                {
                    splitWorkspaceLeft.Panel1.Controls.Add(trvCtrlTarget);
                    splitWorkspaceLeft.Panel2.Controls.Add(asViewPrinterTarget);
                    splitWorkspaceLeft.Panel2.Controls.Add(_TargetPrinterProps);
                    splitWorkspaceRight.Panel1.Controls.Add(trvCtrlSource);
                    splitWorkspaceRight.Panel2.Controls.Add(asViewPrinterSource);
                    splitWorkspaceRight.Panel2.Controls.Add(_SourcePrinterProps);
                    // The print server table always goes into the same panel as the source printer
                    // controls.
                    if (_PrintserverCtrl != null) splitWorkspaceRight.Panel2.Controls.Add(_PrintserverCtrl);
                }
                else
                {
                    splitWorkspaceRight.Panel1.Controls.Add(trvCtrlTarget);
                    splitWorkspaceRight.Panel2.Controls.Add(asViewPrinterTarget);
                    splitWorkspaceRight.Panel2.Controls.Add(_TargetPrinterProps);
                    splitWorkspaceLeft.Panel2.Controls.Add(_SourcePrinterProps);
                    splitWorkspaceLeft.Panel1.Controls.Add(trvCtrlSource);
                    splitWorkspaceLeft.Panel2.Controls.Add(asViewPrinterSource);
                    if (_PrintserverCtrl != null) splitWorkspaceLeft.Panel2.Controls.Add(_PrintserverCtrl);
                }
            }
            catch (Exception Exc)
            {
                StaticFunctions.LogError(Exc);
            }
        }

        #endregion

        /// <summary>
        /// The table and the properties panel share one panel; one is hidden and the other is
        /// docked to fill it.
        /// </summary>
        internal void ChangeTargetPrinterControl(bool ShowList)
        {
            try
            {
                if (ShowList)
                {
                    this.TargetPrinterProperties.Visible = false;
                    this.asViewPrinterTarget.Dock = DockStyle.Fill;
                    this.asViewPrinterTarget.Visible = true;
                }
                else
                {
                    this.asViewPrinterTarget.Visible = false;
                    this.TargetPrinterProperties.Dock = DockStyle.Fill;
                    this.TargetPrinterProperties.Visible = true;
                }
            }
            catch (Exception Exc)
            {
                StaticFunctions.LogError(Exc);
            }
        }

        internal void ChangeSourcePrinterControl(bool ShowList)
        {
            try
            {
                // The print server table is hidden in both branches, so choosing either the list
                // or the properties panel takes it off screen.
                if (_PrintserverCtrl != null) _PrintserverCtrl.Visible = false;
                if (ShowList)
                {
                    this.SourcePrinterProperties.Visible = false;
                    this.asViewPrinterSource.Dock = DockStyle.Fill;
                    this.asViewPrinterSource.Visible = true;
                }
                else
                {
                    this.asViewPrinterSource.Visible = false;
                    this.SourcePrinterProperties.Dock = DockStyle.Fill;
                    this.SourcePrinterProperties.Visible = true;
                }
            }
            catch (Exception Exc)
            {
                StaticFunctions.LogError(Exc);
            }
        }

        /// <summary>
        /// Uses the current thread's UI culture because this control is built outside the
        /// Initialize/InitUILayout sequence. It is placed in whichever half holds the source area
        /// at creation time, and repeat calls do nothing.
        /// </summary>
        internal void AddPrintserverListControl()
        {
            try
            {
                if (_PrintserverCtrl == null)
                {
                    _PrintserverCtrl = new ASViewPrintserverTable();
                    _PrintserverCtrl.UIResources = this.UIResources;
                    _PrintserverCtrl.Initialize(System.Threading.Thread.CurrentThread.CurrentUICulture);
                    if (_RightToLeft)
                        splitWorkspaceRight.Panel2.Controls.Add(_PrintserverCtrl);
                    else
                        splitWorkspaceLeft.Panel2.Controls.Add(_PrintserverCtrl);
                }
            }
            catch (Exception Exc)
            {
                StaticFunctions.LogError(Exc);
            }
        }

        /// <summary>
        /// Expects the print server table to exist through PrintserverList or
        /// AddPrintserverListControl. It hides the source list and properties panels and shows the
        /// table filled with the given servers. Failures are logged, not thrown.
        /// </summary>
        internal void ShowPrintserverList(List<Printserver> List)
        {
            try
            {
                _SourcePrinterProps.Visible = false;
                this.asViewPrinterSource.Visible = false;
                _PrintserverCtrl.Dock = DockStyle.Fill;
                _PrintserverCtrl.ShowPrintserver(List);
                _PrintserverCtrl.Visible = true;
            }
            catch (Exception Exc)
            {
                StaticFunctions.LogError(Exc);
            }
        }

        /// <summary>
        /// Stacks text vertically for the narrow collapsed strip by putting a line break after
        /// every character, so "Ab" becomes "A", newline, "b", newline. The full text stays
        /// readable as the tooltip. Blank text leaves both label and tooltip unchanged.
        /// </summary>
        private void SetDescriptionLabel(Label ToSet, string Text)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(Text)) return;
                this.ttpWorkspace.SetToolTip(ToSet, Text);

                StringBuilder sbText = new StringBuilder();
                foreach (char c in Text.ToCharArray())
                {
                    sbText.Append(c);
                    sbText.Append(Environment.NewLine);
                }
                
                ToSet.Text = sbText.ToString();
            }
            catch (Exception Exc)
            {
                StaticFunctions.LogError(Exc);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Toggles the left half. Collapsing saves the outer splitter position, pulls it to 25
        /// pixels and shows the description strip in place of the content; expanding restores the
        /// saved position. The Collapse/Expand methods and the label double-clicks also call this,
        /// passing null sender and EventArgs.
        /// </summary>
        private void btnCollapseLeft_Click(object sender, EventArgs e)
        {
            try
            {
                if (_LeftSideCollapsed) // --> Rückgängig machen
                {
                    splitWorkspace.SplitterDistance = _LeftSideHistorySize;
                    splitWorkspace.IsSplitterFixed = false;
                    splitWorkspace.SplitterWidth = 4;
                    this.btnCollapseRight.Text = ">";
                    this.btnCollapseLeft.Text = "<";
                    pnlViewCollapsedLeft.Visible = false;
                    pnlViewCollapsedLeft.Dock = DockStyle.Right;
                    this.txtInfoLeft.Visible = true;
                    this.txtInputLeft.Visible = true;
                    this.splitWorkspaceLeft.Visible = true;
                }
                else                    // --> zusammenklappen
                {
                    _LeftSideHistorySize = splitWorkspace.SplitterDistance;
                    // 25 pixels matches the width of the collapsed-strip panel.
                    splitWorkspace.SplitterDistance = 25;
                    splitWorkspace.SplitterWidth = 1;
                    // The right button's text is cleared while the left side is collapsed;
                    // expanding puts back both texts.
                    this.btnCollapseRight.Text = "";
                    this.btnCollapseLeft.Text = ">";
                    pnlViewCollapsedLeft.Visible = true;
                    pnlViewCollapsedLeft.Dock = DockStyle.Fill;
                    this.txtInfoLeft.Visible = false;
                    // Clearing the search text raises TextChanged, so listeners see an empty
                    // search for the area being hidden.
                    this.txtInputLeft.Text = String.Empty;
                    this.txtInputLeft.Visible = false;
                    this.splitWorkspaceLeft.Visible = false;
                }
                // The flag flips after the layout change, so event handlers see the new state
                // through the IsSourceAreaCollapsed and IsTargetAreaCollapsed properties.
                _LeftSideCollapsed = !_LeftSideCollapsed;
                if (_LeftSideCollapsed)
                {
                    EventHandler ev = null;
                    // In right-to-left mode the left half holds the target area.
                    if (_RightToLeft)
                        ev = TargetAreaCollapsed;
                    else
                        ev = SourceAreaCollapsed;
                    if (ev != null) ev(this, e);
                }
                else
                {
                    EventHandler ev = null;
                    if (_RightToLeft)
                        ev = TargetAreaExpanded;
                    else
                        ev = SourceAreaExpanded;
                    if (ev != null) ev(this, e);
                }
            }
            catch (Exception Exc)
            {
                StaticFunctions.LogError(Exc);
            }
        }

        /// <summary>
        /// Mirror of btnCollapseLeft_Click for the right half, with the splitter pushed toward the
        /// right edge instead of the left.
        /// </summary>
        private void btnCollapseRight_Click(object sender, EventArgs e)
        {
            try
            {
                if (_RightSideCollapsed) // --> Rückgängig machen
                {
                    splitWorkspace.SplitterDistance = _RightSideHistorySize;
                    splitWorkspace.IsSplitterFixed = false;
                    splitWorkspace.SplitterWidth = 4;
                    this.btnCollapseLeft.Text = "<";
                    this.btnCollapseRight.Text = ">";
                    pnlViewCollapsedRight.Visible = false;
                    pnlViewCollapsedRight.Dock = DockStyle.Left;
                    this.txtInfoRight.Visible = true;
                    this.txtInputRight.Visible = true;
                    this.splitWorkspaceRight.Visible = true;
                }
                else                    // --> zusammenklappen
                {
                    _RightSideHistorySize = splitWorkspace.SplitterDistance;
                    // Leaves 25 pixels for the collapsed strip, measured from the parent's width:
                    // with a parent 967 wide the splitter moves to 942.
                    splitWorkspace.SplitterDistance = splitWorkspace.Parent.Width - 25;
                    // The splitter is fixed while collapsed so the strip cannot be dragged wider;
                    // expanding releases it.
                    splitWorkspace.IsSplitterFixed = true;
                    splitWorkspace.SplitterWidth = 1;
                    this.btnCollapseLeft.Text = "";
                    this.btnCollapseRight.Text = "<";
                    pnlViewCollapsedRight.Visible = true;
                    pnlViewCollapsedRight.Dock = DockStyle.Fill;
                    this.txtInfoRight.Visible = false;
                    this.txtInputRight.Text = String.Empty;
                    this.txtInputRight.Visible = false;
                    this.splitWorkspaceRight.Visible = false;
                }
                // Flipped after the layout change, as on the left side, before the matching event
                // is chosen.
                _RightSideCollapsed = !_RightSideCollapsed;
                if (_RightSideCollapsed)
                {
                    EventHandler ev = null;
                    // In right-to-left mode the right half holds the source area.
                    if (_RightToLeft)
                        ev = SourceAreaCollapsed;
                    else
                        ev = TargetAreaCollapsed;
                    if (ev != null) ev(this, e);
                }
                else
                {
                    EventHandler ev = null;
                    if (_RightToLeft)
                        ev = SourceAreaExpanded;
                    else
                        ev = TargetAreaExpanded;
                    if (ev != null) ev(this, e);
                }
            }
            catch (Exception Exc)
            {
                StaticFunctions.LogError(Exc);
            }
        }

        /// <summary>
        /// Setting the text raises txtInputLeft_TextChanged, which resets the styling and raises
        /// the search event.
        /// </summary>
        private void picCancelLeft_Click(object sender, EventArgs e)
        {
            txtInputLeft.Text = String.Empty;
        }

        private void picCancelRight_Click(object sender, EventArgs e)
        {
            txtInputRight.Text = String.Empty;
        }

        /// <summary>
        /// A non-empty search text enables the cancel image and highlights the box, and an empty
        /// one restores the idle look. The handler then raises the search event for whichever area
        /// sits on the left: the target in right-to-left mode, the source otherwise.
        /// </summary>
        private void txtInputLeft_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.picCancelLeft.Enabled = !String.IsNullOrEmpty(this.txtInputLeft.Text);
                if (picCancelLeft.Enabled)
                {
                    this.txtInputLeft.BackColor = UIAPIAgent.BUTTON_HIHGLIGHT_COLOR;
                    this.picSearchLeft.Image = CommonFunctions.GetImage(Common.LMPImages.FindOrange, 16);
                    this.picCancelLeft.Image = CommonFunctions.GetImage(Common.LMPImages.CancelWhite, 16);
                }
                else
                {
                    this.txtInputLeft.BackColor = System.Drawing.SystemColors.Window;
                    this.picSearchLeft.Image = CommonFunctions.GetImage(Common.LMPImages.FindDefault, 16);
                    this.picCancelLeft.Image = CommonFunctions.GetImage(Common.LMPImages.CancelGrey, 16);
                }
                EventHandler<StringValueChangedEventArgs> evHandler = null;
                if (_RightToLeft)
                    evHandler = TargetSearchStringChanged;
                else
                    evHandler = SourceSearchStringChanged;

                if (evHandler != null) evHandler(this, new StringValueChangedEventArgs(txtInputLeft.Text));
            }
            catch (Exception Exc)
            {
                StaticFunctions.LogError(Exc);
            }
        }

        /// <summary>
        /// Escape clears the box through the same path as clicking the cancel image.
        /// </summary>
        private void txtInputLeft_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) picCancelLeft_Click(picCancelLeft, null);
        }

        /// <summary>
        /// Same logic as txtInputLeft_TextChanged for the right box, which belongs to the source
        /// area in right-to-left mode.
        /// </summary>
        private void txtInputRight_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.picCancelRight.Enabled = !String.IsNullOrEmpty(this.txtInputRight.Text);
                if (picCancelRight.Enabled)
                {
                    this.txtInputRight.BackColor = UIAPIAgent.BUTTON_HIHGLIGHT_COLOR;
                    this.picSearchRight.Image = CommonFunctions.GetImage(Common.LMPImages.FindOrange, 16);
                    this.picCancelRight.Image = CommonFunctions.GetImage(Common.LMPImages.CancelWhite, 16);
                }
                else
                {
                    this.txtInputRight.BackColor = System.Drawing.SystemColors.Window;
                    this.picSearchRight.Image = CommonFunctions.GetImage(Common.LMPImages.FindDefault, 16);
                    this.picCancelRight.Image = CommonFunctions.GetImage(Common.LMPImages.CancelGrey, 16);
                }
                EventHandler<StringValueChangedEventArgs> evHandler = null;
                if (_RightToLeft)
                    evHandler = SourceSearchStringChanged;
                else
                    evHandler = TargetSearchStringChanged;

                if (evHandler != null) evHandler(this, new StringValueChangedEventArgs(txtInputRight.Text));
            }
            catch (Exception Exc)
            {
                StaticFunctions.LogError(Exc);
            }
        }

        private void txtInputRight_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) picCancelRight_Click(picCancelRight, null);
        }

        /// <summary>
        /// Selecting all text on entry lets typing replace the previous search text.
        /// </summary>
        private void Textbox_Enter(object sender, EventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }

        /// <summary>
        /// Double-clicking the collapsed strip expands the area it stands for.
        /// </summary>
        private void lblTargetDescription_DoubleClick(object sender, EventArgs e)
        {
            ExpandTargetArea();
        }

        private void lblSourceDescription_DoubleClick(object sender, EventArgs e)
        {
            ExpandSourceArea();
        }
        #endregion
    }
}
