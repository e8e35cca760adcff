using Elsalix.VelveTia.Utilities;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The parametric EQ of a paging station: a fixed set of bands between a low cut and a high cut
    /// </summary>
    [System.Serializable]
    public class BlockPagingStationPEQ : BlockMultiBand
    {
        #region Constants

        private const string COMPONENT = "Model";
        private const string CLASSNAME = "BlockPagingStationPEQ";

        /// <summary>
        /// The centre frequencies of the bands a new paging station EQ gets
        /// </summary>
        private static readonly float[] BAND_FREQUENCIES = { 250, 1000, 4000 };

        /// <summary>
        /// The band parameters' index (GroupingRuleID 3 rows)
        /// </summary>
        private const int BAND_FREQUENCY_INDEX = 0;

        #endregion

        internal BlockPagingStationPEQ(ConfigManager configManager, MSG.Block message, Block parentBlock)
            : base(configManager, message, parentBlock)
        {
            /* A new block comes with one band; the file of a read one holds them all. */
            if (Bands.Count == 1 && !configManager.IsReading)
            {
                Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "BlockPagingStationPEQ", Name, BAND_FREQUENCIES.Length + " bands");
                for (int band = Bands.Count; band < BAND_FREQUENCIES.Length; band++)
                    AddBand();
                for (int band = 0; band < Bands.Count && band < BAND_FREQUENCIES.Length; band++)
                {
                    Parameter frequency = Bands[band][BAND_FREQUENCY_INDEX];
                    if (frequency != null)
                        frequency.RealValue = BAND_FREQUENCIES[band];
                }
            }
        }
    }
}
