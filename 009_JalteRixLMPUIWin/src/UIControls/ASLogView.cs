/*
 * Lists change-log entries in a details ListView with time, user, action and description columns,
 * and sorts them by whichever column header is clicked. Initialize creates the columns under fixed
 * name keys, and InitUILayout looks them up by those keys, so Initialize must run first. ShowLogs
 * takes each entry's action title and description template from ChangeLogResources, using the
 * entry key. It fills in the template with the entry's parameters and puts each row at the top.
 * UIResources and ChangeLogResources must both be set before this view is used.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using JalteRix.LMP.Classes;
using JalteRix.LMP.UI.Win.Helper;
using JalteRix.LMP.UI.Win.UIClasses;
using JalteRix.LMP.UI.Win.Properties;
using JalteRix.LMP.Interfaces;
namespace JalteRix.LMP.UI.Win.UIControls {
	/// <summary>
	/// Shows change log entries in a sortable list.
	/// </summary>
	public class ASLogView : UserControl, IWinUIControl, IDisplayChangeLog
	{
	    /// <summary>
	    /// Holds the current sort column and direction. Column_Click changes them and then asks the
	    /// ListView to sort again with this comparer.
	    /// </summary>
	    ListViewColumnSorter lvwColumnSorter;
		private ResourceManager _res;
		private ResourceManager _resChange;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ListView lvwLogs;
		public ASLogView()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			lvwColumnSorter = new ListViewColumnSorter();
			lvwLogs.ListViewItemSorter = lvwColumnSorter;
			// Clicking a header works only because View is Details and HeaderStyle is Clickable,
			// both set in Initialize.
			lvwLogs.ColumnClick += Column_Click;
		}
		public ResourceManager UIResources { 
	        get
	        {
				return _res;
			}
	        set
	        {
				_res = value;
			}
	    }
		public ResourceManager ChangeLogResources { 
	        get
	        {
				return _resChange;
			}
	        set
	        {
				_resChange = value;
			}
	    }
		public void Initialize()
	    {
			lvwLogs.HeaderStyle = ColumnHeaderStyle.Clickable;
			lvwLogs.View = View.Details;
			// Clearing first means calling Initialize again rebuilds the four columns instead of
			// adding more.
			lvwLogs.Columns.Clear();
			var tmpColumn = new ColumnHeader();
            tmpColumn.Name = "Date";
            tmpColumn.TextAlign = HorizontalAlignment.Left;
            tmpColumn.AutoResize (ColumnHeaderAutoResizeStyle.HeaderSize);
            lvwLogs.Columns.Add(tmpColumn);
            tmpColumn = new ColumnHeader();
            tmpColumn.Name = "User";
            tmpColumn.TextAlign = HorizontalAlignment.Left;
            tmpColumn.AutoResize (ColumnHeaderAutoResizeStyle.HeaderSize);
            lvwLogs.Columns.Add(tmpColumn);
            tmpColumn = new ColumnHeader();
            tmpColumn.Name = "Title";
            tmpColumn.TextAlign = HorizontalAlignment.Left;
            tmpColumn.AutoResize (ColumnHeaderAutoResizeStyle.HeaderSize);
            lvwLogs.Columns.Add(tmpColumn);
            tmpColumn = new ColumnHeader();
            tmpColumn.Name = "Desc";
            tmpColumn.TextAlign = HorizontalAlignment.Left;
            // The description column gets a fixed 400-pixel width instead of being sized to its
            // header like the other three.
            tmpColumn.Width = 400;
            lvwLogs.Columns.Add(tmpColumn);
		}
	    public void Initialize(CultureInfo currentCulture)
	    {
			Initialize();
			InitUILayout(currentCulture);
	    }
	    /// <summary>
	    /// Initialize the UI
	    /// Headers out of the ressource
	    /// </summary>
	    /// <param name="currentCulture"></param>
	    public void InitUILayout(CultureInfo currentCulture)
	    {
			// The lookups use the Name keys given in Initialize. Before Initialize runs they
			// return null and setting Text throws.
			lvwLogs.Columns["Date"].Text = UIResources.GetString("Time");
            lvwLogs.Columns["User"].Text = UIResources.GetString("User");
            lvwLogs.Columns["Title"].Text = UIResources.GetString("Action");
            lvwLogs.Columns["Desc"].Text = UIResources.GetString("Description");
	    }
		/// <summary>
		/// An explicit interface member, so it can be called only through IDisplayChangeLog. It
		/// returns true on every path, even after a logged error or a null list.
		/// </summary>
		bool IDisplayChangeLog.ShowLogs(List<LogEntry> Logs)
		{
			var tmpHelper = new ListViewHelper();
			lvwLogs.BeginUpdate();
		    try {
				//reset width
				tmpHelper.InitColumns4Resize(lvwLogs.Columns,true);
				lvwLogs.Items.Clear();
				// A null list leaves the view empty. The finally block still calls EndUpdate.
				if (Logs == null) return true;
				ListViewItem tmpListViewItem;
				string tmp;
				//walking through log entries
				foreach (LogEntry item in Logs)
				{
					tmpListViewItem = new ListViewItem();
					//Date
					tmpListViewItem.Text = item.Logged.ToString("g");
					tmpListViewItem.SubItems.Add(item.LoggedBy);
					// A missing resource gives null. A missing or blank title falls back to the
					// raw entry key.
					tmp = ChangeLogResources.GetString(item.EntryKey);
					if (string.IsNullOrWhiteSpace(tmp)) tmp = item.EntryKey;
					tmpListViewItem.SubItems.Add(tmp);
					tmp = ChangeLogResources.GetString(item.EntryKey + "Desc");
					if (string.IsNullOrEmpty(tmp)) tmp = string.Empty;
					// Splits the parameter string on 'µ' and fills the template. For example,
					// template "{0} to {1}" with parameter "AµB" becomes "A to B". If the template
					// asks for more parts than exist, or the parameter is null while a template
					// exists, the exception is logged and the description stays blank.
					if (!string.IsNullOrWhiteSpace(tmp) || !string.IsNullOrWhiteSpace(item.EntryParameter))
					{
						try 
						{
							tmp = string.Format(tmp, item.EntryParameter.Split(Convert.ToChar("µ"))); 
						}
						catch (Exception ex)
						{
							StaticFunctions.LogError(ex);
							tmp = string.Empty;
						}
					}
					tmpListViewItem.SubItems.Add(tmp);
					tmpHelper.RegisterViewRow(tmpListViewItem);
					// Putting each row at index 0 shows the entries in the reverse of the order
					// given.
					lvwLogs.Items.Insert(0,tmpListViewItem);
				}
				
				// With no rows, the columns are sized to their headers. Otherwise the helper that
				// was given every row sizes them.
				if (lvwLogs.Items.Count == 0) lvwLogs.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
				else tmpHelper.ResizeColumns(lvwLogs);
				_First = false;
			
			}
			catch (Exception ex)
			{
			    StaticFunctions.LogError(ex);
			}
			finally 
			{
				// Matches the BeginUpdate above on every path, including the early return for a
				// null list.
				lvwLogs.EndUpdate();
			}
			
			return true;
		}
		/// <summary>
		/// For example, clicking the user column twice sorts it ascending and then descending;
		/// clicking another column starts that column again at ascending.
		/// </summary>
		void Column_Click(object sender, ColumnClickEventArgs e)
        {
			try 
			{
                //Select User sort order
                //first set the sort column.
                if (e.Column == lvwColumnSorter.SortColumn)
                {
                    // Reverse the current sort direction for this column.
                    if (lvwColumnSorter.Order == SortOrder.Ascending) 
                    { 
                        lvwColumnSorter.Order = SortOrder.Descending; 
                    } 
                    else 
                    { 
                        lvwColumnSorter.Order = SortOrder.Ascending; 
                    } 
                }
                else
                {
                    // set the column number that is to be sorted; default to ascending.
                    lvwColumnSorter.SortColumn = e.Column;
                    lvwColumnSorter.Order = SortOrder.Ascending;
                }

                // Perform the sort with these new sort options.
                lvwLogs.Sort();
			}
		    catch (Exception ex)
		    {
				// Sorting errors are logged so a failed comparison does not bring down the host.
				StaticFunctions.LogError(ex);
		    }
		}

		private bool _First = true;

		/// <summary>
		/// Does nothing; the log looks the same online and offline.
		/// </summary>
		public void SetOnlineState(bool IsOnline) { }

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lvwLogs = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// lvwLogs
			// 
			this.lvwLogs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvwLogs.Location = new System.Drawing.Point(0, 0);
			this.lvwLogs.Name = "lvwLogs";
			this.lvwLogs.Size = new System.Drawing.Size(388, 150);
			this.lvwLogs.TabIndex = 0;
			this.lvwLogs.UseCompatibleStateImageBehavior = false;
			// 
			// ASLogView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lvwLogs);
			this.Name = "ASLogView";
			this.Size = new System.Drawing.Size(388, 150);
			this.ResumeLayout(false);
		}
	}
}
