/*
 * Builds a dialog for one IP address as text. UIResources must be set before Initialize, or
 * Initialize returns at once and the designer texts stay. IPAddressValue parses the trimmed text,
 * and its setter fills and selects the field. The FormClosing handler keeps the dialog open when
 * OK is pressed on text that is not empty and does not parse.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Resources;
using System.Windows.Forms;

namespace JalteRix.LMP.UI.Win.Forms
{

/// <summary>
/// Asks for an IPv4 or IPv6 address. An empty field gives no address; any other text must be a
/// valid address before the dialog closes with OK.
/// </summary>
internal class IPAddressDialog : Form
{
  // [start] class IPAddressDialog
  private System.ComponentModel.IContainer components;
  /// <summary>
  /// Null until UIResources is set; the closing handler then uses an empty caption for its error
  /// box.
  /// </summary>
  private ResourceManager _res;
  private TextBox txtAddress;
  private Panel panButtons;
  private Button btnOK;
  private Panel panel1;
  private Button btnCancel;

  public IPAddressDialog()
  {
    InitializeComponent();
  } // IPAddressDialog

  #region *** methods - internal  ***
  internal ResourceManager UIResources
  {
    get { return _res; }
    set { _res = value; }
  }

  internal void Initialize(CultureInfo currentCulture)
  {
    // Without resources the dialog keeps its designer texts and the currentCulture argument is not
    // used.
    if (_res == null) return;
    this.Text = string.Format("{0} / {1}", _res.GetString("IPv4"), _res.GetString("IPv6"));
    this.btnOK.Text = _res.GetString("OKButton");
    this.btnCancel.Text = _res.GetString("CancelButton");
  } // Initialize

  internal IPAddress IPAddressValue
  {
    get
    {
      IPAddress address;
      if (IPAddress.TryParse(this.txtAddress.Text.Trim(), out address)) return address;
      return null;
    }
    set
    {
      // Null clears the field. The text is selected so that typing replaces it.
      this.txtAddress.Text = (value == null) ? string.Empty : value.ToString();
      this.txtAddress.SelectAll();
    }
  }
  #endregion

  // Event Handlers
  private void IPAddressDialog_FormClosing(object sender, FormClosingEventArgs e)
  {
    IPAddress address;
    string text = this.txtAddress.Text.Trim();
    // Closing passes when the result is not OK (Cancel, Esc), when the field is empty, or when the
    // text parses.
    if (this.DialogResult != DialogResult.OK || text.Length == 0 || IPAddress.TryParse(text, out address)) return;
    MessageBox.Show(string.Format(StaticFunctions.Access2API.Resources.CommonStrings.GetString("NoValidIPAddress"), text),
                    (_res == null) ? string.Empty : _res.GetString("MessageboxError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
    this.txtAddress.Focus();
    // Setting Cancel stops the close, so the user can correct the address in the field that now
    // has the focus.
    e.Cancel = true;
  } // IPAddressDialog_FormClosing

  #region *** designer ***
  protected override void Dispose(bool disposing)
  {
    if (disposing && (this.components != null))
    {
      this.components.Dispose();
    }
    base.Dispose(disposing);
  } // Dispose

  private void InitializeComponent()
  {
    this.txtAddress = new TextBox();
    this.panButtons = new Panel();
    this.btnOK = new Button();
    this.panel1 = new Panel();
    this.btnCancel = new Button();
    this.panButtons.SuspendLayout();
    this.SuspendLayout();
    //
    // txtAddress
    //
    this.txtAddress.Location = new Point(8, 8);
    this.txtAddress.Name = "txtAddress";
    this.txtAddress.Size = new Size(300, 20);
    this.txtAddress.TabIndex = 0;
    //
    // panButtons
    //
    this.panButtons.Controls.Add(this.btnOK);
    this.panButtons.Controls.Add(this.panel1);
    this.panButtons.Controls.Add(this.btnCancel);
    this.panButtons.Dock = DockStyle.Bottom;
    this.panButtons.Location = new Point(0, 34);
    this.panButtons.Name = "panButtons";
    this.panButtons.Padding = new Padding(0, 8, 8, 8);
    this.panButtons.Size = new Size(316, 39);
    this.panButtons.TabIndex = 1;
    //
    // btnOK
    //
    this.btnOK.DialogResult = DialogResult.OK;
    this.btnOK.Dock = DockStyle.Right;
    this.btnOK.Location = new Point(152, 8);
    this.btnOK.Name = "btnOK";
    this.btnOK.Size = new Size(75, 23);
    this.btnOK.TabIndex = 0;
    this.btnOK.Text = "OK";
    this.btnOK.UseVisualStyleBackColor = true;
    //
    // panel1
    //
    this.panel1.Dock = DockStyle.Right;
    this.panel1.Location = new Point(227, 8);
    this.panel1.Name = "panel1";
    this.panel1.Size = new Size(6, 23);
    this.panel1.TabIndex = 2;
    //
    // btnCancel
    //
    this.btnCancel.DialogResult = DialogResult.Cancel;
    this.btnCancel.Dock = DockStyle.Right;
    this.btnCancel.Location = new Point(233, 8);
    this.btnCancel.Name = "btnCancel";
    this.btnCancel.Size = new Size(75, 23);
    this.btnCancel.TabIndex = 1;
    this.btnCancel.Text = "Cancel";
    this.btnCancel.UseVisualStyleBackColor = true;
    //
    // IPAddressDialog
    //
    this.AcceptButton = this.btnOK;
    this.AutoScaleDimensions = new SizeF(6F, 13F);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.CancelButton = this.btnCancel;
    this.ClientSize = new Size(316, 73);
    this.Controls.Add(this.txtAddress);
    this.Controls.Add(this.panButtons);
    this.FormBorderStyle = FormBorderStyle.FixedDialog;
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = "IPAddressDialog";
    this.ShowInTaskbar = false;
    this.StartPosition = FormStartPosition.CenterParent;
    this.Text = "IPAddressDialog";
    this.FormClosing += new FormClosingEventHandler(this.IPAddressDialog_FormClosing);
    this.panButtons.ResumeLayout(false);
    this.ResumeLayout(false);
    this.PerformLayout();
  } // InitializeComponent
  #endregion

  // [end] class IPAddressDialog
}

}
