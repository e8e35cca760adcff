/*
 * Names the property windows with string constants on a BaseMessenger subclass, grouped as
 * framework, hardware and processing windows, followed by values for actions on whole sets of
 * windows. Most groups pair their opening constants with a constant whose value begins with Close,
 * but the framework group and the resources, meters and rules check group have none. As const
 * fields, the values are fixed into referencing assemblies at compile time.
 */
using System;

namespace Elsalix.Rooster.ViewModel.Messaging
{
  public class PropertyWinMessenger : BaseMessenger
  {
    public const string MSG_WIN_PROPERTY_FRAMEWORK_NOTES = "Notes Window";
    public const string MSG_WIN_PROPERTY_FRAMEWORK_CONFIG_SETTINGS = "Config Settings Window";
    public const string MSG_WIN_PROPERTY_FRAMEWORK_APP_SETTINGS = "App Settings Window";

    /// <summary>
    /// Generate Labels is the one hardware window here without a matching Close constant.
    /// </summary>
    public const string MSG_WIN_PROPERTY_HARDWARE_GENERATE_LABELS = "Generate Labels Window";
    public const string MSG_WIN_PROPERTY_HARDWARE_DEVICE = "Device Window";
    public const string MSG_WIN_PROPERTY_HARDWARE_CLOSE_DEVICE = "Close Device Window";

    /// <summary>
    /// The values here use DSPBlock rather than the word Block from the names.
    /// </summary>
    public const string MSG_WIN_PROPERTY_PROCESSING_BLOCK = "DSPBlock Window";
    public const string MSG_WIN_PROPERTY_PROCESSING_CLOSE_BLOCK = "Close DSPBlock Window";

    public const string MSG_WIN_PROPERTY_PROCESSING_HARDWARE_CONTROL = "Hardware Control Window";
    public const string MSG_WIN_PROPERTY_PROCESSING_CLOSE_HARDWARE_CONTROL = "Close Hardware Control Window";

    /// <summary>
    /// The three preset windows share the single CLOSE_PRESET constant.
    /// </summary>
    public const string MSG_WIN_PROPERTY_PROCESSING_PRESETS_ALL = "All Presets Window";
    public const string MSG_WIN_PROPERTY_PROCESSING_PRESET = "Individual Preset Window";
    public const string MSG_WIN_PROPERTY_PROCESSING_PRESET_REFS = "Preset References Window";
    public const string MSG_WIN_PROPERTY_PROCESSING_CLOSE_PRESET = "Close Preset Window";

    /// <summary>
    /// Six link constants, covering all links, the four link kinds and references, share one
    /// CLOSE_LINK constant.
    /// </summary>
    public const string MSG_WIN_PROPERTY_PROCESSING_LINKS_ALL = "All Links Window";
    public const string MSG_WIN_PROPERTY_PROCESSING_LINK_BOOL = "Boolean Link Window";
    public const string MSG_WIN_PROPERTY_PROCESSING_LINK_COMMAND = "Command Link Window";
    public const string MSG_WIN_PROPERTY_PROCESSING_LINK_LEVEL = "Level Link Window";
    public const string MSG_WIN_PROPERTY_PROCESSING_LINK_SELECTOR = "Selector Link Window";
    public const string MSG_WIN_PROPERTY_PROCESSING_LINK_REFS = "Link References Window";
    public const string MSG_WIN_PROPERTY_PROCESSING_CLOSE_LINK = "Close Link Window";
    
    public const string MSG_WIN_PROPERTY_PROCESSING_PAGINGMANAGER = "Paging Manager Window";
    public const string MSG_WIN_PROPERTY_PROCESSING_CLOSE_PAGINGMANAGER = "Close Paging Manager Window";

    public const string MSG_WIN_PROPERTY_PROCESSING_RESOURCES = "Resources Window";
    public const string MSG_WIN_PROPERTY_PROCESSING_METERS = "Meters Window";
    public const string MSG_WIN_PROPERTY_PROCESSING_RULESCHECK = "Rules Check Window";

    /// <summary>
    /// These values name actions on whole sets of property windows: showing hidden hardware or
    /// processing windows, hiding by kind or all, closing all, and reactivating meters, and none
    /// names a single window.
    /// </summary>
    public const string MSG_WIN_PROPERTY_SHOWHIDDENHARDWAREPROPERTIES = "Show All Hidden Hardware Property Windows";
    public const string MSG_WIN_PROPERTY_SHOWHIDDENPROCESSINGPROPERTIES  = "Show All Hidden Processing Property Windows";
    public const string MSG_WIN_PROPERTY_HIDEALLHARDWAREPROPERTIES       = "Hide All Hardware Property Windows";
    public const string MSG_WIN_PROPERTY_HIDEALLPROCESSINGPROPERTIES     = "Hide All Processing Property Windows";
    public const string MSG_WIN_PROPERTY_HIDEALLPROPERTIES               = "Hide All Property Windows";
    public const string MSG_WIN_PROPERTY_CLOSEALLPROPERTIES              = "Close All Property Windows";
    public const string MSG_WIN_PROPERTY_REACTIVATEALLPROPERTYDIALOGMETERS = "Reactivate Meters for all Property Windows";
  }
}
