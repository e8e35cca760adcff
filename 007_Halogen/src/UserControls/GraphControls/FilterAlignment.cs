/*
 * Enumerates filter alignment choices: OFF_WIRE, then LWR, BW and BES variants suffixed with
 * numbers from 12 to 48, and finally FIRST_ORDER.
 */
using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    public enum FilterAlignment
    {
        OFF_WIRE,
        LWR12,
        LWR24,
        LWR36,
        LWR48,
        BW12,
        BW18,
        BW24,
        BW30,
        BW36,
        BW42,
        BW48,
        BES12,
        BES18,
        BES24,
        BES30,
        BES36,
        BES42,
        BES48,
        FIRST_ORDER
    }
}
