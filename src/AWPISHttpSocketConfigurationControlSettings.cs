/*
 * Persists a per-user split container distance, defaulting to 75, through the settings indexer of
 * the CommonControlSettings base.
 */
using System.Configuration;
using SelvoVan.CommonControls;

namespace SelvoVan.AWPISHttpSocket.AWPISHttpSocketConfiguration
{
  class AWPISHttpSocketConfigurationControlSettings :
    CommonControlSettings
  {
    [UserScopedSetting]
    [DefaultSettingValue("75")]
    public int SplitContainerDistance
    {
      get { return ((int)(this["SplitContainerDistance"])); }
      set { this["SplitContainerDistance"] = value; }
    }
  }
}
