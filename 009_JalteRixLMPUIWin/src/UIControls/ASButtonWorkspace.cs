/*
 * Wraps one button and a tooltip so that owners change the text, image, tooltip and enabled state
 * through properties and never touch the button itself. ButtonImage and ButtonToolTip can only be
 * set, not read. The tooltip component belongs to the components container and is released in
 * Dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using JalteRix.LMP.Interfaces;

namespace JalteRix.LMP.UI.Win.UIControls
{
    /// <summary>
    /// Fixed 80x80 workspace button, also the ribbon button of the ASButtonCount panels. Its clicks
    /// are re-raised as ButtonClicked with this control as sender, not the inner button.
    /// </summary>
    internal class ASButtonWorkspace : UserControl
    {
        /// <summary>
        /// Raised only from the inner button's Click, passing on the original EventArgs.
        /// </summary>
        internal event EventHandler ButtonClicked;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnWorkspace;
        private System.Windows.Forms.ToolTip ttpWorkspace;
        public ASButtonWorkspace()
        {
            InitializeComponent();
        }
        public string ButtonText
        {
            get
            {
                return btnWorkspace.Text;
            }
            set
            {
                btnWorkspace.Text = value;
            }
        }
        internal Image ButtonImage
        {
            set
            {
                btnWorkspace.Image = value;
            }
        }
        /// <summary>
        /// The tip is attached to the inner button, not to this control, because the button covers
        /// the whole 80x80 area and receives the hover.
        /// </summary>
        internal string ButtonToolTip
        {
            set
            {
                ttpWorkspace.SetToolTip(btnWorkspace, value);
            }
        }
        /// <summary>
        /// A disabled inner button raises no Click, so ButtonClicked is not raised either.
        /// </summary>
        internal bool ButtonEnabled
        {
            get
            {
                return (btnWorkspace.Enabled);
            }
            set
            {
                btnWorkspace.Enabled = value;
            }
        }
        private void btnWorkspace_Click(object sender, EventArgs e)
        {
            // When nothing is subscribed the click is simply ignored.
            if (ButtonClicked != null) ButtonClicked(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnWorkspace = new System.Windows.Forms.Button();
            this.ttpWorkspace = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // btnWorkspace
            // 
            this.btnWorkspace.BackColor = System.Drawing.SystemColors.Control;
            this.btnWorkspace.FlatAppearance.BorderSize = 0;
            this.btnWorkspace.Location = new System.Drawing.Point(0, 0);
            this.btnWorkspace.Name = "btnWorkspace";
            this.btnWorkspace.Size = new System.Drawing.Size(80, 80);
            this.btnWorkspace.TabIndex = 0;
            this.btnWorkspace.Text = "Aktualisieren (F5)";
            this.btnWorkspace.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnWorkspace.UseVisualStyleBackColor = false;
            this.btnWorkspace.Click += new System.EventHandler(this.btnWorkspace_Click);
            // 
            // ASButtonWorkspace
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnWorkspace);
            this.Name = "ASButtonWorkspace";
            this.Size = new System.Drawing.Size(80, 80);
            this.ResumeLayout(false);
        }
    }
}
