using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using SelvoVan.AWPIConfiguration.AWPIBaseConfiguration;
using SelvoVan.AWPIConfiguration.AWPIClientConfiguration;
using SelvoVan.AWPIConfiguration.AWPIConfigurationControls;
using SelvoVan.CommonClasses;
using Xunit;

namespace SelvoVan.AWPISHttpSocket.AWPISHttpSocketConfiguration.Tests
{
    /// <summary>
    /// The jobs of the plug-in, through the factory that the host finds by its attribute.
    /// </summary>
    public class AWPISHttpSocketConfigurationTests
    {
        #region Helpers

        /// <summary>
        /// Found once for all tests; Single throws when the assembly has no type with the factory
        /// attribute, or more than one, so the whole class then fails to load.
        /// </summary>
        private static readonly AWPIConfigurationControlObjectFactory factory =
            AWPIConfigurationHost.AWPIConfigurationHost.FindFactory(typeof(AWPISHttpSocketConfiguration).Assembly);

        /// <summary>
        /// The only client with DefaultListener set, so it is the one a new configuration is
        /// expected to list; both clients are static and shared by every test.
        /// </summary>
        private static readonly AWPIClientConfiguration defaultClient =
            new AWPIClientConfiguration { UniqueId = Guid.NewGuid(), Name = "Console", DefaultListener = true };

        private static readonly AWPIClientConfiguration otherClient =
            new AWPIClientConfiguration { UniqueId = Guid.NewGuid(), Name = "Pager" };

        /// <summary>
        /// Gives the control the client list before the configuration, in the same order as the
        /// host's constructor, so its listener choices can be matched against known clients.
        /// </summary>
        private static AWPISHttpSocketConfigurationControl CreateControl(AWPISHttpSocketConfiguration configuration)
        {
            AWPISHttpSocketConfigurationControl control = (AWPISHttpSocketConfigurationControl)factory.CreateObject(configuration);
            control.SetClientListFromConfiguration(new List<AWPIBaseConfiguration> { defaultClient, otherClient });
            control.SetControlFromConfiguration(configuration);
            return control;
        }

        /// <summary>
        /// The name "Server" set here is what later tests expect back from the control, the clone
        /// and the validation event.
        /// </summary>
        private static AWPISHttpSocketConfiguration CreateConfiguration(string username, string password)
        {
            AWPISHttpSocketConfiguration configuration = (AWPISHttpSocketConfiguration)factory.CreateConfigurationObject();
            configuration.UniqueId = Guid.NewGuid();
            configuration.Name = "Server";
            configuration.Username = username;
            configuration.Password = password;
            return configuration;
        }

        /// <summary>
        /// Reads a private instance field by its exact name; if the control has no such field,
        /// GetField gives null and the call throws a NullReferenceException.
        /// </summary>
        private static T Field<T>(object control, string name)
        {
            return (T)control.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
        }

        #endregion

        #region Factory

        [Fact]
        public void FactoryFoundByAttributeCreatesConfigurationAndControls()
        {
            // Checks the defaults of a fresh configuration, and that the factory answers a client
            // configuration with an explanatory Label instead of the editing control.
            Assert.Equal("SHttpSocket Server", factory.DisplayName);
            AWPISHttpSocketConfiguration configuration = Assert.IsType<AWPISHttpSocketConfiguration>(factory.CreateConfigurationObject());
            Assert.Equal("localhost", configuration.HostNameOrAddress);
            Assert.Equal(18081, configuration.Port);
            Assert.Equal(60, configuration.ServerReconnectFrequencySeconds);
            Assert.IsType<AWPISHttpSocketConfigurationControl>(factory.CreateObject(configuration));
            Control mismatch = Assert.IsType<Label>(factory.CreateObject(defaultClient));
            Assert.Equal("This configuration is not an SHttpSocket server configuration.", mismatch.Text);
        }

        #endregion

        #region Control

