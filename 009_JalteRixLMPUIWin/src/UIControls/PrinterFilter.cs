/*
 * Lets the user define a printer filter. A toggle button switches the filter on, two check boxes
 * choose whether it applies to source and/or target printers, another asks for printers with all
 * properties, and a checked list holds ten capabilities. GetFilter copies the current state into a
 * UIClasses.PrinterFilter, and every toggle raises FilterStatusChanged with that snapshot.
 * Initialize must run before InitUILayout or GetFilter, because both index the capability list by
 * the Cabatilities enum and Initialize creates one item per enum value. While the filter is on,
 * the option controls are disabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

using JalteRix.LMP.Interfaces;
using JalteRix.LMP.UI.Win.Helper;
using JalteRix.LMP.UI.Win.UIClasses;

namespace JalteRix.LMP.UI.Win.UIControls
{
	internal class PrinterFilter : UserControl, IWinUIControl, IResetWinUIControl
	{
		/// <summary>
		/// The values double as item indexes in ckbCapabilities, Color 0 through Cover 9, so
		/// reordering them changes which item each capability reads.
		/// </summary>
		private enum Cabatilities { Color, Duplex, Collation, Copies, Scanner, Fax, Punch, Stapling, Bind, Cover }

        /// <summary>
        /// _res supplies this control's own captions; _comres supplies the capability names.
        /// </summary>
        private ResourceManager _res;
        private ResourceManager _comres;

        private IContainer components = null;
        private CheckBox chkTarget;
        private CheckBox chkSource;
        private RadioButton rbtFilter;
        private Label lblFilerDesc;
        private CheckBox chkAllProps;
        private CheckedListBox ckbCapabilities;
        private ToolTip ttpInfo;

        #region Public Event Handler

        public PrinterFilter()
		{
			this.InitializeComponent();
		}
		#endregion

		#region Public Property

		internal Image ButtonImage
		{ set { this.rbtFilter.Image = value; } }

        /// <summary>
        /// Resource keys for the target and source check box captions. A null or whitespace key
        /// leaves that caption blank.
        /// </summary>
        internal string SourceResKey
        { set { this._RKeySource = value; } }
        private string _RKeySource;

        internal string TargetResKey
        { set { this._RKeyTarget = value; } }
        private string _RKeyTarget;
       
        #endregion

        #region Public Functions

        /// <summary>
        /// Hiding the source option also unchecks it. ResetFilter checks it again even while it is
        /// hidden.
        /// </summary>
        internal void HideShowSourceOption(bool ShowIt)
        {
            this.chkSource.Visible = ShowIt;
            if (!ShowIt) this.chkSource.Checked = false;
        }

		/// <summary>
		/// Builds a new snapshot on every read. Each capability flag reads the item at its enum
		/// position; for example, Duplex reads item 1.
		/// </summary>
		internal UIClasses.PrinterFilter GetFilter
		{
			get
			{
				return new UIClasses.PrinterFilter
				{
					IsActive   = this.rbtFilter.Checked,
					AllProperties = this.chkAllProps.Checked,
					FilterTargetPrinter = this.chkTarget.Checked, FilterSourcePrinter = this.chkSource.Checked,
                    Color      = this.ckbCapabilities.GetItemChecked((int)Cabatilities.Color),
                    Duplex     = this.ckbCapabilities.GetItemChecked((int)Cabatilities.Duplex),
                    Collate    = this.ckbCapabilities.GetItemChecked((int)Cabatilities.Collation),
                    Copy       = this.ckbCapabilities.GetItemChecked((int)Cabatilities.Copies),
                    Scanner    = this.ckbCapabilities.GetItemChecked((int)Cabatilities.Scanner),
                    Fax        = this.ckbCapabilities.GetItemChecked((int)Cabatilities.Fax),
                    Punch      = this.ckbCapabilities.GetItemChecked((int)Cabatilities.Punch),
                    Stapling   = this.ckbCapabilities.GetItemChecked((int)Cabatilities.Stapling),
                    Bind       = this.ckbCapabilities.GetItemChecked((int)Cabatilities.Bind),
                    Cover      = this.ckbCapabilities.GetItemChecked((int)Cabatilities.Cover)
				};
			}
		}
		#endregion

		#region Private Event Handler

        /// <summary>
        /// Returns the button to the flat, transparent look set up in the designer.
        /// </summary>
        private void rbtFilter_MouseLeave(object sender, EventArgs e)
        {
            this.rbtFilter.FlatStyle = FlatStyle.Flat;
            this.rbtFilter.BackColor = Color.Transparent;
        }

        /// <summary>
        /// While hovered, the button appears raised with the highlight color.
        /// </summary>
        private void rbtFilter_MouseEnter(object sender, EventArgs e)
        {
            this.rbtFilter.FlatStyle = FlatStyle.Standard;
            rbtFilter.BackColor = UIAPIAgent.BUTTON_HIHGLIGHT_COLOR;
        }

		#endregion

		#region interface IWinUIControl

        public ResourceManager UIResources
		{
			get { return this._res; }
			set { this._res = value; }
		}
		internal ResourceManager CommonResources
		{
			get { return this._comres; }
			set { this._comres = value; }
		}

		/// <summary>
		/// Replaces the designer's items with ten blank, checked entries, one per Cabatilities
		/// value; InitUILayout gives them their captions later.
		/// </summary>
		public void Initialize()
		{
            this.ckbCapabilities.Items.Clear();
            this.ckbCapabilities.Items.Add(String.Empty, true);
            this.ckbCapabilities.Items.Add(String.Empty, true);
            this.ckbCapabilities.Items.Add(String.Empty, true);
            this.ckbCapabilities.Items.Add(String.Empty, true);
            this.ckbCapabilities.Items.Add(String.Empty, true);
            this.ckbCapabilities.Items.Add(String.Empty, true);
            this.ckbCapabilities.Items.Add(String.Empty, true);
            this.ckbCapabilities.Items.Add(String.Empty, true);
            this.ckbCapabilities.Items.Add(String.Empty, true);
            this.ckbCapabilities.Items.Add(String.Empty, true);
		}

		public void Initialize(CultureInfo currentCulture)
		{
			Initialize();
			this.InitUILayout(currentCulture);
		}

		public void InitUILayout(CultureInfo currentCulture)
		{
			this.lblFilerDesc.Text                = UIResources.GetString("PrinterFilter");
			this.rbtFilter.Text                   = UIResources.GetString("FilterButton");

            if (String.IsNullOrWhiteSpace(this._RKeySource))
                this.chkSource.Text = String.Empty;
            else this.chkSource.Text = UIResources.GetString(this._RKeySource);
            if (String.IsNullOrWhiteSpace(this._RKeyTarget))
                this.chkTarget.Text = String.Empty;
            else this.chkTarget.Text = UIResources.GetString(this._RKeyTarget);
           	this.chkAllProps.Text                 = UIResources.GetString("PrinterFilterAll");
			
            // Capability captions come from CommonResources, which must be set before layout runs,
            // and are assigned by enum index.
            this.ckbCapabilities.Items[(int)Cabatilities.Color]    = this.CommonResources.GetString("CanColor");
			this.ckbCapabilities.Items[(int)Cabatilities.Duplex]   = this.CommonResources.GetString("CanDuplex");
			this.ckbCapabilities.Items[(int)Cabatilities.Collation]= this.CommonResources.GetString("CanCollate");
			this.ckbCapabilities.Items[(int)Cabatilities.Copies]   = this.CommonResources.GetString("CanCopy");
			this.ckbCapabilities.Items[(int)Cabatilities.Scanner]  = this.CommonResources.GetString("CanScanner");
			this.ckbCapabilities.Items[(int)Cabatilities.Fax]      = this.CommonResources.GetString("CanFax");
			this.ckbCapabilities.Items[(int)Cabatilities.Punch]    = this.CommonResources.GetString("CanPunch");
			this.ckbCapabilities.Items[(int)Cabatilities.Stapling] = this.CommonResources.GetString("CanStapling");
			this.ckbCapabilities.Items[(int)Cabatilities.Bind]     = this.CommonResources.GetString("CanBind");
			this.ckbCapabilities.Items[(int)Cabatilities.Cover]    = this.CommonResources.GetString("CanCover");

            // Joins the captions of the checked items with "; ". For example, with only items 0
            // and 5 checked, the text is item 0's caption, then "; ", then item 5's caption.
            string CaptionText = String.Empty;
            for (int i = 0; i < this.ckbCapabilities.Items.Count; i++)
            {
                if (this.ckbCapabilities.GetItemChecked(i))
                {
                    if (CaptionText.Length > 0) CaptionText += "; ";
                    CaptionText += this.ckbCapabilities.Items[i].ToString();
                }
            }
            // RemoveAll drops the previous tooltip before the new text is set.
            this.ttpInfo.RemoveAll();
            this.ttpInfo.SetToolTip(this.ckbCapabilities, CaptionText);
		}

		public void SetOnlineState(bool IsOnline)
		{
		}
		#endregion

		#region others functions

		/// <summary>
		/// Restores the defaults: filter off, source and target on, all-properties off, and every
		/// capability checked. Turning the button off raises FilterStatusChanged only if it was on.
		/// </summary>
		internal void ResetFilter()
		{
            this.rbtFilter.Checked = false;
            this.chkSource.Checked = true;
            this.chkTarget.Checked = true;
            this.chkAllProps.Checked = false;
            for (int i = 0; i < this.ckbCapabilities.Items.Count; i++)
            {
                this.ckbCapabilities.SetItemChecked(i, true);
            }
		}
		#endregion

        /// <summary>
        /// Locks the option controls while the filter is on and unlocks them when it is off. In
        /// both cases, listeners then receive a fresh GetFilter snapshot.
        /// </summary>
        private void rbtFilter_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.rbtFilter.Checked)
                {
                    this.chkAllProps.Enabled = false;
                    this.chkSource.Enabled   = false;
                    this.chkTarget.Enabled   = false;
                    this.ckbCapabilities.Enabled = false;
                }
                else
                {
                    this.chkAllProps.Enabled = true;
                    this.chkSource.Enabled   = true;
                    this.chkTarget.Enabled   = true;
                    this.ckbCapabilities.Enabled = true;
                }

                // Copying the delegate first means the null check and the call use the same value,
                // even if a handler is removed in between.
                EventHandler<PrinterFilterChangedEventArgs> eventHandler = FilterStatusChanged;
                if (eventHandler != null)
                {
                    eventHandler(this, new PrinterFilterChangedEventArgs(this.GetFilter));
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// AutoCheck is off, so every click toggles Checked here, and that is what raises
        /// CheckedChanged.
        /// </summary>
        private void rbtFilter_Click(object sender, EventArgs e)
        {
            this.rbtFilter.Checked = !this.rbtFilter.Checked;
        }

		/// <summary>
		/// A delegate field rather than an event; subscribers receive the filter state after each
		/// toggle.
		/// </summary>
		internal EventHandler<PrinterFilterChangedEventArgs> FilterStatusChanged;

        /// <summary>
        /// The filter button is enabled only while source or target is checked; clearing both
        /// disables it.
        /// </summary>
        private void chkSourceTarget_CheckedChanged(object sender, EventArgs e)
        {
            this.rbtFilter.Enabled = this.chkSource.Checked || this.chkTarget.Checked;
        }

        /// <summary>
        /// ItemCheck fires before the item's state changes, so the clicked item uses e.NewValue
        /// while every other item reads its current state. The resulting text has the same format
        /// as the one built in InitUILayout.
        /// </summary>
        private void ckbCapabilities_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            string widgetTooltip = string.Empty;
            for (int i = 0; i < this.ckbCapabilities.Items.Count; i++)
            {
                if (i == e.Index)
                {
                    if (e.NewValue == CheckState.Checked)
                    {
                        if (widgetTooltip.Length > 0) widgetTooltip += "; ";
                        widgetTooltip += this.ckbCapabilities.Items[i].ToString();
                    }
                }
                else
                {
                    if (this.ckbCapabilities.GetItemChecked(i))
                    {
                        if (widgetTooltip.Length > 0) widgetTooltip += "; ";
                        widgetTooltip  += this.ckbCapabilities.Items[i].ToString();
                    }
                }
            }
            this.ttpInfo.RemoveAll();
            this.ttpInfo.SetToolTip(this.ckbCapabilities, widgetTooltip);
        }

        /// <summary>
        /// Resetting the view means resetting the filter to its defaults.
        /// </summary>
        public void ResetUIView()
        {
            ResetFilter();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new Container();
            this.chkTarget = new CheckBox();
            this.chkSource = new CheckBox();
            this.rbtFilter = new RadioButton();
            this.lblFilerDesc = new Label();
            this.chkAllProps = new CheckBox();
            this.ckbCapabilities = new CheckedListBox();
            this.ttpInfo = new ToolTip(this.components);
            this.SuspendLayout();
            // 
            // chkTarget
            // 
            this.chkTarget.AutoSize = true;
            this.chkTarget.Checked = true;
            this.chkTarget.CheckState = CheckState.Checked;
            this.chkTarget.Location = new Point(3, 4);
            this.chkTarget.Name = "chkTarget";
            this.chkTarget.Size = new Size(57, 17);
            this.chkTarget.TabIndex = 0;
            this.chkTarget.Text = "Target";
            this.chkTarget.UseVisualStyleBackColor = true;
            this.chkTarget.CheckedChanged += new EventHandler(this.chkSourceTarget_CheckedChanged);
            // 
            // chkSource
            // 
            this.chkSource.AutoSize = true;
            this.chkSource.Checked = true;
            this.chkSource.CheckState = CheckState.Checked;
            this.chkSource.Location = new Point(3, 27);
            this.chkSource.Name = "chkSource";
            this.chkSource.Size = new Size(60, 17);
            this.chkSource.TabIndex = 1;
            this.chkSource.Text = "Source";
            this.chkSource.UseVisualStyleBackColor = true;
            this.chkSource.CheckedChanged += new EventHandler(this.chkSourceTarget_CheckedChanged);
            // 
            // rbtFilter
            // 
            this.rbtFilter.Appearance = Appearance.Button;
            this.rbtFilter.AutoCheck = false;
            this.rbtFilter.AutoSize = true;
            this.rbtFilter.FlatAppearance.BorderSize = 0;
            this.rbtFilter.FlatStyle = FlatStyle.Flat;
            this.rbtFilter.ImageAlign = ContentAlignment.TopCenter;
            this.rbtFilter.Location = new Point(150, 0);
            this.rbtFilter.MinimumSize = new Size(50, 65);
            this.rbtFilter.Name = "rbtFilter";
            this.rbtFilter.Size = new Size(50, 65);
            this.rbtFilter.TabIndex = 3;
            this.rbtFilter.TabStop = true;
            this.rbtFilter.Text = "Filter";
            this.rbtFilter.TextAlign = ContentAlignment.BottomCenter;
            this.rbtFilter.UseVisualStyleBackColor = true;
            this.rbtFilter.CheckedChanged += new EventHandler(this.rbtFilter_CheckedChanged);
            this.rbtFilter.Click += new EventHandler(this.rbtFilter_Click);
            this.rbtFilter.MouseEnter += new EventHandler(this.rbtFilter_MouseEnter);
            this.rbtFilter.MouseLeave += new EventHandler(this.rbtFilter_MouseLeave);
            // 
            // lblFilerDesc
            // 
            this.lblFilerDesc.Dock = DockStyle.Bottom;
            this.lblFilerDesc.Location = new Point(0, 74);
            this.lblFilerDesc.Name = "lblFilerDesc";
            this.lblFilerDesc.Size = new Size(326, 13);
            this.lblFilerDesc.TabIndex = 5;
            this.lblFilerDesc.Text = "label1";
            this.lblFilerDesc.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // chkAllProps
            // 
            this.chkAllProps.AutoSize = true;
            this.chkAllProps.Location = new Point(3, 49);
            this.chkAllProps.Name = "chkAllProps";
            this.chkAllProps.Size = new Size(139, 17);
            this.chkAllProps.TabIndex = 2;
            this.chkAllProps.Text = "Printer has all Properties";
            this.chkAllProps.UseVisualStyleBackColor = true;
            // 
            // ckbCapabilities
            // 
            this.ckbCapabilities.BorderStyle = BorderStyle.FixedSingle;
            this.ckbCapabilities.CheckOnClick = true;
            this.ckbCapabilities.FormattingEnabled = true;
            this.ckbCapabilities.Items.AddRange(new object[] {
            "Color",
            "Duplex",
            "Collation",
            "Punch",
            "Stapling",
            "Bind",
            "Copies",
            "Scanner",
            "Fax"});
            this.ckbCapabilities.Location = new Point(211, 4);
            this.ckbCapabilities.Name = "ckbCapabilities";
            this.ckbCapabilities.Size = new Size(112, 62);
            this.ckbCapabilities.TabIndex = 4;
            this.ckbCapabilities.ItemCheck += new ItemCheckEventHandler(this.ckbCapabilities_ItemCheck);
            // 
            // PrinterFilter
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.rbtFilter);
            this.Controls.Add(this.ckbCapabilities);
            this.Controls.Add(this.chkAllProps);
            this.Controls.Add(this.lblFilerDesc);
            this.Controls.Add(this.chkTarget);
            this.Controls.Add(this.chkSource);
            this.Name = "PrinterFilter";
            this.Size = new Size(326, 87);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
