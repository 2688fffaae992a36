using System;
using System.Windows.Forms;
using SelvoVan.ActiveAlertUserManagement;
using SelvoVan.AWPIConfiguration.AWPIBaseConfiguration;
using SelvoVan.AWPIConfiguration.AWPIServerConfiguration;
using SelvoVan.CommonClasses;
using SelvoVan.CommonNetworking;
using SelvoVan.CommonXmlObjects;
using SelvoVan.XmlObjectInterfaceVersion1_3;

namespace SelvoVan.AWPISHttpSocket.AWPISHttpSocketConfiguration
{
    /// <summary>
    /// The AWPI server configuration for the AWPISHttpSocket.
    /// </summary>
    [AWPIServerConfiguration]
    [Serializable]
    public class AWPISHttpSocketConfiguration : AWPIServerConfiguration, ICloneable
    {
        #region Constructors

        /// <summary>
        /// Creates a new (empty) instance of the AWPISHttpSocketConfiguration.
        /// </summary>
        public AWPISHttpSocketConfiguration()
        {
        }

        #endregion

        #region AWPIConfiguration Overrides

        /// <summary>
        /// This event is raised only through EventsHelper.FireAsync, once per login result, with a
        /// status of Failure, Denied, ValidationSuccess or UserAccess.
        /// </summary>
        public override event ReceivedServerValidationStatus OnReceivedServerValidationStatus;

        #endregion

        #region Public Properties

        /// <summary>
        /// The host name or IP address of the computer on which the SHttpSocket is executing.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("hostNameOrAddress")]
        public string HostNameOrAddress
        {
            get { return hostNameOrAddress; }
            set { hostNameOrAddress = value; }
        }

        /// <summary>
        /// The port of the computer on which the SHttpSocket is executing.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("port")]
        public int Port
        {
            get { return port; }
            set { port = value; }
        }

        /// <summary>
        /// The user name to use to connect to the SHttpSocket.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("username")]
        public string Username
        {
            get { return username; }
            set { username = value; }
        }

        /// <summary>
        /// The password to use to connect to the SHttpSocket.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("password")]
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>
        /// The default encoding to use to connect to the SHttpSocket.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public System.Text.Encoding Encoding
        {
            // The encoding is always UTF-8. It is excluded from serialization, so it cannot be
            // changed from XML.
            get { return System.Text.Encoding.UTF8; }
        }

        /// <summary>
        /// The number of seconds for the stream to wait before declaring the SHttpSocket not alive.
        /// </summary>
        [System.Xml.Serialization.XmlElement("keepAliveTimeoutSeconds")]
        public int KeepAliveTimeoutSeconds
        {
            get { return keepAliveTimeoutSeconds; }
            set { keepAliveTimeoutSeconds = value; }
        }

        /// <summary>
        /// The number of seconds between successive reconnection attempts.
        /// </summary>
        [System.Xml.Serialization.XmlElement("serverReconnectFrequencySeconds")]
        public int ServerReconnectFrequencySeconds
        {
            // The getter clamps the stored value into 30..300 and writes it back, so 10 reads as
            // 30 and 600 reads as 300. The setter stores any value unchanged, so the field can
            // hold an out-of-range number until the getter runs.
            get
            {
                // Requirement for a minimum of 30 seconds, a maximum of 300.
                //
                // Ensure the reconnection frequency is at least thirty seconds.
                if (serverReconnectFrequencySeconds < 30)
                {
                    serverReconnectFrequencySeconds = 30;
                }
                else if (serverReconnectFrequencySeconds > 300)
                {
                    serverReconnectFrequencySeconds = 300;
                }

                return serverReconnectFrequencySeconds;
            }
            set { serverReconnectFrequencySeconds = value; }
        }

