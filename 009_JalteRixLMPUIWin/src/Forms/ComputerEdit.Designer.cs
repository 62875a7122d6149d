using System;

namespace JalteRix.LMP.UI.Win.Forms
{
    partial class ComputerEdit
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComputerEdit));
            this.panDesc = new System.Windows.Forms.Panel();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.panButtons = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtName = new System.Windows.Forms.TextBox();
            this.txtNetbios = new System.Windows.Forms.TextBox();
            this.lblNetbios = new System.Windows.Forms.Label();
            this.txtIPv4 = new System.Windows.Forms.TextBox();
            this.lblIPv4 = new System.Windows.Forms.Label();
            this.txtIPv6 = new System.Windows.Forms.TextBox();
            this.lblIPv6 = new System.Windows.Forms.Label();
            this.lblFQDN = new System.Windows.Forms.Label();
            this.btnSelectUser = new System.Windows.Forms.Button();
            this.panButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panDesc
            // 
            this.panDesc.AutoSize = true;
            this.panDesc.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panDesc.Location = new System.Drawing.Point(563, 293);
            this.panDesc.MinimumSize = new System.Drawing.Size(438, 0);
            this.panDesc.Name = "panDesc";
            this.panDesc.Size = new System.Drawing.Size(438, 0);
            this.panDesc.TabIndex = 4;
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(131, 32);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(338, 50);
            this.txtDescription.TabIndex = 3;
            this.txtDescription.Enter += new System.EventHandler(this.Textbox_Enter);
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(12, 35);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(75, 13);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Beschreibung:";
            // 
            // panButtons
            // 
            this.panButtons.AutoSize = true;
            this.panButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panButtons.Controls.Add(this.btnCancel);
            this.panButtons.Controls.Add(this.btnOK);
            this.panButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panButtons.Location = new System.Drawing.Point(0, 164);
            this.panButtons.MinimumSize = new System.Drawing.Size(438, 0);
            this.panButtons.Name = "panButtons";
            this.panButtons.Size = new System.Drawing.Size(478, 26);
            this.panButtons.TabIndex = 11;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(394, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 20);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(313, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 20);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(131, 88);
            this.txtName.MaxLength = 300;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(305, 20);
            this.txtName.TabIndex = 5;
            this.txtName.TextChanged += new System.EventHandler(this.Textbox_TextChanged);
            this.txtName.Enter += new System.EventHandler(this.Textbox_Enter);
            this.txtName.Validating += new System.ComponentModel.CancelEventHandler(this.txtName_Validating);
            // 
            // txtNetbios
            // 
            this.txtNetbios.Location = new System.Drawing.Point(131, 6);
            this.txtNetbios.MaxLength = 300;
            this.txtNetbios.Name = "txtNetbios";
            this.txtNetbios.Size = new System.Drawing.Size(338, 20);
            this.txtNetbios.TabIndex = 1;
            this.txtNetbios.TextChanged += new System.EventHandler(this.Textbox_TextChanged);
            this.txtNetbios.Enter += new System.EventHandler(this.Textbox_Enter);
            // 
            // lblNetbios
            // 
            this.lblNetbios.AutoSize = true;
            this.lblNetbios.Location = new System.Drawing.Point(12, 9);
            this.lblNetbios.Name = "lblNetbios";
            this.lblNetbios.Size = new System.Drawing.Size(43, 13);
            this.lblNetbios.TabIndex = 0;
            this.lblNetbios.Text = "Netbios";
            // 
            // txtIPv4
            // 
            this.txtIPv4.Location = new System.Drawing.Point(131, 114);
            this.txtIPv4.MaxLength = 15;
            this.txtIPv4.Name = "txtIPv4";
            this.txtIPv4.Size = new System.Drawing.Size(338, 20);
            this.txtIPv4.TabIndex = 8;
            this.txtIPv4.TextChanged += new System.EventHandler(this.Textbox_TextChanged);
            this.txtIPv4.Enter += new System.EventHandler(this.Textbox_Enter);
            // 
            // lblIPv4
            // 
            this.lblIPv4.AutoSize = true;
            this.lblIPv4.Location = new System.Drawing.Point(12, 117);
            this.lblIPv4.Name = "lblIPv4";
            this.lblIPv4.Size = new System.Drawing.Size(29, 13);
            this.lblIPv4.TabIndex = 7;
            this.lblIPv4.Text = "IPv4";
            // 
            // txtIPv6
            // 
            this.txtIPv6.Location = new System.Drawing.Point(131, 140);
            this.txtIPv6.MaxLength = 40;
            this.txtIPv6.Name = "txtIPv6";
            this.txtIPv6.Size = new System.Drawing.Size(338, 20);
            this.txtIPv6.TabIndex = 10;
            this.txtIPv6.TextChanged += new System.EventHandler(this.Textbox_TextChanged);
            this.txtIPv6.Enter += new System.EventHandler(this.Textbox_Enter);
            // 
            // lblIPv6
            // 
            this.lblIPv6.AutoSize = true;
            this.lblIPv6.Location = new System.Drawing.Point(12, 143);
            this.lblIPv6.Name = "lblIPv6";
            this.lblIPv6.Size = new System.Drawing.Size(29, 13);
            this.lblIPv6.TabIndex = 9;
            this.lblIPv6.Text = "IPv6";
            // 
            // lblFQDN
            // 
            this.lblFQDN.AutoSize = true;
            this.lblFQDN.Location = new System.Drawing.Point(12, 91);
            this.lblFQDN.Name = "lblFQDN";
            this.lblFQDN.Size = new System.Drawing.Size(37, 13);
            this.lblFQDN.TabIndex = 4;
            this.lblFQDN.Text = "FQDN";
            // 
            // btnSelectUser
            // 
            this.btnSelectUser.Location = new System.Drawing.Point(444, 85);
            this.btnSelectUser.Name = "btnSelectUser";
            this.btnSelectUser.Size = new System.Drawing.Size(25, 25);
            this.btnSelectUser.TabIndex = 6;
            this.btnSelectUser.Text = "...";
            this.btnSelectUser.UseVisualStyleBackColor = true;
            this.btnSelectUser.Click += new System.EventHandler(this.btnSelectUser_Click);
            // 
            // ComputerEdit
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(478, 190);
            this.Controls.Add(this.btnSelectUser);
            this.Controls.Add(this.lblFQDN);
            this.Controls.Add(this.txtIPv6);
            this.Controls.Add(this.lblIPv6);
            this.Controls.Add(this.txtIPv4);
            this.Controls.Add(this.lblIPv4);
            this.Controls.Add(this.txtNetbios);
            this.Controls.Add(this.lblNetbios);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.panDesc);
            this.Controls.Add(this.panButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ComputerEdit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ComputerEdit";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ComputerEdit_FormClosing);
            this.panButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panDesc;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Panel panButtons;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.TextBox txtNetbios;
        private System.Windows.Forms.Label lblNetbios;
        private System.Windows.Forms.TextBox txtIPv4;
        private System.Windows.Forms.Label lblIPv4;
        private System.Windows.Forms.TextBox txtIPv6;
        private System.Windows.Forms.Label lblIPv6;
        private System.Windows.Forms.Label lblFQDN;
        private System.Windows.Forms.Button btnSelectUser;
    }
}
