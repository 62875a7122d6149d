using System.Resources;
using System.Windows.Forms;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.UI.Win.Helper;
using JalteRix.LMP.UI.Win.UIClasses;
using JalteRix.LMP.UI.Win.Properties;
using JalteRix.LMP.Interfaces;
namespace JalteRix.LMP.UI.Win.UIControls {
	partial class ASViewTable
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.DataGridView dgvTablePrinter;
		
		/// <summary>
		/// Disposes resources used by the control.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.dgvTablePrinter = new System.Windows.Forms.DataGridView();
			((System.ComponentModel.ISupportInitialize)(this.dgvTablePrinter)).BeginInit();
			this.SuspendLayout();
			// 
			// dgvTablePrinter
			// 
			this.dgvTablePrinter.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvTablePrinter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgvTablePrinter.Location = new System.Drawing.Point(0, 0);
			this.dgvTablePrinter.Name = "dgvTablePrinter";
			this.dgvTablePrinter.Size = new System.Drawing.Size(150, 150);
			this.dgvTablePrinter.TabIndex = 0;
			// 
			// ASViewTable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dgvTablePrinter);
			this.Name = "ASViewTable";
			((System.ComponentModel.ISupportInitialize)(this.dgvTablePrinter)).EndInit();
			this.ResumeLayout(false);
		}
		
	}
}
