/*
 * Edits one HTTP socket server entry: host, port, credentials, reconnect frequency, alarm and
 * key-frame flags, and a checked list of listener client configurations. The embedded
 * serverConfigurationControl holds the identity fields. GetConfigurationFromControl merges those
 * with this control's fields into a new AWPISHttpSocketConfiguration, and
 * SetControlFromConfiguration loads one back the other way. Field edits are reported through
 * OnSettingsChanged via EventsHelper.FireAsync, while the test button raises OnTestSettingsEvent
 * via EventsHelper.Fire. Call SetClientListFromConfiguration before SetControlFromConfiguration,
 * because saved listeners are re-checked only by matching items already in the list. The splitter
 * position is persisted through controlSettings, which is bound in OnCreateControl.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using SelvoVan.ActiveAlertUserManagement;
using SelvoVan.AWPIConfiguration.AWPIBaseConfiguration;
using SelvoVan.AWPIConfiguration.AWPIClientConfiguration;
using SelvoVan.AWPIConfiguration.AWPIServerConfiguration;
using SelvoVan.CommonClasses;
using SelvoVan.CommonControls;

namespace SelvoVan.AWPISHttpSocket.AWPISHttpSocketConfiguration
{
    public partial class AWPISHttpSocketConfigurationControl : UserControl, IConfigurationControl, ISettingsChangeSourceControl, IControlWithClientList, ITestableControl
    {
        #region Private Members

        /// <summary>
        /// Copied from the loaded configuration in SetControlFromConfiguration. SetAsNewObject acts
        /// only when it is true.
        /// </summary>
        private bool newObject;

        /// <summary>
        /// Stores the splitter distance under a key equal to the control's Name, which is assigned
        /// in OnCreateControl, so Name must be set before the control is created.
        /// </summary>
        private AWPISHttpSocketConfigurationControlSettings controlSettings = new AWPISHttpSocketConfigurationControlSettings();

        /// <summary>
        /// Kept as a field so that UpdateControlFromSettings can attach it only after the stored
        /// distance has been restored.
        /// </summary>
        private SplitterEventHandler splitterMovedEventHandler;

        #endregion


        #region Constructors

        public AWPISHttpSocketConfigurationControl()
        {
            InitializeComponent();
            DoubleBuffered = true;
            //Create the event handler for the splitter, but don't use it right away
            //we don't want any events from within the create control to bubble up.
            splitterMovedEventHandler = new SplitterEventHandler(OnSplitterMoved);
            // Changes from the embedded server control are passed upward with their own dirty
            // flag.
            serverConfigurationControl.OnSettingsChanged += OnServerConfigurationSettingsChanged;
        }

        #endregion


        #region Event Patterns

        private SettingsChangedEvent SettingsChangedHandlers;

        public event SettingsChangedEvent OnSettingsChanged
        {
            add { SettingsChangedHandlers += new SettingsChangedEvent(value); }
            remove { SettingsChangedHandlers -= new SettingsChangedEvent(value); }
        }


        private TestSettingsEvent TestSettingsHandlers;

        public event TestSettingsEvent OnTestSettingsEvent
        {
            add { TestSettingsHandlers += new TestSettingsEvent(value); }
            remove { TestSettingsHandlers -= new TestSettingsEvent(value); }
        }

        #endregion


        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            controlSettings.SettingsKey = Name;
            // Settings must be bound before UpdateControlFromSettings reads
            // SplitContainerDistance.
            controlSettings.BindSettings(this);
            UpdateControlFromSettings();
        }

        /// <summary>
        /// Called only from SetAsNewObject. Every list item is cast to AWPIClientConfiguration, so
        /// an item of another type throws InvalidCastException. This only adds checks and never
        /// clears existing ones.
        /// </summary>
        private void SelectAllDefaultListeners()
        {
            //Select default listeners
            for (int i = 0; i < checkedListBoxListeners.Items.Count; i++)
            {
                if (((AWPIClientConfiguration)checkedListBoxListeners.Items[i]).DefaultListener)
                {
                    checkedListBoxListeners.SetItemChecked(i, true);
                }
            }
        }

        private void UpdateControlFromSettings()
        {
            // Assigning the distance before subscribing keeps this restore from immediately saving
            // itself back.
            splitContainer.SplitterDistance = controlSettings.SplitContainerDistance;
            splitContainer.SplitterMoved += splitterMovedEventHandler;
        }

        private void UpdateSettingsFromControl()
        {
            controlSettings.SplitContainerDistance = splitContainer.SplitterDistance;
            // Runs on every splitter move, so each drag writes the settings.
            controlSettings.Save();
        }

        private void OnServerConfigurationSettingsChanged(object sender, SettingsChangedEventArgs e)
        {
            FireOnSettingsChanged(sender, e.Dirty);
        }

        private void textBoxPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Char.IsNumber admits digits, and Char.IsControl lets backspace and similar keys
            // through. A typed '-' or '.' is swallowed, so negative or fractional values can't be
            // keyed in.
            if (!IsNumericOrNavigation(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void textBoxReconnectDelay_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!IsNumericOrNavigation(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private bool IsNumericOrNavigation(char keyChar)
        {
            return Char.IsNumber(keyChar) || Char.IsControl(keyChar);
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            // Every user-editable field reports itself as dirty.
            FireOnSettingsChanged(sender, true);
        }

        private void FireOnSettingsChanged(object sender, bool dirty)
        {
            // A new SettingsChangedEventArgs is built for each call and carries only the dirty
            // flag.
            EventsHelper.FireAsync(SettingsChangedHandlers, sender, new SettingsChangedEventArgs(dirty));
        }

        private void buttonTestServer_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // The whole control is disabled before the test is raised. Nothing in this method
            // re-enables it.
            Enabled = false;

            // The test uses the current unsaved field values with the encoding fixed to UTF8,
            // alongside the full configuration from GetConfigurationFromControl.
            ServerConfiguration serverConfiguration = new ServerConfiguration(textBoxHostNameOrAddress.Text, numericTextBoxPort.Value,
                Encoding.UTF8, textBoxUserName.Text, textBoxPassword.Text);

            TestSettings testSettings = new TestSettings(serverConfiguration, GetConfigurationFromControl());

            EventsHelper.Fire(TestSettingsHandlers, this, new TestSettingsEventArgs(testSettings));
        }

        private void OnHostChanged(object sender, EventArgs e)
        {
            OnValueChanged(sender, e);
        }

        private void OnPortChanged(object sender, EventArgs e)
        {
            OnValueChanged(sender, e);
        }


        #region IConfigurationControl Members

        public AWPIBaseConfiguration GetConfigurationFromControl()
        {
            // Only UniqueId, Name and ObjectLibraryDirectory are taken from the embedded control's
            // result.
            AWPIBaseConfiguration serverConfig = serverConfigurationControl.GetConfigurationFromControl();

            AWPISHttpSocketConfiguration awpiSHttpSocketConfiguration = new AWPISHttpSocketConfiguration();
            awpiSHttpSocketConfiguration.UniqueId = serverConfig.UniqueId;
            awpiSHttpSocketConfiguration.Name = serverConfig.Name;
            awpiSHttpSocketConfiguration.ObjectLibraryDirectory = serverConfig.ObjectLibraryDirectory;

            awpiSHttpSocketConfiguration.HostNameOrAddress = textBoxHostNameOrAddress.Text;
            // The keep-alive timeout is fixed at 10 seconds and has no field on the form.
            awpiSHttpSocketConfiguration.KeepAliveTimeoutSeconds = 10;
            awpiSHttpSocketConfiguration.Password = textBoxPassword.Text;
            awpiSHttpSocketConfiguration.Port = numericTextBoxPort.Value;
            awpiSHttpSocketConfiguration.ServerReconnectFrequencySeconds = numericTextBoxReconnectFrequency.Value;
            awpiSHttpSocketConfiguration.Username = textBoxUserName.Text;
            awpiSHttpSocketConfiguration.ResultsStream.Alarms = checkBoxAlarmsOnly.Checked;
            awpiSHttpSocketConfiguration.ResultsStream.KeyFrames= checkBoxShowKeyFrames.Checked;
            awpiSHttpSocketConfiguration.ResultsStream.Channel = -1; //Always set to -1 for a server configuration
            // Output is always marked as not new, whatever was loaded.
            awpiSHttpSocketConfiguration.NewObject = false;

            //Retrieve all our checked Listener's AWPIBaseConfigurations and place their UniqueIds into the Listeners property
            awpiSHttpSocketConfiguration.Listeners = new List<Listener>();
            // Only each checked item's UniqueId is kept, in list order. For items A, B and C with
            // A and C checked, the result is two Listeners holding A's and C's ids.
            foreach (AWPIBaseConfiguration listenerConfiguration in checkedListBoxListeners.CheckedItems)
            {
                awpiSHttpSocketConfiguration.Listeners.Add(new Listener(listenerConfiguration.UniqueId));
            }

            return awpiSHttpSocketConfiguration;
        }

        public void SetControlFromConfiguration(AWPIBaseConfiguration awpiBaseConfiguration)
        {
            // Calls from other threads are marshalled to the UI thread with Invoke, which blocks
            // until the load finishes.
            if (this.InvokeRequired)
            {
                this.Invoke(new SetControlFromConfigurationDelegate(SetControlFromConfiguration), awpiBaseConfiguration);
            }
            else
            {
                AWPISHttpSocketConfiguration awpiSHttpSocketConfiguration = awpiBaseConfiguration as AWPISHttpSocketConfiguration;
                // Any other configuration type is ignored, and the fields keep their current
                // values.
                if (awpiSHttpSocketConfiguration != null)
                {
                    //Load the serverConfigurationControl
                    serverConfigurationControl.SetControlFromConfiguration(awpiSHttpSocketConfiguration); //Set the server control from the same object

                    // Text and Checked assignments that change a value raise their TextChanged or
                    // CheckedChanged handlers, so loading itself reports dirty changes.
                    textBoxHostNameOrAddress.Text = awpiSHttpSocketConfiguration.HostNameOrAddress;
                    numericTextBoxPort.Value = awpiSHttpSocketConfiguration.Port;
                    textBoxUserName.Text = awpiSHttpSocketConfiguration.Username;
                    textBoxPassword.Text = awpiSHttpSocketConfiguration.Password;
                    numericTextBoxReconnectFrequency.Value = awpiSHttpSocketConfiguration.ServerReconnectFrequencySeconds;
                    checkBoxAlarmsOnly.Checked = awpiSHttpSocketConfiguration.ResultsStream.Alarms;
                    checkBoxShowKeyFrames.Checked = awpiSHttpSocketConfiguration.ResultsStream.KeyFrames;
                    newObject = awpiSHttpSocketConfiguration.NewObject;


                    //Select all saved listeners
                    if (awpiSHttpSocketConfiguration.Listeners != null)
                    {
                        //Loop through every saved listener
                        foreach (Listener listener in awpiSHttpSocketConfiguration.Listeners)
                        {
                            // Linear search per saved listener, stopping at the first matching
                            // UniqueId. Ids with no matching item are skipped. Already-checked
                            // items are never unchecked, and each new check raises ItemCheck and
                            // so a dirty event.
                            for (int i = 0; i < checkedListBoxListeners.Items.Count; i++)
                            {
                                //Find the list item with this uniqueId
                                if (((AWPIBaseConfiguration)checkedListBoxListeners.Items[i]).UniqueId == listener.UniqueId)
                                {
                                    checkedListBoxListeners.SetItemChecked(i, true);

                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion


        #region IValidatableControl

        /// <summary>
        /// Only user name and password are checked, in that order. The first blank one gets focus
        /// and its message is thrown. Whitespace-only text passes, because the comparison is with
        /// string.Empty.
        /// </summary>
        public void Validate()
        {
            if (textBoxUserName.Text == string.Empty)
            {
                textBoxUserName.Focus();
                throw new EventsHelperPassThroughException(Properties.ResourcesAWPISHttpSocketConfiguration.UserNameBlankMessage);
            }

            if (textBoxPassword.Text == string.Empty)
            {
                textBoxPassword.Focus();
                throw new EventsHelperPassThroughException(Properties.ResourcesAWPISHttpSocketConfiguration.PasswordBlankMessage);
            }
        }

        #endregion


        #region IControlWithClientList Members

        public void SetClientListFromConfiguration(List<AWPIBaseConfiguration> awpiClientConfigurations)
        {
            // Clearing removes every check. The list holds the configuration objects themselves
            // and displays them through their ToString.
            checkedListBoxListeners.Items.Clear();
            if (awpiClientConfigurations != null)
            {
                checkedListBoxListeners.Items.AddRange(awpiClientConfigurations.ToArray());
            }
        }

        #endregion


        private void checkedListBoxListeners_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            OnValueChanged(sender, e);
        }

        private void OnSplitterMoved(object sender, SplitterEventArgs e)
        {
            UpdateSettingsFromControl();
        }

        #region NewObject tracking

        /// <summary>
        /// Acts only if the loaded configuration was new. It pre-checks the default listeners and
        /// reports dirty so that the new entry counts as changed.
        /// </summary>
        public void SetAsNewObject()
        {
            if (newObject)
            {
                SelectAllDefaultListeners();

                FireOnSettingsChanged(this, true);
            }
        }

        public bool NewObject
        {
            get { return newObject; }
        }

        #endregion


        #region ITestableControl Implementation

        /// <summary>
        /// The caller's permission, set by EnableTestButton. It is the third condition for enabling
        /// the button.
        /// </summary>
        private bool configurationViewEnableTestButton = true;
        public void InternalEnableTestButton()
        {
            if (InvokeRequired)
            {
                Invoke(new GenericDelegate(InternalEnableTestButton));
            }
            else
            {
                // For example, host "srv" with port 0 gives a disabled button, as does any empty
                // host. This is recomputed only when called, not on each edit.
                buttonTestServer.Enabled = textBoxHostNameOrAddress.Text != string.Empty && numericTextBoxPort.Value > 0 && configurationViewEnableTestButton;
            }
        }

        public void EnableTestButton(bool enabled)
        {
            configurationViewEnableTestButton = enabled;
            InternalEnableTestButton();
        }

        #endregion
    }
}
