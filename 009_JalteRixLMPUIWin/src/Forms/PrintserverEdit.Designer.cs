using System;
namespace JalteRix.LMP.UI.Win.Forms
{
    partial class PrintserverEdit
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintserverEdit));
            this.panDesc = new System.Windows.Forms.Panel();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.panButtons = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblAccount = new System.Windows.Forms.Label();
            this.lblType = new System.Windows.Forms.Label();
            this.cboType = new System.Windows.Forms.ComboBox();
            this.cboAccount = new System.Windows.Forms.ComboBox();
            this.txtNetbios = new System.Windows.Forms.TextBox();
            this.lblNetbios = new System.Windows.Forms.Label();
            this.txtIPv4 = new System.Windows.Forms.TextBox();
            this.lblIPv4 = new System.Windows.Forms.Label();
            this.txtIPv6 = new System.Windows.Forms.TextBox();
            this.lblIPv6 = new System.Windows.Forms.Label();
            this.txtFQDN = new System.Windows.Forms.TextBox();
            this.lblFQDN = new System.Windows.Forms.Label();
            this.cboConnectWith = new System.Windows.Forms.ComboBox();
            this.lblAccessType = new System.Windows.Forms.Label();
            this.chkUseFQDN = new System.Windows.Forms.CheckBox();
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
            this.panButtons.Location = new System.Drawing.Point(0, 296);
            this.panButtons.MinimumSize = new System.Drawing.Size(438, 0);
            this.panButtons.Name = "panButtons";
            this.panButtons.Size = new System.Drawing.Size(478, 26);
            this.panButtons.TabIndex = 19;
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
            this.btnOK.Location = new System.Drawing.Point(313, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 20);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 9);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(70, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Neuer Name:";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(131, 6);
            this.txtName.MaxLength = 300;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(338, 20);
            this.txtName.TabIndex = 1;
            this.txtName.TextChanged += new System.EventHandler(this.Textbox_TextChanged);
            this.txtName.Enter += new System.EventHandler(this.Textbox_Enter);
            // 
            // lblAccount
            // 
            this.lblAccount.AutoSize = true;
            this.lblAccount.Location = new System.Drawing.Point(12, 118);
            this.lblAccount.Name = "lblAccount";
            this.lblAccount.Size = new System.Drawing.Size(47, 13);
            this.lblAccount.TabIndex = 6;
            this.lblAccount.Text = "Account";
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(12, 91);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(27, 13);
            this.lblType.TabIndex = 4;
            this.lblType.Text = "type";
            // 
            // cboType
            // 
            this.cboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboType.FormattingEnabled = true;
            this.cboType.Location = new System.Drawing.Point(131, 88);
            this.cboType.Name = "cboType";
            this.cboType.Size = new System.Drawing.Size(338, 21);
            this.cboType.TabIndex = 5;
            this.cboType.SelectedIndexChanged += new System.EventHandler(this.cboType_SelectedIndexChanged);
            // 
            // cboAccount
            // 
            this.cboAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAccount.FormattingEnabled = true;
            this.cboAccount.Location = new System.Drawing.Point(131, 115);
            this.cboAccount.Name = "cboAccount";
            this.cboAccount.Size = new System.Drawing.Size(338, 21);
            this.cboAccount.TabIndex = 7;
            // 
            // txtNetbios
            // 
            this.txtNetbios.Location = new System.Drawing.Point(131, 195);
            this.txtNetbios.MaxLength = 300;
            this.txtNetbios.Name = "txtNetbios";
            this.txtNetbios.Size = new System.Drawing.Size(338, 20);
            this.txtNetbios.TabIndex = 13;
            this.txtNetbios.TextChanged += new System.EventHandler(this.Textbox_TextChanged);
            this.txtNetbios.Enter += new System.EventHandler(this.Textbox_Enter);
            // 
            // lblNetbios
            // 
            this.lblNetbios.AutoSize = true;
            this.lblNetbios.Location = new System.Drawing.Point(12, 198);
            this.lblNetbios.Name = "lblNetbios";
            this.lblNetbios.Size = new System.Drawing.Size(43, 13);
            this.lblNetbios.TabIndex = 12;
            this.lblNetbios.Text = "Netbios";
            // 
            // txtIPv4
            // 
            this.txtIPv4.Location = new System.Drawing.Point(131, 221);
            this.txtIPv4.MaxLength = 15;
            this.txtIPv4.Name = "txtIPv4";
            this.txtIPv4.Size = new System.Drawing.Size(338, 20);
            this.txtIPv4.TabIndex = 15;
            this.txtIPv4.TextChanged += new System.EventHandler(this.Textbox_TextChanged);
            this.txtIPv4.Enter += new System.EventHandler(this.Textbox_Enter);
            // 
            // lblIPv4
            // 
            this.lblIPv4.AutoSize = true;
            this.lblIPv4.Location = new System.Drawing.Point(12, 224);
            this.lblIPv4.Name = "lblIPv4";
            this.lblIPv4.Size = new System.Drawing.Size(29, 13);
            this.lblIPv4.TabIndex = 14;
            this.lblIPv4.Text = "IPv4";
            // 
            // txtIPv6
            // 
            this.txtIPv6.Location = new System.Drawing.Point(131, 247);
            this.txtIPv6.MaxLength = 40;
            this.txtIPv6.Name = "txtIPv6";
            this.txtIPv6.Size = new System.Drawing.Size(338, 20);
            this.txtIPv6.TabIndex = 17;
            this.txtIPv6.TextChanged += new System.EventHandler(this.Textbox_TextChanged);
            this.txtIPv6.Enter += new System.EventHandler(this.Textbox_Enter);
            // 
            // lblIPv6
            // 
            this.lblIPv6.AutoSize = true;
            this.lblIPv6.Location = new System.Drawing.Point(12, 250);
            this.lblIPv6.Name = "lblIPv6";
            this.lblIPv6.Size = new System.Drawing.Size(29, 13);
            this.lblIPv6.TabIndex = 16;
            this.lblIPv6.Text = "IPv6";
            // 
            // txtFQDN
            // 
            this.txtFQDN.Location = new System.Drawing.Point(131, 169);
            this.txtFQDN.MaxLength = 300;
            this.txtFQDN.Name = "txtFQDN";
            this.txtFQDN.Size = new System.Drawing.Size(338, 20);
            this.txtFQDN.TabIndex = 11;
            this.txtFQDN.TextChanged += new System.EventHandler(this.Textbox_TextChanged);
            this.txtFQDN.Enter += new System.EventHandler(this.Textbox_Enter);
            // 
            // lblFQDN
            // 
            this.lblFQDN.AutoSize = true;
            this.lblFQDN.Location = new System.Drawing.Point(12, 172);
            this.lblFQDN.Name = "lblFQDN";
            this.lblFQDN.Size = new System.Drawing.Size(37, 13);
            this.lblFQDN.TabIndex = 10;
            this.lblFQDN.Text = "FQDN";
            // 
            // cboConnectWith
            // 
            this.cboConnectWith.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboConnectWith.FormattingEnabled = true;
            this.cboConnectWith.Location = new System.Drawing.Point(131, 142);
            this.cboConnectWith.Name = "cboConnectWith";
            this.cboConnectWith.Size = new System.Drawing.Size(338, 21);
            this.cboConnectWith.TabIndex = 9;
            this.cboConnectWith.SelectedIndexChanged += new System.EventHandler(this.cboConnectWith_SelectedIndexChanged);
            // 
            // lblAccessType
            // 
            this.lblAccessType.AutoSize = true;
            this.lblAccessType.Location = new System.Drawing.Point(12, 145);
            this.lblAccessType.Name = "lblAccessType";
            this.lblAccessType.Size = new System.Drawing.Size(71, 13);
            this.lblAccessType.TabIndex = 8;
            this.lblAccessType.Text = "ConnectType";
            // 
            // chkUseFQDN
            // 
            this.chkUseFQDN.AutoSize = true;
            this.chkUseFQDN.Checked = true;
            this.chkUseFQDN.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUseFQDN.Location = new System.Drawing.Point(15, 273);
            this.chkUseFQDN.Name = "chkUseFQDN";
            this.chkUseFQDN.Size = new System.Drawing.Size(151, 17);
            this.chkUseFQDN.TabIndex = 18;
            this.chkUseFQDN.Text = "Use FQDN for share name";
            this.chkUseFQDN.UseVisualStyleBackColor = true;
            // 
            // PrintserverEdit
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(478, 322);
            this.Controls.Add(this.chkUseFQDN);
            this.Controls.Add(this.cboConnectWith);
            this.Controls.Add(this.lblAccessType);
            this.Controls.Add(this.txtFQDN);
            this.Controls.Add(this.lblFQDN);
            this.Controls.Add(this.txtIPv6);
            this.Controls.Add(this.lblIPv6);
            this.Controls.Add(this.txtIPv4);
            this.Controls.Add(this.lblIPv4);
            this.Controls.Add(this.txtNetbios);
            this.Controls.Add(this.lblNetbios);
            this.Controls.Add(this.cboAccount);
            this.Controls.Add(this.cboType);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.lblAccount);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.panDesc);
            this.Controls.Add(this.panButtons);
            this.Controls.Add(this.lblName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintserverEdit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PrintserverEdit";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrintserverEdit_FormClosing);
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
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblAccount;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.ComboBox cboType;
        private System.Windows.Forms.ComboBox cboAccount;
        private System.Windows.Forms.TextBox txtNetbios;
        private System.Windows.Forms.Label lblNetbios;
        private System.Windows.Forms.TextBox txtIPv4;
        private System.Windows.Forms.Label lblIPv4;
        private System.Windows.Forms.TextBox txtIPv6;
        private System.Windows.Forms.Label lblIPv6;
        private System.Windows.Forms.TextBox txtFQDN;
        private System.Windows.Forms.Label lblFQDN;
        private System.Windows.Forms.ComboBox cboConnectWith;
        private System.Windows.Forms.Label lblAccessType;
        private System.Windows.Forms.CheckBox chkUseFQDN;
    }
}