        [Fact]
        public void ControlGivesBackTheLoadedConfigurationAndReportsChanges()
        {
            AWPISHttpSocketConfiguration configuration = CreateConfiguration("admin", "secret");
            configuration.HostNameOrAddress = "server.example";
            configuration.Port = 4000;
            configuration.ServerReconnectFrequencySeconds = 120;
            configuration.ResultsStream.KeyFrames = false;
            configuration.Listeners = new List<Listener> { new Listener(otherClient.UniqueId) };
            // Subscribes to OnSettingsChanged before SetControlFromConfiguration, so a change
            // event raised while the configuration is loaded is caught too.
            AWPISHttpSocketConfigurationControl control = (AWPISHttpSocketConfigurationControl)factory.CreateObject(configuration);
            control.SetClientListFromConfiguration(new List<AWPIBaseConfiguration> { defaultClient, otherClient });
            BlockingCollection<bool> changes = new BlockingCollection<bool>();
            control.OnSettingsChanged += (sender, e) => changes.Add(e.Dirty);
            control.SetControlFromConfiguration(configuration);

            AWPISHttpSocketConfiguration result = (AWPISHttpSocketConfiguration)control.GetConfigurationFromControl();
            // Alarms is never set in this test, so the true expected here is the default;
            // KeyFrames false checks that an explicitly cleared flag survives.
            Assert.Equal(new object[] { configuration.UniqueId, "Server", "server.example", 4000, "admin", "secret", 120, true, false },
                new object[] { result.UniqueId, result.Name, result.HostNameOrAddress, result.Port, result.Username,
                    result.Password, result.ServerReconnectFrequencySeconds, result.ResultsStream.Alarms, result.ResultsStream.KeyFrames });
            // Only otherClient was a listener, so the default listener must not be added when the
            // configuration is not new.
            Assert.Equal(new[] { otherClient.UniqueId }, result.Listeners.ConvertAll(listener => listener.UniqueId));
            Assert.False(control.NewObject);
            bool dirty;
            // Waits up to 5000 ms, because the change event may be raised on a pool thread rather
            // than at once; the test requires at least one event, and that it reports the settings
            // as dirty.
            Assert.True(changes.TryTake(out dirty, 5000) && dirty);
        }

        [Fact]
        public void NewObjectChecksTheDefaultListenersOnly()
        {
            AWPISHttpSocketConfiguration configuration = CreateConfiguration("admin", "secret");
            configuration.NewObject = true;
            AWPISHttpSocketConfigurationControl control = CreateControl(configuration);
            // With NewObject set, SetAsNewObject is expected to check exactly the clients whose
            // DefaultListener is true, so only defaultClient ends up in Listeners.
            control.SetAsNewObject();
            Assert.Equal(new[] { defaultClient.UniqueId },
                ((AWPISHttpSocketConfiguration)control.GetConfigurationFromControl()).Listeners.ConvertAll(listener => listener.UniqueId));
        }

        [Fact]
        public void ValidateRequiresUserNameThenPassword()
        {
            // Both entries are empty here, yet the message names the user name, which shows that
            // the user name is checked before the password.
            Assert.Equal("Please enter a user name.",
                Assert.Throws<EventsHelperPassThroughException>(() => CreateControl(CreateConfiguration("", "")).Validate()).Message);
            Assert.Equal("Please enter a password.",
                Assert.Throws<EventsHelperPassThroughException>(() => CreateControl(CreateConfiguration("admin", "")).Validate()).Message);
            // With both entries filled, Validate must not throw.
            CreateControl(CreateConfiguration("admin", "secret")).Validate();
        }

        [Fact]
        public void PortAndReconnectBoxesTakeDigitsOnly()
        {
            AWPISHttpSocketConfigurationControl control = CreateControl(CreateConfiguration("admin", "secret"));
            // OnKeyPress is protected on Control, so it is called by reflection to simulate typing
            // into each box.
            MethodInfo onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (string box in new[] { "numericTextBoxPort", "numericTextBoxReconnectFrequency" })
            {
                KeyPressEventArgs letter = new KeyPressEventArgs('x');
                KeyPressEventArgs digit = new KeyPressEventArgs('7');
                KeyPressEventArgs backspace = new KeyPressEventArgs('\b');
                foreach (KeyPressEventArgs keyPress in new[] { letter, digit, backspace })
                {
                    onKeyPress.Invoke(Field<Control>(control, box), new object[] { keyPress });
                }
                // Handled true means the key is swallowed: the letter is rejected, while the digit
                // and backspace pass through to the box.
                Assert.Equal(new[] { true, false, false }, new[] { letter.Handled, digit.Handled, backspace.Handled });
            }
        }

