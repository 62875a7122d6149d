/*
 * Hosts two mirrored panes, each a tree beside a printer area, and maps the logical target and
 * source roles onto the physical left and right halves according to _RightToLeft. In each printer
 * area, a printer table, an ASPrinterProperties control and, on the target side, a lazily created
 * print server table share one panel and are swapped by toggling visibility. Collapse buttons
 * shrink a half to a narrow strip with a vertical description label and raise collapsed or
 * expanded events for whichever role that half holds. The search boxes forward their text through
 * the search events in the same way. Initialize must run before InitUILayout, SetOnlineState or
 * SetAssignMode, because those use the property controls it creates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.Interfaces;
using JalteRix.LMP.UI.Win.Helper;
using System.Text;
using System.Threading;

namespace JalteRix.LMP.UI.Win.UIControls
{
    internal partial class ASWorkspacePrintservers : UserControl, IWinUIControl, IResetWinUIControl
	{
		#region Events
		/// <summary>
		/// Raised after the half that holds the target role is restored from its strip; when
		/// triggered through ExpandTargetArea the EventArgs passed is null.
		/// </summary>
		internal EventHandler TargetAreaExpanded;

		internal EventHandler TargetAreaCollapsed;

		internal EventHandler SourceAreaExpanded;

		internal EventHandler SourceAreaCollapsed;

		/// <summary>
		/// Raised on every text change of the search box on the side holding the source role and
		/// carries the full current text; clearing the box or collapsing its side delivers an empty
		/// string.
		/// </summary>
		internal EventHandler<StringValueChangedEventArgs> SourceSearchStringChanged;

		internal EventHandler<StringValueChangedEventArgs> TargetSearchStringChanged;

		#endregion

		#region Inner Vars
		/// <summary>
		/// Physical state of the left half, whatever role it holds; flipped only inside
		/// btnCollapseLeft_Click.
		/// </summary>
		bool _LeftSideCollapsed;

		bool _Online;

		bool _RightSideCollapsed;

		/// <summary>
		/// Splitter distance saved when the left half collapses and put back when it expands.
		/// </summary>
		int _LeftSideHistorySize;

		/// <summary>
		/// Splitter distance saved when the right half collapses and put back when it expands.
		/// </summary>
		int _RightSideHistorySize;

		ASPrinterProperties _TargetPrinterProps;

		ASPrinterProperties _SourcePrinterProps;

		ASViewPrintserverTable _PrintserverCtrl;

		string _ResSourceDesc;

		string _ResTargetDesc;

		/// <summary>
		/// When true the target sits on the left and the source on the right, as the designer lays
		/// them out; false swaps them. Every role-based member below reads this flag to pick a
		/// side.
		/// </summary>
		private bool _RightToLeft = true;
		#endregion

		#region Properties

		/// <summary>
		/// Answers by role, not by side: with _RightToLeft true the source is the right half.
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
        /// The first read creates the print server table and adds it to the target side's printer
        /// panel. The result can still be null if construction throws, because
        /// AddPrintserverListControl only logs the exception.
        /// </summary>
        internal ASViewPrintserverTable PrintserverList
        {
            get
            {
                if(_PrintserverCtrl == null)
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

		internal ASPrinterProperties TargetPrinterProperties
		{
			get
			{
				return this._TargetPrinterProps;
			}
		}

		internal ASPrinterProperties SourcePrinterProperties
		{
			get
			{
				return this._SourcePrinterProps;
			}
		}

		#endregion
		
		#region Methods

        /// <summary>
        /// The click handlers toggle, so each of these four methods checks the current state first
        /// and calls the handler only when a change is needed; calling CollapseSourceArea twice
        /// collapses once.
        /// </summary>
        internal void CollapseSourceArea()
        {
            if(_RightToLeft)
            {
                if(!_RightSideCollapsed)
                    btnCollapseRight_Click(null, null);
            }
            else
            {
                if(!_LeftSideCollapsed)
                    btnCollapseLeft_Click(null, null);
            }
        }

        internal void CollapseTargetArea()
        {
            if(_RightToLeft)
            {
                if(!_LeftSideCollapsed)
                    btnCollapseLeft_Click(null, null);
            }
            else
            {
                if(!_RightSideCollapsed)
                    btnCollapseRight_Click(null, null);
            }
        }

        internal void ExpandSourceArea()
        {
            if(_RightToLeft)
            {
                if(_RightSideCollapsed)
                    btnCollapseRight_Click(null, null);
            }
            else
            {
                if(_LeftSideCollapsed)
                    btnCollapseLeft_Click(null, null);
            }
        }

        internal void ExpandTargetArea()
        {
            if(_RightToLeft)
            {
                if(_LeftSideCollapsed)
                    btnCollapseLeft_Click(null, null);
            }
            else
            {
                if(_RightSideCollapsed)
                    btnCollapseRight_Click(null, null);
            }
        }

        /// <summary>
        /// Writes to the info box on whichever side holds the target role.
        /// </summary>
        internal void SetTargetInfoText(string Text)
        {
            if (this._RightToLeft)
                txtInfoLeft.Text = Text;
            else
                txtInfoRight.Text = Text;
        }

        internal void SetSourceInfoText(string Text)
        {
            if (this._RightToLeft)
                txtInfoRight.Text = Text;
            else
                txtInfoLeft.Text = Text;
        }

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
		        
		#region IWinUIControl Implementation

        public ResourceManager UIResources { get; set; }

        /// <summary>
        /// Also sets the idle search and cancel icons, the same ones the TextChanged handlers
        /// restore when a box is emptied.
        /// </summary>
        public void Initialize()
		{
			trvCtrlTarget.Initialize();
			trvCtrlSource.Initialize();
			asViewPrinterTarget.Initialize();
			asViewPrinterSource.Initialize();						
			// The property controls are created here, not in the designer, so they stay null until
			// this method runs. They are added to Panel2 next to the printer tables without
			// docking or hiding; ChangeTargetPrinterControl and ChangeSourcePrinterControl decide
			// which one shows.
			_TargetPrinterProps = new ASPrinterProperties();
			_TargetPrinterProps.Initialize();
			splitWorkspaceLeft.Panel2.Controls.Add(_TargetPrinterProps);
			_SourcePrinterProps = new ASPrinterProperties();
			_SourcePrinterProps.Initialize();
			splitWorkspaceRight.Panel2.Controls.Add(_SourcePrinterProps);
            this.picSearchLeft.Image = JalteRix.LMP.Common.CommonFunctions.GetImage(JalteRix.LMP.Common.LMPImages.FindDefault, 16);
            this.picSearchRight.Image = JalteRix.LMP.Common.CommonFunctions.GetImage(JalteRix.LMP.Common.LMPImages.FindDefault, 16);
            this.picCancelLeft.Image = JalteRix.LMP.Common.CommonFunctions.GetImage(JalteRix.LMP.Common.LMPImages.CancelGrey, 16);
            this.picCancelRight.Image = JalteRix.LMP.Common.CommonFunctions.GetImage(JalteRix.LMP.Common.LMPImages.CancelGrey, 16);
		}

		/// <summary>
		/// Order matters: InitUILayout touches the property controls, which Initialize creates.
		/// </summary>
		public void Initialize(CultureInfo currentCulture)
		{
			this.Initialize();
			this.InitUILayout(currentCulture);
		}

		/// <summary>
		/// Pushes this control's ResourceManager to each child before that child lays itself out,
		/// so UIResources must be assigned on this control first.
		/// </summary>
		public void InitUILayout(CultureInfo currentCulture)
		{
			trvCtrlTarget.UIResources = this.UIResources;
			trvCtrlSource.UIResources = this.UIResources;
			trvCtrlTarget.InitUILayout(currentCulture);
			trvCtrlSource.InitUILayout(currentCulture);
			asViewPrinterTarget.UIResources = this.UIResources;
			asViewPrinterSource.UIResources = this.UIResources;
			asViewPrinterTarget.InitUILayout(currentCulture);
			asViewPrinterSource.InitUILayout(currentCulture);
			_TargetPrinterProps.UIResources = this.UIResources;
			_SourcePrinterProps.UIResources = this.UIResources;
			_TargetPrinterProps.InitUILayout(currentCulture);
			_SourcePrinterProps.InitUILayout(currentCulture);
            // The print server table exists only after AddPrintserverListControl or
            // PrintserverList has run; when it is created later, it takes resources and culture at
            // creation instead.
            if(_PrintserverCtrl != null)
            {
                _PrintserverCtrl.UIResources = this.UIResources;
                _PrintserverCtrl.InitUILayout(currentCulture);
            }

			// The description keys must be set through SourceDescriptionResKey and
			// TargetDescriptionResKey before this call. A blank key leaves the label unchanged,
			// and a non-blank key with UIResources null throws here, since this method has no
			// catch.
			if (!string.IsNullOrWhiteSpace(_ResSourceDesc))
				SetDescriptionLabel(lblSourceDescription, this.UIResources.GetString(_ResSourceDesc));

			if (!string.IsNullOrWhiteSpace(_ResTargetDesc))
				SetDescriptionLabel(lblTargetDescription, this.UIResources.GetString(_ResTargetDesc));
		}

		/// <summary>
		/// Passes the flag to every child. The property controls are used without a null check, so
		/// Initialize must have run first.
		/// </summary>
		public void SetOnlineState(bool IsOnline)
		{
            this._Online = IsOnline;
			_SourcePrinterProps.SetOnlineState(IsOnline);
			this.TargetTreeview.SetOnlineState(IsOnline);
            this.SourceTreeview.SetOnlineState(IsOnline);
            this.TargetPrinterList.SetOnlineState(IsOnline);
			this.SourcePrinterList.SetOnlineState(IsOnline);
			_TargetPrinterProps.SetOnlineState(IsOnline);
            if(_PrintserverCtrl != null)
                _PrintserverCtrl.SetOnlineState(IsOnline);            
		}

		#endregion

		#region IResetWinUIControl

		/// <summary>
		/// Expands both halves first, so the collapsed flags and the strips agree with the even
		/// split that follows. With a width of 967 the main splitter goes to 483, and a 395-wide
		/// inner container gives 131 to its tree. Clearing both search boxes raises their search
		/// events with an empty string.
		/// </summary>
		public void ResetUIView()
		{
			this.ExpandSourceArea();
			this.ExpandTargetArea();
			this.splitWorkspace.SplitterDistance = this.splitWorkspace.Width / 2;
			this.splitWorkspaceLeft.SplitterDistance = this.splitWorkspaceLeft.Width / 3;
			this.splitWorkspaceRight.SplitterDistance = this.splitWorkspaceRight.Width / 3;
			this.txtInputLeft.Text = string.Empty;
			this.txtInputRight.Text = string.Empty;
		}

		#endregion
		
		#region Constructors

		public ASWorkspacePrintservers()
		{
			InitializeComponent();
		}

		#endregion

		#region Private Methods

        /// <summary>
        /// Empties all four inner panels and re-adds the trees, lists and property controls on the
        /// sides the mode selects. The property controls come from Initialize, so this belongs
        /// after it. The print server list is moved only if it has been created, and it goes to the
        /// target side, where AddPrintserverListControl puts it and ShowPrintserverList shows it.
        /// </summary>
        internal void SetAssignMode(bool RightToLeft) 
		{
			try
			{
                // Clearing the panels only detaches the children. The same instances are added
                // back below, so their own state, such as the visibility set by the Change
                // methods, moves with them.
                this._RightToLeft = RightToLeft;		
				splitWorkspaceLeft.Panel1.Controls.Clear();
				splitWorkspaceLeft.Panel2.Controls.Clear();
				splitWorkspaceRight.Panel1.Controls.Clear();
				splitWorkspaceRight.Panel2.Controls.Clear();

				if (RightToLeft)
				{
					splitWorkspaceLeft.Panel1.Controls.Add(this.trvCtrlTarget);
					splitWorkspaceLeft.Panel2.Controls.Add(this.asViewPrinterTarget);
					splitWorkspaceLeft.Panel2.Controls.Add(this._TargetPrinterProps);
					splitWorkspaceRight.Panel1.Controls.Add(this.trvCtrlSource);
					splitWorkspaceRight.Panel2.Controls.Add(this.asViewPrinterSource);
					splitWorkspaceRight.Panel2.Controls.Add(this._SourcePrinterProps);
                    if(_PrintserverCtrl != null)
                        splitWorkspaceLeft.Panel2.Controls.Add(this._PrintserverCtrl);
				}
				else
				{
                    splitWorkspaceRight.Panel1.Controls.Add(this.trvCtrlTarget);
					splitWorkspaceRight.Panel2.Controls.Add(this.asViewPrinterTarget);
					splitWorkspaceRight.Panel2.Controls.Add(this._TargetPrinterProps);
					splitWorkspaceLeft.Panel2.Controls.Add(this._SourcePrinterProps);
					splitWorkspaceLeft.Panel1.Controls.Add(this.trvCtrlSource);
					splitWorkspaceLeft.Panel2.Controls.Add(this.asViewPrinterSource);
                    if(_PrintserverCtrl != null)
                        splitWorkspaceRight.Panel2.Controls.Add(this._PrintserverCtrl);
				}
			}
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
        }

        /// <summary>
        /// Swaps the target printer area between the table and the property view by visibility; the
        /// hidden control stays in the panel. The control that is shown is docked to fill, so it
        /// takes the whole panel.
        /// </summary>
        internal void ChangeTargetPrinterControl(bool ShowList)
        {
            try
            {
                if (ShowList)
                {
                    this._TargetPrinterProps.Visible = false;
                    this.asViewPrinterTarget.Dock = DockStyle.Fill;
                    this.asViewPrinterTarget.Visible = true;
                }
                else
                {
                    this.asViewPrinterTarget.Visible = false;
                    this._TargetPrinterProps.Dock = DockStyle.Fill;
                    this._TargetPrinterProps.Visible = true;
                }
            }
            catch(Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        internal void ChangeSourcePrinterControl(bool ShowList)
        {
            try
            {
                // Hides the print server table, if it has been created, before choosing which
                // source view to show.
                if(_PrintserverCtrl != null)
                    _PrintserverCtrl.Visible = false;

                if (ShowList)
                {
                    this._SourcePrinterProps.Visible = false;
                    this.asViewPrinterSource.Dock = DockStyle.Fill;
                    this.asViewPrinterSource.Visible = true;
                }
                else
                {
                    this.asViewPrinterSource.Visible = false;
                    this._SourcePrinterProps.Dock = DockStyle.Fill;
                    this._SourcePrinterProps.Visible = true;
                }
            }
            catch(Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Does nothing once the table exists. At creation it takes the current UIResources and the
        /// thread's UI culture, and it is placed in the printer panel of the side that holds the
        /// target role in the current mode.
        /// </summary>
        internal void AddPrintserverListControl()
        {
            try
            {
                if(_PrintserverCtrl == null)
                {
                    this._PrintserverCtrl = new ASViewPrintserverTable();
                    _PrintserverCtrl.UIResources = this.UIResources;
                    _PrintserverCtrl.Initialize(Thread.CurrentThread.CurrentUICulture);
                    
                    if (_RightToLeft)
                        splitWorkspaceLeft.Panel2.Controls.Add(this._PrintserverCtrl);
                    else
                        splitWorkspaceRight.Panel2.Controls.Add(this._PrintserverCtrl);
                }
            }
            catch(Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Expects the table to exist already, created by AddPrintserverListControl or the
        /// PrintserverList getter; otherwise the dereference throws and the exception is only
        /// logged. Both target views are hidden so the table fills the target printer area.
        /// </summary>
        internal void ShowPrintserverList(List<Printserver> List)
        {
            try
            {
                this._TargetPrinterProps.Visible = false;
                this.asViewPrinterTarget.Visible = false;
                this._PrintserverCtrl.Dock = DockStyle.Fill;
                this._PrintserverCtrl.ShowPrintserver(List);
                this._PrintserverCtrl.Visible = true;
            }
            catch(Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

		/// <summary>
		/// Puts the full text in the tooltip and writes the label one character per line, so it
		/// reads top to bottom in the narrow strip. For example, "Abc" becomes A, b and c, each
		/// followed by a line break. Blank text returns early and leaves the previous label and
		/// tooltip in place.
		/// </summary>
		private void SetDescriptionLabel(Label ToSet, string Text)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(Text))
					return;

				this.ttpWorkspace.SetToolTip(ToSet, Text);
				StringBuilder sb = new StringBuilder();

				foreach (char Character in Text.ToCharArray())
				{
					sb.Append(Character);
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

		#region Form Events

		/// <summary>
		/// Toggles the left half. Collapsing stores the splitter distance and moves the splitter to
		/// 25, leaving a panel just wide enough for the strip with the vertical label. Expanding
		/// puts the stored value back, for example from 25 to 420.
		/// </summary>
		void btnCollapseLeft_Click(object sender, EventArgs e)
        {
            try
            {
                if (_LeftSideCollapsed)
                {
                    splitWorkspace.SplitterDistance = _LeftSideHistorySize;
                    splitWorkspace.IsSplitterFixed = false;
                    splitWorkspace.SplitterWidth = 4;
                    // Both arrow texts are restored because collapsing either half blanks the
                    // other half's button.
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
                    _LeftSideHistorySize = splitWorkspace.SplitterDistance;
                    splitWorkspace.SplitterDistance = 25;
                    splitWorkspace.SplitterWidth = 1;
                    btnCollapseRight.Text = "";
                    btnCollapseLeft.Text = ">";
                    pnlViewCollapsedLeft.Visible = true;
                    // The strip fills the whole narrow panel while collapsed and goes back to its
                    // right-edge docking when hidden.
                    pnlViewCollapsedLeft.Dock = DockStyle.Fill;
					txtInfoLeft.Visible = false;
					// Clearing the search text before hiding raises TextChanged, so subscribers
					// drop the filter for this side.
					txtInputLeft.Text = string.Empty;
					txtInputLeft.Visible = false;
					splitWorkspaceLeft.Visible = false;
                }

                // The flag flips only after the layout change, and the event is then picked from
                // the new state and the mode: the left half holds the target when _RightToLeft is
                // true. When called from the Collapse and Expand methods, sender and e are null,
                // and handlers receive null EventArgs.
                _LeftSideCollapsed = !_LeftSideCollapsed;

				if (_LeftSideCollapsed)
				{
                    EventHandler handler = _RightToLeft ? TargetAreaCollapsed : SourceAreaCollapsed;
					if (handler != null)
						handler(this, e);
				}
				else
				{
                    EventHandler handler = _RightToLeft ? TargetAreaExpanded : SourceAreaExpanded;
					if (handler != null)
						handler(this, e);
				}
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

		/// <summary>
		/// Mirror of btnCollapseLeft_Click for the right half. Collapsing moves the splitter to the
		/// parent's width minus 25 and fixes it so it cannot be dragged. With a width of 967 the
		/// distance becomes 942, leaving the right panel only the strip.
		/// </summary>
		void btnCollapseRight_Click(object sender, EventArgs e)
        {
            try
            {
                if (_RightSideCollapsed)
                {
                    // Expanding restores the saved distance and lets the splitter be dragged
                    // again.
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
                    splitWorkspace.SplitterDistance = splitWorkspace.Parent.Width - 25;                    
                    splitWorkspace.IsSplitterFixed = true;
                    splitWorkspace.SplitterWidth = 1;
                    btnCollapseLeft.Text = "";                    
                    btnCollapseRight.Text = "<";                    
                    pnlViewCollapsedRight.Visible = true;
                    pnlViewCollapsedRight.Dock = DockStyle.Fill;
					txtInfoRight.Visible = false;
					// As on the left, clearing before hiding sends an empty search string to
					// subscribers.
					txtInputRight.Text = string.Empty;
					txtInputRight.Visible = false;
					splitWorkspaceRight.Visible = false;
                }

                _RightSideCollapsed = !_RightSideCollapsed;

				if (_RightSideCollapsed)
				{
                    // The right half holds the source role when _RightToLeft is true.
                    EventHandler handler = _RightToLeft ? SourceAreaCollapsed : TargetAreaCollapsed;
					if (handler != null)
						handler(this, e);
				}
				else
				{
                    EventHandler handler = _RightToLeft ? SourceAreaExpanded : TargetAreaExpanded;
					if (handler != null)
						handler(this, e);
				}
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

		/// <summary>
		/// Setting the text raises txtInputLeft_TextChanged, which resets the colour and icons and
		/// raises the search event with an empty string.
		/// </summary>
		void picCancelLeft_Click(object sender, EventArgs e)
		{
			this.txtInputLeft.Text = string.Empty;
		}

		void picCancelRight_Click(object sender, EventArgs e)
		{
			this.txtInputRight.Text = string.Empty;
		}

		private void txtInputLeft_TextChanged(object sender, EventArgs e)
		{
			try
			{
				// The cancel picture is enabled exactly when the box has text, and its Enabled
				// state then chooses between the highlighted look and the default look.
				this.picCancelLeft.Enabled = !string.IsNullOrEmpty(this.txtInputLeft.Text);

				if(this.picCancelLeft.Enabled)
				{
					txtInputLeft.BackColor = LMP.UI.Win.Helper.UIAPIAgent.BUTTON_HIHGLIGHT_COLOR;
					this.picSearchLeft.Image = JalteRix.LMP.Common.CommonFunctions.GetImage(JalteRix.LMP.Common.LMPImages.Filter, 16);
					this.picCancelLeft.Image = JalteRix.LMP.Common.CommonFunctions.GetImage(JalteRix.LMP.Common.LMPImages.CancelWhite, 16);
				}
				else
				{
					txtInputLeft.BackColor = SystemColors.Window;
					this.picSearchLeft.Image = JalteRix.LMP.Common.CommonFunctions.GetImage(JalteRix.LMP.Common.LMPImages.FindDefault, 16);
					this.picCancelLeft.Image = JalteRix.LMP.Common.CommonFunctions.GetImage(JalteRix.LMP.Common.LMPImages.CancelGrey, 16);
				}

                // The left box filters the target role when _RightToLeft is true and the source
                // role otherwise.
                if (_RightToLeft)
				{
					if (this.TargetSearchStringChanged != null)
						this.TargetSearchStringChanged(this, new StringValueChangedEventArgs(this.txtInputLeft.Text));
				}
				else
				{
					if (this.SourceSearchStringChanged != null)
						this.SourceSearchStringChanged(this, new StringValueChangedEventArgs(this.txtInputLeft.Text));
				}
			}
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}

		private void txtInputLeft_KeyDown(object sender, KeyEventArgs e)
		{
			// Escape clears the box through the cancel handler, which does not use its arguments.
			if (e.KeyCode == Keys.Escape)
				picCancelLeft_Click(picCancelRight, null);
		}

		private void txtInputRight_TextChanged(object sender, EventArgs e)
		{
			try
			{
				// Same rule as the left box: cancel enabled means non-empty text and the
				// highlighted look.
				this.picCancelRight.Enabled = !string.IsNullOrEmpty(this.txtInputRight.Text);

				if (this.picCancelRight.Enabled)
				{
					txtInputRight.BackColor = LMP.UI.Win.Helper.UIAPIAgent.BUTTON_HIHGLIGHT_COLOR;
					this.picSearchRight.Image = JalteRix.LMP.Common.CommonFunctions.GetImage(JalteRix.LMP.Common.LMPImages.Filter, 16);
					this.picCancelRight.Image = JalteRix.LMP.Common.CommonFunctions.GetImage(JalteRix.LMP.Common.LMPImages.CancelWhite, 16);
				}
				else
				{
					txtInputRight.BackColor = SystemColors.Window;
					this.picSearchRight.Image = JalteRix.LMP.Common.CommonFunctions.GetImage(JalteRix.LMP.Common.LMPImages.FindDefault, 16);
					this.picCancelRight.Image = JalteRix.LMP.Common.CommonFunctions.GetImage(JalteRix.LMP.Common.LMPImages.CancelGrey, 16);
				}

				// The right box filters the source role when _RightToLeft is true and the target
				// role otherwise.
				if (_RightToLeft)
				{
					if (this.SourceSearchStringChanged != null)
						this.SourceSearchStringChanged(this, new StringValueChangedEventArgs(this.txtInputRight.Text));
				}
				else
				{
					if (this.TargetSearchStringChanged != null)
						this.TargetSearchStringChanged(this, new StringValueChangedEventArgs(this.txtInputRight.Text));
				}
			}
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}

		private void txtInputRight_KeyDown(object sender, KeyEventArgs e)
		{
			// Escape clears the right box through its cancel handler.
			if (e.KeyCode == Keys.Escape)
				picCancelRight_Click(picCancelLeft, null);
		}

		/// <summary>
		/// The designer wires this only to the two search boxes, so the cast holds. Selecting
		/// everything on entry lets typing replace the previous filter.
		/// </summary>
		private void Textbox_Enter(object sender, EventArgs e)
		{
			((TextBox)sender).SelectAll();
		}

		private void lblTargetDescription_DoubleClick(object sender, EventArgs e)
		{
			// Double-clicking the vertical strip expands that role's area again through the
			// role-to-side mapping.
			this.ExpandTargetArea();
		}

		private void lblSourceDescription_DoubleClick(object sender, EventArgs e)
		{
			this.ExpandSourceArea();
		}
		#endregion
	}
}
