// Stand-in for the ActiveAlert configuration program, the host of the plug-in: it loads the plug-in assembly,
// finds its factory and configuration by their attributes, and runs the control in a window.
// Starts: mono AWPIConfigurationHost.exe CONFIG.xml
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using SelvoVan.ActiveAlertUserManagement;
using SelvoVan.AWPIConfiguration.AWPIBaseConfiguration;
using SelvoVan.AWPIConfiguration.AWPIClientConfiguration;
using SelvoVan.AWPIConfiguration.AWPIConfigurationControls;
using SelvoVan.AWPIConfiguration.AWPIServerConfiguration;
using SelvoVan.CommonClasses;
using SelvoVan.CommonControls;

namespace SelvoVan.AWPIConfigurationHost
{
    /// <summary>
    /// The window that edits one server configuration with the plug-in's control.
    /// </summary>
    public class AWPIConfigurationHost : Form
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.Run(new AWPIConfigurationHost(
                Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AWPISHttpSocketConfiguration.dll")),
                args[0]));
        }

        /// <summary>
        /// Finds the plug-in's factory by its attribute.
        /// </summary>
        public static AWPIConfigurationControlObjectFactory FindFactory(Assembly plugIn)
        {
            Type factoryType = plugIn.GetTypes().Single(type => type.IsDefined(typeof(AWPIConfigurationControlObjectFactoryAttribute), false));
            return (AWPIConfigurationControlObjectFactory)Activator.CreateInstance(factoryType);
        }

        public AWPIConfigurationHost(Assembly plugIn, string configurationFile)
        {
            this.configurationFile = configurationFile;
            factory = FindFactory(plugIn);
            serializer = new XmlSerializer(plugIn.GetTypes().Single(type => type.IsDefined(typeof(AWPIServerConfigurationAttribute), false)));

            AWPIBaseConfiguration configuration;
            if (File.Exists(configurationFile))
            {
                using (Stream stream = File.OpenRead(configurationFile))
                {
                    configuration = (AWPIBaseConfiguration)serializer.Deserialize(stream);
                }
            }
            else
            {
                configuration = factory.CreateConfigurationObject();
                configuration.UniqueId = Guid.NewGuid();
                configuration.Name = "SHttpSocket server";
                configuration.NewObject = true;
            }

            control = factory.CreateObject(configuration);
            control.Dock = DockStyle.Fill;
            Button buttonSave = new Button { Text = "Save", Dock = DockStyle.Right };
            buttonSave.Click += delegate { Save(); };
            Panel panelBottom = new Panel { Dock = DockStyle.Bottom, Height = 26 };
            panelBottom.Controls.AddRange(new Control[] { labelStatus, buttonSave });
            Controls.AddRange(new Control[] { control, panelBottom });
            ClientSize = new Size(420, 400);
            Text = factory.DisplayName;

            ((IControlWithClientList)control).SetClientListFromConfiguration(new List<AWPIBaseConfiguration>
            {
                new AWPIClientConfiguration { UniqueId = new Guid(1, 0, 0, new byte[8]), Name = "Operator console", DefaultListener = true },
                new AWPIClientConfiguration { UniqueId = new Guid(2, 0, 0, new byte[8]), Name = "Pager gateway" }
            });
            ((IConfigurationControl)control).SetControlFromConfiguration(configuration);
            ((ISettingsChangeSourceControl)control).OnSettingsChanged += OnSettingsChanged;
            ((ITestableControl)control).OnTestSettingsEvent += OnTestSettings;
            ((IConfigurationControl)control).SetAsNewObject();
            ((ITestableControl)control).EnableTestButton(true);
        }

        private void OnSettingsChanged(object sender, SettingsChangedEventArgs e)
        {
            BeginInvoke(new GenericDelegate(delegate
            {
                Text = factory.DisplayName + (e.Dirty ? " *" : "");
                ((ITestableControl)control).EnableTestButton(true);
            }));
        }

        private void Save()
        {
            try
            {
                ((IConfigurationControl)control).Validate();
            }
            catch (EventsHelperPassThroughException exception)
            {
                MessageBox.Show(this, exception.Message, Text);
                return;
            }

            using (Stream stream = File.Create(configurationFile))
            {
                serializer.Serialize(stream, ((IConfigurationControl)control).GetConfigurationFromControl());
            }
            Text = factory.DisplayName;
        }

        private void OnTestSettings(object sender, TestSettingsEventArgs e)
        {
            ServerConfiguration serverConfiguration =
                (ServerConfiguration)e.TestSettings.GetType().GetProperty("ServerConfiguration").GetValue(e.TestSettings);
            labelStatus.Text = "Testing " + serverConfiguration.HostNameOrAddress + ":" + serverConfiguration.Port + "...";
            e.TestSettings.Configuration.OnReceivedServerValidationStatus += (validator, status) => BeginInvoke(new GenericDelegate(delegate
            {
                labelStatus.Text = status.Name + ": " + status.Status;
                control.Enabled = true;
            }));
            e.TestSettings.Configuration.ValidateUser(new UserCredentials(serverConfiguration.UserName, serverConfiguration.Password));
        }

        private readonly string configurationFile;
        private readonly AWPIConfigurationControlObjectFactory factory;
        private readonly XmlSerializer serializer;
        private readonly Control control;
        private readonly Label labelStatus = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
    }
}
