/*
 * Shows a list of printserver objects as a sortable details table with one icon column and six
 * text columns, and hands selected or double-clicked objects back to callers. Initialize builds
 * the columns and icons, and InitUILayout fills localised header texts from UIResources.
 * ShowPrintserver then fills rows whose subitems follow the same column order, keeping each
 * printserver object in its row's Tag. Clicking a header sorts by that column, and entering the
 * list records a focus time stamp.
 */
using System;
using System.Windows.Forms;
using JalteRix.LMP.Common;
using JalteRix.LMP.UI.Win.Helper;

namespace JalteRix.LMP.UI.Win.UIControls
{
	internal class ASViewPrintserverTable : UserControl, Interfaces.IWinUIControl
	{
		/// <summary>
		/// Raised with the first selected row's printserver when the list is double-clicked and
		/// that row has a Tag.
		/// </summary>
		internal System.EventHandler<PrintserverObjectDoubleClickedEventArgs> PrintserverDoubleClicked;
		private ListViewColumnSorter _lvwColumnSorter;
		/// <summary>
		/// Set on each focus entry to DateTime.Now as a UTC file time in 100-nanosecond ticks, so a
		/// larger value means a later focus.
		/// </summary>
		private long _stamp;

		internal long LastFocusTimeStamp { get { return _stamp; } }

		#region "UI-Controls"
		private System.ComponentModel.IContainer components;
		private ListView listView;
		private ImageList imgIcons;
		private System.Resources.ResourceManager _res;
		#endregion
		#region "Construct / Destruct Control"


		public System.Resources.ResourceManager UIResources { get { return _res; } set { _res = value; } }
		/// <summary>
		/// The column order here must match the subitem order in ShowPrintserver. Column 0 shows
		/// the item text, which stays empty and carries the icon. Name, Desc, FQDN, Netbios, IPv4
		/// and IPv6 then take subitems 1 to 6. Later code finds columns by these Name keys.
		/// </summary>
		public void Initialize()
		{
			//Define the ListView's basic Layout
			listView.HeaderStyle = ColumnHeaderStyle.Clickable;
			listView.View = View.Details;
			listView.LargeImageList = imgIcons;
			listView.SmallImageList = imgIcons;
			listView.Columns.Clear();

			ColumnHeader ch = new ColumnHeader();
			ch.Name = "Icon";
			ch.Width = 20;
			ch.Text = string.Empty;
			listView.Columns.Add(ch);

			ch = new ColumnHeader();
			ch.Name = "Name";
			ch.TextAlign = HorizontalAlignment.Left;
			listView.Columns.Add(ch);

			ch = new ColumnHeader();
			ch.Name = "Desc";
			ch.TextAlign = HorizontalAlignment.Left;
			ch.Width = 400;
			listView.Columns.Add(ch);

			ch = new ColumnHeader();
			ch.Name = "FQDN";
			ch.TextAlign = HorizontalAlignment.Left;
			listView.Columns.Add(ch);
			ch.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);

			ch = new ColumnHeader();
			ch.Name = "Netbios";
			ch.TextAlign = HorizontalAlignment.Left;
			listView.Columns.Add(ch);
			ch.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);

