// Stand-in for the maker's library SelvoVan.AWPIConfiguration: the members that the plug-in and the host call.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelvoVan.AWPIConfiguration.AWPIBaseConfiguration;
using SelvoVan.CommonControls;

namespace SelvoVan.AWPIConfiguration.AWPIBaseConfiguration
{
    #region Configurations

    /// <summary>
    /// The base of every AWPI configuration.
    /// </summary>
    [Serializable]
    public abstract class AWPIBaseConfiguration
    {
        /// <summary>
        /// Reports the result of ValidateUser.
        /// </summary>
        public abstract event ReceivedServerValidationStatus OnReceivedServerValidationStatus;

        /// <summary>
        /// The identity of the configuration.
        /// </summary>
        public Guid UniqueId { get; set; }

        /// <summary>
        /// The name of the configuration.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The directory of the ActiveAlert object library.
        /// </summary>
        public string ObjectLibraryDirectory { get; set; }

        /// <summary>
        /// Whether the configuration was just created and never saved.
        /// </summary>
        public bool NewObject { get; set; }

        /// <summary>
        /// The clients that listen to this configuration.
        /// </summary>
        public List<Listener> Listeners { get; set; }

        /// <summary>
        /// Validates the user credentials against the server of the configuration.
        /// </summary>
        /// <param name="userCredentials">The user credentials to validate.</param>
        public abstract void ValidateUser(UserCredentials userCredentials);

        /// <summary>
        /// Replaces the passwords of the configuration.
        /// </summary>
        public virtual void DeletePasswords()
        {
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A client that listens to a configuration.
    /// </summary>
    [Serializable]
    public class Listener
    {
        public Listener()
        {
        }

        public Listener(Guid uniqueId)
        {
            UniqueId = uniqueId;
        }

        /// <summary>
        /// The identity of the client's configuration.
        /// </summary>
        public Guid UniqueId { get; set; }
    }

    /// <summary>
    /// A user name and password.
    /// </summary>
    public class UserCredentials
    {
        public UserCredentials(string userName, string password)
        {
            UserName = userName;
            Password = password;
        }

        public string UserName { get; private set; }

        public string Password { get; private set; }
    }

    /// <summary>
    /// The settings with which a control asks its host to test a configuration.
    /// </summary>
    [Serializable]
    public class TestSettings
    {
        public TestSettings(Guid uniqueId, AWPIBaseConfiguration configuration)
        {
            UniqueId = uniqueId;
            Configuration = configuration;
        }

        public Guid UniqueId { get; private set; }

        public AWPIBaseConfiguration Configuration { get; private set; }
    }

    #endregion

    #region Events

    /// <summary>
    /// The result of a user validation.
    /// </summary>
    public enum ServerValidationStatus
    {
        ValidationSuccess,
        Failure,
        Denied,
        UserAccess
    }

    public delegate void ReceivedServerValidationStatus(object sender, ServerValidationEventArgs e);

    public class ServerValidationEventArgs : EventArgs
    {
        public ServerValidationEventArgs(string name, ServerValidationStatus status)
        {
            Name = name;
            Status = status;
        }

        /// <summary>
        /// The name of the validated configuration.
        /// </summary>
        public string Name { get; private set; }

        public ServerValidationStatus Status { get; private set; }
    }

    public delegate void TestSettingsEvent(object sender, TestSettingsEventArgs e);

    public class TestSettingsEventArgs : EventArgs
    {
        public TestSettingsEventArgs(TestSettings testSettings)
        {
            TestSettings = testSettings;
        }

        public TestSettings TestSettings { get; private set; }
    }

    public delegate void SetControlFromConfigurationDelegate(AWPIBaseConfiguration awpiBaseConfiguration);

    #endregion

    #region Control Interfaces

    /// <summary>
    /// A control that edits a configuration.
    /// </summary>
    public interface IConfigurationControl
    {
        AWPIBaseConfiguration GetConfigurationFromControl();

        void SetControlFromConfiguration(AWPIBaseConfiguration awpiBaseConfiguration);

        /// <summary>
        /// Throws an EventsHelperPassThroughException with a message for the user where an entry is not valid.
        /// </summary>
        void Validate();

        /// <summary>
        /// Sets the defaults of a configuration that was just created.
        /// </summary>
        void SetAsNewObject();

        bool NewObject { get; }
    }

    /// <summary>
    /// A control that lists the client configurations.
    /// </summary>
    public interface IControlWithClientList
    {
        void SetClientListFromConfiguration(List<AWPIBaseConfiguration> awpiClientConfigurations);
    }

    /// <summary>
    /// A control whose configuration the host can test.
    /// </summary>
    public interface ITestableControl
    {
        event TestSettingsEvent OnTestSettingsEvent;

        void EnableTestButton(bool enabled);
    }

    #endregion
}

namespace SelvoVan.AWPIConfiguration.AWPIClientConfiguration
{
    /// <summary>
    /// The configuration of a client, which listens to server configurations.
    /// </summary>
    [Serializable]
    public class AWPIClientConfiguration : AWPIBaseConfiguration.AWPIBaseConfiguration
    {
        public override event ReceivedServerValidationStatus OnReceivedServerValidationStatus;

