/*
 * Shows the licenses returned by RetrieveData.GetLicenses in a sortable details list. A button
 * imports a license file through SaveData.ImportLicense, and a check box hides expired licenses.
 * Initialize builds the five columns and the icons, and InitUILayout then fills their captions
 * from UIResources by column name, so Initialize must run first. Refreshes requested through
 * IsActive and SetOnlineState load data only when the control is both online and active, while
 * ActivateImport and a successful import load it regardless. The last loaded list is kept so that
 * toggling the check box re-filters it without a new fetch.
 */
namespace JalteRix.LMP.UI.Win.UIControls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    using JalteRix.LMP.Common;
    using JalteRix.LMP.Classes;
    using JalteRix.LMP.Interfaces;
    using JalteRix.LMP.UI.Win.Helper;

    internal class Licenses : UserControl, IWinUIControl
    {
        /// <summary>
        /// Set through IsActive; together with _Online it gates the guarded refresh in
        /// ShowLicenses.
        /// </summary>
        private bool _active = false;
        private ListViewColumnSorter _lvwColumnSorter;
        private ResourceManager _res;
        private bool _Online;
        /// <summary>
        /// Last non-null list passed to DisplayLicenses; reused when the valid-only check box
        /// changes.
        /// </summary>
        private List<JalteRix.LMP.Classes.License> _Licenses;

        private IContainer components = null;
        private ListView listView;
        private ImageList imgIcons;
        private Panel panel1;
        private Panel panButtons;
        private ASButtonWorkspace btnImport;
        private Panel panel2;
        private CheckBox chkValidLicenses;

        #region Public Even Handler

        /// <summary>
        /// InitializeComponent must run before the subscription because it creates btnImport; any
        /// failure is logged rather than thrown.
        /// </summary>
        public Licenses()
        {
            try
            {
                InitializeComponent();
                this.btnImport.ButtonClicked += new EventHandler(btnImport_Click);
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        #endregion Public Even Handler

        #region Private Even Handler

        /// <summary>
        /// Clicking the column already being sorted flips its direction, and clicking any other
        /// column sorts it ascending. The ListViewColumnSorter attached in Initialize does the
        /// comparing when listView.Sort runs.
        /// </summary>
        private void Column_Click(object sender, ColumnClickEventArgs e)
        {
            try
            {
                // Determine if clicked column is already the column that is 
                // being sorted.
                if (e.Column == this._lvwColumnSorter.SortColumn)
                {
                    // Reverse the current sort direction.
                    if (this._lvwColumnSorter.Order == SortOrder.Ascending)
                    {
                        this._lvwColumnSorter.Order = SortOrder.Descending;
                    }
                    else
                    {
                        this._lvwColumnSorter.Order = SortOrder.Ascending;
                    }
                }
                else
                {
                    // Set the column number that is to be sorted; default to ascending.
                    _lvwColumnSorter.SortColumn = e.Column;
                    _lvwColumnSorter.Order = SortOrder.Ascending;
                }

                // Perform the sort with these new sort options.
                this.listView.Sort();
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        #endregion Private Even Handler

        #region IWinUIControl

        public ResourceManager UIResources
        {
            get { return _res; }
            set { _res = value; }
        }

        /// <summary>
        /// Attaches the sorter and builds the columns whose Name values InitUILayout looks up.
        /// Their order must match the subitems added in DisplayLicenses: icon, date, count,
        /// company, file.
        /// </summary>
        public void Initialize()
        {
            this.btnImport.ButtonImage = CommonFunctions.GetImage(LMPImages.LicensesAdd, 32);

            this._lvwColumnSorter = new ListViewColumnSorter();
            this.listView.ListViewItemSorter = this._lvwColumnSorter;

            this.listView.ColumnClick += new ColumnClickEventHandler(Column_Click);

            this.listView.View = View.Details;
            this.listView.LargeImageList = imgIcons;
            this.listView.SmallImageList = imgIcons;

            this.listView.Columns.Clear();
            
            // --> Spalte 0 ist die Icon-Spalte (immer leer)
            ColumnHeader ch = new ColumnHeader();
            // Column 0 shows the item's own Text, which DisplayLicenses leaves empty, so this
            // column carries only the row image.
            ch.Name = "Icon";
            ch.Width = 20;
            ch.Text = string.Empty;
            this.listView.Columns.Add(ch);

            ch = new ColumnHeader();
            ch.Name = "Date";
            ch.TextAlign = HorizontalAlignment.Left;
            this.listView.Columns.Add(ch);

            ch = new ColumnHeader();
            ch.Name = "Count";
            ch.TextAlign = HorizontalAlignment.Left;
            this.listView.Columns.Add(ch);
            // Sized to its header here, then sized again once InitUILayout sets the localized
            // caption.
            ch.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);

            ch = new ColumnHeader();
            ch.Name = "Company";
            ch.TextAlign = HorizontalAlignment.Left;
            this.listView.Columns.Add(ch);
            ch.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);

            ch = new ColumnHeader();
            ch.Name = "Filename";
            ch.TextAlign = HorizontalAlignment.Left;
            this.listView.Columns.Add(ch);
            ch.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);


            // Invalid
            this.imgIcons.Images.Add(LMPImages.CancelWhite.ToString(), CommonFunctions.GetImage(LMPImages.CancelWhite, 16));

            // Expired
            this.imgIcons.Images.Add(LMPImages.ImportantWhite.ToString(), CommonFunctions.GetImage(LMPImages.ImportantWhite, 16));

        }

        /// <summary>
        /// Order matters: InitUILayout indexes listView.Columns by name, and those columns exist
        /// only after Initialize.
        /// </summary>
        public void Initialize(System.Globalization.CultureInfo currentCulture)
        {
            Initialize();
            InitUILayout(currentCulture);
        }

        /// <summary>
        /// Needs UIResources to be set. Each caption is applied before its column is resized to fit
        /// it.
        /// </summary>
        public void InitUILayout(System.Globalization.CultureInfo currentCulture)
        {
            this.listView.Columns["Filename"].Text = UIResources.GetString("LicenseFile");
            this.listView.Columns["Filename"].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
            this.listView.Columns["Company"].Text = UIResources.GetString("LicenseCompanyName");
            this.listView.Columns["Company"].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
            this.listView.Columns["Date"].Text = UIResources.GetString("LicenseExpirationDate");
            this.listView.Columns["Date"].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
            this.listView.Columns["Count"].Text = UIResources.GetString("LicenseUserCount");
            this.listView.Columns["Count"].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);

            this.btnImport.ButtonText = UIResources.GetString("AddButton");
            this.chkValidLicenses.Text = UIResources.GetString("OnlyValidLicenses");
        }

        /// <summary>
        /// The import button follows the online state only while StaticFunctions.IsLicensesValid is
        /// true; otherwise its Enabled value is left unchanged. The closing refresh loads data only
        /// if the control is also active.
        /// </summary>
        public void SetOnlineState(bool IsOnline)
        {
            this._Online = IsOnline;
            if(StaticFunctions.IsLicensesValid) btnImport.Enabled = this._Online;
            this.chkValidLicenses.Enabled = this._Online;
            
            ShowLicenses();
        }

        #endregion IWinUIControl

        /// <summary>
        /// Write-only. Setting true triggers a guarded refresh, while setting false only records
        /// the state.
        /// </summary>
        internal bool IsActive
        {
            set
            {
                _active = value;

                if (_active)
                {
                    ShowLicenses();
                }
            }
        }

        /// <summary>
        /// Loads the list and enables import even when the control is offline or inactive, because
        /// it bypasses the guard in ShowLicenses.
        /// </summary>
        internal void ActivateImport()
        {
            this.ShowLicenses(true);
            this.btnImport.Enabled = true;
        }

        /// <summary>
        /// Rebuilds all rows from Licenses. A null argument just clears the list and leaves
        /// _Licenses unchanged. Each shown row is registered with ListViewHelper, which sizes the
        /// columns afterwards.
        /// </summary>
        void DisplayLicenses(List<JalteRix.LMP.Classes.License> Licenses)
        {            
            // Set before the try so that the finally block can always restore it.
            this.Cursor = Cursors.WaitCursor;
            ListViewHelper lvwHelper = new ListViewHelper();
                
            try
            {
                lvwHelper.InitColumns4Resize(this.listView.Columns);

                listView.BeginUpdate();
                listView.Items.Clear();

                if (Licenses != null)
                {
                    // Only a non-null list replaces the cached copy that the check box handler
                    // re-displays.
                    this._Licenses = Licenses;
                    //add row to the grid
                    foreach (JalteRix.LMP.Classes.License lic in Licenses)
                    {
                        ListViewItem item = new ListViewItem();
                        
                      // A license counts as expired when its expiration date is earlier than
                      // midnight today, with both values compared as UTC file times. For example,
                      // yesterday's date is expired, but a date equal to today at midnight is not.
                      if (lic.ExpirationDate.ToFileTimeUtc() < DateTime.Now.Date.ToFileTimeUtc())
                        {
                            if (this.chkValidLicenses.Checked) continue; // Ablaufende Lizenzen nicht anzeigen
                            // When the check box is clear, expired rows stay visible and are
                            // marked with the warning image, looked up by key.
                            item.ImageKey = LMPImages.ImportantWhite.ToString();
                        }
                        item.Text = string.Empty;

                        item.SubItems.Add(lic.ExpirationDate.ToShortDateString());
                        item.SubItems.Add(lic.UserCount.ToString());
                        item.SubItems.Add(lic.Company);
                        item.SubItems.Add(lic.Filename);
                        
                        lvwHelper.RegisterViewRow(item);
                        listView.Items.Add(item);
                    }
                }

                // With no rows, the columns are fitted to their headers; otherwise the helper
                // sizes them from the registered rows.
                if (listView.Items.Count == 0)
                {
                    this.listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                }
                else
                {
                    lvwHelper.ResizeColumns(this.listView);
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            } 
            finally
            {
                // Runs even after an exception, so the list resumes drawing and the cursor returns
                // to normal.
                listView.EndUpdate();
                this.Cursor = Cursors.Default;
            }

        }

        #region public functions

        void ShowLicenses()
        {
            ShowLicenses(false);
        }

        /// <summary>
        /// With Intern true, the online/active check is skipped; with false, data loads only when
        /// both flags are set. A failure while fetching is logged and leaves the displayed rows as
        /// they were.
        /// </summary>
        void ShowLicenses(bool Intern)
        {
            if (!Intern)
            {
                if (!this._Online || !this._active) return;
            }
            try
            {
                DisplayLicenses(RetrieveData.GetLicenses());
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        #endregion public functions

        #region Events

        void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty or whitespace path ends the import without doing anything.
                string uFile = StaticFunctions.GetUserSelectedFile("txt", this._res.GetString("TxtFilter"));
                if (!string.IsNullOrWhiteSpace(uFile))
                {
                    // Refreshes with Intern true, so the new license appears even while offline or
                    // inactive. A false result leaves the list untouched.
                    if (SaveData.ImportLicense(uFile))
                        this.ShowLicenses(true);
                }

            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex); 
            }
        }

        #endregion Events

        private void chkValidLicenses_CheckedChanged(object sender, EventArgs e)
        {
            // Re-filters the cached list without fetching again. Before the first load the cache
            // is null, so the list is simply cleared.
            DisplayLicenses(this._Licenses); 
        }

        /// <summary>
        /// Disposing the designer container also disposes imgIcons, which was created with it.
        /// </summary>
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
            this.listView = new ListView();
            this.imgIcons = new ImageList(this.components);
            this.panel1 = new Panel();
            this.panButtons = new Panel();
            this.panel2 = new Panel();
            this.chkValidLicenses = new CheckBox();
            this.btnImport = new ASButtonWorkspace();
            this.panButtons.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Dock = DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.HideSelection = false;
            this.listView.Location = new Point(175, 0);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.Size = new Size(619, 583);
            this.listView.TabIndex = 1;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = View.Details;
            // 
            // imgIcons
            // 
            this.imgIcons.ColorDepth = ColorDepth.Depth32Bit;
            this.imgIcons.ImageSize = new Size(16, 16);
            this.imgIcons.TransparentColor = Color.Transparent;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Dock = DockStyle.Left;
            this.panel1.Location = new Point(175, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(2, 583);
            this.panel1.TabIndex = 2;
            // 
            // panButtons
            // 
            this.panButtons.BackColor = SystemColors.Window;
            this.panButtons.Controls.Add(this.panel2);
            this.panButtons.Controls.Add(this.btnImport);
            this.panButtons.Dock = DockStyle.Left;
            this.panButtons.Location = new Point(0, 0);
            this.panButtons.MinimumSize = new Size(140, 0);
            this.panButtons.Name = "panButtons";
            this.panButtons.Size = new Size(175, 583);
            this.panButtons.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.AutoSize = true;
            this.panel2.Controls.Add(this.chkValidLicenses);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 560);
            this.panel2.MinimumSize = new Size(0, 23);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new Padding(8, 3, 3, 3);
            this.panel2.Size = new Size(175, 23);
            this.panel2.TabIndex = 5;
            // 
            // chkValidLicenses
            // 
            this.chkValidLicenses.AutoSize = true;
            this.chkValidLicenses.Dock = DockStyle.Left;
            this.chkValidLicenses.Location = new Point(8, 3);
            this.chkValidLicenses.Name = "chkValidLicenses";
            this.chkValidLicenses.Size = new Size(168, 17);
            this.chkValidLicenses.TabIndex = 0;
            this.chkValidLicenses.Text = "Nur gültige Lizenzen anzeigen";
            this.chkValidLicenses.UseVisualStyleBackColor = true;
            this.chkValidLicenses.CheckedChanged += new EventHandler(this.chkValidLicenses_CheckedChanged);
            // 
            // btnImport
            // 
            this.btnImport.ButtonText = "Import";
            this.btnImport.Location = new Point(30, 0);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new Size(80, 80);
            this.btnImport.TabIndex = 0;
            // 
            // Licenses
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.listView);
            this.Controls.Add(this.panButtons);
            this.Name = "Licenses";
            this.Size = new Size(794, 583);
            this.panButtons.ResumeLayout(false);
            this.panButtons.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

    } // class
} // ns