        [Fact]
        public void TestButtonHandsTheEnteredSettingsToTheHost()
        {
            AWPISHttpSocketConfigurationControl control = CreateControl(CreateConfiguration("admin", "secret"));
            TestSettings testSettings = null;
            // The handler runs synchronously during PerformClick, so testSettings is set by the
            // time the asserts run.
            control.OnTestSettingsEvent += (sender, e) => testSettings = (TestSettings)e.TestSettings;
            control.EnableTestButton(true);
            Field<Button>(control, "buttonTestServer").PerformClick();

            Assert.Equal(new object[] { "localhost", 18081, "admin", "secret" },
                new object[] { testSettings.ServerConfiguration.HostNameOrAddress, testSettings.ServerConfiguration.Port,
                    testSettings.ServerConfiguration.UserName, testSettings.ServerConfiguration.Password });
            Assert.Equal("Server", testSettings.Configuration.Name);
            // The control is expected to disable itself while a test runs; the host's
            // OnTestSettings re-enables it when the validation status arrives.
            Assert.False(control.Enabled);
        }

        [Fact]
        public void TestButtonNeedsHostAndPort()
        {
            AWPISHttpSocketConfiguration configuration = CreateConfiguration("admin", "secret");
            configuration.HostNameOrAddress = "";
            AWPISHttpSocketConfigurationControl control = CreateControl(configuration);
            // EnableTestButton(true) is not enough on its own: with an empty host name the button
            // is expected to stay disabled.
            control.EnableTestButton(true);
            Assert.False(Field<Button>(control, "buttonTestServer").Enabled);
        }

        [Fact]
        public void SplitterPositionIsKeptForTheNextControl()
        {
            AWPISHttpSocketConfigurationControl first = CreateControl(CreateConfiguration("admin", "secret"));
            // CreateControl forces the window handle to be created, so the splitter has real
            // bounds before its distance is set.
            first.CreateControl();
            // Picks 91 when the distance is already 90, so the value set here always differs from
            // the current one and the later match cannot be a coincidence.
            int distance = Field<SplitContainer>(first, "splitContainer").SplitterDistance == 90 ? 91 : 90;
            Field<SplitContainer>(first, "splitContainer").SplitterDistance = distance;

            AWPISHttpSocketConfigurationControl second = CreateControl(CreateConfiguration("admin", "secret"));
            second.CreateControl();
            // A second, independent control must start with the distance set on the first, so the
            // position is kept across instances.
            Assert.Equal(distance, Field<SplitContainer>(second, "splitContainer").SplitterDistance);
        }

        #endregion

        #region Configuration

        [Fact]
        public void ValidateUserReportsTheServersAnswer()
        {
            string usersFile = Path.GetTempFileName();
            File.WriteAllLines(usersFile, new[] { "admin:secret:ReceiveAlerts,UpdateService", "operator:op:ReceiveAlerts", "guest:guest" });
            ActiveAlertServer.ActiveAlertServer server = new ActiveAlertServer.ActiveAlertServer(0, usersFile);
            // Starting a listener on port 0 reserves a free port, and stopping it at once leaves
            // that port with nothing listening, so a connection to it is refused.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int closedPort = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            try
            {
                Assert.Equal(ServerValidationStatus.ValidationSuccess, Validate(server.Port, "admin", "secret"));
                Assert.Equal(ServerValidationStatus.UserAccess, Validate(server.Port, "operator", "op"));
                Assert.Equal(ServerValidationStatus.Denied, Validate(server.Port, "guest", "guest"));
                // A wrong password gets LOGIN FAILED, and the refused connection gets an exception
                // message; both reach OnLoginFailed and give Failure.
                Assert.Equal(ServerValidationStatus.Failure, Validate(server.Port, "admin", "wrong"));
                Assert.Equal(ServerValidationStatus.Failure, Validate(closedPort, "admin", "secret"));
            }
            finally
            {
                server.Stop();
                File.Delete(usersFile);
            }
        }

