/*
 * Resolves the help topic ID for a processing block by calling
 * ProcessingUtil.GetDspBlockHelpTopicID when the bound value is a Block_VM.
 */
using System;

using Elsalix.BridaNix.Converters;

using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.View.Converters
{
    public class BlockTypeToHelpTopicID : ValueConverterBase<BlockTypeToHelpTopicID>
    {
        public override object DoConvert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // This fallback topic is returned when IsValueValid is false, or when the value is not
            // a Block_VM and the as-cast therefore yields null.
            int helpTopicID = 1298;

            if (IsValueValid)
            {
                Block_VM block = value as Block_VM;

                if (block != null)
                    helpTopicID = ProcessingUtil.GetDspBlockHelpTopicID(block);
            }

            return helpTopicID;
        }

    }
}
