/*
 * Hosts two side-by-side work areas, a target area (a two-tab tree control plus a printer list or
 * printer property view) and a source area (a tree plus its own printer list or property view),
 * and maps these logical areas onto the physical left and right halves of splitWorkspace. The
 * _RightToLeft flag decides the mapping: when true the target sits left and the source right, as
 * the designer lays them out, and SetAssignMode re-parents the controls to swap them. Collapse
 * state is kept per physical half, and the Source/Target properties and methods translate through
 * _RightToLeft to the half's click handler, which raises the matching logical event. Initialize
 * must run before InitUILayout or SetOnlineState, because those dereference the printer property
 * controls that only Initialize creates.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Resources;
using System.Text;
using System.Windows.Forms;

using JalteRix.LMP.Common;
using JalteRix.LMP.UI.Win.Helper;
using JalteRix.LMP.Interfaces;
using JalteRix.LMP.API;

namespace JalteRix.LMP.UI.Win.UIControls
{
	internal partial class ASWorkspaceTarget2Tabs : UserControl, IWinUIControl, IResetWinUIControl
	{
		#region public class members

		/// <summary>
		/// Raised by the collapse handlers after the half that currently holds the target area
		/// becomes expanded; which half that is depends on _RightToLeft.
		/// </summary>
		internal EventHandler TargetAreaExpanded;

		internal EventHandler TargetAreaCollapsed;

		internal EventHandler SourceAreaExpanded;

		internal EventHandler SourceAreaCollapsed;

		/// <summary>
		/// Raised with the box's new text whenever the search box on the source half changes,
		/// including when a collapse, Escape or the cancel picture clears a non-empty box.
		/// </summary>
		internal EventHandler<StringValueChangedEventArgs> SourceSearchStringChanged;

		internal EventHandler<StringValueChangedEventArgs> TargetSearchStringChanged;
		#endregion

		#region private class members
		/// <summary>
		/// Per physical half, flipped only in btnCollapseLeft_Click and btnCollapseRight_Click; the
		/// logical Source/Target members read them through _RightToLeft.
		/// </summary>
		private bool _LeftSideCollapsed;
		private bool _Online;
		private bool _RightSideCollapsed;
		/// <summary>
		/// Splitter distance of splitWorkspace saved just before a half collapses and restored when
		/// that half expands again.
		/// </summary>
		private int _LeftSideHistorySize;
		private int _RightSideHistorySize;

		/// <summary>
		/// Created in Initialize rather than by the designer, so these are null until Initialize
		/// has run.
		/// </summary>
		private ASPrinterProperties _TargetPrinterProps;
		private ASPrinterProperties _SourcePrinterProps;

		/// <summary>
		/// Resource keys looked up in InitUILayout; a null or blank key leaves the matching
		/// description label untouched.
		/// </summary>
		private string _ResSourceDesc;
		private string _ResTargetDesc;

		private ResourceManager _res;

		#endregion

		#region properties

		/// <summary>
		/// In right-to-left mode the source is on the right half, otherwise on the left.
		/// </summary>
		internal bool IsSourceAreaCollapsed
		{
			get
			{
				if(this._RightToLeft)
				{
					return this._RightSideCollapsed;
				}
				else
				{
					return this._LeftSideCollapsed;
				}
			}
		}

		internal bool IsTargetAreaCollapsed
		{
			get
			{
				if(this._RightToLeft)
				{
					return this._LeftSideCollapsed;
				}
				else
				{
					return this._RightSideCollapsed;
				}
			}
		}

		/// <summary>
		/// Always the negation of IsSourceAreaCollapsed.
		/// </summary>
		internal bool IsSourceAreaEpanded
		{
			get
			{
				if(this._RightToLeft)
				{
					return !this._RightSideCollapsed;
				}
				else
				{
					return !this._LeftSideCollapsed;
				}
			}
		}

		internal bool IsTargetAreaExpanded
		{
			get
			{
				if(this._RightToLeft)
				{
					return !this._LeftSideCollapsed;
				}
				else
				{
					return !this._RightSideCollapsed;
				}
			}
		}


		internal TreeViewsOn2Tabs TargetCtrl
		{
			get
			{
				return ctrlTarget2Tabs;
			}
		}

		internal ASViewTree SourceTreeview
		{
			get
			{
				return trvCtrlSource;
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

		#region methods

		/// <summary>
		/// Calls the half's click handler only when the state differs, because the handler toggles;
		/// an unconditional call would reopen an already collapsed half. The null sender and args
		/// are passed on to event subscribers.
		/// </summary>
		internal void CollapseSourceArea()
		{
			if(this._RightToLeft)
			{
				if(!this._RightSideCollapsed)
				{
					this.btnCollapseRight_Click(null, null);
				}
			}
			else
			{
				if(!this._LeftSideCollapsed)
				{
					this.btnCollapseLeft_Click(null, null);
				}
			}
		}
		internal void CollapseTargetArea()
		{
			if(this._RightToLeft)
			{
				if(!this._LeftSideCollapsed)
				{
					this.btnCollapseLeft_Click(null, null);
				}
			}
			else
			{
				if(!this._RightSideCollapsed)
				{
					this.btnCollapseRight_Click(null, null);
				}
			}
		}

		internal void ExpandSourceArea()
		{
			if(this._RightToLeft)
			{
				if(this._RightSideCollapsed)
				{
					this.btnCollapseRight_Click(null, null);
				}
			}
			else
			{
				if(this._LeftSideCollapsed)
				{
					this.btnCollapseLeft_Click(null, null);
				}
			}
		}

		internal void ExpandTargetArea()
		{
			if(this._RightToLeft)
			{
				if(this._LeftSideCollapsed)
				{
					this.btnCollapseLeft_Click(null, null);
				}
			}
			else
			{
				if(this._RightSideCollapsed)
				{
					this.btnCollapseRight_Click(null, null);
				}
			}
		}

		/// <summary>
		/// Writes into the read-only info box above whichever half currently holds the target area.
		/// </summary>
		internal void SetTargetInfoText(string Text)
		{
			if(_RightToLeft)
			{
				txtInfoLeft.Text = Text;
			}
			else
			{
				txtInfoRight.Text = Text;
			}
			
		}

		internal void SetSourceInfoText(string Text)
		{
			if(_RightToLeft)
			{
				txtInfoRight.Text = Text;
			}
			else
			{
				txtInfoLeft.Text = Text;
			}
		}

		/// <summary>
		/// Write-only; takes effect on the next InitUILayout call.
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

		public ResourceManager UIResources
		{
			get
			{
				return _res;
			}
			set
			{
				this._res = value;
			}
		}

		/// <summary>
		/// Creates the two printer property controls and adds them to Panel2 of each inner split,
		/// next to the printer lists, in the default right-to-left arrangement. The search and
		/// cancel pictures start with the idle images that match an empty search box.
		/// </summary>
		public void Initialize()
		{
			this.TargetCtrl.Tab1ImageKey = LMPImages.ListPrivate;
			this.TargetCtrl.Tab2ImageKey = LMPImages.ListPublic;
			this.TargetCtrl.Initialize();
			this.trvCtrlSource.Initialize();
			this.asViewPrinterTarget.Initialize();
			this.asViewPrinterSource.Initialize();

			_TargetPrinterProps = new ASPrinterProperties();
			this._TargetPrinterProps.Initialize();
			this.splitWorkspaceLeft.Panel2.Controls.Add(this._TargetPrinterProps);

			_SourcePrinterProps = new ASPrinterProperties();
			this._SourcePrinterProps.Initialize();
			this.splitWorkspaceRight.Panel2.Controls.Add(this._SourcePrinterProps);

			picSearchLeft.Image = CommonFunctions.GetImage(LMPImages.FindDefault, 16);
			picSearchRight.Image = CommonFunctions.GetImage(LMPImages.FindDefault, 16);
			picCancelLeft.Image = CommonFunctions.GetImage(LMPImages.CancelGrey, 16);
			picCancelRight.Image = CommonFunctions.GetImage(LMPImages.CancelGrey, 16);
		}
        /// <summary>
        /// Runs Initialize then InitUILayout, the order InitUILayout relies on.
        /// </summary>
        public void Initialize(CultureInfo currentCulture)
		{
			this.Initialize();
			this.InitUILayout(currentCulture);
		}

		/// <summary>
		/// Each child receives this control's resource manager before its own InitUILayout call.
		/// UIResources must be non-null whenever a description key is set, since GetString is
		/// called on it.
		/// </summary>
		public void InitUILayout(CultureInfo currentCulture)
		{
			this.TargetCtrl.UIResources = this.UIResources;
			this.trvCtrlSource.UIResources = this.UIResources;

            this.TargetCtrl.InitUILayout(currentCulture);
            this.trvCtrlSource.InitUILayout(currentCulture);

			this.asViewPrinterTarget.UIResources = this.UIResources;
			this.asViewPrinterSource.UIResources = this.UIResources;

			this.asViewPrinterTarget.InitUILayout(currentCulture);
			this.asViewPrinterSource.InitUILayout(currentCulture);

			this._TargetPrinterProps.UIResources = this.UIResources;
			this._SourcePrinterProps.UIResources = this.UIResources;

			this._TargetPrinterProps.InitUILayout(currentCulture);
			this._SourcePrinterProps.InitUILayout(currentCulture);

            if (!string.IsNullOrWhiteSpace(this._ResSourceDesc))
            {
                this.SetDescriptionLabel(this.lblSourceDescription, this.UIResources.GetString(this._ResSourceDesc));
            }

            if (!string.IsNullOrWhiteSpace(this._ResTargetDesc))
            {
                this.SetDescriptionLabel(this.lblTargetDescription, this.UIResources.GetString(this._ResTargetDesc));
            }
		}

		/// <summary>
		/// Stores the flag and forwards it to all six child views.
		/// </summary>
		public void SetOnlineState(bool IsOnline)
		{
			this._Online = IsOnline;
			this._SourcePrinterProps.SetOnlineState(IsOnline);

			this.TargetCtrl.SetOnlineState(IsOnline);
			this.SourceTreeview.SetOnlineState(IsOnline);
			this.TargetPrinterList.SetOnlineState(IsOnline);
			this.SourcePrinterList.SetOnlineState(IsOnline);
			this._TargetPrinterProps.SetOnlineState(IsOnline);
		}
		/// <summary>
		/// Both areas are expanded first so that the splitter distances set below are not
		/// overwritten by a later expand restoring a saved size. For a 967-pixel-wide workspace the
		/// main divider lands at 483 by integer division; the inner splits give a third to the
		/// tree. Clearing non-empty search boxes raises the search-string events.
		/// </summary>
		public void ResetUIView()
		{
			// Source area
			this.ExpandSourceArea();
			
			// Target area
			this.ExpandTargetArea();


			this.splitWorkspace.SplitterDistance = this.splitWorkspace.Width / 2;
			this.splitWorkspaceLeft.SplitterDistance = splitWorkspaceLeft.Width / 3;
			this.splitWorkspaceRight.SplitterDistance = splitWorkspaceRight.Width / 3;

			this.txtInputLeft.Text = string.Empty;
			this.txtInputRight.Text = string.Empty;
		}

		#endregion

		#region constructor and destructor
		public ASWorkspaceTarget2Tabs()
		{
			InitializeComponent();
		}
		#endregion

		#region private methods

		/// <summary>
		/// Defaults to true, matching the designer layout with the target on the left.
		/// </summary>
		private bool _RightToLeft = true;
		/// <summary>
		/// Empties all four inner panels and re-adds the same control instances, so in the false
		/// branch the target moves to the right half and the source to the left. Collapse flags,
		/// search text and info text are not changed; exceptions are logged and not rethrown.
		/// </summary>
		internal void SetAssignMode(bool RightToLeft)
		{
			try
			{
				this._RightToLeft = RightToLeft;
				
				splitWorkspaceLeft.Panel1.Controls.Clear();
				splitWorkspaceLeft.Panel2.Controls.Clear();
				splitWorkspaceRight.Panel1.Controls.Clear();
				splitWorkspaceRight.Panel2.Controls.Clear();

				if(RightToLeft)
				{
					splitWorkspaceLeft.Panel1.Controls.Add(ctrlTarget2Tabs);
					splitWorkspaceLeft.Panel2.Controls.Add(asViewPrinterTarget);
					splitWorkspaceLeft.Panel2.Controls.Add(_TargetPrinterProps);
					splitWorkspaceRight.Panel1.Controls.Add(trvCtrlSource);
					splitWorkspaceRight.Panel2.Controls.Add(asViewPrinterSource);
					splitWorkspaceRight.Panel2.Controls.Add(_SourcePrinterProps);
				}
				else
				{
					splitWorkspaceRight.Panel1.Controls.Add(ctrlTarget2Tabs);
					splitWorkspaceRight.Panel2.Controls.Add(asViewPrinterTarget);
					splitWorkspaceRight.Panel2.Controls.Add(_TargetPrinterProps);
					splitWorkspaceLeft.Panel2.Controls.Add(_SourcePrinterProps);
					splitWorkspaceLeft.Panel1.Controls.Add(trvCtrlSource);
					splitWorkspaceLeft.Panel2.Controls.Add(asViewPrinterSource);
				}
			}
			catch(Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}

		/// <summary>
		/// Hides one view before showing the other, and docks the shown one to Fill so it takes the
		/// whole panel it shares with the hidden one.
		/// </summary>
		internal void ChangeTargetPrinterControl(bool ShowList)
		{
			try
			{
				if(ShowList)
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
			catch(Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}

		internal void ChangeSourcePrinterControl(bool ShowList)
		{
			try
			{
				if(ShowList)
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
			catch(Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}

		/// <summary>
		/// Blank text is ignored. The tooltip receives the text unchanged, while the label gets one
		/// character per line so it reads vertically in the narrow collapsed strip; for example
		/// "Abc" becomes "A", "b", "c" on three lines, each followed by a newline.
		/// </summary>
		private void SetDescriptionLabel(Label ToSet, string Text)
		{
			try
			{
                if (string.IsNullOrWhiteSpace(Text))
                {
                    return;
                }
                this.ttpWorkspace.SetToolTip(ToSet, Text);

                StringBuilder sb = new StringBuilder();
                foreach(char c in Text.ToCharArray())
                {
                    sb.Append(c);
                    sb.Append(Environment.NewLine);
                }

                ToSet.Text = sb.ToString();
			}
			catch(Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}
		#endregion

		#region eventhandler

		
		/// <summary>
		/// Toggles the left half. Collapsing saves the divider and moves it to 25 pixels so only
		/// the strip with the vertical description shows, and clears the search text; expanding
		/// restores the saved distance. Also called with null arguments by the Collapse/Expand
		/// methods.
		/// </summary>
		private void btnCollapseLeft_Click(object sender, EventArgs e)
		{
			try
			{
				if (_LeftSideCollapsed) // set expanded
				{
					// Puts back the distance saved when this half collapsed.
					this.splitWorkspace.SplitterDistance = _LeftSideHistorySize;
					this.splitWorkspace.IsSplitterFixed = false;
					this.splitWorkspace.SplitterWidth = 4;
					this.btnCollapseRight.Text =">";
					this.btnCollapseLeft.Text = "<";

					this.pnlViewCollapsedLeft.Visible = false;
					this.pnlViewCollapsedLeft.Dock = DockStyle.Right;
					this.txtInfoLeft.Visible = true;
					this.txtInputLeft.Visible = true;
					this.splitWorkspaceLeft.Visible = true;
				}
				else // set collapsed
				{
					// Saved before overwriting so a later expand can restore it.
					_LeftSideHistorySize = this.splitWorkspace.SplitterDistance;
					this.splitWorkspace.SplitterDistance = 25;

					this.splitWorkspace.SplitterWidth = 1;
					// The right button loses its text while the left half is collapsed.
					this.btnCollapseRight.Text = "";
					this.btnCollapseLeft.Text = ">";
					this.pnlViewCollapsedLeft.Visible = true;
					this.pnlViewCollapsedLeft.Dock = DockStyle.Fill;
					this.txtInfoLeft.Visible = false;
					this.txtInputLeft.Text = string.Empty;
					this.txtInputLeft.Visible = false;
					this.splitWorkspaceLeft.Visible = false;
				}


				// Flipped only after the layout changes; an exception above leaves the flag as it
				// was. The event is then chosen by mode, the left half holding the target in
				// right-to-left mode.
				_LeftSideCollapsed = !_LeftSideCollapsed;

				if(_LeftSideCollapsed)
				{
					EventHandler EHToFire = null;
					if(_RightToLeft)
					{
						EHToFire = this.TargetAreaCollapsed;
					}
					else
					{
						EHToFire = this.SourceAreaCollapsed;
					}

					if(EHToFire != null)
					{
						EHToFire(this, e);
					}

				}
				else
				{
					EventHandler EHToFire = null;
					if(_RightToLeft)
					{
						EHToFire = this.TargetAreaExpanded;
					}
					else
					{
						EHToFire = this.SourceAreaExpanded;
					}

					if(EHToFire != null)
					{
						EHToFire(this, e);
					}

				}
			}
			catch (Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}


		/// <summary>
		/// Mirror of btnCollapseLeft_Click for the right half. Collapsing places the divider 25
		/// pixels short of the parent's width, for example 942 for a 967-pixel parent, and also
		/// fixes the splitter so it cannot be dragged.
		/// </summary>
		private void btnCollapseRight_Click(object sender, EventArgs e)
		{
			try
			{
				if (_RightSideCollapsed) // set expanded
				{
					this.splitWorkspace.SplitterDistance = _RightSideHistorySize;
					this.splitWorkspace.IsSplitterFixed = false;
					this.splitWorkspace.SplitterWidth = 4;
					this.btnCollapseLeft.Text = "<";
					this.btnCollapseRight.Text=">";

					this.pnlViewCollapsedRight.Visible = false;
					this.pnlViewCollapsedRight.Dock = DockStyle.Left;
					this.txtInfoRight.Visible = true;
					this.txtInputRight.Visible = true;
					this.splitWorkspaceRight.Visible = true;
				}
				else
				{
					// Saved before overwriting so a later expand can restore it.
					_RightSideHistorySize = this.splitWorkspace.SplitterDistance;
					this.splitWorkspace.SplitterDistance = this.splitWorkspace.Parent.Width - 25;
					
					this.splitWorkspace.IsSplitterFixed = true;
					this.splitWorkspace.SplitterWidth = 1;
					this.btnCollapseLeft.Text = "";
					this.btnCollapseRight.Text="<";
					this.pnlViewCollapsedRight.Visible = true;
					this.pnlViewCollapsedRight.Dock = DockStyle.Fill;
					this.txtInfoRight.Visible = false;
					this.txtInputRight.Text = string.Empty;
					this.txtInputRight.Visible = false;
					this.splitWorkspaceRight.Visible = false;
				}

				// The right half holds the source in right-to-left mode, so the source events are
				// chosen then.
				_RightSideCollapsed = !_RightSideCollapsed;

				if(_RightSideCollapsed)
				{
					EventHandler EHToFire = null;
					if(_RightToLeft)
					{
						EHToFire = this.SourceAreaCollapsed;
					}
					else
					{
						EHToFire = this.TargetAreaCollapsed;
					}

					if(EHToFire != null)
					{
						EHToFire(this, e);
					}

				}
				else
				{
					EventHandler EHToFire = null;
					if(_RightToLeft)
					{
						EHToFire = this.SourceAreaExpanded;
					}
					else
					{
						EHToFire = this.TargetAreaExpanded;
					}

					if(EHToFire != null)
					{
						EHToFire(this, e);
					}

				}
			}
			catch(Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}

		private void picCancelLeft_Click(object sender, EventArgs e)
		{
			this.txtInputLeft.Text = string.Empty;
		}
		private void picCancelRight_Click(object sender, EventArgs e)
		{
			this.txtInputRight.Text = string.Empty;
		}

		/// <summary>
		/// The cancel picture is enabled only while there is text, and its enabled state also
		/// drives the highlight colour and the images. In right-to-left mode the left box searches
		/// the target area.
		/// </summary>
		private void txtInputLeft_TextChanged(object sender, EventArgs e)
		{
			try
			{

				// highlight search if anything is entered in the search box
				picCancelLeft.Enabled = !string.IsNullOrEmpty(txtInputLeft.Text);
				if (picCancelLeft.Enabled)
				{
					this.txtInputLeft.BackColor = UIAPIAgent.BUTTON_HIHGLIGHT_COLOR;
					this.picSearchLeft.Image = CommonFunctions.GetImage(LMPImages.FindOrange, 16);
					this.picCancelLeft.Image = CommonFunctions.GetImage(LMPImages.CancelWhite, 16);
				}
				else
				{
					this.txtInputLeft.BackColor = SystemColors.Window;
					this.picSearchLeft.Image = CommonFunctions.GetImage(LMPImages.FindDefault, 16);
					this.picCancelLeft.Image = CommonFunctions.GetImage(LMPImages.CancelGrey, 16);
				}

				EventHandler<StringValueChangedEventArgs> EHToFire = null;
				if(_RightToLeft)
				{
					EHToFire = this.TargetSearchStringChanged;
				}
				else
				{
					EHToFire = this.SourceSearchStringChanged;
				}

				if(EHToFire != null)
				{
					EHToFire(this, new StringValueChangedEventArgs(this.txtInputLeft.Text));
				}
			}
			catch(Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}

		/// <summary>
		/// Clearing through the cancel handler raises TextChanged, so subscribers see the empty
		/// string.
		/// </summary>
		private void txtInputLeft_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Escape)
			{
				this.picCancelLeft_Click(this.picCancelLeft, null);
			}
		}

		/// <summary>
		/// Mirror of txtInputLeft_TextChanged; in right-to-left mode the right box searches the
		/// source area.
		/// </summary>
		private void txtInputRight_TextChanged(object sender, EventArgs e)
		{
			try
			{
				// highlight search if anything is entered in the search box
				picCancelRight.Enabled = !string.IsNullOrEmpty(txtInputRight.Text);
				if (picCancelRight.Enabled)
				{
					this.txtInputRight.BackColor = UIAPIAgent.BUTTON_HIHGLIGHT_COLOR;
					this.picSearchRight.Image = CommonFunctions.GetImage(LMPImages.FindOrange, 16);
					this.picCancelRight.Image = CommonFunctions.GetImage(LMPImages.CancelWhite, 16);
				}
				else
				{
					this.txtInputRight.BackColor = SystemColors.Window;
					this.picSearchRight.Image = CommonFunctions.GetImage(LMPImages.FindDefault, 16);
					this.picCancelRight.Image = CommonFunctions.GetImage(LMPImages.CancelGrey, 16);
				}

				EventHandler<StringValueChangedEventArgs> EHToFire = null;
				if(_RightToLeft)
				{
					EHToFire = this.SourceSearchStringChanged;
				}
				else
				{
					EHToFire = this.TargetSearchStringChanged;
				}

				if(EHToFire != null)
				{
					EHToFire(this, new StringValueChangedEventArgs(this.txtInputRight.Text));
				}
			}
			catch(Exception ex)
			{
				StaticFunctions.LogError(ex);
			}
		}

		private void txtInputRight_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Escape)
			{
				this.picCancelRight_Click(this.picCancelRight, null);
			}
		}

		/// <summary>
		/// Shared by both search boxes; selecting the existing text lets typing replace it.
		/// </summary>
		private void Textbox_Enter(object sender, EventArgs e)
		{
			((TextBox)sender).SelectAll();
		}
		
		/// <summary>
		/// The description label is only visible while its half is collapsed, so a double-click on
		/// it reopens that area.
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

		#region IDisposable Members

		/// <summary>
		/// Disposing the components container also disposes the image lists and the tooltip created
		/// with it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
