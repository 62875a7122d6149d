/*
 * Hosts a UserSettings control between OK and Cancel buttons. Initialize has to run before the
 * form is shown. It sets the texts, switches the control to Use4Set before giving it resources and
 * initializing it with the current thread's UI culture, and then loads the defaults. After OK the
 * caller reads GetSelectedSettings; this form does nothing further with the result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

using JalteRix.LMP.Classes;
using JalteRix.LMP.UI.Win.UIControls;

namespace JalteRix.LMP.UI.Win.Forms
{

/// <summary>
/// Lets an administrator choose user settings for other users: the UserSettings page, starting
/// from the defaults, without saving anything itself (Use4Set).
/// </summary>
internal class SetSettings : Form
{
  // [start] class SetSettings
  private System.ComponentModel.IContainer components;
  private UserSettings ctlUserSettings;
  private Panel panButtons;
  private Button btnOK;
  private Panel panel1;
  private Button btnCancel;

  public SetSettings()
  {
    InitializeComponent();
  } // SetSettings

  #region *** methods - internal  ***
  internal void Initialize(ResourceManager UIResources)
  {
    this.Text = UIResources.GetString("SetProgramSettings");
    this.btnOK.Text = UIResources.GetString("OKButton");
    this.btnCancel.Text = UIResources.GetString("CancelButton");
    this.ctlUserSettings.Use4Set = true;
    this.ctlUserSettings.UIResources = UIResources;
    this.ctlUserSettings.Initialize(Thread.CurrentThread.CurrentUICulture);
    // Loaded last, after Initialize has built the page, so the dialog opens showing the default
    // values.
    this.ctlUserSettings.SetDefaultSettings();
  } // Initialize

  /// <summary>
  /// The settings as chosen in the dialog, by setting.
  /// </summary>
  internal Dictionary<ProgramSetting.ProgramSettings, object> GetSelectedSettings
  {
    // Each read asks the control again, so the result reflects the page's state at that moment.
    get { return this.ctlUserSettings.GetSettings(); }
  }
  #endregion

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
    this.ctlUserSettings = new UserSettings();
    this.panButtons = new Panel();
    this.btnOK = new Button();
    this.panel1 = new Panel();
    this.btnCancel = new Button();
    this.panButtons.SuspendLayout();
    this.SuspendLayout();
    //
    // ctlUserSettings
    //
    this.ctlUserSettings.Dock = DockStyle.Fill;
    this.ctlUserSettings.Location = new Point(3, 3);
    this.ctlUserSettings.Name = "ctlUserSettings";
    this.ctlUserSettings.TabIndex = 0;
    //
    // panButtons
    //
    this.panButtons.Controls.Add(this.btnOK);
    this.panButtons.Controls.Add(this.panel1);
    this.panButtons.Controls.Add(this.btnCancel);
    this.panButtons.Dock = DockStyle.Bottom;
    this.panButtons.Name = "panButtons";
    this.panButtons.Padding = new Padding(0, 8, 8, 8);
    this.panButtons.Size = new Size(445, 39);
    this.panButtons.TabIndex = 1;
    //
    // btnOK
    //
    this.btnOK.DialogResult = DialogResult.OK;
    this.btnOK.Dock = DockStyle.Right;
    this.btnOK.Name = "btnOK";
    this.btnOK.Size = new Size(75, 23);
    this.btnOK.TabIndex = 0;
    this.btnOK.Text = "OK";
    this.btnOK.UseVisualStyleBackColor = true;
    //
    // panel1
    //
    this.panel1.Dock = DockStyle.Right;
    this.panel1.Name = "panel1";
    this.panel1.Size = new Size(6, 23);
    this.panel1.TabIndex = 2;
    //
    // btnCancel
    //
    this.btnCancel.DialogResult = DialogResult.Cancel;
    this.btnCancel.Dock = DockStyle.Right;
    this.btnCancel.Name = "btnCancel";
    this.btnCancel.Size = new Size(75, 23);
    this.btnCancel.TabIndex = 1;
    this.btnCancel.Text = "Cancel";
    this.btnCancel.UseVisualStyleBackColor = true;
    //
    // SetSettings
    //
    this.AcceptButton = this.btnOK;
    this.AutoScaleDimensions = new SizeF(6F, 13F);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.CancelButton = this.btnCancel;
    this.ClientSize = new Size(414, 248);
    this.Controls.Add(this.ctlUserSettings);
    this.Controls.Add(this.panButtons);
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = "SetSettings";
    this.Padding = new Padding(3);
    this.ShowInTaskbar = false;
    this.StartPosition = FormStartPosition.CenterParent;
    this.Text = "SetSettings";
    this.panButtons.ResumeLayout(false);
    this.ResumeLayout(false);
  } // InitializeComponent
  #endregion

  // [end] class SetSettings
}

}
