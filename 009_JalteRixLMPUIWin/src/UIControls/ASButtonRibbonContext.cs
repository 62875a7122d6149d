/*
 * A ribbon-style button that looks flat until the mouse moves over it and standard while it is
 * over it. A left click opens a drop-down menu just below the button. A right click opens a second
 * menu, which is set as the button's ContextMenuStrip. ButtonText passes straight through to the
 * inner button. Both menus are created inside the components container, so Dispose releases them
 * together.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using JalteRix.LMP.Interfaces;

namespace JalteRix.LMP.UI.Win.UIControls
{
    public class ASButtonRibbonContext : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnRibbonContext;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem adfaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem asdfToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem adsfToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem alexToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem samToolStripMenuItem;

        public ASButtonRibbonContext()
        {
            InitializeComponent();
        }
        internal string ButtonText
        {
            get
            {
                return btnRibbonContext.Text;
            }
            set
            {
                btnRibbonContext.Text = value;
            }
        }

        /// <summary>
        /// Runs on every mouse move rather than once on enter, so the standard look is set again
        /// each time; MouseLeave restores the flat look.
        /// </summary>
        private void btnRibbonContext_MouseMove(object sender, MouseEventArgs e)
        {
            btnRibbonContext.FlatStyle = FlatStyle.Standard;
        }

        private void btnRibbonContext_MouseLeave(object sender, EventArgs e)
        {
            btnRibbonContext.FlatStyle = FlatStyle.Flat;
        }

        private void btnRibbonContext_Click(object sender, EventArgs e)
        {
            // The cast cannot fail here because this handler is wired only to btnRibbonContext.
            Button button = sender as Button;
            // (0, Height) is the button's bottom-left corner in its own coordinates. Show(Point)
            // expects screen coordinates, so it is converted first. For example, a 65-pixel-high
            // button whose corner is at screen (100, 200) opens the menu at (100, 265).
            Point pt = new Point(0, button.Height);
            pt = button.PointToScreen(pt);
            contextMenuStrip1.Show(pt);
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
            this.btnRibbonContext = new System.Windows.Forms.Button();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.adfaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.asdfToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.adsfToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.alexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.samToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnRibbonContext
            // 
            this.btnRibbonContext.AutoSize = true;
            this.btnRibbonContext.ContextMenuStrip = this.contextMenuStrip2;
            this.btnRibbonContext.FlatAppearance.BorderSize = 0;
            this.btnRibbonContext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRibbonContext.Location = new System.Drawing.Point(0, 3);
            this.btnRibbonContext.Name = "btnRibbonContext";
            this.btnRibbonContext.Size = new System.Drawing.Size(53, 65);
            this.btnRibbonContext.TabIndex = 3;
            this.btnRibbonContext.Text = "button1";
            this.btnRibbonContext.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnRibbonContext.Click += new System.EventHandler(this.btnRibbonContext_Click);
            this.btnRibbonContext.MouseLeave += new System.EventHandler(this.btnRibbonContext_MouseLeave);
            this.btnRibbonContext.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnRibbonContext_MouseMove);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.adfaToolStripMenuItem,
                this.asdfToolStripMenuItem,
                this.adsfToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(98, 70);
            // 
            // adfaToolStripMenuItem
            // 
            this.adfaToolStripMenuItem.Name = "adfaToolStripMenuItem";
            this.adfaToolStripMenuItem.Size = new System.Drawing.Size(97, 22);
            this.adfaToolStripMenuItem.Text = "adfa";
            // 
            // asdfToolStripMenuItem
            // 
            this.asdfToolStripMenuItem.Name = "asdfToolStripMenuItem";
            this.asdfToolStripMenuItem.Size = new System.Drawing.Size(97, 22);
            this.asdfToolStripMenuItem.Text = "asdf";
            // 
            // adsfToolStripMenuItem
            // 
            this.adsfToolStripMenuItem.Name = "adsfToolStripMenuItem";
            this.adsfToolStripMenuItem.Size = new System.Drawing.Size(97, 22);
            this.adsfToolStripMenuItem.Text = "adsf";
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.alexToolStripMenuItem,
                this.samToolStripMenuItem});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(153, 70);
            // 
            // alexToolStripMenuItem
            // 
            this.alexToolStripMenuItem.Name = "alexToolStripMenuItem";
            this.alexToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.alexToolStripMenuItem.Text = "Alex";
            // 
            // samToolStripMenuItem
            // 
            this.samToolStripMenuItem.Name = "samToolStripMenuItem";
            this.samToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.samToolStripMenuItem.Text = "Sam";
            // 
            // ASButtonRibbonContext
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.btnRibbonContext);
            this.MinimumSize = new System.Drawing.Size(50, 65);
            this.Name = "ASButtonRibbonContext";
            this.Size = new System.Drawing.Size(56, 71);
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