        private static ServerValidationStatus Validate(int port, string userName, string password)
        {
            // The configuration's own user name and password are left empty; only the
            // UserCredentials passed to ValidateUser are expected to reach the server.
            AWPISHttpSocketConfiguration configuration = CreateConfiguration("", "");
            configuration.HostNameOrAddress = "localhost";
            configuration.Port = port;
            BlockingCollection<ServerValidationEventArgs> answers = new BlockingCollection<ServerValidationEventArgs>();
            configuration.OnReceivedServerValidationStatus += (sender, e) => answers.Add(e);
            configuration.ValidateUser(new UserCredentials(userName, password));
            ServerValidationEventArgs answer;
            // Waits up to 10000 ms, because the login runs on a pool thread and the status arrives
            // asynchronously.
            Assert.True(answers.TryTake(out answer, 10000));
            Assert.Equal("Server", answer.Name);
            return answer.Status;
        }

        [Fact]
        public void XmlRoundTripKeepsTheConfiguration()
        {
            AWPISHttpSocketConfiguration configuration = CreateConfiguration("admin", "secret");
            configuration.Listeners = new List<Listener> { new Listener(defaultClient.UniqueId) };
            configuration.ResultsStream.Channel = 3;
            // Uses the same kind of XmlSerializer that the host builds for the type marked as a
            // server configuration.
            XmlSerializer serializer = new XmlSerializer(typeof(AWPISHttpSocketConfiguration));
            StringWriter xml = new StringWriter();
            serializer.Serialize(xml, configuration);
            AWPISHttpSocketConfiguration result = (AWPISHttpSocketConfiguration)serializer.Deserialize(new StringReader(xml.ToString()));

            Assert.Equal(new object[] { configuration.UniqueId, "Server", "localhost", 18081, "admin", "secret", 3, defaultClient.UniqueId },
                new object[] { result.UniqueId, result.Name, result.HostNameOrAddress, result.Port, result.Username,
                    result.Password, result.ResultsStream.Channel, result.Listeners[0].UniqueId });
        }

        [Fact]
        public void ReconnectFrequencyIsHeldWithinThirtyAndThreeHundredSeconds()
        {
            AWPISHttpSocketConfiguration configuration = new AWPISHttpSocketConfiguration();
            // 5 is expected to be raised to the lower bound of 30, and 3000 cut to the upper bound
            // of 300.
            configuration.ServerReconnectFrequencySeconds = 5;
            Assert.Equal(30, configuration.ServerReconnectFrequencySeconds);
            configuration.ServerReconnectFrequencySeconds = 3000;
            Assert.Equal(300, configuration.ServerReconnectFrequencySeconds);
        }

        [Fact]
        public void CloneIsDeepAndDeletePasswordsHidesThePassword()
        {
            AWPISHttpSocketConfiguration configuration = CreateConfiguration("admin", "secret");
            configuration.ResultsStream.Channel = 2;
            AWPISHttpSocketConfiguration clone = (AWPISHttpSocketConfiguration)configuration.Clone();
            // Changing the clone's channel must leave the original at 2, so ResultsStream must be
            // copied rather than shared.
            clone.ResultsStream.Channel = 5;
            // Only the clone's password is replaced with the placeholder; the original must still
            // hold "secret".
            clone.DeletePasswords();

            Assert.Equal(new object[] { configuration.UniqueId, "Server", "admin", 2, "secret", "HIDDEN PASSWORD" },
                new object[] { clone.UniqueId, clone.Name, clone.Username, configuration.ResultsStream.Channel,
                    configuration.Password, clone.Password });
        }

        #endregion
    }
}
