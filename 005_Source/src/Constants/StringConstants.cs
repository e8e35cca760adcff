/*
 * Folder names, the default label file name and extension, and display texts for channels and
 * filters.
 */
namespace Elsalix.Rooster.ViewModel.Constants
{
	public static class StringConstants
	{
		public const string CONFIG_STORAGE_FOLDER = "Halogen Configs";
		public const string LABEL_STORAGE_FOLDER = "Halogen Labels";

		public const string LABEL_DEFAULT_NAME = "DeviceLabels";
		/// <summary>
		/// The extension has no leading dot.
		/// </summary>
		public const string DEVICE_LABELS_EXT = "pdf";

		/// <summary>
		/// Composite format with two placeholders: string.Format(CHANNEL_LABEL_FORMAT, "Mic", 3)
		/// gives "Mic: 3".
		/// </summary>
		public const string CHANNEL_LABEL_FORMAT = "{0}: {1}";
		public const string CHANNEL_LABEL_MIC = "Mic";
		public const string CHANNEL_LABEL_LINE = "Line";
		public const string CHANNEL_LABEL_MICLINE = "Mic/Line";
		public const string CHANNEL_LABEL_AES3 = "AES3";
		public const string CHANNEL_LABEL_AUX = "Aux";
		public const string CHANNEL_LABEL_USB = "USB";

		/// <summary>
		/// Takes one argument: string.Format(FILTER_PEQ_NAME, 2) gives "Filter 2".
		/// </summary>
		public const string FILTER_PEQ_NAME = "Filter {0}";
		public const string FILTER_CUT_LOW_NAME = "Low-cut";
		public const string FILTER_CUT_HIGH_NAME = "High-cut";
	}
}