			ch = new ColumnHeader();
			ch.Name = "IPv4";
			ch.TextAlign = HorizontalAlignment.Left;
			listView.Columns.Add(ch);
			ch.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);

			ch = new ColumnHeader();
			ch.Name = "IPv6";
			ch.TextAlign = HorizontalAlignment.Left;
			listView.Columns.Add(ch);
			ch.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);

			// The image keys are the enum names, which ShowPrintserver sets as ImageKey on each
			// row.
			imgIcons.Images.Add(Common.LMPImages.PrintserverDefault.ToString(), Common.CommonFunctions.GetImage(Common.LMPImages.PrintserverDefault, 16));
			imgIcons.Images.Add(Common.LMPImages.OnlineRed.ToString(), Common.CommonFunctions.GetImage(Common.LMPImages.OnlineRed, 16));
		}

		public void Initialize(System.Globalization.CultureInfo currentCulture)
		{
			Initialize();
			InitUILayout(currentCulture);
		}

		public void InitUILayout(System.Globalization.CultureInfo currentCulture)
		{
			// UIResources must be set before this runs, since it is read without a check. Header
			// widths follow the new texts only until the first filled ShowPrintserver call clears
			// _First.
			listView.Columns["Name"].Text = UIResources.GetString("Printserver");
			if (_First)
			{
				listView.Columns["Name"].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
			}

			listView.Columns["FQDN"].Text = UIResources.GetString("FQDN");
			if (_First)
			{
				listView.Columns["FQDN"].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
			}


			listView.Columns["Netbios"].Text = UIResources.GetString("NetbiosName");
			if (_First)
			{
				listView.Columns["Netbios"].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
			}

			listView.Columns["IPv4"].Text = UIResources.GetString("IPv4");
			if (_First)
			{
				listView.Columns["IPv4"].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
			}

			listView.Columns["IPv6"].Text = UIResources.GetString("IPv6");
			if (_First)
			{
				listView.Columns["IPv6"].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
			}

			listView.Columns["Desc"].Text = UIResources.GetString("Description");
			if(_First)
			{
				listView.Columns["Desc"].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
			}
		}

		/// <summary>
		/// Only records the flag; the table's enabled state and content stay as they are.
		/// </summary>
		public void SetOnlineState(bool IsOnline)
		{
			_Online = IsOnline;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region "Show Printserver"

		public ASViewPrintserverTable()
		{
			InitializeComponent();

			// Create an instance of a ListView column sorter and assign it 
			// to the ListView control.
			_lvwColumnSorter = new ListViewColumnSorter();
			listView.ListViewItemSorter = _lvwColumnSorter;
			listView.ColumnClick += Column_Click;
			listView.DoubleClick += listView_DoubleClick;

		}

		/// <summary>
		/// Example: with column 1 sorted, clicking column 2 sorts it ascending, a second click
		/// switches to descending and a third click back to ascending. The index counts the icon
		/// column as 0, matching the subitem index.
		/// </summary>
		private void Column_Click(object sender, ColumnClickEventArgs e)
		{
			try
			{
				// Determine if clicked column is already the column that is being sorted.
				if (e.Column == _lvwColumnSorter.SortColumn)
				{
					// Reverse the current sort direction for this column.
					if (_lvwColumnSorter.Order == SortOrder.Ascending)
					{
						_lvwColumnSorter.Order = SortOrder.Descending;
					}
					else
					{
						_lvwColumnSorter.Order = SortOrder.Ascending;
					}
				}
				else
				{
					// Set the column number that is to be sorted; default to ascending.
					_lvwColumnSorter.SortColumn = e.Column;
					_lvwColumnSorter.Order = SortOrder.Ascending;
				}

				// Perform the sort with these new sort options.
				listView.Sort();
			}
			catch (Exception ex) { StaticFunctions.LogError(ex); }
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.listView = new System.Windows.Forms.ListView();
			this.imgIcons = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// listView
			// 
			this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView.FullRowSelect = true;
			this.listView.HideSelection = false;
			this.listView.Location = new System.Drawing.Point(0, 0);
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(150, 150);
			this.listView.TabIndex = 0;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = System.Windows.Forms.View.Details;
			this.listView.Enter += new System.EventHandler(this.listView_Enter);
			// 
			// imgIcons
			// 
			this.imgIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imgIcons.ImageSize = new System.Drawing.Size(16, 16);
			this.imgIcons.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// ASViewPrintserverTable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.listView);
			this.Name = "ASViewPrintserverTable";
			this.ResumeLayout(false);

		}
		private bool _First = true;

		/// <summary>
		/// Rebuilds all rows between BeginUpdate and EndUpdate so the list redraws once. The
		/// finally block ends the update even on a null list or a logged exception.
		/// </summary>
		internal void ShowPrintserver(System.Collections.Generic.List<Classes.Printserver> PrintserverList)
		{
			UI.Win.Helper.ListViewHelper _helper = new ListViewHelper();
			listView.BeginUpdate();
			try
			{
				_helper.InitColumns4Resize(listView.Columns);
				listView.Items.Clear();
				// A null list leaves the table empty and _First unchanged, so headers still
				// auto-size on the next localisation.
				if (PrintserverList == null) return;

				ListViewItem _Item;
				foreach (var _ObjectItem in PrintserverList)
				{
					_Item = new ListViewItem();
					// Unchanged objects get the default icon; any other change type gets the red
					// marker.
					if (_ObjectItem.TypeOfChange == Common.ChangeTypes.UnChanged)
						_Item.ImageKey = Common.LMPImages.PrintserverDefault.ToString();
					else
						_Item.ImageKey = Common.LMPImages.OnlineRed.ToString();
					// The Tag holds what Copy returns, and that is what selection and double-click
					// hand out, not the entry of the passed list.
					_Item.Tag = _ObjectItem.Copy();
					_Item.Text = string.Empty;
					_Item.SubItems.Add(_ObjectItem.ItemName);
					_Item.SubItems.Add(_ObjectItem.Description);
					_Item.SubItems.Add(_ObjectItem.FQDN);
					_Item.SubItems.Add(_ObjectItem.NetbiosName);
					_Item.SubItems.Add(_ObjectItem.IPv4String);
					_Item.SubItems.Add(_ObjectItem.IPv6String);
					_helper.RegisterViewRow(_Item);
					listView.Items.Add(_Item);
				}
				// An empty table sizes columns to their headers only. Otherwise the helper, which
				// was given the columns and every row above, sizes them.
				if (listView.Items.Count == 0)
					listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
				else
					_helper.ResizeColumns(listView);
				_First = false;
			}
			catch (Exception ex) { StaticFunctions.LogError(ex); }
			finally
			{
				listView.EndUpdate();
			}
		}

		bool _Online;

		/// <summary>
		/// Returns an empty list when nothing is selected and skips rows without Tag. On an
		/// exception it logs the error and returns the objects collected so far.
		/// </summary>
		internal System.Collections.Generic.List<Classes.Printserver> GetSelectedPrintserver()
		{
			System.Collections.Generic.List<Classes.Printserver> _selection = new System.Collections.Generic.List<Classes.Printserver>();
			try
			{
				foreach (ListViewItem _Item in listView.SelectedItems)
				{
					if (_Item.Tag != null)
						_selection.Add((Classes.Printserver)_Item.Tag);
				}
			}
			catch (Exception ex) { StaticFunctions.LogError(ex); }
			return _selection;
		}

		#endregion

		private void listView_DoubleClick(object sender, EventArgs e)
		{
			try
			{
				if (listView.SelectedItems.Count <= 0) return;
				if (listView.SelectedItems[0].Tag == null) return;

				System.EventHandler<PrintserverObjectDoubleClickedEventArgs> handler = this.PrintserverDoubleClicked;
				PrintserverObjectDoubleClickedEventArgs Args = new PrintserverObjectDoubleClickedEventArgs((Classes.Printserver)listView.SelectedItems[0].Tag);

				if (handler != null && Args != null)
				{
					handler(this, Args);
				}
			}
			catch (Exception ex) { StaticFunctions.LogError(ex); }

		}

		private void listView_Enter(object sender, EventArgs e)
		{
			_stamp = System.DateTime.Now.ToFileTimeUtc();
		}
	}
}
