/*
 * Wraps one ASButtonWorkspace button and a bottom-docked caption label into a single control, and
 * passes the button's clicks on as Button1Clicked. Texts can be set directly through Button1Text
 * and LabelText. They can also come from resource keys that InitUILayout looks up in UIResources.
 * For the keys to take effect, UIResources, LabelResKey and Button1ResKey must be set before
 * Initialize(culture) runs, because that call resolves them once.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using JalteRix.LMP.Common;

namespace JalteRix.LMP.UI.Win.UIControls
{
	internal class ASButtonCount1 : UserControl, Interfaces.IWinUIControl
	{
		#region "UI-Controls"
		private TableLayoutPanel tableLayoutPanel1;
		private ASButtonWorkspace asButtonRibbon1;

		#endregion
		/// <summary>
		/// Raised from FireClickButton1; handlers receive this control as sender, not the inner
		/// button.
		/// </summary>
		internal event System.EventHandler Button1Clicked;

		#region "Construct / Destruct Control"
		public ASButtonCount1()
		{
			InitializeComponent();
		}

		internal string Button1Text
		{
			get { return asButtonRibbon1.ButtonText; }
			set { asButtonRibbon1.ButtonText = value; }
		}
		internal string Button1Tooltip
		{
			set { asButtonRibbon1.ButtonToolTip = value; }
		}

		internal Image Button1Image
		{
			set { asButtonRibbon1.ButtonImage = value; }
		}


		internal string LabelText
		{
			get { return lblContent.Text; }
			set { lblContent.Text = value; }
		}

		/// <summary>
		/// The key is only stored here and is looked up in InitUILayout, so setting it afterwards
		/// changes nothing until that method runs again.
		/// </summary>
		internal string LabelResKey { set { _Lbl = value; } }

		internal string Button1ResKey { set { _KeyB1 = value; } }


		internal bool Button1Enabled
		{
			set { asButtonRibbon1.Enabled = value; }
		}
		

		/// <summary>
		/// Opens the menu just below the lower-left corner of the clicked button. The sender must
		/// be an ASButtonWorkspace.
		/// </summary>
		private void showCMSLeftClick(object sender, ContextMenuStrip cms)
		{
			ASButtonWorkspace _clicked = (ASButtonWorkspace)sender;
			Point _pnt = new Point(0, _clicked.Height);
			_pnt = _clicked.PointToScreen(_pnt);
			cms.Show(_pnt);
		}

		internal void FireClickButton1(object sender, EventArgs e)
		{
			System.EventHandler handler = this.Button1Clicked;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		string _KeyB1;

		string _Lbl;

		#endregion

		#region "Architecture"

		private System.ComponentModel.IContainer components;

		System.Resources.ResourceManager _UIResources;
		private Label lblContent;

		public System.Resources.ResourceManager UIResources
		{
			get { return _UIResources; }
			set { _UIResources = value; }
		}
		/// <summary>
		/// Subscribes to the inner button once per call, so calling it twice makes each click raise
		/// Button1Clicked twice.
		/// </summary>
		public void Initialize()
		{
			//Attach Events to Controls
			asButtonRibbon1.ButtonClicked += this.FireClickButton1;
		}

		public void Initialize(System.Globalization.CultureInfo currentCulture)
		{
			Initialize();
			InitUILayout(currentCulture);
		}

		public void InitUILayout(System.Globalization.CultureInfo currentCulture)
		{
			// Without resources nothing changes, and the designer texts "button1" and
			// "Infrastructure" stay visible.
			if (_UIResources == null)
				return;
			// An empty button key keeps the current button text, while an empty label key below
			// clears the label.
			if (!string.IsNullOrWhiteSpace(_KeyB1))
				asButtonRibbon1.ButtonText = UIResources.GetString(_KeyB1);
			if (string.IsNullOrWhiteSpace(_Lbl))
				lblContent.Text = string.Empty;
			else
				lblContent.Text = UIResources.GetString(_Lbl);
		}


		/// <summary>
		/// Disables the whole control, so the inner button also stops taking clicks while offline.
		/// </summary>
		public void SetOnlineState(bool IsOnline)
		{
			this.Enabled = IsOnline;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.lblContent = new System.Windows.Forms.Label();
			this.asButtonRibbon1 = new JalteRix.LMP.UI.Win.UIControls.ASButtonWorkspace();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.asButtonRibbon1, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(70, 111);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// lblContent
			// 
			this.lblContent.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lblContent.Location = new System.Drawing.Point(0, 111);
			this.lblContent.Name = "lblContent";
			this.lblContent.Size = new System.Drawing.Size(70, 13);
			this.lblContent.TabIndex = 3;
			this.lblContent.Text = "Infrastructure";
			this.lblContent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// asButtonRibbon1
			// 
			this.asButtonRibbon1.AutoSize = true;
			this.asButtonRibbon1.ButtonText = "button1";
			this.asButtonRibbon1.Location = new System.Drawing.Point(3, 3);
			this.asButtonRibbon1.Name = "asButtonRibbon1";
			this.asButtonRibbon1.Size = new System.Drawing.Size(56, 68);
			this.asButtonRibbon1.TabIndex = 0;
			// 
			// ASButtonCount1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.lblContent);
			this.MinimumSize = new System.Drawing.Size(70, 0);
			this.Name = "ASButtonCount1";
			this.Size = new System.Drawing.Size(70, 124);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
