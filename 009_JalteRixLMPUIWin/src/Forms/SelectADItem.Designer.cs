namespace JalteRix.LMP.UI.Win.Forms
{
    partial class SelectADItem
    {
      private System.ComponentModel.IContainer components = null;
      private System.Windows.Forms.Panel panButtons;
      private System.Windows.Forms.Button btnOK;
      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.Button btnCancel;
      private System.Windows.Forms.Panel panFill;
      private System.Windows.Forms.ListView listView;
      private System.Windows.Forms.ImageList imgIcons;
      private System.Windows.Forms.SplitContainer splitContainer1;
      private System.Windows.Forms.TreeView trvAD;
      private System.Windows.Forms.ImageList imgTree;

      protected override void Dispose(bool disposing)
      {
        if (disposing && (components != null))
        {
          components.Dispose();
        }
        base.Dispose(disposing);
      }

      #region Windows Form Designer generated code

      private void InitializeComponent()
      {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectADItem));
        this.panButtons = new System.Windows.Forms.Panel();
        this.btnOK = new System.Windows.Forms.Button();
        this.panel1 = new System.Windows.Forms.Panel();
        this.btnCancel = new System.Windows.Forms.Button();
        this.panFill = new System.Windows.Forms.Panel();
        this.splitContainer1 = new System.Windows.Forms.SplitContainer();
        this.trvAD = new System.Windows.Forms.TreeView();
        this.imgTree = new System.Windows.Forms.ImageList(this.components);
        this.listView = new System.Windows.Forms.ListView();
        this.imgIcons = new System.Windows.Forms.ImageList(this.components);
        this.panButtons.SuspendLayout();
        this.panFill.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
        this.splitContainer1.Panel1.SuspendLayout();
        this.splitContainer1.Panel2.SuspendLayout();
        this.splitContainer1.SuspendLayout();
        this.SuspendLayout();
        // 
        // panButtons
        // 
        this.panButtons.AutoSize = true;
        this.panButtons.Controls.Add(this.btnOK);
        this.panButtons.Controls.Add(this.panel1);
        this.panButtons.Controls.Add(this.btnCancel);
        this.panButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panButtons.Location = new System.Drawing.Point(0, 472);
        this.panButtons.MinimumSize = new System.Drawing.Size(100, 39);
        this.panButtons.Name = "panButtons";
        this.panButtons.Padding = new System.Windows.Forms.Padding(0, 8, 8, 8);
        this.panButtons.Size = new System.Drawing.Size(782, 39);
        this.panButtons.TabIndex = 3;
        // 
        // btnOK
        // 
        this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btnOK.Dock = System.Windows.Forms.DockStyle.Right;
        this.btnOK.Enabled = false;
        this.btnOK.Location = new System.Drawing.Point(618, 8);
        this.btnOK.Name = "btnOK";
        this.btnOK.Size = new System.Drawing.Size(75, 23);
        this.btnOK.TabIndex = 0;
        this.btnOK.Text = "OK";
        this.btnOK.UseVisualStyleBackColor = true;
        // 
        // panel1
        // 
        this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
        this.panel1.Location = new System.Drawing.Point(693, 8);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(6, 23);
        this.panel1.TabIndex = 2;
        // 
        // btnCancel
        // 
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
        this.btnCancel.Location = new System.Drawing.Point(699, 8);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(75, 23);
        this.btnCancel.TabIndex = 0;
        this.btnCancel.Text = "Cancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        // 
        // panFill
        // 
        this.panFill.Controls.Add(this.splitContainer1);
        this.panFill.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panFill.Location = new System.Drawing.Point(0, 0);
        this.panFill.Name = "panFill";
        this.panFill.Padding = new System.Windows.Forms.Padding(8, 8, 8, 0);
        this.panFill.Size = new System.Drawing.Size(782, 472);
        this.panFill.TabIndex = 2;
        // 
        // splitContainer1
        // 
        this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.splitContainer1.Location = new System.Drawing.Point(8, 8);
        this.splitContainer1.Name = "splitContainer1";
        this.splitContainer1.Panel1.Controls.Add(this.trvAD);
        this.splitContainer1.Panel2.Controls.Add(this.listView);
        this.splitContainer1.Size = new System.Drawing.Size(766, 464);
        this.splitContainer1.SplitterDistance = 290;
        this.splitContainer1.SplitterWidth = 5;
        this.splitContainer1.TabIndex = 2;
        // 
        // trvAD
        // 
        this.trvAD.Dock = System.Windows.Forms.DockStyle.Fill;
        this.trvAD.ImageIndex = 0;
        this.trvAD.ImageList = this.imgTree;
        this.trvAD.Location = new System.Drawing.Point(0, 0);
        this.trvAD.Name = "trvAD";
        this.trvAD.SelectedImageIndex = 0;
        this.trvAD.Size = new System.Drawing.Size(290, 464);
        this.trvAD.TabIndex = 1;
        this.trvAD.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.trvAD_BeforeExpand);
        this.trvAD.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvAD_AfterSelect);
        // 
        // imgTree
        // 
        this.imgTree.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
        this.imgTree.ImageSize = new System.Drawing.Size(16, 16);
        this.imgTree.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // listView
        // 
        this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
        this.listView.FullRowSelect = true;
        this.listView.HideSelection = false;
        this.listView.Location = new System.Drawing.Point(0, 0);
        this.listView.Name = "listView";
        this.listView.Size = new System.Drawing.Size(471, 464);
        this.listView.SmallImageList = this.imgIcons;
        this.listView.TabIndex = 0;
        this.listView.UseCompatibleStateImageBehavior = false;
        this.listView.View = System.Windows.Forms.View.Details;
        this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
        this.listView.DoubleClick += new System.EventHandler(this.listView_DoubleClick);
        // 
        // imgIcons
        // 
        this.imgIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
        this.imgIcons.ImageSize = new System.Drawing.Size(16, 16);
        this.imgIcons.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // SelectADItem
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btnCancel;
        this.ClientSize = new System.Drawing.Size(782, 511);
        this.Controls.Add(this.panFill);
        this.Controls.Add(this.panButtons);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.KeyPreview = true;
        this.Name = "SelectADItem";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "SelectADItem";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelectADItem_FormClosing);
        this.panButtons.ResumeLayout(false);
        this.panFill.ResumeLayout(false);
        this.splitContainer1.Panel1.ResumeLayout(false);
        this.splitContainer1.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
        this.splitContainer1.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
      }

      #endregion
    }
}
