namespace JalteRix.LMP.UI.Win.Forms
{
    partial class ExecuteList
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExecuteList));
            this.chkExecuteDirectly = new System.Windows.Forms.CheckBox();
            this.chkCloseSuccessfully = new System.Windows.Forms.CheckBox();
            this.panButton = new System.Windows.Forms.Panel();
            this.chkKeepConnections = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.chkInstallDriver = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lvwJobs = new System.Windows.Forms.ListView();
            this.imgImages = new System.Windows.Forms.ImageList(this.components);
            this.panButton.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkExecuteDirectly
            // 
            this.chkExecuteDirectly.AutoSize = true;
            this.chkExecuteDirectly.Checked = true;
            this.chkExecuteDirectly.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkExecuteDirectly.Location = new System.Drawing.Point(3, 3);
            this.chkExecuteDirectly.Name = "chkExecuteDirectly";
            this.chkExecuteDirectly.Size = new System.Drawing.Size(80, 17);
            this.chkExecuteDirectly.TabIndex = 1;
            this.chkExecuteDirectly.Text = "checkBox1";
            this.chkExecuteDirectly.UseVisualStyleBackColor = true;
            // 
            // chkCloseSuccessfully
            // 
            this.chkCloseSuccessfully.AutoSize = true;
            this.chkCloseSuccessfully.Checked = true;
            this.chkCloseSuccessfully.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCloseSuccessfully.Location = new System.Drawing.Point(3, 24);
            this.chkCloseSuccessfully.Name = "chkCloseSuccessfully";
            this.chkCloseSuccessfully.Size = new System.Drawing.Size(80, 17);
            this.chkCloseSuccessfully.TabIndex = 2;
            this.chkCloseSuccessfully.Text = "checkBox2";
            this.chkCloseSuccessfully.UseVisualStyleBackColor = true;
            // 
            // panButton
            // 
            this.panButton.Controls.Add(this.chkKeepConnections);
            this.panButton.Controls.Add(this.checkBox1);
            this.panButton.Controls.Add(this.chkInstallDriver);
            this.panButton.Controls.Add(this.panel2);
            this.panButton.Controls.Add(this.chkCloseSuccessfully);
            this.panButton.Controls.Add(this.chkExecuteDirectly);
            this.panButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panButton.Location = new System.Drawing.Point(3, 412);
            this.panButton.Name = "panButton";
            this.panButton.Size = new System.Drawing.Size(738, 87);
            this.panButton.TabIndex = 1;
            // 
            // chkKeepConnections
            // 
            this.chkKeepConnections.AutoSize = true;
            this.chkKeepConnections.Location = new System.Drawing.Point(3, 66);
            this.chkKeepConnections.Name = "chkKeepConnections";
            this.chkKeepConnections.Size = new System.Drawing.Size(80, 17);
            this.chkKeepConnections.TabIndex = 4;
            this.chkKeepConnections.Text = "checkBox1";
            this.chkKeepConnections.UseVisualStyleBackColor = true;
            this.chkKeepConnections.CheckedChanged += new System.EventHandler(this.chkKeepConnections_CheckedChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(345, 6);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(80, 17);
            this.checkBox1.TabIndex = 5;
            this.checkBox1.Text = "checkBox2";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.Visible = false;
            // 
            // chkInstallDriver
            // 
            this.chkInstallDriver.AutoSize = true;
            this.chkInstallDriver.Checked = true;
            this.chkInstallDriver.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkInstallDriver.Location = new System.Drawing.Point(3, 45);
            this.chkInstallDriver.Name = "chkInstallDriver";
            this.chkInstallDriver.Size = new System.Drawing.Size(80, 17);
            this.chkInstallDriver.TabIndex = 3;
            this.chkInstallDriver.Text = "checkBox1";
            this.chkInstallDriver.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnCancel);
            this.panel2.Controls.Add(this.btnOK);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(530, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(208, 87);
            this.panel2.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(108, 62);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "button1";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(0, 62);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "button1";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // lvwJobs
            // 
            this.lvwJobs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwJobs.Location = new System.Drawing.Point(3, 3);
            this.lvwJobs.Name = "lvwJobs";
            this.lvwJobs.Size = new System.Drawing.Size(738, 409);
            this.lvwJobs.TabIndex = 0;
            this.lvwJobs.UseCompatibleStateImageBehavior = false;
            // 
            // imgImages
            // 
            this.imgImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgImages.ImageSize = new System.Drawing.Size(16, 16);
            this.imgImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ExecuteList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(744, 502);
            this.Controls.Add(this.lvwJobs);
            this.Controls.Add(this.panButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ExecuteList";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ExecuteList";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExecuteList_FormClosing);
            this.Shown += new System.EventHandler(this.ExecuteList_Shown);
            this.panButton.ResumeLayout(false);
            this.panButton.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.CheckBox chkExecuteDirectly;
        private System.Windows.Forms.CheckBox chkCloseSuccessfully;
        private System.Windows.Forms.Panel panButton;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ListView lvwJobs;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox chkInstallDriver;
        private System.Windows.Forms.ImageList imgImages;
        private System.Windows.Forms.CheckBox chkKeepConnections;
    }
}
