/*
 * Builds a Yes/No/Cancel question dialog with a "do not ask again" box. Initialize must run before
 * AskTheQuestion, which reads the question text from the stored resources and blocks until the
 * user answers. Read DoNotAskAgain after it returns. Enter answers Yes and Esc answers Cancel.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace JalteRix.LMP.UI.Win.Forms
{

/// <summary>
/// A question with Yes, No and Cancel, and a check box with which the user asks not to be asked
/// again; the caller keeps that answer.
/// </summary>
internal class MessageboxNotice : Form
{
  // [start] class MessageboxNotice
  private System.ComponentModel.IContainer components;
  /// <summary>
  /// Null until Initialize; AskTheQuestion needs it.
  /// </summary>
  private ResourceManager _res;
  private PictureBox picIcon;
  private Label lblQuestion;
  private CheckBox chkDoNotAskAgain;
  private Panel panButtons;
  private Button btnYes;
  private Button btnNo;
  private Button btnCancel;

  public MessageboxNotice()
  {
    InitializeComponent();
  } // MessageboxNotice

  #region *** methods - internal  ***
  internal void Initialize(ResourceManager UIResources)
  {
    _res = UIResources;
    this.Text = UIResources.GetString("MessageboxQuestion");
    this.btnYes.Text = UIResources.GetString("YesButton");
    this.btnNo.Text = UIResources.GetString("NoButton");
    this.btnCancel.Text = UIResources.GetString("CancelButton");
    this.chkDoNotAskAgain.Text = UIResources.GetString("DoNotAskAgain");
  } // Initialize

  /// <summary>
  /// Shows the question stored under the resource key and returns Yes, No or Cancel.
  /// </summary>
  internal DialogResult AskTheQuestion(string QuestionKey)
  {
    this.lblQuestion.Text = _res.GetString(QuestionKey);
    // The dialog result comes from the DialogResult of the button pressed, or Cancel when closed
    // with Esc.
    return this.ShowDialog();
  } // AskTheQuestion

  internal bool DoNotAskAgain
  {
    // Valid after AskTheQuestion returns, whatever the answer; the same instance keeps the box
    // checked if it is shown again.
    get { return this.chkDoNotAskAgain.Checked; }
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
    this.picIcon = new PictureBox();
    this.lblQuestion = new Label();
    this.chkDoNotAskAgain = new CheckBox();
    this.panButtons = new Panel();
    this.btnYes = new Button();
    this.btnNo = new Button();
    this.btnCancel = new Button();
    ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
    this.panButtons.SuspendLayout();
    this.SuspendLayout();
    //
    // picIcon
    //
    this.picIcon.Image = SystemIcons.Question.ToBitmap();
    this.picIcon.Location = new Point(12, 12);
    this.picIcon.Name = "picIcon";
    this.picIcon.Size = new Size(32, 32);
    this.picIcon.TabIndex = 0;
    this.picIcon.TabStop = false;
    //
    // lblQuestion
    //
    this.lblQuestion.Location = new Point(56, 12);
    this.lblQuestion.Name = "lblQuestion";
    this.lblQuestion.Size = new Size(336, 64);
    this.lblQuestion.TabIndex = 1;
    //
    // chkDoNotAskAgain
    //
    this.chkDoNotAskAgain.AutoSize = true;
    this.chkDoNotAskAgain.Location = new Point(56, 82);
    this.chkDoNotAskAgain.Name = "chkDoNotAskAgain";
    this.chkDoNotAskAgain.Size = new Size(110, 17);
    this.chkDoNotAskAgain.TabIndex = 2;
    this.chkDoNotAskAgain.Text = "Do not ask again";
    this.chkDoNotAskAgain.UseVisualStyleBackColor = true;
    //
    // panButtons
    //
    this.panButtons.Controls.Add(this.btnYes);
    this.panButtons.Controls.Add(this.btnNo);
    this.panButtons.Controls.Add(this.btnCancel);
    this.panButtons.Dock = DockStyle.Bottom;
    this.panButtons.Location = new Point(0, 106);
    this.panButtons.Name = "panButtons";
    this.panButtons.Size = new Size(404, 39);
    this.panButtons.TabIndex = 3;
    //
    // btnYes
    //
    this.btnYes.DialogResult = DialogResult.Yes;
    this.btnYes.Location = new Point(155, 8);
    this.btnYes.Name = "btnYes";
    this.btnYes.Size = new Size(75, 23);
    this.btnYes.TabIndex = 0;
    this.btnYes.Text = "Yes";
    this.btnYes.UseVisualStyleBackColor = true;
    //
    // btnNo
    //
    this.btnNo.DialogResult = DialogResult.No;
    this.btnNo.Location = new Point(236, 8);
    this.btnNo.Name = "btnNo";
    this.btnNo.Size = new Size(75, 23);
    this.btnNo.TabIndex = 1;
    this.btnNo.Text = "No";
    this.btnNo.UseVisualStyleBackColor = true;
    //
    // btnCancel
    //
    this.btnCancel.DialogResult = DialogResult.Cancel;
    this.btnCancel.Location = new Point(317, 8);
    this.btnCancel.Name = "btnCancel";
    this.btnCancel.Size = new Size(75, 23);
    this.btnCancel.TabIndex = 2;
    this.btnCancel.Text = "Cancel";
    this.btnCancel.UseVisualStyleBackColor = true;
    //
    // MessageboxNotice
    //
    this.AcceptButton = this.btnYes;
    this.AutoScaleDimensions = new SizeF(6F, 13F);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.CancelButton = this.btnCancel;
    this.ClientSize = new Size(404, 145);
    this.Controls.Add(this.picIcon);
    this.Controls.Add(this.lblQuestion);
    this.Controls.Add(this.chkDoNotAskAgain);
    this.Controls.Add(this.panButtons);
    this.FormBorderStyle = FormBorderStyle.FixedDialog;
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = "MessageboxNotice";
    this.ShowInTaskbar = false;
    this.StartPosition = FormStartPosition.CenterParent;
    this.Text = "MessageboxNotice";
    ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
    this.panButtons.ResumeLayout(false);
    this.ResumeLayout(false);
    this.PerformLayout();
  } // InitializeComponent
  #endregion

  // [end] class MessageboxNotice
}

}