        /// <summary>
        /// Whether the client listens to a new server configuration unless the user unchecks it.
        /// </summary>
        public bool DefaultListener { get; set; }

        /// <summary>
        /// A client has no server of its own to validate the user against.
        /// </summary>
        public override void ValidateUser(UserCredentials userCredentials)
        {
            throw new NotSupportedException();
        }
    }
}

namespace SelvoVan.AWPIConfiguration.AWPIServerConfiguration
{
    /// <summary>
    /// Marks a server configuration class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class AWPIServerConfigurationAttribute : Attribute
    {
    }

    /// <summary>
    /// The base of every server configuration.
    /// </summary>
    [Serializable]
    public abstract class AWPIServerConfiguration : AWPIBaseConfiguration.AWPIBaseConfiguration
    {
        /// <summary>
        /// Copies the fields of the server configuration into its clone.
        /// </summary>
        /// <param name="target">The clone.</param>
        protected void CloneServerConfiguration(AWPIServerConfiguration target)
        {
            target.UniqueId = UniqueId;
            target.Name = Name;
            target.ObjectLibraryDirectory = ObjectLibraryDirectory;
            target.NewObject = NewObject;
            target.Listeners = Listeners == null ? null : Listeners.ConvertAll(listener => new Listener(listener.UniqueId));
        }
    }

    /// <summary>
    /// A factory of the controls for server configurations.
    /// </summary>
    public interface IAWPIServerConfigurationControlObjectFactory
    {
    }

    /// <summary>
    /// The control for the part that every server configuration has: its name.
    /// </summary>
    public class ServerConfigurationControl : UserControl, ISettingsChangeSourceControl
    {
        public ServerConfigurationControl()
        {
            labelName.Text = "Name:";
            labelName.AutoSize = true;
            labelName.Location = new System.Drawing.Point(9, 9);
            textBoxName.SetBounds(160, 6, 225, 20);
            textBoxName.TextChanged += delegate { SelvoVan.CommonClasses.EventsHelper.FireAsync(OnSettingsChanged, this, new SettingsChangedEventArgs(true)); };
            Controls.AddRange(new Control[] { labelName, textBoxName });
        }

        public event SettingsChangedEvent OnSettingsChanged;

        public void SetControlFromConfiguration(AWPIBaseConfiguration.AWPIBaseConfiguration awpiBaseConfiguration)
        {
            configuration = awpiBaseConfiguration;
            textBoxName.Text = awpiBaseConfiguration.Name;
        }

        /// <summary>
        /// Gives the configuration that the control was set from, with the name entered.
        /// </summary>
        public AWPIBaseConfiguration.AWPIBaseConfiguration GetConfigurationFromControl()
        {
            configuration.Name = textBoxName.Text;
            return configuration;
        }

        private AWPIBaseConfiguration.AWPIBaseConfiguration configuration;
        private Label labelName = new Label();
        private TextBox textBoxName = new TextBox();
    }
}

namespace SelvoVan.AWPIConfiguration.AWPIConfigurationControls
{
    /// <summary>
    /// Marks the factory by which a host finds a plug-in's configuration and its control.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class AWPIConfigurationControlObjectFactoryAttribute : Attribute
    {
    }

    /// <summary>
    /// Creates a plug-in's configurations and the controls that edit them.
    /// </summary>
    public abstract class AWPIConfigurationControlObjectFactory
    {
        public abstract Control CreateObject(AWPIBaseConfiguration.AWPIBaseConfiguration awpiBaseConfiguration);

        public abstract AWPIBaseConfiguration.AWPIBaseConfiguration CreateConfigurationObject();

        public abstract Type ConfigurationType { get; }

        public abstract String DisplayName { get; }
    }
}
