using System.Resources;
using System.Windows.Forms;
using JalteRix.LMP.UI.Win.Helper;
using JalteRix.LMP.UI.Win.Properties;
using JalteRix.LMP.UI.Win.UIClasses;
using JalteRix.LMP.Interfaces;

namespace JalteRix.LMP.UI.Win.UIControls
{
	partial class ASRibbonSeperator
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel pnlSeperator;
		internal System.Windows.Forms.Label Label1;
		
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
		    this.pnlSeperator = new System.Windows.Forms.Panel();
		    this.Label1 = new System.Windows.Forms.Label();
		    this.pnlSeperator.SuspendLayout();
		    this.SuspendLayout();
		    // 
		    // pnlSeperator
		    // 
		    this.pnlSeperator.AutoSize = true;
		    this.pnlSeperator.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		    this.pnlSeperator.BackColor = System.Drawing.Color.Transparent;
		    this.pnlSeperator.Controls.Add(this.Label1);
		    this.pnlSeperator.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.pnlSeperator.Location = new System.Drawing.Point(0, 0);
		    this.pnlSeperator.Name = "pnlSeperator";
		    this.pnlSeperator.Padding = new System.Windows.Forms.Padding(8, 3, 8, 3);
		    this.pnlSeperator.Size = new System.Drawing.Size(16, 70);
		    this.pnlSeperator.TabIndex = 0;
		    // 
		    // Label1
		    // 
		    this.Label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		    this.Label1.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.Label1.Location = new System.Drawing.Point(8, 3);
		    this.Label1.MaximumSize = new System.Drawing.Size(1, 100);
		    this.Label1.MinimumSize = new System.Drawing.Size(1, 2);
		    this.Label1.Name = "Label1";
		    this.Label1.Size = new System.Drawing.Size(1, 64);
		    this.Label1.TabIndex = 1;
		    // 
		    // ASRibbonSeperator
		    // 
		    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.AutoSize = true;
		    this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		    this.Controls.Add(this.pnlSeperator);
		    this.MinimumSize = new System.Drawing.Size(0, 70);
		    this.Name = "ASRibbonSeperator";
		    this.Size = new System.Drawing.Size(16, 70);
		    this.pnlSeperator.ResumeLayout(false);
		    this.ResumeLayout(false);
		    this.PerformLayout();
		}
		
	}
}
