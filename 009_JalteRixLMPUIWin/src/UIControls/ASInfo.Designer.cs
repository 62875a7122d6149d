using JalteRix.LMP.Common;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalteRix.LMP.UI.Win.UIControls
{
    partial class ASInfo:IDisposable
    {
      #region Component Designer generated code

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
    

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblUsername = new System.Windows.Forms.Label();
            this.lblUserDomain = new System.Windows.Forms.Label();
            this.txtUserDomain = new System.Windows.Forms.TextBox();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.txtMachineName = new System.Windows.Forms.TextBox();
            this.txtVersion = new System.Windows.Forms.TextBox();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblMachinename = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblUsername
            // 
            this.lblUsername.AutoSize = true;
            this.lblUsername.Location = new System.Drawing.Point(0, 11);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(35, 13);
            this.lblUsername.TabIndex = 0;
            this.lblUsername.Text = "label1";
            // 
            // lblUserDomain
            // 
            this.lblUserDomain.AutoSize = true;
            this.lblUserDomain.Location = new System.Drawing.Point(0, 39);
            this.lblUserDomain.Name = "lblUserDomain";
            this.lblUserDomain.Size = new System.Drawing.Size(35, 13);
            this.lblUserDomain.TabIndex = 2;
            this.lblUserDomain.Text = "label3";
            // 
            // txtUserDomain
            // 
            this.txtUserDomain.Location = new System.Drawing.Point(137, 36);
            this.txtUserDomain.Name = "txtUserDomain";
            this.txtUserDomain.Size = new System.Drawing.Size(274, 20);
            this.txtUserDomain.TabIndex = 3;
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(137, 8);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(274, 20);
            this.txtUserName.TabIndex = 1;
            // 
            // txtMachineName
            // 
            this.txtMachineName.Location = new System.Drawing.Point(137, 64);
            this.txtMachineName.Name = "txtMachineName";
            this.txtMachineName.Size = new System.Drawing.Size(274, 20);
            this.txtMachineName.TabIndex = 5;
            // 
            // txtVersion
            // 
            this.txtVersion.Location = new System.Drawing.Point(137, 92);
            this.txtVersion.Name = "txtVersion";
            this.txtVersion.Size = new System.Drawing.Size(274, 20);
            this.txtVersion.TabIndex = 7;
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(0, 95);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(35, 13);
            this.lblVersion.TabIndex = 6;
            this.lblVersion.Text = "label3";
            // 
            // lblMachinename
            // 
            this.lblMachinename.AutoSize = true;
            this.lblMachinename.Location = new System.Drawing.Point(0, 67);
            this.lblMachinename.Name = "lblMachinename";
            this.lblMachinename.Size = new System.Drawing.Size(35, 13);
            this.lblMachinename.TabIndex = 4;
            this.lblMachinename.Text = "label1";
            // 
            // ASInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.txtMachineName);
            this.Controls.Add(this.txtVersion);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblMachinename);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.txtUserDomain);
            this.Controls.Add(this.lblUserDomain);
            this.Controls.Add(this.lblUsername);
            this.Name = "ASInfo";
            this.Size = new System.Drawing.Size(420, 119);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.Label lblUserDomain;
        private System.Windows.Forms.TextBox txtUserDomain;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.TextBox txtMachineName;
        private System.Windows.Forms.TextBox txtVersion;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblMachinename;
    }
}
