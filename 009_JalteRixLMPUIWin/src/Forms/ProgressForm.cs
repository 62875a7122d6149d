using System;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

using JalteRix.LMP.Interfaces;
using JalteRix.LMP.UI.Win.UIControls;

namespace JalteRix.LMP.UI.Win.Forms
{

internal class ProgressForm : Form, IWinUIControl
{
  // [start] class ProgressForm
  private System.ComponentModel.IContainer components;
  private ResourceManager _res;
  private List4Progress lstProgress;
  private ProgressBar prbProgress;
  private Panel panButtons;
  private Button btnCancel;

  /// <summary>
  /// Raised by the cancel button. Shown modally the form then closes; shown modeless it stays
  /// open, and its owner closes it once the work has stopped.
  /// </summary>
  internal event EventHandler CancelButtonPressed;

  public ProgressForm()
  {
    InitializeComponent();
  } // ProgressForm

  #region *** IWinUIControl ***
  public ResourceManager UIResources
  {
    get { return _res; }
    set { _res = value; }
  }

  public void Initialize()
  {
    ((IWinUIControl)this.lstProgress).UIResources = _res;
    ((IWinUIControl)this.lstProgress).Initialize();
  } // Initialize

  public void Initialize(CultureInfo currentCulture)
  {
    Initialize();
    InitUILayout(currentCulture);
  } // Initialize

  public void InitUILayout(CultureInfo currentCulture)
  {
    if (_res == null) return;
    this.btnCancel.Text = _res.GetString("CancelButton");
  } // InitUILayout

  public void SetOnlineState(bool IsOnline)
  {
    this.lstProgress.SetOnlineState(IsOnline);
  } // SetOnlineState
  #endregion

  #region *** methods - internal  ***
  internal bool ShowCancelButton
  {
    set { this.panButtons.Visible = value; this.btnCancel.Enabled = true; }
  }

  /// <summary>
  /// A running bar for work whose length is not known.
  /// </summary>
  internal bool ShowProgressBar
  {
    set { this.prbProgress.Visible = value; }
  }

  /// <summary>
  /// Adds one line to the list of messages; call it on the form's thread (Invoke).
  /// </summary>
  internal void ShowString(string Message)
  {
    this.lstProgress.WriteStatusMessage(Message);
  } // ShowString

  /// <summary>
  /// Stops the running bar, so that the messages can be read before the form is closed.
  /// </summary>
  internal void StopProgress()
  {
    this.prbProgress.Style = ProgressBarStyle.Blocks;
    this.prbProgress.Value = 0;
  } // StopProgress
  #endregion

  // Event Handlers
  private void btnCancel_Click(object sender, EventArgs e)
  {
    if (CancelButtonPressed != null) CancelButtonPressed(this, e);
    if (this.Modal) this.DialogResult = DialogResult.Cancel;
    else this.btnCancel.Enabled = false;
  } // btnCancel_Click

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
    this.lstProgress = new List4Progress();
    this.prbProgress = new ProgressBar();
    this.panButtons = new Panel();
    this.btnCancel = new Button();
    this.panButtons.SuspendLayout();
    this.SuspendLayout();
    //
    // lstProgress
    //
    this.lstProgress.Dock = DockStyle.Fill;
    this.lstProgress.Location = new Point(3, 3);
    this.lstProgress.Name = "lstProgress";
    this.lstProgress.Size = new Size(378, 223);
    this.lstProgress.TabIndex = 0;
    //
    // prbProgress
    //
    this.prbProgress.Dock = DockStyle.Bottom;
    this.prbProgress.Location = new Point(3, 226);
    this.prbProgress.MarqueeAnimationSpeed = 30;
    this.prbProgress.Name = "prbProgress";
    this.prbProgress.Size = new Size(378, 18);
    this.prbProgress.Style = ProgressBarStyle.Marquee;
    this.prbProgress.TabIndex = 1;
    this.prbProgress.Visible = false;
    //
    // panButtons
    //
    this.panButtons.Controls.Add(this.btnCancel);
    this.panButtons.Dock = DockStyle.Bottom;
    this.panButtons.Location = new Point(3, 244);
    this.panButtons.Name = "panButtons";
    this.panButtons.Padding = new Padding(0, 3, 0, 0);
    this.panButtons.Size = new Size(378, 26);
    this.panButtons.TabIndex = 2;
    //
    // btnCancel
    //
    this.btnCancel.Dock = DockStyle.Right;
    this.btnCancel.Location = new Point(303, 3);
    this.btnCancel.Name = "btnCancel";
    this.btnCancel.Size = new Size(75, 23);
    this.btnCancel.TabIndex = 0;
    this.btnCancel.Text = "Cancel";
    this.btnCancel.UseVisualStyleBackColor = true;
    this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
    //
    // ProgressForm
    //
    this.AutoScaleDimensions = new SizeF(6F, 13F);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.ClientSize = new Size(384, 273);
    this.Controls.Add(this.lstProgress);
    this.Controls.Add(this.prbProgress);
    this.Controls.Add(this.panButtons);
    this.FormBorderStyle = FormBorderStyle.FixedDialog;
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = "ProgressForm";
    this.Padding = new Padding(3);
    this.ShowInTaskbar = false;
    this.StartPosition = FormStartPosition.CenterScreen;
    this.Text = "ProgressForm";
    this.panButtons.ResumeLayout(false);
    this.ResumeLayout(false);
  } // InitializeComponent
  #endregion

  // [end] class ProgressForm
}

}
