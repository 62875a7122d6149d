namespace JalteRix.LMP.UI.Win.UIControls
{
    partial class ASButtonCount3
    {
        private System.ComponentModel.IContainer components = null;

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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblContent = new System.Windows.Forms.Label();
            this.asButtonRibbon4 = new ASButtonWorkspace();
            this.asButtonRibbon3 = new ASButtonWorkspace();
            this.asButtonRibbon2 = new ASButtonWorkspace();
            this.asButtonRibbon1 = new ASButtonWorkspace();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.asButtonRibbon4, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.asButtonRibbon3, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.asButtonRibbon2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.asButtonRibbon1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(209, 111);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lblContent
            // 
            this.lblContent.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblContent.Location = new System.Drawing.Point(0, 111);
            this.lblContent.Name = "lblContent";
            this.lblContent.Size = new System.Drawing.Size(209, 13);
            this.lblContent.TabIndex = 7;
            this.lblContent.Text = "label1";
            this.lblContent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // asButtonRibbon4
            // 
            this.asButtonRibbon4.AutoSize = true;
            this.asButtonRibbon4.ButtonText = "button1";
            this.asButtonRibbon4.Location = new System.Drawing.Point(189, 3);
            this.asButtonRibbon4.Name = "asButtonRibbon4";
            this.asButtonRibbon4.Size = new System.Drawing.Size(56, 68);
            this.asButtonRibbon4.TabIndex = 3;
            this.asButtonRibbon4.Visible = false;
            // 
            // asButtonRibbon3
            // 
            this.asButtonRibbon3.AutoSize = true;
            this.asButtonRibbon3.ButtonText = "button1";
            this.asButtonRibbon3.Location = new System.Drawing.Point(127, 3);
            this.asButtonRibbon3.Name = "asButtonRibbon3";
            this.asButtonRibbon3.Size = new System.Drawing.Size(56, 68);
            this.asButtonRibbon3.TabIndex = 2;
            // 
            // asButtonRibbon2
            // 
            this.asButtonRibbon2.AutoSize = true;
            this.asButtonRibbon2.ButtonText = "button1";
            this.asButtonRibbon2.Location = new System.Drawing.Point(65, 3);
            this.asButtonRibbon2.Name = "asButtonRibbon2";
            this.asButtonRibbon2.Size = new System.Drawing.Size(56, 68);
            this.asButtonRibbon2.TabIndex = 1;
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
            // ASButtonCount3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.lblContent);
            this.MinimumSize = new System.Drawing.Size(50, 65);
            this.Name = "ASButtonCount3";
            this.Size = new System.Drawing.Size(209, 124);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ASButtonWorkspace asButtonRibbon4;
        private ASButtonWorkspace asButtonRibbon3;
        private ASButtonWorkspace asButtonRibbon2;
        private ASButtonWorkspace asButtonRibbon1;
        private System.Windows.Forms.Label lblContent;
    }
}
