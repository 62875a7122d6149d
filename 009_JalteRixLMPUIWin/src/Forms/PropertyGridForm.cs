/*
 * Wraps an ASPropertyGrid in a dialog whose bottom buttons depend on ShowOKButton. The caller
 * fills the grid through PropertyGrid and calls Initialize for the title and button texts.
 * ShowOKButton and Initialize work in either order, because both call SetCancelText and it applies
 * a text only once resources are set.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using JalteRix.LMP.UI.Win.UIControls;

namespace JalteRix.LMP.UI.Win.Forms
{

/// <summary>
/// Shows the properties of one object in an ASPropertyGrid. Without the OK button it only has a
/// close button; with it, OK keeps the edits and Cancel (DialogResult.Cancel) tells the caller to
/// drop them.
/// </summary>
internal class PropertyGridForm : Form
{
  // [start] class PropertyGridForm
  private System.ComponentModel.IContainer components;
  private ResourceManager _res;
  /// <summary>
  /// Decides whether the cancel button reads Cancel or Close.
  /// </summary>
  private bool _showOK;
  private ASPropertyGrid pgdProperties;
  private Panel panButtons;
  private Button btnOK;
  private Panel panel1;
  private Button btnCancel;

  public PropertyGridForm()
  {
    InitializeComponent();
  } // PropertyGridForm

  #region *** methods - internal  ***
  internal ASPropertyGrid PropertyGrid
  {
    get { return this.pgdProperties; }
  }

  internal bool ShowOKButton
  {
    set
    {
      _showOK = value;
      this.btnOK.Visible = value;
      // panel1 is the 6-pixel gap between OK and Cancel, so it is hidden together with OK.
      this.panel1.Visible = value;
      SetCancelText();
    }
  }

  internal void Initialize(string ObjectName, ResourceManager UIResources)
  {
    _res = UIResources;
    this.Text = string.Format("{0} - {1}", ObjectName, UIResources.GetString("Properties"));
    this.btnOK.Text = UIResources.GetString("OKButton");
    SetCancelText();
  } // Initialize
  #endregion

  private void SetCancelText()
  {
    // Before Initialize there are no resources, so the designer text "Close" stays until
    // Initialize calls this again.
    if (_res == null) return;
    this.btnCancel.Text = _res.GetString(_showOK ? "CancelButton" : "CloseButton");
  } // SetCancelText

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
    this.pgdProperties = new ASPropertyGrid();
    this.panButtons = new Panel();
    this.btnOK = new Button();
    this.panel1 = new Panel();
    this.btnCancel = new Button();
    this.panButtons.SuspendLayout();
    this.SuspendLayout();
    //
    // pgdProperties
    //
    this.pgdProperties.AutoSize = false;
    this.pgdProperties.Dock = DockStyle.Fill;
    this.pgdProperties.Location = new Point(3, 3);
    this.pgdProperties.Name = "pgdProperties";
    this.pgdProperties.Size = new Size(418, 405);
    this.pgdProperties.TabIndex = 0;
    //
    // panButtons
    //
    this.panButtons.Controls.Add(this.btnOK);
    this.panButtons.Controls.Add(this.panel1);
    this.panButtons.Controls.Add(this.btnCancel);
    this.panButtons.Dock = DockStyle.Bottom;
    this.panButtons.Location = new Point(3, 408);
    this.panButtons.Name = "panButtons";
    this.panButtons.Padding = new Padding(0, 3, 0, 0);
    this.panButtons.Size = new Size(418, 26);
    this.panButtons.TabIndex = 1;
    //
    // btnOK
    //
    this.btnOK.DialogResult = DialogResult.OK;
    this.btnOK.Dock = DockStyle.Right;
    this.btnOK.Location = new Point(262, 3);
    this.btnOK.Name = "btnOK";
    this.btnOK.Size = new Size(75, 23);
    this.btnOK.TabIndex = 0;
    this.btnOK.Text = "OK";
    this.btnOK.UseVisualStyleBackColor = true;
    this.btnOK.Visible = false;
    //
    // panel1
    //
    this.panel1.Dock = DockStyle.Right;
    this.panel1.Location = new Point(337, 3);
    this.panel1.Name = "panel1";
    this.panel1.Size = new Size(6, 23);
    this.panel1.TabIndex = 2;
    this.panel1.Visible = false;
    //
    // btnCancel
    //
    this.btnCancel.DialogResult = DialogResult.Cancel;
    this.btnCancel.Dock = DockStyle.Right;
    this.btnCancel.Location = new Point(343, 3);
    this.btnCancel.Name = "btnCancel";
    this.btnCancel.Size = new Size(75, 23);
    this.btnCancel.TabIndex = 1;
    this.btnCancel.Text = "Close";
    this.btnCancel.UseVisualStyleBackColor = true;
    //
    // PropertyGridForm
    //
    this.AcceptButton = this.btnOK;
    this.AutoScaleDimensions = new SizeF(6F, 13F);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.CancelButton = this.btnCancel;
    this.ClientSize = new Size(424, 437);
    this.Controls.Add(this.pgdProperties);
    this.Controls.Add(this.panButtons);
    this.MinimizeBox = false;
    this.Name = "PropertyGridForm";
    this.Padding = new Padding(3);
    this.ShowInTaskbar = false;
    this.StartPosition = FormStartPosition.CenterParent;
    this.Text = "PropertyGridForm";
    this.panButtons.ResumeLayout(false);
    this.ResumeLayout(false);
  } // InitializeComponent
  #endregion

  // [end] class PropertyGridForm
}

}
