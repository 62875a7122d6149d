/*
 * Shows the service endpoint addresses and the buffer size read from the running program's .config
 * file. All three text boxes are disabled, so the values are only displayed. Initialize reads the
 * address and bindingConfiguration attributes of the client endpoints named LMPEndpoint and
 * LMPEndpoint2. It then finds the basicHttpBinding with that configuration name and shows its
 * maxBufferSize. InitUILayout fills the labels from UIResources, so that property must be set
 * before Initialize(CultureInfo) is called. Any failure while reading is logged, and the boxes
 * keep whatever they held up to that point.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Xml;
using JalteRix.LMP.Interfaces;

namespace JalteRix.LMP.UI.Win.UIControls
{
    public class ASConnections : UserControl, IWinUIControl
    {
        private ResourceManager _res;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblServiceAddress;
        private System.Windows.Forms.Label lblBuffersize;
        private System.Windows.Forms.TextBox txtBuffersize;
        private System.Windows.Forms.TextBox txtServiceAddress;
        private System.Windows.Forms.TextBox txtServiceAddress2;
        private System.Windows.Forms.Label lblServiceAddress2;
        public ASConnections()
        {
            InitializeComponent();
        }
        public ResourceManager UIResources
        {
            get
            {
                return _res;
            }
            set
            {
                _res = value;
            }
        }

        public void Initialize()
        {
            try
            {
                //Disable all
                txtBuffersize.Enabled = false;
                txtServiceAddress.Enabled = false;
                txtServiceAddress2.Enabled = false;
                
                //Get the values from current app.config
                XmlDocument doc = new XmlDocument();
                // With no resolver, loading the file does not fetch external resources such as
                // DTDs.
                doc.XmlResolver = null;
                // The path is the executable name plus ".config". If the file is missing or
                // invalid, this throws and the catch below logs it, leaving the boxes disabled.
                doc.Load(StaticFunctions.ExeName + ".config");
                string BindingConfiguration = string.Empty;
                //Get endpoint LMPEndpoint
                if (doc.SelectSingleNode("//system.serviceModel/client/endpoint[@name='LMPEndpoint']") != null)
                {
                    // The address attribute is matched case-sensitively, but bindingConfiguration
                    // is matched ignoring case.
                    foreach (XmlAttribute att in doc.SelectSingleNode("//system.serviceModel/client/endpoint[@name='LMPEndpoint']").Attributes)
                    {
                        //Address of endpoint
                        if (att.Name == "address") txtServiceAddress.Text = att.Value;
                        //Name of binding configuration
                        if (string.Compare(att.Name, "bindingConfiguration", true) == 0) BindingConfiguration = att.Value;
                    }
                }
                
                //Get endpoint LMPEndpoint2
                if (doc.SelectSingleNode("//system.serviceModel/client/endpoint[@name='LMPEndpoint2']") != null)
                {
                    // If both endpoints name a binding configuration, this second value overwrites
                    // the first. The buffer size shown then comes from LMPEndpoint2's binding.
                    foreach (XmlAttribute att in doc.SelectSingleNode("//system.serviceModel/client/endpoint[@name='LMPEndpoint2']").Attributes)
                    {
                        //Address of endpoint
                        if (att.Name == "address") txtServiceAddress2.Text = att.Value;
                        //Name of binding configuration
                        if (string.Compare(att.Name, "bindingConfiguration", true) == 0) BindingConfiguration = att.Value;
                    }
                }

                //Get buffersize from binding configuration
                if (!string.IsNullOrWhiteSpace(BindingConfiguration))
                    if (doc.SelectSingleNode("//system.serviceModel/bindings/basicHttpBinding/binding[@name='" + BindingConfiguration + "']") != null)
                    {
                        // Only basicHttpBinding is searched. A configuration name that belongs to
                        // another binding type leaves the buffer size box as it was.
                        foreach (XmlAttribute att in doc.SelectSingleNode("//system.serviceModel/bindings/basicHttpBinding/binding[@name='" + BindingConfiguration + "']").Attributes)
                        {
                            if (string.Compare(att.Name, "maxBufferSize", true) == 0) txtBuffersize.Text = att.Value;
                        }
                    }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the host still shows the control.
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Reads the values first and then sets the localized labels.
        /// </summary>
        public void Initialize(CultureInfo currentCulture)
        {
            Initialize();
            InitUILayout(currentCulture);
        }
        public void InitUILayout(CultureInfo currentCulture)
        {
            lblBuffersize.Text = _res.GetString("BufferSizeLabel");
            // The ServiceAddressLabel resource is a format string; "1" and "2" fill its {0} to
            // tell the two endpoint rows apart.
            lblServiceAddress.Text = string.Format(_res.GetString("ServiceAddressLabel"), "1");
            lblServiceAddress2.Text = string.Format(_res.GetString("ServiceAddressLabel"), "2");
        }
        /// <summary>
        /// Does nothing; the panel shows the same read-only data online and offline.
        /// </summary>
        public void SetOnlineState(bool IsOnline) { }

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
            this.lblServiceAddress = new System.Windows.Forms.Label();
            this.lblBuffersize = new System.Windows.Forms.Label();
            this.txtBuffersize = new System.Windows.Forms.TextBox();
            this.txtServiceAddress = new System.Windows.Forms.TextBox();
            this.txtServiceAddress2 = new System.Windows.Forms.TextBox();
            this.lblServiceAddress2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblServiceAddress
            // 
            this.lblServiceAddress.AutoSize = true;
            this.lblServiceAddress.Location = new System.Drawing.Point(0, 11);
            this.lblServiceAddress.Name = "lblServiceAddress";
            this.lblServiceAddress.Size = new System.Drawing.Size(35, 13);
            this.lblServiceAddress.TabIndex = 0;
            this.lblServiceAddress.Text = "label1";
            // 
            // lblBuffersize
            // 
            this.lblBuffersize.AutoSize = true;
            this.lblBuffersize.Location = new System.Drawing.Point(0, 39);
            this.lblBuffersize.Name = "lblBuffersize";
            this.lblBuffersize.Size = new System.Drawing.Size(35, 13);
            this.lblBuffersize.TabIndex = 2;
            this.lblBuffersize.Text = "label3";
            // 
            // txtBuffersize
            // 
            this.txtBuffersize.Location = new System.Drawing.Point(137, 36);
            this.txtBuffersize.Name = "txtBuffersize";
            this.txtBuffersize.Size = new System.Drawing.Size(100, 20);
            this.txtBuffersize.TabIndex = 3;
            // 
            // txtServiceAddress
            // 
            this.txtServiceAddress.Location = new System.Drawing.Point(137, 8);
            this.txtServiceAddress.Name = "txtServiceAddress";
            this.txtServiceAddress.Size = new System.Drawing.Size(448, 20);
            this.txtServiceAddress.TabIndex = 1;
            // 
            // txtServiceAddress2
            // 
            this.txtServiceAddress2.Location = new System.Drawing.Point(137, 64);
            this.txtServiceAddress2.Name = "txtServiceAddress2";
            this.txtServiceAddress2.Size = new System.Drawing.Size(448, 20);
            this.txtServiceAddress2.TabIndex = 5;
            // 
            // lblServiceAddress2
            // 
            this.lblServiceAddress2.AutoSize = true;
            this.lblServiceAddress2.Location = new System.Drawing.Point(0, 67);
            this.lblServiceAddress2.Name = "lblServiceAddress2";
            this.lblServiceAddress2.Size = new System.Drawing.Size(35, 13);
            this.lblServiceAddress2.TabIndex = 4;
            this.lblServiceAddress2.Text = "label1";
            // 
            // ASConnections
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtServiceAddress2);
            this.Controls.Add(this.lblServiceAddress2);
            this.Controls.Add(this.txtServiceAddress);
            this.Controls.Add(this.txtBuffersize);
            this.Controls.Add(this.lblBuffersize);
            this.Controls.Add(this.lblServiceAddress);
            this.Name = "ASConnections";
            this.Size = new System.Drawing.Size(588, 87);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
