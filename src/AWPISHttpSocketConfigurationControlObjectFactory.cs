/*
 * Produces the control for editing an AWPISHttpSocketConfiguration, a new instance of that
 * configuration, its type and its display name. CreateObject returns the editor only for an
 * AWPIServerConfiguration; any other argument, including null, gets a Label carrying a mismatch
 * message instead.
 */
using System;
using System.Windows.Forms;
using SelvoVan.AWPIConfiguration.AWPIConfigurationControls;
using SelvoVan.AWPIConfiguration.AWPIBaseConfiguration;
using SelvoVan.AWPIConfiguration.AWPIServerConfiguration;

namespace SelvoVan.AWPISHttpSocket.AWPISHttpSocketConfiguration
{
  [AWPIConfigurationControlObjectFactory]
  public class AWPISHttpSocketConfigurationControlObjectFactory :
    AWPIConfigurationControlObjectFactory,
    IAWPIServerConfigurationControlObjectFactory
  {
    public override Control CreateObject(AWPIBaseConfiguration awpiBaseConfiguration)
    {
      Control result = null;
      // The test is on AWPIServerConfiguration, so any subtype of it also gets the editor.
      if (awpiBaseConfiguration is AWPIServerConfiguration)
        result = new AWPISHttpSocketConfigurationControl();
      else
      {
        result = new Label();
        result.Text = Properties.ResourcesAWPISHttpSocketConfiguration.
          ConfigurationMismatchMessage;
      }
      return (result);
    }

    public override AWPIBaseConfiguration CreateConfigurationObject()
    {
      return (new AWPISHttpSocketConfiguration());
    }

    public override Type ConfigurationType
    {
      get { return (typeof(AWPISHttpSocketConfiguration)); }
    }

    public override String DisplayName
    {
      get { return (Properties.ResourcesAWPISHttpSocketConfiguration.DisplayName); }
    }

    /// <summary>
    /// Returns the display name, so the factory reads as that text wherever it is turned into a
    /// string.
    /// </summary>
    public override String ToString()
    {
      return (this.DisplayName);
    }
  }
}
