using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace JalteRix.LMP.UI.Win.Forms
{

/// <summary>
/// Name and description of a favourite list, and whether it is a public list.
/// </summary>
internal class ASFavoriteListEdit : ASDialogInputText
{
  // [start] class ASFavoriteListEdit
  private CheckBox chkPublicList;

  public ASFavoriteListEdit(string Title, ResourceManager UIResources)
    : base(Title, UIResources)
  {
    InitializeComponent();
    this.chkPublicList.Text = UIResources.GetString("PublicLists");
  } // ASFavoriteListEdit

  #region *** methods - internal  ***
  internal bool IsPublicList
  {
    get { return this.chkPublicList.Checked; }
    set { this.chkPublicList.Checked = value; }
  }

  /// <summary>
  /// The local list stays what it is: its type cannot be changed.
  /// </summary>
  internal void CanChangeListType(bool CanChange)
  {
    this.chkPublicList.Enabled = CanChange;
  } // CanChangeListType
  #endregion

  #region *** designer ***
  private void InitializeComponent()
  {
    this.chkPublicList = new CheckBox();
    this.SuspendLayout();
    //
    // chkPublicList
    //
    this.chkPublicList.AutoSize = true;
    this.chkPublicList.Location = new Point(109, 60);
    this.chkPublicList.Name = "chkPublicList";
    this.chkPublicList.Size = new Size(80, 17);
    this.chkPublicList.TabIndex = 4;
    this.chkPublicList.Text = "Public list";
    this.chkPublicList.UseVisualStyleBackColor = true;
    //
    // ASFavoriteListEdit
    //
    this.ClientSize = new Size(425, 122);
    this.Controls.Add(this.chkPublicList);
    this.panButtons.TabIndex = 5;
    this.Name = "ASFavoriteListEdit";
    this.ResumeLayout(false);
    this.PerformLayout();
  } // InitializeComponent
  #endregion

  // [end] class ASFavoriteListEdit
}

}
