using System.Windows.Forms;
using System.Text;
using SelvoVan.CommonControls;

namespace SelvoVan.AWPISHttpSocket.AWPISHttpSocketConfiguration
{
    public partial class AWPISHttpSocketConfigurationControl : UserControl
    {
        #region Win Form Designer Code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AWPISHttpSocketConfigurationControl));
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.serverConfigurationControl = new SelvoVan.AWPIConfiguration.AWPIServerConfiguration.ServerConfigurationControl();
            this.groupBoxSocketConfiguration = new System.Windows.Forms.GroupBox();
            this.labelClients = new System.Windows.Forms.Label();
            this.checkedListBoxListeners = new System.Windows.Forms.CheckedListBox();
            this.numericTextBoxReconnectFrequency = new SelvoVan.CommonControls.NumericTextBox();
            this.numericTextBoxPort = new SelvoVan.CommonControls.NumericTextBox();
            this.buttonTestServer = new System.Windows.Forms.Button();
            this.labelReconnectFrequency = new System.Windows.Forms.Label();
            this.checkBoxShowKeyFrames = new System.Windows.Forms.CheckBox();
            this.checkBoxAlarmsOnly = new System.Windows.Forms.CheckBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.labelUserName = new System.Windows.Forms.Label();
            this.labelPort = new System.Windows.Forms.Label();
            this.textBoxHostNameOrAddress = new System.Windows.Forms.TextBox();
            this.labelHostName = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.groupBoxSocketConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.AccessibleDescription = null;
            this.splitContainer.AccessibleName = null;
            resources.ApplyResources(this.splitContainer, "splitContainer");
            this.splitContainer.BackgroundImage = null;
            this.splitContainer.Font = null;
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.AccessibleDescription = null;
            this.splitContainer.Panel1.AccessibleName = null;
            resources.ApplyResources(this.splitContainer.Panel1, "splitContainer.Panel1");
            this.splitContainer.Panel1.BackgroundImage = null;
            this.splitContainer.Panel1.Controls.Add(this.serverConfigurationControl);
            this.splitContainer.Panel1.Font = null;
            this.toolTip.SetToolTip(this.splitContainer.Panel1, resources.GetString("splitContainer.Panel1.ToolTip"));
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.AccessibleDescription = null;
            this.splitContainer.Panel2.AccessibleName = null;
            resources.ApplyResources(this.splitContainer.Panel2, "splitContainer.Panel2");
            this.splitContainer.Panel2.BackgroundImage = null;
            this.splitContainer.Panel2.Controls.Add(this.groupBoxSocketConfiguration);
            this.splitContainer.Panel2.Font = null;
            this.toolTip.SetToolTip(this.splitContainer.Panel2, resources.GetString("splitContainer.Panel2.ToolTip"));
            this.toolTip.SetToolTip(this.splitContainer, resources.GetString("splitContainer.ToolTip"));
            // 
            // serverConfigurationControl
            // 
            this.serverConfigurationControl.AccessibleDescription = null;
            this.serverConfigurationControl.AccessibleName = null;
            resources.ApplyResources(this.serverConfigurationControl, "serverConfigurationControl");
            this.serverConfigurationControl.BackgroundImage = null;
            this.serverConfigurationControl.Font = null;
            this.serverConfigurationControl.Name = "serverConfigurationControl";
            this.toolTip.SetToolTip(this.serverConfigurationControl, resources.GetString("serverConfigurationControl.ToolTip"));
            // 
            // groupBoxSocketConfiguration
            // 
            this.groupBoxSocketConfiguration.AccessibleDescription = null;
            this.groupBoxSocketConfiguration.AccessibleName = null;
            resources.ApplyResources(this.groupBoxSocketConfiguration, "groupBoxSocketConfiguration");
            this.groupBoxSocketConfiguration.BackgroundImage = null;
            this.groupBoxSocketConfiguration.Controls.Add(this.labelClients);
            this.groupBoxSocketConfiguration.Controls.Add(this.checkedListBoxListeners);
            this.groupBoxSocketConfiguration.Controls.Add(this.numericTextBoxReconnectFrequency);
            this.groupBoxSocketConfiguration.Controls.Add(this.numericTextBoxPort);
            this.groupBoxSocketConfiguration.Controls.Add(this.buttonTestServer);
            this.groupBoxSocketConfiguration.Controls.Add(this.labelReconnectFrequency);
            this.groupBoxSocketConfiguration.Controls.Add(this.checkBoxShowKeyFrames);
            this.groupBoxSocketConfiguration.Controls.Add(this.checkBoxAlarmsOnly);
            this.groupBoxSocketConfiguration.Controls.Add(this.textBoxPassword);
            this.groupBoxSocketConfiguration.Controls.Add(this.labelPassword);
            this.groupBoxSocketConfiguration.Controls.Add(this.textBoxUserName);
            this.groupBoxSocketConfiguration.Controls.Add(this.labelUserName);
            this.groupBoxSocketConfiguration.Controls.Add(this.labelPort);
            this.groupBoxSocketConfiguration.Controls.Add(this.textBoxHostNameOrAddress);
            this.groupBoxSocketConfiguration.Controls.Add(this.labelHostName);
            this.groupBoxSocketConfiguration.Font = null;
            this.groupBoxSocketConfiguration.Name = "groupBoxSocketConfiguration";
            this.groupBoxSocketConfiguration.TabStop = false;
            this.toolTip.SetToolTip(this.groupBoxSocketConfiguration, resources.GetString("groupBoxSocketConfiguration.ToolTip"));
            // 
            // labelClients
            // 
            this.labelClients.AccessibleDescription = null;
            this.labelClients.AccessibleName = null;
            resources.ApplyResources(this.labelClients, "labelClients");
            this.labelClients.Font = null;
            this.labelClients.Name = "labelClients";
            this.toolTip.SetToolTip(this.labelClients, resources.GetString("labelClients.ToolTip"));
            // 
            // checkedListBoxListeners
            // 
            this.checkedListBoxListeners.AccessibleDescription = null;
            this.checkedListBoxListeners.AccessibleName = null;
            resources.ApplyResources(this.checkedListBoxListeners, "checkedListBoxListeners");
            this.checkedListBoxListeners.BackgroundImage = null;
            this.checkedListBoxListeners.CheckOnClick = true;
            this.checkedListBoxListeners.Font = null;
            this.checkedListBoxListeners.FormattingEnabled = true;
            this.checkedListBoxListeners.Name = "checkedListBoxListeners";
            this.toolTip.SetToolTip(this.checkedListBoxListeners, resources.GetString("checkedListBoxListeners.ToolTip"));
            this.checkedListBoxListeners.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxListeners_ItemCheck);
            // 
            // numericTextBoxReconnectFrequency
            // 
            this.numericTextBoxReconnectFrequency.AccessibleDescription = null;
            this.numericTextBoxReconnectFrequency.AccessibleName = null;
            resources.ApplyResources(this.numericTextBoxReconnectFrequency, "numericTextBoxReconnectFrequency");
            this.numericTextBoxReconnectFrequency.BackgroundImage = null;
            this.numericTextBoxReconnectFrequency.Font = null;
            this.numericTextBoxReconnectFrequency.MaxValue = 300;
            this.numericTextBoxReconnectFrequency.MinValue = 30;
            this.numericTextBoxReconnectFrequency.Name = "numericTextBoxReconnectFrequency";
            this.toolTip.SetToolTip(this.numericTextBoxReconnectFrequency, resources.GetString("numericTextBoxReconnectFrequency.ToolTip"));
            this.numericTextBoxReconnectFrequency.Value = int.MinValue;
            this.numericTextBoxReconnectFrequency.TextChanged += new System.EventHandler(this.OnValueChanged);
            this.numericTextBoxReconnectFrequency.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxReconnectDelay_KeyPress);
            // 
            // numericTextBoxPort
            // 
            this.numericTextBoxPort.AccessibleDescription = null;
            this.numericTextBoxPort.AccessibleName = null;
            resources.ApplyResources(this.numericTextBoxPort, "numericTextBoxPort");
            this.numericTextBoxPort.BackgroundImage = null;
            this.numericTextBoxPort.Font = null;
            this.numericTextBoxPort.MaxValue = 0;
            this.numericTextBoxPort.MinValue = 0;
            this.numericTextBoxPort.Name = "numericTextBoxPort";
            this.toolTip.SetToolTip(this.numericTextBoxPort, resources.GetString("numericTextBoxPort.ToolTip"));
            this.numericTextBoxPort.Value = int.MinValue;
            this.numericTextBoxPort.TextChanged += new System.EventHandler(this.OnPortChanged);
            this.numericTextBoxPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxPort_KeyPress);
            // 
            // buttonTestServer
            // 
            this.buttonTestServer.AccessibleDescription = null;
            this.buttonTestServer.AccessibleName = null;
            resources.ApplyResources(this.buttonTestServer, "buttonTestServer");
            this.buttonTestServer.BackgroundImage = null;
            this.buttonTestServer.Font = null;
            this.buttonTestServer.Name = "buttonTestServer";
            this.toolTip.SetToolTip(this.buttonTestServer, resources.GetString("buttonTestServer.ToolTip"));
            this.buttonTestServer.UseVisualStyleBackColor = true;
            this.buttonTestServer.Click += new System.EventHandler(this.buttonTestServer_Click);
            // 
            // labelReconnectFrequency
            // 
            this.labelReconnectFrequency.AccessibleDescription = null;
            this.labelReconnectFrequency.AccessibleName = null;
            resources.ApplyResources(this.labelReconnectFrequency, "labelReconnectFrequency");
            this.labelReconnectFrequency.Font = null;
            this.labelReconnectFrequency.Name = "labelReconnectFrequency";
            this.toolTip.SetToolTip(this.labelReconnectFrequency, resources.GetString("labelReconnectFrequency.ToolTip"));
            // 
            // checkBoxShowKeyFrames
            // 
            this.checkBoxShowKeyFrames.AccessibleDescription = null;
            this.checkBoxShowKeyFrames.AccessibleName = null;
            resources.ApplyResources(this.checkBoxShowKeyFrames, "checkBoxShowKeyFrames");
            this.checkBoxShowKeyFrames.BackgroundImage = null;
            this.checkBoxShowKeyFrames.Font = null;
            this.checkBoxShowKeyFrames.Name = "checkBoxShowKeyFrames";
            this.toolTip.SetToolTip(this.checkBoxShowKeyFrames, resources.GetString("checkBoxShowKeyFrames.ToolTip"));
            this.checkBoxShowKeyFrames.UseVisualStyleBackColor = true;
            this.checkBoxShowKeyFrames.CheckedChanged += new System.EventHandler(this.OnValueChanged);
            // 
            // checkBoxAlarmsOnly
            // 
            this.checkBoxAlarmsOnly.AccessibleDescription = null;
            this.checkBoxAlarmsOnly.AccessibleName = null;
            resources.ApplyResources(this.checkBoxAlarmsOnly, "checkBoxAlarmsOnly");
            this.checkBoxAlarmsOnly.BackgroundImage = null;
            this.checkBoxAlarmsOnly.Font = null;
            this.checkBoxAlarmsOnly.Name = "checkBoxAlarmsOnly";
            this.toolTip.SetToolTip(this.checkBoxAlarmsOnly, resources.GetString("checkBoxAlarmsOnly.ToolTip"));
            this.checkBoxAlarmsOnly.UseVisualStyleBackColor = true;
            this.checkBoxAlarmsOnly.CheckedChanged += new System.EventHandler(this.OnValueChanged);
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.AccessibleDescription = null;
            this.textBoxPassword.AccessibleName = null;
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.BackgroundImage = null;
            this.textBoxPassword.Font = null;
            this.textBoxPassword.Name = "textBoxPassword";
            this.toolTip.SetToolTip(this.textBoxPassword, resources.GetString("textBoxPassword.ToolTip"));
            this.textBoxPassword.TextChanged += new System.EventHandler(this.OnValueChanged);
            // 
            // labelPassword
            // 
            this.labelPassword.AccessibleDescription = null;
            this.labelPassword.AccessibleName = null;
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Font = null;
            this.labelPassword.Name = "labelPassword";
            this.toolTip.SetToolTip(this.labelPassword, resources.GetString("labelPassword.ToolTip"));
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.AccessibleDescription = null;
            this.textBoxUserName.AccessibleName = null;
            resources.ApplyResources(this.textBoxUserName, "textBoxUserName");
            this.textBoxUserName.BackgroundImage = null;
            this.textBoxUserName.Font = null;
            this.textBoxUserName.Name = "textBoxUserName";
            this.toolTip.SetToolTip(this.textBoxUserName, resources.GetString("textBoxUserName.ToolTip"));
            this.textBoxUserName.TextChanged += new System.EventHandler(this.OnValueChanged);
            // 
            // labelUserName
            // 
            this.labelUserName.AccessibleDescription = null;
            this.labelUserName.AccessibleName = null;
            resources.ApplyResources(this.labelUserName, "labelUserName");
            this.labelUserName.Font = null;
            this.labelUserName.Name = "labelUserName";
            this.toolTip.SetToolTip(this.labelUserName, resources.GetString("labelUserName.ToolTip"));
            // 
            // labelPort
            // 
            this.labelPort.AccessibleDescription = null;
            this.labelPort.AccessibleName = null;
            resources.ApplyResources(this.labelPort, "labelPort");
            this.labelPort.Font = null;
            this.labelPort.Name = "labelPort";
            this.toolTip.SetToolTip(this.labelPort, resources.GetString("labelPort.ToolTip"));
            // 
            // textBoxHostNameOrAddress
            // 
            this.textBoxHostNameOrAddress.AccessibleDescription = null;
            this.textBoxHostNameOrAddress.AccessibleName = null;
            resources.ApplyResources(this.textBoxHostNameOrAddress, "textBoxHostNameOrAddress");
            this.textBoxHostNameOrAddress.BackgroundImage = null;
            this.textBoxHostNameOrAddress.Font = null;
            this.textBoxHostNameOrAddress.Name = "textBoxHostNameOrAddress";
            this.toolTip.SetToolTip(this.textBoxHostNameOrAddress, resources.GetString("textBoxHostNameOrAddress.ToolTip"));
            this.textBoxHostNameOrAddress.TextChanged += new System.EventHandler(this.OnHostChanged);
            // 
            // labelHostName
            // 
            this.labelHostName.AccessibleDescription = null;
            this.labelHostName.AccessibleName = null;
            resources.ApplyResources(this.labelHostName, "labelHostName");
            this.labelHostName.Font = null;
            this.labelHostName.Name = "labelHostName";
            this.toolTip.SetToolTip(this.labelHostName, resources.GetString("labelHostName.ToolTip"));
            // 
            // AWPISHttpSocketConfigurationControl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.splitContainer);
            this.Font = null;
            this.Name = "AWPISHttpSocketConfigurationControl";
            this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.groupBoxSocketConfiguration.ResumeLayout(false);
            this.groupBoxSocketConfiguration.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion


        #endregion

        #region Private Interface Controls

        private SplitContainer splitContainer;
        private SelvoVan.AWPIConfiguration.AWPIServerConfiguration.ServerConfigurationControl serverConfigurationControl;

        private GroupBox groupBoxSocketConfiguration;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.TextBox textBoxHostNameOrAddress;
        private System.Windows.Forms.Label labelHostName;
        private System.Windows.Forms.CheckBox checkBoxShowKeyFrames;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxUserName;
        private System.Windows.Forms.Label labelUserName;
        private ToolTip toolTip;
        private Label labelReconnectFrequency;
        private Button buttonTestServer;
        private NumericTextBox numericTextBoxReconnectFrequency;
        private NumericTextBox numericTextBoxPort;
        private Label labelClients;
        private CheckedListBox checkedListBoxListeners;
        private CheckBox checkBoxAlarmsOnly;


        #region Supporting Objects

        class EncodingData
        {
            #region Private Members

            private string displayName;
            private Encoding encoding;

            #endregion


            #region Public Properties

            public Encoding Encoding
            {
                get { return encoding; }
            }

            #endregion


            #region Constructors

            public EncodingData(string displayName, Encoding encoding)
            {
                this.displayName = displayName;
                this.encoding = encoding;
            }

            #endregion


            public override string ToString()
            {
                return displayName;
            }
        }

        #endregion

        #endregion
    }
}
