namespace JalteRix.LMP.UI.Win.UIControls
{
    partial class TreeViewsOn2Tabs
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabCtrl = new System.Windows.Forms.TabControl();
            this.tabOne = new System.Windows.Forms.TabPage();
            this.trvOne = new ASViewTree();
            this.tabTwo = new System.Windows.Forms.TabPage();
            this.trvTwo = new ASViewTree();
            this.imgTabs = new System.Windows.Forms.ImageList(this.components);
            this.tabCtrl.SuspendLayout();
            this.tabOne.SuspendLayout();
            this.tabTwo.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCtrl
            // 
            this.tabCtrl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabCtrl.Controls.Add(this.tabOne);
            this.tabCtrl.Controls.Add(this.tabTwo);
            this.tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCtrl.ImageList = this.imgTabs;
            this.tabCtrl.Location = new System.Drawing.Point(0, 0);
            this.tabCtrl.Multiline = true;
            this.tabCtrl.Name = "tabCtrl";
            this.tabCtrl.Padding = new System.Drawing.Point(0, 0);
            this.tabCtrl.SelectedIndex = 0;
            this.tabCtrl.Size = new System.Drawing.Size(228, 407);
            this.tabCtrl.TabIndex = 0;
            this.tabCtrl.SelectedIndexChanged += new System.EventHandler(this.tabCtrl_SelectedIndexChanged);
            // 
            // tabOne
            // 
            this.tabOne.Controls.Add(this.trvOne);
            this.tabOne.Location = new System.Drawing.Point(4, 4);
            this.tabOne.Name = "tabOne";
            this.tabOne.Size = new System.Drawing.Size(220, 380);
            this.tabOne.TabIndex = 0;
            this.tabOne.Text = "tabPage1";
            this.tabOne.UseVisualStyleBackColor = true;
            // 
            // trvOne
            // 
            this.trvOne.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvOne.Location = new System.Drawing.Point(0, 0);
            this.trvOne.Name = "trvOne";
            this.trvOne.Size = new System.Drawing.Size(220, 380);
            this.trvOne.TabIndex = 1;
            this.trvOne.UIResources = null;
            // 
            // tabTwo
            // 
            this.tabTwo.Controls.Add(this.trvTwo);
            this.tabTwo.Location = new System.Drawing.Point(4, 4);
            this.tabTwo.Name = "tabTwo";
            this.tabTwo.Size = new System.Drawing.Size(220, 380);
            this.tabTwo.TabIndex = 1;
            this.tabTwo.Text = "tabPage2";
            this.tabTwo.UseVisualStyleBackColor = true;
            // 
            // trvTwo
            // 
            this.trvTwo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvTwo.Location = new System.Drawing.Point(0, 0);
            this.trvTwo.Name = "trvTwo";
            this.trvTwo.Size = new System.Drawing.Size(220, 380);
            this.trvTwo.TabIndex = 0;
            this.trvTwo.UIResources = null;
            // 
            // imgTabs
            // 
            this.imgTabs.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgTabs.ImageSize = new System.Drawing.Size(16, 16);
            this.imgTabs.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // TreeViewsOn2Tabs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabCtrl);
            this.Name = "TreeViewsOn2Tabs";
            this.Size = new System.Drawing.Size(228, 407);
            this.tabCtrl.ResumeLayout(false);
            this.tabOne.ResumeLayout(false);
            this.tabTwo.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabCtrl;
        private System.Windows.Forms.TabPage tabOne;
        private System.Windows.Forms.TabPage tabTwo;
        private ASViewTree trvTwo;
        private ASViewTree trvOne;
        private System.Windows.Forms.ImageList imgTabs;
    }
}
