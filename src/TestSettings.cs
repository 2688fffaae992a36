using SelvoVan.ActiveAlertUserManagement;
using SelvoVan.AWPIConfiguration.AWPIBaseConfiguration;

namespace SelvoVan.AWPISHttpSocket.AWPISHttpSocketConfiguration
{
    /// <summary>
    /// The environment settings for the AWPI.
    /// </summary>
    [System.Serializable]
    public class TestSettings : SelvoVan.AWPIConfiguration.AWPIBaseConfiguration.TestSettings
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the TestSettings.
        /// </summary>
        /// <param name="serverConfiguration">The ActiveAlert Server test configuration.</param>
        /// <param name="awpiBaseConfiguration">The ActiveAlert Web Plug-in Interface configuration.</param>
        public TestSettings(ServerConfiguration serverConfiguration, AWPIBaseConfiguration awpiBaseConfiguration)
            : base(awpiBaseConfiguration.UniqueId, awpiBaseConfiguration)
        {
            ServerConfiguration = serverConfiguration;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The ActiveAlert Server test configuration.
        /// </summary>
        public ServerConfiguration ServerConfiguration
        {
            get { return serverConfiguration; }
            // The setter is protected, so only this class and its subclasses can replace the
            // configuration after construction.
            protected set { serverConfiguration = value; }
        }

        #endregion

        #region Private Fields

        private ServerConfiguration serverConfiguration;

        #endregion
    }
}
