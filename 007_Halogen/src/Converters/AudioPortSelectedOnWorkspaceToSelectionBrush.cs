/*
 * Picks the highlight brush for an audio port that is selected on the workspace, from a single
 * boolean.
 */
using System;
using System.Windows.Media;

using Elsalix.BridaNix.Converters;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.View.Converters
{
    public class AudioPortSelectedOnWorkspaceToSelectionBrush : ValueConverterBase<AudioPortSelectedOnWorkspaceToSelectionBrush> 
    {
        public override object DoConvert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // The transparent brush is the default, so an unselected port shows no highlight; true
            // swaps in the Selection_TransShaded brush.
            Brush selBrush = (Brush) RH.Get("RFUI.Brush.Transparent");

            bool IsSel = (bool)value;
            if (IsSel)
            {
                selBrush = (Brush)RH.Get("RFUI.Brush.Selection_TransShaded");
            }

            return selBrush;
        }

    }
}
