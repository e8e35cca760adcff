using System;
using System.Windows;
using System.Windows.Media;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Prompts;

namespace Elsalix.BridaNix.Converters
{
    /// <summary>
    /// Public Class PromptSeverityToIcon. Inherited from ValueConverterBase.
    /// Convert the severity of prompt to it's corresponded icon.
    /// </summary>
    public class PromptSeverityToIcon : ValueConverterBase<PromptSeverityToIcon>
    {
        #region	Interface

        /// <summary>
        /// Convert.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The switch gives every path an icon, so the returned null here is never reached.
            ImageSource icon = null;

            // The unboxing cast throws if value is null.
            switch ((PROMPT_SEVERITY)value)
            {
                case PROMPT_SEVERITY.Minor:
                    icon = (ImageSource)RH.Get("RFUI.Image.Prompt_Minor");
                    break;

                case PROMPT_SEVERITY.Major:
                    icon = (ImageSource)RH.Get("RFUI.Image.Prompt_Major");
                    break;

                case PROMPT_SEVERITY.Critical:
                    icon = (ImageSource)RH.Get("RFUI.Image.Prompt_Critical");
                    break;

                case PROMPT_SEVERITY.Question:
                    icon = (ImageSource)RH.Get("RFUI.Image.Prompt_Question");
                    break;

                // Values outside the listed cases, including undefined numbers, get the critical
                // icon.
                default:
                    // This is actually the largest severity.
                    icon = (ImageSource)RH.Get("RFUI.Image.Prompt_Critical");
                    break;
            }

            return icon;
        }

        #endregion
    }
}
