using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using JalteRix.LMP.Common;
using JalteRix.LMP.Classes;

namespace JalteRix.LMP.UI.Win.Forms
{


internal class SelectCountry : Form
{
  // [start] class SelectCountry
  private System.ComponentModel.IContainer components;
  private Panel panButtons;
  private Button btnCancel;
  private Button btnOK;
  private Panel panel1;
  private ListView lstCountries;
  private ColumnHeader colName;
  private ImageList imgIcons;

  public SelectCountry()
  {
    InitializeComponent();
  } // SelectCountry

  #region *** methods - internal  ***
  internal void Initialize(System.Resources.ResourceManager UIResources, List<Common.Countries> UsedCountries)
  {
    try
    {
      this.Text = UIResources.GetString("SelectCountryDialog");
      this.btnCancel.Text = UIResources.GetString("CancelButton");
      this.btnOK.Text = UIResources.GetString("OKButton");

      this.lstCountries.Items.Clear();
      this.imgIcons.Images.Clear();

      this.imgIcons.Images.Add("None", CommonFunctions.GetImage(LMPImages.None, 16));

      foreach (Country item in StaticFunctions.Access2API.GeneralOperations.GetCountries())
      {
        if (UsedCountries.Contains(item.CountryID) == false)
        {
          ListViewItem li = new ListViewItem();

          li.Tag = item.Copy();

          if (item.CountryImage != null)
          {
            this.imgIcons.Images.Add(item.CountryID.ToString(), item.CountryImage);
            li.ImageKey = item.CountryID.ToString();
          }
          else
          {
            li.ImageKey = "None";
          }

          li.Text = item.Displayname;

          this.lstCountries.Items.Add(li);
        }
      }

      this.lstCountries.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);

      if (this.lstCountries.Items.Count > 0)
      {
        this.lstCountries.Items[0].Selected = true;
      }
      this.lstCountries.Focus();
    }
    catch (Exception e) { StaticFunctions.LogError(e); }
  } // Initialize

  internal Country GetSelectedCountry()
  {
    try
    {
      if ((this.lstCountries.SelectedItems == null) || (this.lstCountries.SelectedItems.Count == 0) || (this.lstCountries.SelectedItems[0].Tag == null))
      { return null; }

      return (Country)this.lstCountries.SelectedItems[0].Tag;
    }
    catch (Exception e) { StaticFunctions.LogError(e); }

    return null;
  } // GetSelectedCountry
  #endregion

  // Event Handlers
  private void lstCountries_DoubleClick(object sender, EventArgs e)
  {
    this.btnOK.PerformClick();
  } // lstCountries_DoubleClick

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
    this.components = new System.ComponentModel.Container();
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectCountry));
    this.panButtons = new Panel();
    this.btnOK = new Button();
    this.panel1 = new Panel();
    this.btnCancel = new Button();
    this.lstCountries = new ListView();
    this.colName = new ColumnHeader();
    this.imgIcons = new ImageList(this.components);
    this.panButtons.SuspendLayout();
    this.SuspendLayout();
    //
    // panButtons
    //
    this.panButtons.AutoSize = true;
    this.panButtons.Controls.Add(this.btnOK);
    this.panButtons.Controls.Add(this.panel1);
    this.panButtons.Controls.Add(this.btnCancel);
    this.panButtons.Dock = DockStyle.Bottom;
    this.panButtons.Location = new Point(3, 408);
    this.panButtons.MinimumSize = new Size(438, 26);
    this.panButtons.Name = "panButtons";
    this.panButtons.Padding = new Padding(0, 3, 0, 0);
    this.panButtons.Size = new Size(445, 26);
    this.panButtons.TabIndex = 1;
    //
    // btnOK
    //
    this.btnOK.DialogResult = DialogResult.OK;
    this.btnOK.Dock = DockStyle.Right;
    this.btnOK.Location = new Point(289, 3);
    this.btnOK.Name = "btnOK";
    this.btnOK.Size = new Size(75, 23);
    this.btnOK.TabIndex = 0;
    this.btnOK.Text = "OK";
    this.btnOK.UseVisualStyleBackColor = true;
    //
    // panel1
    //
    this.panel1.Dock = DockStyle.Right;
    this.panel1.Location = new Point(364, 3);
    this.panel1.Name = "panel1";
    this.panel1.Size = new Size(6, 23);
    this.panel1.TabIndex = 2;
    //
    // btnCancel
    //
    this.btnCancel.DialogResult = DialogResult.Cancel;
    this.btnCancel.Dock = DockStyle.Right;
    this.btnCancel.Location = new Point(370, 3);
    this.btnCancel.Name = "btnCancel";
    this.btnCancel.Size = new Size(75, 23);
    this.btnCancel.TabIndex = 0;
    this.btnCancel.Text = "Cancel";
    this.btnCancel.UseVisualStyleBackColor = true;
    //
    // lstCountries
    //
    this.lstCountries.Columns.AddRange(new ColumnHeader[] { this.colName });
    this.lstCountries.Dock = DockStyle.Fill;
    this.lstCountries.LargeImageList = this.imgIcons;
    this.lstCountries.Location = new Point(3, 3);
    this.lstCountries.MultiSelect = false;
    this.lstCountries.Name = "lstCountries";
    this.lstCountries.Size = new Size(445, 405);
    this.lstCountries.SmallImageList = this.imgIcons;
    this.lstCountries.Sorting = SortOrder.Ascending;
    this.lstCountries.StateImageList = this.imgIcons;
    this.lstCountries.TabIndex = 0;
    this.lstCountries.UseCompatibleStateImageBehavior = false;
    this.lstCountries.View = View.Details;
    this.lstCountries.DoubleClick += new EventHandler(this.lstCountries_DoubleClick);
    //
    // colName
    //
    this.colName.Text = "";
    this.colName.Width = 100;
    //
    // imgIcons
    //
    this.imgIcons.ColorDepth = ColorDepth.Depth32Bit;
    this.imgIcons.ImageSize = new Size(16, 16);
    this.imgIcons.TransparentColor = Color.Transparent;
    //
    // SelectCountry
    //
    this.AcceptButton = this.btnOK;
    this.AutoScaleDimensions = new SizeF(6F, 13F);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.CancelButton = this.btnCancel;
    this.ClientSize = new Size(451, 437);
    this.Controls.Add(this.lstCountries);
    this.Controls.Add(this.panButtons);
    this.Icon = (Icon)resources.GetObject("$this.Icon");
    this.Name = "SelectCountry";
    this.Padding = new Padding(3);
    this.StartPosition = FormStartPosition.CenterScreen;
    this.Text = "SelectCountry";
    this.panButtons.ResumeLayout(false);
    this.ResumeLayout(false);
    this.PerformLayout();
  } // InitializeComponent
  #endregion

  // [end] class SelectCountry
}

}
