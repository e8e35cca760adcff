using System.Linq;
using System.Xml.Serialization;

namespace Elsalix.Rooster.ViewModel.Constants
{
    /// <summary>
    /// Shared string keys for drag-and-drop and clipboard data formats, plus limits for peak meter
    /// hold and backlight timeout.
    /// </summary>
    public static class DataConstants
    {
        /// <summary>
        /// DataFormat name to Drag and Drop a Hardware Device in the Toolbox
        /// </summary>
        public const string DND_HW_PALETTE = "HardwarePalette";

        /// <summary>
        /// DataFormat name to Drag and Drop a Hardware Device in the Workspace
        /// </summary>
        public const string DND_HW_WORKSPACE = "HardwareWorkspace";  

        /// <summary>
        /// DataFormat name to Drag and Drop a Processing IO Block in the Toolbox
        /// </summary>
        public const string DND_PROC_PALETTE_IO = "ProcessingPalette_IOBlocks";

        /// <summary>
        /// DataFormat name to Drag and Drop a Processing DSP Block in the Toolbox
        /// </summary>
        public const string DND_PROC_PALETTE_DSP = "ProcessingPalette_DSPBlocks";

        /// <summary>
        /// DataFormat name to Drag and Drop a Controllable Parameter from a Block's Parameters
        /// </summary>
        public const string DND_CONTROLLABLE = "Controllable Parameter";

        /// <summary>
        /// DataFormat name to Drag and Drop a Processing Block to create a Node
        /// </summary>
        public const string DND_BLOCK = "Block";

        /// <summary>
        /// DataFormat name to Drag and Drop a Processing Link to create a connection between two Block Links
        /// </summary>
        public const string DND_LINK = "Link";

        /// <summary>
        /// DataFormat name to Drag and Drop a Processing Control to create a hyperlink to a Pop-Up Window
        /// </summary>
        public const string DND_CONTROL = "Control";

		public const string DND_ROOM_PALETTE = "RoomCombine_ROOM_Palette";

		public const string DND_WALL_PALETTE = "RoomCombine_WALL_Palette";

        /// <summary>
        /// The CLIP_ names are only prefixes. The clipboard format is the prefix with the
        /// application version appended by the getters below.
        /// </summary>
        public const string CLIP_HW_DEVICE = "HardwareDevice";

        public const string CLIP_PROC_BLOCK = "ProcessingBlock";

        public const string CLIP_PROC_WIRE = "ProcessingWire";

        public const string CLIP_PROC_MULTI = "ProcessingMulti";

        /// <summary>
        /// Appending ApplicationVersion keys clipboard data to the running version, so data copied
        /// under another version uses a different format name and will not match here.
        /// </summary>
        public static string GetDataFormat_Clip_Device()
        {
            return CLIP_HW_DEVICE + VMLocator.MainStatic.ApplicationVersion;
        }

        public static string GetDataFormat_Clip_Processing_Block()
        {
            return CLIP_PROC_BLOCK + VMLocator.MainStatic.ApplicationVersion;
        }

        public static string GetDataFormat_Clip_Processing_Wire()
        {
            return CLIP_PROC_WIRE + VMLocator.MainStatic.ApplicationVersion;
        }

        public static string GetDataFormat_Clip_Processing_Multiple()
        {
            return CLIP_PROC_MULTI + VMLocator.MainStatic.ApplicationVersion;
        }

        //ms hold time per count for peak meter on insert blocks
        public const int PEAK_METER_HOLD_MS_PER_COUNT = 20;
        /// <summary>
        /// The hold time is count times PEAK_METER_HOLD_MS_PER_COUNT, so counts 1 to 101 give 20 ms
        /// to 2020 ms.
        /// </summary>
        public const int PEAK_METER_HOLD_MIN_COUNT = 1;
        public const int PEAK_METER_HOLD_MAX_COUNT = 101;

        //Min/Max Backlight Timout times offering coverable range of use
        public const uint DR_BACKLIGHT_TIMEOUT_MIN = 0; //0 seconds
        public const uint DR_BACKLIGHT_TIMEOUT_MAX = 1000000; //1000000 seconds (rough equivelent of 278 hours backlighting)
    }
}
