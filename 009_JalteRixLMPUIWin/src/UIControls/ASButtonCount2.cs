/*
 * A composite control that shows two ribbon buttons side by side in a two-column table, with a
 * caption label docked below them, and re-raises each inner button's click as Button1Clicked or
 * Button2Clicked. Texts can be set directly, or as resource keys that InitUILayout resolves
 * through the ResourceManager held in UIResources. Set the keys and UIResources before calling
 * Initialize(CultureInfo) or InitUILayout, because the keys are read only then. SetOnlineState
 * turns the whole control on or off.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using JalteRix.LMP.Interfaces;

namespace JalteRix.LMP.UI.Win.UIControls
{
    partial class ASButtonCount2 : UserControl, IWinUIControl
    {
        /// <summary>
        /// Resource keys for the two buttons and the label; they are used only when InitUILayout
        /// runs, so a key set later has no effect until it runs again.
        /// </summary>
        private string _KeyB1, _KeyB2, _Lbl;
        ResourceManager _UIResources;

        /// <summary>
        /// Raised with this control as the sender, not the inner button that was clicked.
        /// </summary>
        internal event EventHandler Button1Clicked;
        internal event EventHandler Button2Clicked;

        public ASButtonCount2()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the inner buttons are created there.
            asButtonRibbon1.ButtonClicked += FireClickButton1;
            asButtonRibbon2.ButtonClicked += FireClickButton2;

        }

        #region Properties

        /// <summary>
        /// Set or Get Button 1 Text
        /// </summary>
        internal string Button1Text
        {
            get { return asButtonRibbon1.ButtonText; }
            set { asButtonRibbon1.ButtonText = value; }
        }

        /// <summary>
        /// Set or Get Button 2 Text
        /// </summary>
        internal string Button2Text
        {
            get { return asButtonRibbon2.ButtonText; }
            set { asButtonRibbon2.ButtonText = value; }
        }

        /// <summary>
        /// Set Button 1 Image
        /// </summary>
        internal Image Button1Image
        {            
            // Write-only; the image cannot be read back through this control.
            set { asButtonRibbon1.ButtonImage = value;  }
        }

        /// <summary>
        /// Set Button 2 Image
        /// </summary>
        internal Image Button2Image
        {
            set { asButtonRibbon2.ButtonImage = value; }
        }

        /// <summary>
        /// Set Button 1 Enabled
        /// </summary>
        internal bool Button1Enabled
        {
            set { asButtonRibbon1.Enabled = value; }
        }

        /// <summary>
        /// Set Button 2 Enabled
        /// </summary>
        internal bool Button2Enabled
        {
            set { asButtonRibbon2.Enabled = value; }
        }

        /// <summary>
        /// Set or Get Label Text
        /// </summary>
        internal string LabelText
        {
            get
            {
                return lblContent.Text;
            }
            set
            {
                lblContent.Text = value;
            }
        }

        /// <summary>
        /// Set Key for Lable
        /// </summary>
        internal string LabelResKey
        {
            set { _Lbl = value; }
        }

        /// <summary>
        /// Set Key for Button 1
        /// </summary>
        internal string Button1ResKey
        {
            set { _KeyB1 = value; }
        }

        /// <summary>
        /// Set Key for Button 2
        /// </summary>
        internal string Button2ResKey
        {
            set { _KeyB2 = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Opens the menu just below the sender, aligned to its left edge, in screen coordinates.
        /// The sender must be an ASButtonWorkspace or the cast throws.
        /// </summary>
        private void showCMSLeftClick(object sender, ContextMenuStrip cms)
        {
            ASButtonWorkspace sButton = (ASButtonWorkspace)sender;

            // The button's bottom-left corner in its own coordinates, e.g. a button 68 pixels high
            // gives (0, 68), which is then converted to screen coordinates.
            Point pnt = new Point(0, sButton.Height);
            pnt = sButton.PointToScreen(pnt);
            cms.Show(pnt);
        }

        internal void FireClickButton1(object sender, EventArgs e)
        {
            // With no subscribers the event is null, and invoking it would throw a
            // NullReferenceException.
            if (Button1Clicked != null)
            {
                Button1Clicked(this, e);
            }
        }

        internal void FireClickButton2(object sender, EventArgs e)
        {
            if (Button2Clicked != null)
            {
                Button2Clicked(this, e);
            }
        }

        /// <summary>
        /// Must be assigned before InitUILayout runs, or no resource text is applied.
        /// </summary>
        public System.Resources.ResourceManager UIResources
        {
            get
            {
                return _UIResources;
            }
            set
            {
                _UIResources = value;
            }
        }

        /// <summary>
        /// Does nothing; kept to satisfy the parameterless overload.
        /// </summary>
        public void Initialize()
        {
            return;
        }

        public void Initialize(CultureInfo currentCulture)
        {
            Initialize();

            // currentCulture is not passed on to GetString, so the lookup uses the thread's
            // current UI culture.
            InitUILayout(currentCulture);
        }

        public void InitUILayout(CultureInfo currentCulture)
        {
            // Without resources the designer or directly set texts stay as they are.
            if (_UIResources == null)
            {
                return;
            }

            // A blank key is skipped so that a directly set text is kept; a key missing from the
            // resources makes GetString return null, and that null is assigned.
            if (!string.IsNullOrWhiteSpace(_KeyB1))
                this.asButtonRibbon1.ButtonText = UIResources.GetString(_KeyB1);

            if (!string.IsNullOrWhiteSpace(_KeyB2))
                this.asButtonRibbon2.ButtonText = UIResources.GetString(_KeyB2);

            if (!string.IsNullOrWhiteSpace(_Lbl))
                this.lblContent.Text = UIResources.GetString(_Lbl);

            return;
        }

        public void SetOnlineState(bool IsOnline)
        {
            // Disabling the user control also makes its buttons and label unusable, whatever their
            // own Enabled settings; those settings apply again once it is re-enabled.
            this.Enabled = IsOnline;
            return;
        }

        #endregion
    }
}
