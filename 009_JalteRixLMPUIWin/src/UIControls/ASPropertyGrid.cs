/*
 * Hosts a docked ReadOnlyPropertyGrid without toolbar or help pane, shows the object given through
 * PropertiesSelectedObject in categorized order, and records whether the user edited any value.
 */
using System.Windows.Forms;

namespace JalteRix.LMP.UI.Win.UIControls
{
	internal class ASPropertyGrid : UserControl
	{
		#region "Construct / Destruct Control"
		public ASPropertyGrid()
		{
			InitializeComponent();
		}

		#endregion

		#region "UI-Controls"
		private System.ComponentModel.IContainer components;
		private UI.Win.Helper.ReadOnlyPropertyGrid pgdProps;
		
		#endregion

		internal bool ReadOnlyProperties { set { pgdProps.ReadOnly = value; } }
		internal object PropertiesSelectedObject { set { pgdProps.SelectedObject = value; } }

		private bool _Changed;

		internal bool PropertiesChanged
		{
			get { return _Changed; }
		}

		/// <summary>
		/// Once set, the flag stays true: assigning a new selected object does not reset it in this
		/// control.
		/// </summary>
		private void pgdProps_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			_Changed = true;
		}

		#region Component Designer generated code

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
		#endregion

		private void InitializeComponent()
		{
			this.pgdProps = new UI.Win.Helper.ReadOnlyPropertyGrid();
			this.SuspendLayout();
			// 
			// pgdProps
			// 
			this.pgdProps.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pgdProps.HelpVisible = false;
			this.pgdProps.Location = new System.Drawing.Point(0, 0);
			this.pgdProps.Name = "pgdProps";
			this.pgdProps.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.pgdProps.ReadOnly = false;
			this.pgdProps.Size = new System.Drawing.Size(200, 100);
			this.pgdProps.TabIndex = 0;
			this.pgdProps.ToolbarVisible = false;
			this.pgdProps.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgdProps_PropertyValueChanged);
			// 
			// ASPropertyGrid
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.pgdProps);
			this.MinimumSize = new System.Drawing.Size(200, 100);
			this.Name = "ASPropertyGrid";
			this.Size = new System.Drawing.Size(200, 100);
			this.ResumeLayout(false);

		}
	}
}