        /// <summary>
        /// The configuration of the results stream.
        /// </summary>
        [System.Xml.Serialization.XmlElement("resultsStream")]
        public ResultsStream ResultsStream
        {
            get { return resultsStream; }
            set { resultsStream = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Validates the SHttpSocket against the current user's user name (or another user's user name, in test
        /// mode).
        /// </summary>
        /// <param name="userCredentials">The user credentials to validate.</param>
        public override void ValidateUser(UserCredentials userCredentials)
        {
            // Specify an ActiveAlert Server to log into.
            ServerConfiguration serverConfiguration =
                new ServerConfiguration(HostNameOrAddress, Port, Encoding, userCredentials.UserName,
                    userCredentials.Password);

            // A new UserManagement is created on every call, and its handlers are never detached.
            // Handlers are attached before the request so that a reply cannot arrive before they
            // are listening.
            UserManagement userManagement = new UserManagement(ObjectLibraryDirectory);
            userManagement.OnLoginFailed += userManagement_OnLoginFailed;
            userManagement.OnReceivedUserPermissions += userManagement_OnReceivedUserPermissions;
            userManagement.RequestOwnPermissions(serverConfiguration);
        }

        /// <summary>
        /// Reports a failed server validation when the login to the SHttpSocket fails.
        /// </summary>
        /// <param name="sender">A reference to the User Management object.</param>
        /// <param name="eventArgs">The LoginFailed event args.</param>
        private void userManagement_OnLoginFailed(object sender, ReceivedObjectEventArgs eventArgs)
        {
            // The event is raised asynchronously, so listeners run off the caller's thread and may
            // run after this handler returns.
            EventsHelper.FireAsync(OnReceivedServerValidationStatus, new object[]
                                                                     {
                                                                         this,
                                                                         new
                                                                         ServerValidationEventArgs(Name,
                                                                             ServerValidationStatus
                                                                                 .Failure)
                                                                     });
        }

        /// <summary>
        /// Checks the permissions from the user management server for the currently logged in user (or another user,
        /// in test mode) and reports the resulting validation status.
        /// </summary>
        /// <param name="sender">A reference to the User Management object.</param>
        /// <param name="userPermissions">The user permissions returned from the User Management Server.</param>
        private void userManagement_OnReceivedUserPermissions(object sender, IUserPermissions userPermissions)
        {
            // A null or empty user list is reported as Denied. The return also keeps the Users[0]
            // access below from running on an empty or null array.
            if ((userPermissions.Users == null) || (userPermissions.Users.Length <= 0))
            {
                EventsHelper.FireAsync(OnReceivedServerValidationStatus, new object[]
                                                                         {
                                                                             this,
                                                                             new
                                                                             ServerValidationEventArgs(Name,
                                                                                 ServerValidationStatus.Denied)
                                                                         });
                return;
            }

            // Only the first returned user is checked. UpdateService permission gives
            // ValidationSuccess, and anything else gives UserAccess.
            if (userPermissions.Users[0].HasActiveAlertPermission(ActiveAlertPermission.UpdateService))
            {
                EventsHelper.FireAsync(OnReceivedServerValidationStatus, new object[]
                                                                         {
                                                                             this,
                                                                             new
                                                                             ServerValidationEventArgs(Name,
                                                                                 ServerValidationStatus
                                                                                     .ValidationSuccess)
                                                                         });
            }
            else
            {
                EventsHelper.FireAsync(OnReceivedServerValidationStatus, new object[]
                                                                         {
                                                                             this,
                                                                             new
                                                                             ServerValidationEventArgs(Name,
                                                                                 ServerValidationStatus.UserAccess)
                                                                         });
            }
        }

        public override void DeletePasswords()
        {
            // This overwrites the password with placeholder text rather than emptying it. Because
            // the placeholder is non-empty, a later Clone copies the placeholder.
            Password = "HIDDEN PASSWORD";
        }

        public object Clone()
        {
            AWPISHttpSocketConfiguration awpiSHttpSocketConfiguration = new AWPISHttpSocketConfiguration();
            base.CloneServerConfiguration(awpiSHttpSocketConfiguration);

            // Strings are copied only when non-empty. A null or empty host leaves the copy with
            // its field default of "localhost", and a null or empty username or password leaves it
            // empty. String.Clone returns the same instance, which is harmless because strings are
            // immutable.
            if (!String.IsNullOrEmpty(HostNameOrAddress))
            {
                awpiSHttpSocketConfiguration.HostNameOrAddress = (String) HostNameOrAddress.Clone();
            }
            awpiSHttpSocketConfiguration.KeepAliveTimeoutSeconds = KeepAliveTimeoutSeconds;
            if (!String.IsNullOrEmpty(Password))
            {
                awpiSHttpSocketConfiguration.Password = (String) Password.Clone();
            }
            awpiSHttpSocketConfiguration.Port = Port;
            // A null ResultsStream leaves the copy with the new ResultsStream created by its field
            // initializer, so the copy never has a null one.
            if (ResultsStream != null)
            {
                awpiSHttpSocketConfiguration.ResultsStream = (ResultsStream) ResultsStream.Clone();
            }
            // This reads through the clamping getter, so the copy always holds a value within
            // 30..300, even if the source field does not yet.
            awpiSHttpSocketConfiguration.ServerReconnectFrequencySeconds = ServerReconnectFrequencySeconds;
            if (!String.IsNullOrEmpty(Username))
            {
                awpiSHttpSocketConfiguration.Username = (String) Username.Clone();
            }

            return awpiSHttpSocketConfiguration;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// These values are the defaults for a new or deserialized configuration when the XML omits
        /// the matching attribute or element.
        /// </summary>
        private string hostNameOrAddress = "localhost";
        private int port = 18081;
        private string username = String.Empty;
        private string password = String.Empty;
        private int keepAliveTimeoutSeconds = 15;
        private int serverReconnectFrequencySeconds = 60;
        private ResultsStream resultsStream = new ResultsStream();

        #endregion
    }
}
