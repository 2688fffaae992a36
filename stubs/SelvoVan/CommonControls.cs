// Stand-in for the maker's library SelvoVan.CommonControls: the members that the plug-in and the host call.
using System;
using System.Configuration;
using System.Windows.Forms;

namespace SelvoVan.CommonControls
{
    /// <summary>
    /// Handles a change of the settings that a control edits.
    /// </summary>
    public delegate void SettingsChangedEvent(object sender, SettingsChangedEventArgs e);

    /// <summary>
    /// The data of a change of the settings that a control edits.
    /// </summary>
    public class SettingsChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates a new instance of the SettingsChangedEventArgs.
        /// </summary>
        /// <param name="dirty">Whether the settings now differ from the saved ones.</param>
        public SettingsChangedEventArgs(bool dirty)
        {
            this.dirty = dirty;
        }

        /// <summary>
        /// Whether the settings now differ from the saved ones.
        /// </summary>
        public bool Dirty
        {
            get { return dirty; }
        }

        private bool dirty;
    }

    /// <summary>
    /// A control that reports the changes of the settings it edits.
    /// </summary>
    public interface ISettingsChangeSourceControl
    {
        event SettingsChangedEvent OnSettingsChanged;
    }

    /// <summary>
    /// The user settings of a control, kept apart per control by the SettingsKey.
    /// </summary>
    public class CommonControlSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// Loads the values stored under the SettingsKey of the control.
        /// </summary>
        /// <param name="control">The control whose settings these are.</param>
        public void BindSettings(Control control)
        {
            Reload();
        }
    }

    /// <summary>
    /// A text box for a whole number.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        /// <summary>
        /// The number in the box, held within MinValue and MaxValue where MaxValue is greater than MinValue;
        /// int.MinValue for an empty box.
        /// </summary>
        public int Value
        {
            get
            {
                int value;
                if (!int.TryParse(Text, out value))
                {
                    return int.MinValue;
                }

                return MaxValue > MinValue ? Math.Min(Math.Max(value, MinValue), MaxValue) : value;
            }
            set { Text = value == int.MinValue ? String.Empty : value.ToString(); }
        }

        /// <summary>
        /// The lowest value of the range.
        /// </summary>
        public int MinValue { get; set; }

        /// <summary>
        /// The highest value of the range.
        /// </summary>
        public int MaxValue { get; set; }
    }
}
