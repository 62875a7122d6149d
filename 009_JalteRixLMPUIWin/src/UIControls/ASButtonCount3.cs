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
    partial class ASButtonCount3 : UserControl, IWinUIControl
    {
        /// <summary>
        /// Three ribbon buttons, and a fourth one that stays hidden until its image or resource key
        /// is set (the panels of four buttons). The resource keys are read only by InitUILayout. Setting a key after it ran has no
        /// effect until it runs again.
        /// </summary>
        private string _KeyB1, _KeyB2, _KeyB3, _KeyB4, _Lbl;
        ResourceManager _UIResources;

        internal event EventHandler Button1Clicked;
        internal event EventHandler Button2Clicked;
        internal event EventHandler Button3Clicked;
        internal event EventHandler Button4Clicked;

        /// <summary>
        /// The events are hooked after InitializeComponent, which creates the three ribbon buttons.
        /// </summary>
        public ASButtonCount3()
        {
            InitializeComponent();
            asButtonRibbon1.ButtonClicked += FireClickButton1;
            asButtonRibbon2.ButtonClicked += FireClickButton2;
            asButtonRibbon3.ButtonClicked += FireClickButton3;
            asButtonRibbon4.ButtonClicked += FireClickButton4;

        }

        #region Properties

        /// <summary>
        /// Set Button 1 Image
        /// </summary>
        internal Image Button1Image
        {
            set { asButtonRibbon1.ButtonImage = value; }
        }

        /// <summary>
        /// Set Button 2 Image
        /// </summary>
        internal Image Button2Image
        {
            set { asButtonRibbon2.ButtonImage = value; }
        }

        /// <summary>
        /// Set Button 3 Image
        /// </summary>
        internal Image Button3Image
        {
            set { asButtonRibbon3.ButtonImage = value; }
        }

        /// <summary>
        /// Set Button 4 Image; shows the fourth button
        /// </summary>
        internal Image Button4Image
        {
            set { asButtonRibbon4.ButtonImage = value; asButtonRibbon4.Visible = true; }
        }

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
        /// Set or Get Button 3 Text
        /// </summary>
        internal string Button3Text
        {
            get { return asButtonRibbon3.ButtonText; }
            set { asButtonRibbon3.ButtonText = value; }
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
                // InitUILayout overwrites this text whenever a label key is set and resources are
                // present. Set the text afterwards, or leave the key blank, to keep it.
                lblContent.Text = value;
            }
        }

        /// <summary>
        /// Set ResoueceKey for Lable
        /// </summary>
        internal string LabelResKey
        {
            set { _Lbl = value; }
        }

        /// <summary>
        /// Set ResoueceKey for Button 1
        /// </summary>
        internal string Button1ResKey
        {
            set { _KeyB1 = value; }
        }

        /// <summary>
        /// Set ResoueceKey for Button 2
        /// </summary>
        internal string Button2ResKey
        {
            set { _KeyB2 = value; }
        }

        /// <summary>
        /// Set ResoueceKey for Button 3
        /// </summary>
        internal string Button3ResKey
        {
            set { _KeyB3 = value; }
        }

        /// <summary>
        /// Set ResoueceKey for Button 4; shows the fourth button
        /// </summary>
        internal string Button4ResKey
        {
            set { _KeyB4 = value; asButtonRibbon4.Visible = true; }
        }

        /// <summary>
        /// Set Button 1 Tooltip
        /// </summary>
        internal string Button1Tooltip
        {
            set
            {
                asButtonRibbon1.ButtonToolTip = value;
            }
        }

        /// <summary>
        /// Set Button 2 Tooltip
        /// </summary>
        internal string Button2Tooltip
        {
            set
            {
                asButtonRibbon2.ButtonToolTip = value;
            }
        }

        /// <summary>
        /// Set Button 3 Tooltip
        /// </summary>
        internal string Button3Tooltip
        {
            set
            {
                asButtonRibbon3.ButtonToolTip = value;
            }
        }

        /// <summary>
        /// Set or Get Button 1 Enabled
        /// </summary>
        internal bool Button1Enabled
        {
            // This reads false while the panel is offline, even after true was set, because a
            // child reports disabled while its parent is disabled.
            get
            {
                return asButtonRibbon1.Enabled;
            }
            set
            {
                asButtonRibbon1.Enabled = value;
            }
        }

        /// <summary>
        /// Button 2 Enabled
        /// </summary>
        internal bool Button2Enabled
        {
            get
            {
                return asButtonRibbon2.Enabled;
            }
            set
            {
                asButtonRibbon2.Enabled = value;
            }
        }

        /// <summary>
        /// Button 3 Enabled
        /// </summary>
        internal bool Button3Enabled
        {
            get
            {
                return asButtonRibbon3.Enabled;
            }
            set
            {
                asButtonRibbon3.Enabled = value;
            }
        }

        /// <summary>
        /// Button 4 Enabled
        /// </summary>
        internal bool Button4Enabled
        {
            set
            {
                asButtonRibbon4.Enabled = value;
            }
        }

        /// <summary>
        /// This greys only the caption and leaves all three buttons usable.
        /// </summary>
        internal bool LabelEnabled
        {
            set
            {
                lblContent.Enabled = value;
            }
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

            Point pnt = new Point(0, sButton.Height);
            pnt = sButton.PointToScreen(pnt);
            cms.Show(pnt);
        }

        /// <summary>
        /// Raises the event with this panel as sender, so the host sees the panel and not the inner
        /// button. With no subscriber the click is dropped.
        /// </summary>
        internal void FireClickButton1(object sender, EventArgs e)
        {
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

        internal void FireClickButton3(object sender, EventArgs e)
        {
            if (Button3Clicked != null)
            {
                Button3Clicked(this, e);
            }
        }

        internal void FireClickButton4(object sender, EventArgs e)
        {
            if (Button4Clicked != null)
            {
                Button4Clicked(this, e);
            }
        }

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

        public void Initialize()
        {
            return;
        }

        /// <summary>
        /// Runs the base initialization first, then applies the localized texts.
        /// </summary>
        public void Initialize(CultureInfo currentCulture)
        {
            Initialize();

            InitUILayout(currentCulture);
        }

        /// <summary>
        /// Without resources the designer texts such as "button1" and "label1" stay. Each blank key
        /// leaves its own text as it is. A key not found in the resources sets a null text.
        /// Tooltips are never localized here.
        /// </summary>
        public void InitUILayout(CultureInfo currentCulture)
        {
            if (_UIResources == null)
            {
                return;
            }

            if (!string.IsNullOrWhiteSpace(_KeyB1))
                this.asButtonRibbon1.ButtonText = UIResources.GetString(_KeyB1);

            if (!string.IsNullOrWhiteSpace(_KeyB2))
                this.asButtonRibbon2.ButtonText = UIResources.GetString(_KeyB2);

            if (!string.IsNullOrWhiteSpace(_KeyB3))
                this.asButtonRibbon3.ButtonText = UIResources.GetString(_KeyB3);

            if (!string.IsNullOrWhiteSpace(_KeyB4))
                this.asButtonRibbon4.ButtonText = UIResources.GetString(_KeyB4);

            if (!string.IsNullOrWhiteSpace(_Lbl))
                this.lblContent.Text = UIResources.GetString(_Lbl);

            return;
        }

        public void SetOnlineState(bool IsOnline)
        {
            // Disabling the panel greys every child. The Button1Enabled to Button3Enabled and
            // LabelEnabled values are kept and apply again once IsOnline is true.
            this.Enabled = IsOnline;
            return;
        }

        #endregion
    }
}
