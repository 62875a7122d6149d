using System;
using System.Windows.Forms;

namespace JalteRix.LMP.UI.Win.UIControls
{
	partial class ASWorkspacePrintservers
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.splitWorkspace = new System.Windows.Forms.SplitContainer();
            this.splitWorkspaceLeft = new System.Windows.Forms.SplitContainer();
            this.trvCtrlTarget = new JalteRix.LMP.UI.Win.UIControls.ASViewTree();
            this.asViewPrinterTarget = new JalteRix.LMP.UI.Win.UIControls.ASViewPrinterTable();
            this.txtInfoLeft = new System.Windows.Forms.TextBox();
            this.panSearchLeft = new System.Windows.Forms.Panel();
            this.txtInputLeft = new System.Windows.Forms.TextBox();
            this.picCancelLeft = new System.Windows.Forms.PictureBox();
            this.picSearchLeft = new System.Windows.Forms.PictureBox();
            this.pnlViewCollapsedLeft = new System.Windows.Forms.Panel();
            this.lblTargetDescription = new System.Windows.Forms.Label();
            this.pnlCollapseLeft = new System.Windows.Forms.Panel();
            this.btnCollapseLeft = new System.Windows.Forms.Button();
            this.splitWorkspaceRight = new System.Windows.Forms.SplitContainer();
            this.trvCtrlSource = new JalteRix.LMP.UI.Win.UIControls.ASViewTree();
            this.asViewPrinterSource = new JalteRix.LMP.UI.Win.UIControls.ASViewPrinterTable();
            this.txtInfoRight = new System.Windows.Forms.TextBox();
            this.panSearchRight = new System.Windows.Forms.Panel();
            this.txtInputRight = new System.Windows.Forms.TextBox();
            this.picCancelRight = new System.Windows.Forms.PictureBox();
            this.picSearchRight = new System.Windows.Forms.PictureBox();
            this.pnlViewCollapsedRight = new System.Windows.Forms.Panel();
            this.lblSourceDescription = new System.Windows.Forms.Label();
            this.pnlCollapseRight = new System.Windows.Forms.Panel();
            this.btnCollapseRight = new System.Windows.Forms.Button();
            this.imgPrinterLeft = new System.Windows.Forms.ImageList(this.components);
            this.imgPrinterRight = new System.Windows.Forms.ImageList(this.components);
            this.ttpWorkspace = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitWorkspace)).BeginInit();
            this.splitWorkspace.Panel1.SuspendLayout();
            this.splitWorkspace.Panel2.SuspendLayout();
            this.splitWorkspace.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitWorkspaceLeft)).BeginInit();
            this.splitWorkspaceLeft.Panel1.SuspendLayout();
            this.splitWorkspaceLeft.Panel2.SuspendLayout();
            this.splitWorkspaceLeft.SuspendLayout();
            this.panSearchLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCancelLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSearchLeft)).BeginInit();
            this.pnlViewCollapsedLeft.SuspendLayout();
            this.pnlCollapseLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitWorkspaceRight)).BeginInit();
            this.splitWorkspaceRight.Panel1.SuspendLayout();
            this.splitWorkspaceRight.Panel2.SuspendLayout();
            this.splitWorkspaceRight.SuspendLayout();
            this.panSearchRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCancelRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSearchRight)).BeginInit();
            this.pnlViewCollapsedRight.SuspendLayout();
            this.pnlCollapseRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitWorkspace
            // 
            this.splitWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitWorkspace.Location = new System.Drawing.Point(0, 0);
            this.splitWorkspace.Name = "splitWorkspace";
            // 
            // splitWorkspace.Panel1
            // 
            this.splitWorkspace.Panel1.Controls.Add(this.splitWorkspaceLeft);
            this.splitWorkspace.Panel1.Controls.Add(this.txtInfoLeft);
            this.splitWorkspace.Panel1.Controls.Add(this.panSearchLeft);
            this.splitWorkspace.Panel1.Controls.Add(this.pnlViewCollapsedLeft);
            this.splitWorkspace.Panel1.Controls.Add(this.pnlCollapseLeft);
            // 
            // splitWorkspace.Panel2
            // 
            this.splitWorkspace.Panel2.Controls.Add(this.splitWorkspaceRight);
            this.splitWorkspace.Panel2.Controls.Add(this.txtInfoRight);
            this.splitWorkspace.Panel2.Controls.Add(this.panSearchRight);
            this.splitWorkspace.Panel2.Controls.Add(this.pnlViewCollapsedRight);
            this.splitWorkspace.Panel2.Controls.Add(this.pnlCollapseRight);
            this.splitWorkspace.Size = new System.Drawing.Size(967, 493);
            this.splitWorkspace.SplitterDistance = 420;
            this.splitWorkspace.TabIndex = 0;
            // 
            // splitWorkspaceLeft
            // 
            this.splitWorkspaceLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitWorkspaceLeft.Location = new System.Drawing.Point(0, 56);
            this.splitWorkspaceLeft.Name = "splitWorkspaceLeft";
            // 
            // splitWorkspaceLeft.Panel1
            // 
            this.splitWorkspaceLeft.Panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.splitWorkspaceLeft.Panel1.Controls.Add(this.trvCtrlTarget);
            // 
            // splitWorkspaceLeft.Panel2
            // 
            this.splitWorkspaceLeft.Panel2.Controls.Add(this.asViewPrinterTarget);
            this.splitWorkspaceLeft.Size = new System.Drawing.Size(395, 437);
            this.splitWorkspaceLeft.SplitterDistance = 130;
            this.splitWorkspaceLeft.TabIndex = 3;
            // 
            // trvCtrlTarget
            // 
            this.trvCtrlTarget.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvCtrlTarget.Location = new System.Drawing.Point(0, 0);
            this.trvCtrlTarget.Name = "trvCtrlTarget";
            this.trvCtrlTarget.Size = new System.Drawing.Size(130, 437);
            this.trvCtrlTarget.TabIndex = 0;
            this.trvCtrlTarget.UIResources = null;
            // 
            // asViewPrinterTarget
            // 
            this.asViewPrinterTarget.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asViewPrinterTarget.Location = new System.Drawing.Point(0, 0);
            this.asViewPrinterTarget.Name = "asViewPrinterTarget";
            this.asViewPrinterTarget.Size = new System.Drawing.Size(261, 437);
            this.asViewPrinterTarget.TabIndex = 0;
            this.asViewPrinterTarget.UIResources = null;
            // 
            // txtInfoLeft
            // 
            this.txtInfoLeft.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtInfoLeft.Location = new System.Drawing.Point(0, 36);
            this.txtInfoLeft.Name = "txtInfoLeft";
            this.txtInfoLeft.ReadOnly = true;
            this.txtInfoLeft.Size = new System.Drawing.Size(395, 20);
            this.txtInfoLeft.TabIndex = 2;
            // 
            // panSearchLeft
            // 
            this.panSearchLeft.Controls.Add(this.txtInputLeft);
            this.panSearchLeft.Controls.Add(this.picCancelLeft);
            this.panSearchLeft.Controls.Add(this.picSearchLeft);
            this.panSearchLeft.Dock = System.Windows.Forms.DockStyle.Top;
            this.panSearchLeft.Location = new System.Drawing.Point(0, 16);
            this.panSearchLeft.Name = "panSearchLeft";
            this.panSearchLeft.Size = new System.Drawing.Size(395, 20);
            this.panSearchLeft.TabIndex = 6;
            // 
            // txtInputLeft
            // 
            this.txtInputLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtInputLeft.Location = new System.Drawing.Point(40, 0);
            this.txtInputLeft.Name = "txtInputLeft";
            this.txtInputLeft.Size = new System.Drawing.Size(355, 20);
            this.txtInputLeft.TabIndex = 2;
            this.txtInputLeft.TextChanged += new System.EventHandler(this.txtInputLeft_TextChanged);
            this.txtInputLeft.Enter += new System.EventHandler(this.Textbox_Enter);
            this.txtInputLeft.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtInputLeft_KeyDown);
            // 
            // picCancelLeft
            // 
            this.picCancelLeft.BackColor = System.Drawing.SystemColors.Window;
            this.picCancelLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picCancelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.picCancelLeft.Enabled = false;
            this.picCancelLeft.Location = new System.Drawing.Point(20, 0);
            this.picCancelLeft.Name = "picCancelLeft";
            this.picCancelLeft.Size = new System.Drawing.Size(20, 20);
            this.picCancelLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picCancelLeft.TabIndex = 8;
            this.picCancelLeft.TabStop = false;
            this.picCancelLeft.Click += new System.EventHandler(this.picCancelLeft_Click);
            // 
            // picSearchLeft
            // 
            this.picSearchLeft.BackColor = System.Drawing.SystemColors.Window;
            this.picSearchLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picSearchLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.picSearchLeft.Location = new System.Drawing.Point(0, 0);
            this.picSearchLeft.Name = "picSearchLeft";
            this.picSearchLeft.Size = new System.Drawing.Size(20, 20);
            this.picSearchLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picSearchLeft.TabIndex = 5;
            this.picSearchLeft.TabStop = false;
            // 
            // pnlViewCollapsedLeft
            // 
            this.pnlViewCollapsedLeft.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pnlViewCollapsedLeft.Controls.Add(this.lblTargetDescription);
            this.pnlViewCollapsedLeft.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlViewCollapsedLeft.Location = new System.Drawing.Point(395, 16);
            this.pnlViewCollapsedLeft.Name = "pnlViewCollapsedLeft";
            this.pnlViewCollapsedLeft.Size = new System.Drawing.Size(25, 477);
            this.pnlViewCollapsedLeft.TabIndex = 5;
            this.pnlViewCollapsedLeft.Visible = false;
            // 
            // lblTargetDescription
            // 
            this.lblTargetDescription.BackColor = System.Drawing.SystemColors.Control;
            this.lblTargetDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTargetDescription.Location = new System.Drawing.Point(0, 0);
            this.lblTargetDescription.Name = "lblTargetDescription";
            this.lblTargetDescription.Size = new System.Drawing.Size(25, 477);
            this.lblTargetDescription.TabIndex = 1;
            this.lblTargetDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblTargetDescription.DoubleClick += new System.EventHandler(this.lblTargetDescription_DoubleClick);
            // 
            // pnlCollapseLeft
            // 
            this.pnlCollapseLeft.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pnlCollapseLeft.Controls.Add(this.btnCollapseLeft);
            this.pnlCollapseLeft.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCollapseLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlCollapseLeft.Name = "pnlCollapseLeft";
            this.pnlCollapseLeft.Size = new System.Drawing.Size(420, 16);
            this.pnlCollapseLeft.TabIndex = 0;
            // 
            // btnCollapseLeft
            // 
            this.btnCollapseLeft.AutoSize = true;
            this.btnCollapseLeft.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCollapseLeft.FlatAppearance.BorderSize = 0;
            this.btnCollapseLeft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCollapseLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCollapseLeft.Location = new System.Drawing.Point(395, 0);
            this.btnCollapseLeft.Name = "btnCollapseLeft";
            this.btnCollapseLeft.Size = new System.Drawing.Size(25, 16);
            this.btnCollapseLeft.TabIndex = 0;
            this.btnCollapseLeft.Text = "<";
            this.btnCollapseLeft.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCollapseLeft.UseVisualStyleBackColor = true;
            this.btnCollapseLeft.Click += new System.EventHandler(this.btnCollapseLeft_Click);
            // 
            // splitWorkspaceRight
            // 
            this.splitWorkspaceRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitWorkspaceRight.Location = new System.Drawing.Point(26, 56);
            this.splitWorkspaceRight.Name = "splitWorkspaceRight";
            // 
            // splitWorkspaceRight.Panel1
            // 
            this.splitWorkspaceRight.Panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.splitWorkspaceRight.Panel1.Controls.Add(this.trvCtrlSource);
            // 
            // splitWorkspaceRight.Panel2
            // 
            this.splitWorkspaceRight.Panel2.Controls.Add(this.asViewPrinterSource);
            this.splitWorkspaceRight.Size = new System.Drawing.Size(517, 437);
            this.splitWorkspaceRight.SplitterDistance = 172;
            this.splitWorkspaceRight.TabIndex = 3;
            this.splitWorkspaceRight.Visible = false;
            // 
            // trvCtrlSource
            // 
            this.trvCtrlSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvCtrlSource.Location = new System.Drawing.Point(0, 0);
            this.trvCtrlSource.Name = "trvCtrlSource";
            this.trvCtrlSource.Size = new System.Drawing.Size(172, 437);
            this.trvCtrlSource.TabIndex = 0;
            this.trvCtrlSource.UIResources = null;
            // 
            // asViewPrinterSource
            // 
            this.asViewPrinterSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asViewPrinterSource.Location = new System.Drawing.Point(0, 0);
            this.asViewPrinterSource.Name = "asViewPrinterSource";
            this.asViewPrinterSource.Size = new System.Drawing.Size(341, 437);
            this.asViewPrinterSource.TabIndex = 0;
            this.asViewPrinterSource.UIResources = null;
            // 
            // txtInfoRight
            // 
            this.txtInfoRight.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtInfoRight.Location = new System.Drawing.Point(26, 36);
            this.txtInfoRight.Name = "txtInfoRight";
            this.txtInfoRight.ReadOnly = true;
            this.txtInfoRight.Size = new System.Drawing.Size(517, 20);
            this.txtInfoRight.TabIndex = 2;
            this.txtInfoRight.Visible = false;
            // 
            // panSearchRight
            // 
            this.panSearchRight.Controls.Add(this.txtInputRight);
            this.panSearchRight.Controls.Add(this.picCancelRight);
            this.panSearchRight.Controls.Add(this.picSearchRight);
            this.panSearchRight.Dock = System.Windows.Forms.DockStyle.Top;
            this.panSearchRight.Location = new System.Drawing.Point(26, 16);
            this.panSearchRight.Name = "panSearchRight";
            this.panSearchRight.Size = new System.Drawing.Size(517, 20);
            this.panSearchRight.TabIndex = 7;
            // 
            // txtInputRight
            // 
            this.txtInputRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtInputRight.Location = new System.Drawing.Point(40, 0);
            this.txtInputRight.Name = "txtInputRight";
            this.txtInputRight.Size = new System.Drawing.Size(477, 20);
            this.txtInputRight.TabIndex = 2;
            this.txtInputRight.Visible = false;
            this.txtInputRight.TextChanged += new System.EventHandler(this.txtInputRight_TextChanged);
            this.txtInputRight.Enter += new System.EventHandler(this.Textbox_Enter);
            this.txtInputRight.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtInputRight_KeyDown);
            // 
            // picCancelRight
            // 
            this.picCancelRight.BackColor = System.Drawing.SystemColors.Window;
            this.picCancelRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picCancelRight.Dock = System.Windows.Forms.DockStyle.Left;
            this.picCancelRight.Enabled = false;
            this.picCancelRight.Location = new System.Drawing.Point(20, 0);
            this.picCancelRight.Name = "picCancelRight";
            this.picCancelRight.Size = new System.Drawing.Size(20, 20);
            this.picCancelRight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picCancelRight.TabIndex = 8;
            this.picCancelRight.TabStop = false;
            this.picCancelRight.Visible = false;
            this.picCancelRight.Click += new System.EventHandler(this.picCancelRight_Click);
            // 
            // picSearchRight
            // 
            this.picSearchRight.BackColor = System.Drawing.SystemColors.Window;
            this.picSearchRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picSearchRight.Dock = System.Windows.Forms.DockStyle.Left;
            this.picSearchRight.Location = new System.Drawing.Point(0, 0);
            this.picSearchRight.Name = "picSearchRight";
            this.picSearchRight.Size = new System.Drawing.Size(20, 20);
            this.picSearchRight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picSearchRight.TabIndex = 0;
            this.picSearchRight.TabStop = false;
            this.picSearchRight.Visible = false;
            // 
            // pnlViewCollapsedRight
            // 
            this.pnlViewCollapsedRight.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pnlViewCollapsedRight.Controls.Add(this.lblSourceDescription);
            this.pnlViewCollapsedRight.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlViewCollapsedRight.Location = new System.Drawing.Point(0, 16);
            this.pnlViewCollapsedRight.Name = "pnlViewCollapsedRight";
            this.pnlViewCollapsedRight.Size = new System.Drawing.Size(26, 477);
            this.pnlViewCollapsedRight.TabIndex = 5;
            this.pnlViewCollapsedRight.Visible = false;
            // 
            // lblSourceDescription
            // 
            this.lblSourceDescription.BackColor = System.Drawing.SystemColors.Control;
            this.lblSourceDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSourceDescription.Location = new System.Drawing.Point(0, 0);
            this.lblSourceDescription.Name = "lblSourceDescription";
            this.lblSourceDescription.Size = new System.Drawing.Size(26, 477);
            this.lblSourceDescription.TabIndex = 0;
            this.lblSourceDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSourceDescription.DoubleClick += new System.EventHandler(this.lblSourceDescription_DoubleClick);
            // 
            // pnlCollapseRight
            // 
            this.pnlCollapseRight.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pnlCollapseRight.Controls.Add(this.btnCollapseRight);
            this.pnlCollapseRight.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCollapseRight.Location = new System.Drawing.Point(0, 0);
            this.pnlCollapseRight.Name = "pnlCollapseRight";
            this.pnlCollapseRight.Size = new System.Drawing.Size(543, 16);
            this.pnlCollapseRight.TabIndex = 0;
            // 
            // btnCollapseRight
            // 
            this.btnCollapseRight.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnCollapseRight.FlatAppearance.BorderSize = 0;
            this.btnCollapseRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCollapseRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCollapseRight.Location = new System.Drawing.Point(0, 0);
            this.btnCollapseRight.Name = "btnCollapseRight";
            this.btnCollapseRight.Size = new System.Drawing.Size(16, 16);
            this.btnCollapseRight.TabIndex = 0;
            this.btnCollapseRight.Text = ">";
            this.btnCollapseRight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCollapseRight.UseVisualStyleBackColor = true;
            this.btnCollapseRight.Click += new System.EventHandler(this.btnCollapseRight_Click);
            // 
            // imgPrinterLeft
            // 
            this.imgPrinterLeft.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgPrinterLeft.ImageSize = new System.Drawing.Size(16, 16);
            this.imgPrinterLeft.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imgPrinterRight
            // 
            this.imgPrinterRight.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgPrinterRight.ImageSize = new System.Drawing.Size(16, 16);
            this.imgPrinterRight.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ASWorkspacePrintservers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitWorkspace);
            this.Name = "ASWorkspacePrintservers";
            this.Size = new System.Drawing.Size(967, 493);
            this.splitWorkspace.Panel1.ResumeLayout(false);
            this.splitWorkspace.Panel1.PerformLayout();
            this.splitWorkspace.Panel2.ResumeLayout(false);
            this.splitWorkspace.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitWorkspace)).EndInit();
            this.splitWorkspace.ResumeLayout(false);
            this.splitWorkspaceLeft.Panel1.ResumeLayout(false);
            this.splitWorkspaceLeft.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitWorkspaceLeft)).EndInit();
            this.splitWorkspaceLeft.ResumeLayout(false);
            this.panSearchLeft.ResumeLayout(false);
            this.panSearchLeft.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCancelLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSearchLeft)).EndInit();
            this.pnlViewCollapsedLeft.ResumeLayout(false);
            this.pnlCollapseLeft.ResumeLayout(false);
            this.pnlCollapseLeft.PerformLayout();
            this.splitWorkspaceRight.Panel1.ResumeLayout(false);
            this.splitWorkspaceRight.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitWorkspaceRight)).EndInit();
            this.splitWorkspaceRight.ResumeLayout(false);
            this.panSearchRight.ResumeLayout(false);
            this.panSearchRight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCancelRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSearchRight)).EndInit();
            this.pnlViewCollapsedRight.ResumeLayout(false);
            this.pnlCollapseRight.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.SplitContainer splitWorkspace;
		private System.Windows.Forms.SplitContainer splitWorkspaceLeft;
		private System.Windows.Forms.TextBox txtInfoLeft;
		private System.Windows.Forms.Panel pnlCollapseLeft;
		private System.Windows.Forms.Button btnCollapseLeft;
		private System.Windows.Forms.SplitContainer splitWorkspaceRight;
		private System.Windows.Forms.TextBox txtInfoRight;
		private System.Windows.Forms.Panel pnlCollapseRight;
		private System.Windows.Forms.Button btnCollapseRight;
        private System.Windows.Forms.Panel pnlViewCollapsedLeft;
		private System.Windows.Forms.Panel pnlViewCollapsedRight;
		private ASViewPrinterTable asViewPrinterTarget;
		private ASViewPrinterTable asViewPrinterSource;
		private ImageList imgPrinterLeft;
		private ImageList imgPrinterRight;
		private ASViewTree trvCtrlTarget;
		private ASViewTree trvCtrlSource;
		private Label lblSourceDescription;
		private Label lblTargetDescription;
        private System.Windows.Forms.ToolTip ttpWorkspace;
        private System.Windows.Forms.Panel panSearchLeft;
        private System.Windows.Forms.TextBox txtInputLeft;
        private System.Windows.Forms.Panel panSearchRight;
        private System.Windows.Forms.TextBox txtInputRight;
        private System.Windows.Forms.PictureBox picSearchRight;
        private System.Windows.Forms.PictureBox picSearchLeft;
		private System.Windows.Forms.PictureBox picCancelLeft;
        private System.Windows.Forms.PictureBox picCancelRight;
	}
}
