/*
 * Builds the dialog that creates or edits one infrastructure object. Call one Initialize overload
 * first, because it sets the resources and the object whose TypeOfChange drives the rest. Fill
 * UsedCountries if needed, then call SetAvailableObjectTypes before showing.
 * SetAvailableObjectTypes selects the first type, which through cboType_SelectedIndexChanged runs
 * IsValid. IsValid toggles the read-only name, the country button and OK. After OK, GetObject
 * writes the fields back into the working object and sets its change type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;

namespace JalteRix.LMP.UI.Win.Forms
{

/// <summary>
/// Type, name and description of an infrastructure object. The types offered are those the
/// parent's type may contain; a country is not typed but picked with SelectCountry, among the
/// countries not yet used, and stored under its Countries name.
/// </summary>
internal class InfrastructureObjectEdit : Form
{
  // [start] class InfrastructureObjectEdit
  private System.ComponentModel.IContainer components;
  private ResourceManager _res;
  private ResourceManager _countryNames;
  private InfrastructureObject _object = new InfrastructureObject();
  /// <summary>
  /// The name as stored when editing began; it stays empty for a new object. GetObject compares
  /// against it to detect a rename.
  /// </summary>
  private string _orgName = string.Empty;
  /// <summary>
  /// The country key stored as ItemName, such as a CountryID as text. The name box shows only its
  /// display name.
  /// </summary>
  private string _country;
  /// <summary>
  /// Returned by reference, so the caller adds entries to this same list before SelectCountry reads
  /// it.
  /// </summary>
  private List<Countries> _usedCountries = new List<Countries>();
  private Label lblType;
  private ComboBox cboType;
  private Label lblName;
  private TextBox txtName;
  private Button btnSelectCountry;
  private Label lblDescription;
  private TextBox txtDescription;
  private Panel panButtons;
  private Button btnOK;
  private Panel panel1;
  private Button btnCancel;

  public InfrastructureObjectEdit()
  {
    InitializeComponent();
  } // InfrastructureObjectEdit

  #region *** methods - internal  ***
  /// <summary>
  /// Countries that already stand in the tree; SelectCountry does not offer them.
  /// </summary>
  internal List<Countries> UsedCountries
  {
    get { return _usedCountries; }
  }

  /// <summary>
  /// Prepares a new object.
  /// </summary>
  internal void Initialize(ResourceManager UIResources, ResourceManager CountryNames)
  {
    _res = UIResources;
    _countryNames = CountryNames;
    this.Text = UIResources.GetString("NewInfrastructureObjectDialog");
    this.lblType.Text = UIResources.GetString("TypeLabel");
    this.lblName.Text = UIResources.GetString("NameLabel");
    this.lblDescription.Text = UIResources.GetString("DescriptionLabel");
    this.btnOK.Text = UIResources.GetString("OKButton");
    this.btnCancel.Text = UIResources.GetString("CancelButton");
    // Each call starts from a fresh object marked new; the edit overload runs this first and then
    // replaces it.
    _object = new InfrastructureObject();
    _object.TypeOfChange = ChangeTypes.IsNew;
  } // Initialize

  /// <summary>
  /// Shows a stored object; GetObject then returns a changed copy of it. Its type stays.
  /// </summary>
  internal void Initialize(InfrastructureObject EditObject, ResourceManager UIResources, ResourceManager CountryNames)
  {
    Initialize(UIResources, CountryNames);
    this.Text = string.Format("{0} - {1}", UIResources.GetString("Infrastructure"), UIResources.GetString("EditButton"));
    // The dialog works on the result of Copy, while _orgName and the fields are read from
    // EditObject itself.
    _object = EditObject.Copy();
    _orgName = EditObject.ItemName;
    this.txtDescription.Text = EditObject.Description;
    if (EditObject.MyType == ItemTypes.Country)
    {
      _country = EditObject.ItemName;
      // Looks the key up in the country-name resources, and falls back to the key itself.
      this.txtName.Text = GetCountryName(_country);
    }
    else
    {
      this.txtName.Text = EditObject.ItemName;
    }
  } // Initialize

  /// <summary>
  /// Offers the enabled types that the parent's type may contain (a stored object keeps its own
  /// type). False when there is none.
  /// </summary>
  internal bool SetAvailableObjectTypes(ItemTypes ParentType, Dictionary<ItemTypes, InfrastructureObjectType> ObjectTypes)
  {
    this.cboType.Items.Clear();
    this.cboType.DisplayMember = "Value";
    // A new object is offered every enabled child type; a stored one is offered only its own type.
    bool isNew = _object.TypeOfChange == ChangeTypes.IsNew;
    // A null dictionary, an unknown parent type or null Childs adds nothing here.
    if (ObjectTypes != null && ObjectTypes.ContainsKey(ParentType) && ObjectTypes[ParentType].Childs != null)
    {
      foreach (InfrastructureObjectType item in ObjectTypes[ParentType].Childs.Values)
      {
        if (item.IsEnabled && (isNew || item.ObjectType == _object.MyType)) AddType(item.ObjectType, item.DisplayName);
      }
    }
    // A stored object whose type is disabled or not a child of the parent still gets its own type,
    // labelled by AddType's fallbacks.
    if (!isNew && this.cboType.Items.Count == 0) AddType(_object.MyType, null);
    // Only a new object can end here with an empty list; the caller gets false and the combo stays
    // without a selection.
    if (this.cboType.Items.Count == 0) return false;

    // Selecting fires cboType_SelectedIndexChanged, which sets the name field and OK state; the
    // combo is locked for stored objects.
    this.cboType.SelectedIndex = 0;
    this.cboType.Enabled = isNew;
    return true;
  } // SetAvailableObjectTypes

  internal void SelectName()
  {
    this.ActiveControl = this.txtName;
    this.txtName.SelectAll();
  } // SelectName

  /// <summary>
  /// A stored object whose name was changed is marked renamed, any other one changed; a new
  /// object stays new.
  /// </summary>
  internal InfrastructureObject GetObject
  {
    get
    {
      // NotSet when nothing is selected.
      _object.MyType = GetSelectedType();
      // A country stores its key from _country, not the display text in the name box.
      _object.ItemName = (_object.MyType == ItemTypes.Country) ? _country : this.txtName.Text.Trim();
      _object.Description = this.txtDescription.Text;
      if (_object.TypeOfChange != ChangeTypes.IsNew)
      {
        // Culture-sensitive but case-sensitive, so changing only "a" to "A" counts as a rename.
        if (string.Compare(_object.ItemName, _orgName) != 0)
        {
          // Only the first rename sets SavedName: renaming "A" to "B" and later "B" to "C" keeps
          // SavedName "A".
          if (string.IsNullOrWhiteSpace(_object.SavedName)) _object.SavedName = _orgName;
          _object.TypeOfChange = ChangeTypes.IsRenamed;
        }
        else if (_object.TypeOfChange != ChangeTypes.IsRenamed)
        {
          _object.TypeOfChange = ChangeTypes.IsChanged;
        }
      }
      return _object;
    }
  }
  #endregion

  private void AddType(ItemTypes ObjectType, string DisplayName)
  {
    // Falls back first to the resource named after the enum member, then to the member name.
    // ItemTypes.Country with neither gives "Country".
    if (string.IsNullOrWhiteSpace(DisplayName)) DisplayName = _res.GetString(ObjectType.ToString());
    if (string.IsNullOrWhiteSpace(DisplayName)) DisplayName = ObjectType.ToString();
    // DisplayMember "Value" shows the name in the list; GetSelectedType unboxes the Key.
    this.cboType.Items.Add(new KeyValuePair<ItemTypes, string>(ObjectType, DisplayName));
  } // AddType

  private ItemTypes GetSelectedType()
  {
    if (this.cboType.SelectedItem == null) return ItemTypes.NotSet;
    return ((KeyValuePair<ItemTypes, string>)this.cboType.SelectedItem).Key;
  } // GetSelectedType

  private string GetCountryName(string Country)
  {
    string name = null;
    // No resources or a blank key leave name null, so the key itself is returned.
    if (_countryNames != null && !string.IsNullOrWhiteSpace(Country)) name = _countryNames.GetString(Country);
    if (string.IsNullOrWhiteSpace(name)) name = Country;
    return name;
  } // GetCountryName

  private void IsValid()
  {
    bool isCountry = GetSelectedType() == ItemTypes.Country;
    this.txtName.ReadOnly = isCountry;
    this.btnSelectCountry.Enabled = isCountry;
    // OK needs a selected type, and either a chosen country or a non-blank name.
    this.btnOK.Enabled = (this.cboType.SelectedItem != null)
                      && (isCountry ? !string.IsNullOrWhiteSpace(_country) : !string.IsNullOrWhiteSpace(this.txtName.Text));
  } // IsValid

  // Event Handlers
  private void cboType_SelectedIndexChanged(object sender, EventArgs e)
  {
    // A country's name field shows the chosen country only.
    if (GetSelectedType() == ItemTypes.Country) this.txtName.Text = GetCountryName(_country);
    // Also runs when the type list first gets its selection, which sets the initial button states.
    IsValid();
  } // cboType_SelectedIndexChanged

  private void txtName_TextChanged(object sender, EventArgs e)
  {
    IsValid();
  } // txtName_TextChanged

  private void btnSelectCountry_Click(object sender, EventArgs e)
  {
    // The using block disposes the picker after it closes, whatever the result.
    using (SelectCountry SelectForm = new SelectCountry())
    {
      SelectForm.Initialize(_res, _usedCountries);
      if (SelectForm.ShowDialog() == DialogResult.OK)
      {
        Country selected = SelectForm.GetSelectedCountry();
        // No selection keeps the country chosen before.
        if (selected == null) return;
        // _country is set before the name text, because the TextChanged event runs IsValid, which
        // must already see the new country.
        _country = selected.CountryID.ToString();
        this.txtName.Text = selected.Displayname;
      }
    }
  } // btnSelectCountry_Click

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
    this.lblType = new Label();
    this.cboType = new ComboBox();
    this.lblName = new Label();
    this.txtName = new TextBox();
    this.btnSelectCountry = new Button();
    this.lblDescription = new Label();
    this.txtDescription = new TextBox();
    this.panButtons = new Panel();
    this.btnOK = new Button();
    this.panel1 = new Panel();
    this.btnCancel = new Button();
    this.panButtons.SuspendLayout();
    this.SuspendLayout();
    //
    // lblType
    //
    this.lblType.AutoSize = true;
    this.lblType.Location = new Point(8, 11);
    this.lblType.Name = "lblType";
    this.lblType.Size = new Size(34, 13);
    this.lblType.TabIndex = 0;
    this.lblType.Text = "Type:";
    //
    // cboType
    //
    this.cboType.DropDownStyle = ComboBoxStyle.DropDownList;
    this.cboType.FormattingEnabled = true;
    this.cboType.Location = new Point(109, 8);
    this.cboType.Name = "cboType";
    this.cboType.Size = new Size(308, 21);
    this.cboType.TabIndex = 1;
    this.cboType.SelectedIndexChanged += new EventHandler(this.cboType_SelectedIndexChanged);
    //
    // lblName
    //
    this.lblName.AutoSize = true;
    this.lblName.Location = new Point(8, 38);
    this.lblName.Name = "lblName";
    this.lblName.Size = new Size(38, 13);
    this.lblName.TabIndex = 2;
    this.lblName.Text = "Name:";
    //
    // txtName
    //
    this.txtName.Location = new Point(109, 35);
    this.txtName.Name = "txtName";
    this.txtName.Size = new Size(276, 20);
    this.txtName.TabIndex = 3;
    this.txtName.TextChanged += new EventHandler(this.txtName_TextChanged);
    //
    // btnSelectCountry
    //
    this.btnSelectCountry.Enabled = false;
    this.btnSelectCountry.Location = new Point(391, 33);
    this.btnSelectCountry.Name = "btnSelectCountry";
    this.btnSelectCountry.Size = new Size(26, 23);
    this.btnSelectCountry.TabIndex = 4;
    this.btnSelectCountry.Text = "...";
    this.btnSelectCountry.UseVisualStyleBackColor = true;
    this.btnSelectCountry.Click += new EventHandler(this.btnSelectCountry_Click);
    //
    // lblDescription
    //
    this.lblDescription.AutoSize = true;
    this.lblDescription.Location = new Point(8, 64);
    this.lblDescription.Name = "lblDescription";
    this.lblDescription.Size = new Size(63, 13);
    this.lblDescription.TabIndex = 5;
    this.lblDescription.Text = "Description:";
    //
    // txtDescription
    //
    this.txtDescription.Location = new Point(109, 61);
    this.txtDescription.Name = "txtDescription";
    this.txtDescription.Size = new Size(308, 20);
    this.txtDescription.TabIndex = 6;
    //
    // panButtons
    //
    this.panButtons.Controls.Add(this.btnOK);
    this.panButtons.Controls.Add(this.panel1);
    this.panButtons.Controls.Add(this.btnCancel);
    this.panButtons.Dock = DockStyle.Bottom;
    this.panButtons.Location = new Point(0, 88);
    this.panButtons.Name = "panButtons";
    this.panButtons.Padding = new Padding(0, 8, 8, 8);
    this.panButtons.Size = new Size(425, 39);
    this.panButtons.TabIndex = 7;
    //
    // btnOK
    //
    this.btnOK.DialogResult = DialogResult.OK;
    this.btnOK.Dock = DockStyle.Right;
    this.btnOK.Enabled = false;
    this.btnOK.Location = new Point(261, 8);
    this.btnOK.Name = "btnOK";
    this.btnOK.Size = new Size(75, 23);
    this.btnOK.TabIndex = 0;
    this.btnOK.Text = "OK";
    this.btnOK.UseVisualStyleBackColor = true;
    //
    // panel1
    //
    this.panel1.Dock = DockStyle.Right;
    this.panel1.Location = new Point(336, 8);
    this.panel1.Name = "panel1";
    this.panel1.Size = new Size(6, 23);
    this.panel1.TabIndex = 2;
    //
    // btnCancel
    //
    this.btnCancel.DialogResult = DialogResult.Cancel;
    this.btnCancel.Dock = DockStyle.Right;
    this.btnCancel.Location = new Point(342, 8);
    this.btnCancel.Name = "btnCancel";
    this.btnCancel.Size = new Size(75, 23);
    this.btnCancel.TabIndex = 1;
    this.btnCancel.Text = "Cancel";
    this.btnCancel.UseVisualStyleBackColor = true;
    //
    // InfrastructureObjectEdit
    //
    this.AcceptButton = this.btnOK;
    this.AutoScaleDimensions = new SizeF(6F, 13F);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.CancelButton = this.btnCancel;
    this.ClientSize = new Size(425, 127);
    this.Controls.Add(this.lblType);
    this.Controls.Add(this.cboType);
    this.Controls.Add(this.lblName);
    this.Controls.Add(this.txtName);
    this.Controls.Add(this.btnSelectCountry);
    this.Controls.Add(this.lblDescription);
    this.Controls.Add(this.txtDescription);
    this.Controls.Add(this.panButtons);
    this.FormBorderStyle = FormBorderStyle.FixedDialog;
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = "InfrastructureObjectEdit";
    this.ShowInTaskbar = false;
    this.StartPosition = FormStartPosition.CenterParent;
    this.Text = "InfrastructureObjectEdit";
    this.panButtons.ResumeLayout(false);
    this.ResumeLayout(false);
    this.PerformLayout();
  } // InitializeComponent
  #endregion

  // [end] class InfrastructureObjectEdit
}

}
