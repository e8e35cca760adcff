/*
 * Maps paging station, scenario, zone and linking state into LED images, status text, enabled
 * flags, visibility and a path shape. Each image or text converter for an enum starts from a
 * default image or text and overwrites it per case, so a value without a case keeps the default.
 * Images come from RH.Get cast to ImageSource, and text comes from SH.Get. The four link-selection
 * multi-converters take a LINK_TYPE and a selected index, and for one link type at most one of
 * them returns Visible. Value-type inputs are unboxed directly, so a null or wrongly typed value
 * throws, while the string inputs accept null.
 */
using System;
using System.Globalization;
using System.Windows.Media;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
    public class PagingStationStatusToImage : ValueConverterBase<PagingStationStatusToImage>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // LED_Off is fetched up front, so a status with no case below still returns an image.
            var image = (ImageSource)RH.Get("RFUI.Image.LED_Off");

            switch ((PAGING_STATION_STATUS)value)
            {
                case PAGING_STATION_STATUS.NONE:
                    image = (ImageSource)RH.Get("RFUI.Image.LED_Off");
                    break;
                // TALKING gives LED_Green, OVERRIDDEN gives LED_Red and CHIMING gives LED_Yellow,
                // parallel to the Talking, Overridden and Chiming text keys in
                // PagingStationStatusToText.
                case PAGING_STATION_STATUS.TALKING:
                    image = (ImageSource)RH.Get("RFUI.Image.LED_Green");
                    break;
                case PAGING_STATION_STATUS.OVERRIDDEN:
                    image = (ImageSource)RH.Get("RFUI.Image.LED_Red");
                    break;
                case PAGING_STATION_STATUS.CHIMING:
                    image = (ImageSource)RH.Get("RFUI.Image.LED_Yellow");
                    break;
            }

            return image;
        }

        #endregion
    }

    public class PagingStationStatusToText : ValueConverterBase<PagingStationStatusToText>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Defaults to the None text, so a status outside the four cases reads the same as
            // NONE.
            var text = SH.Get("String.Paging.Station.Status.None");

            switch ((PAGING_STATION_STATUS)value)
            {
                case PAGING_STATION_STATUS.NONE:
                    text = SH.Get("String.Paging.Station.Status.None");
                    break;
                case PAGING_STATION_STATUS.TALKING:
                    text = SH.Get("String.Paging.Station.Status.Talking");
                    break;
                case PAGING_STATION_STATUS.OVERRIDDEN:
                    text = SH.Get("String.Paging.Station.Status.Overridden");
                    break;
                case PAGING_STATION_STATUS.CHIMING:
                    text = SH.Get("String.Paging.Station.Status.Chiming");
                    break;
            }

            return text;
        }

        #endregion
    }

    public class ScenarioStatusToImage : ValueConverterBase<ScenarioStatusToImage>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The switch has no case for a none state, so anything other than BUSY, CAUTION or
            // READY keeps LED_Off.
            var image = (ImageSource)RH.Get("RFUI.Image.LED_Off");

            switch ((SCENARIO_STATUS)value)
            {
                case SCENARIO_STATUS.BUSY:
                    image = (ImageSource)RH.Get("RFUI.Image.LED_Red");
                    break;
                case SCENARIO_STATUS.CAUTION:
                    image = (ImageSource)RH.Get("RFUI.Image.LED_Yellow");
                    break;
                case SCENARIO_STATUS.READY:
                    image = (ImageSource)RH.Get("RFUI.Image.LED_Green");
                    break;
            }

            return image;
        }
        #endregion
    }

    public class ScenarioStatusToBusyImage : ValueConverterBase<ScenarioStatusToBusyImage>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This converter and the caution and ready converters below each return their colour
            // only for their own status and LED_Off otherwise. For any one status, at most one of
            // the three is coloured; here BUSY gives LED_Red.
            var image = (ImageSource)RH.Get("RFUI.Image.LED_Off");
            if ((SCENARIO_STATUS)value == SCENARIO_STATUS.BUSY)
            {
                image = (ImageSource)RH.Get("RFUI.Image.LED_Red");
            }
            return image;
        }
        #endregion
    }

    public class ScenarioStatusToCautionImage : ValueConverterBase<ScenarioStatusToCautionImage>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var image = (ImageSource)RH.Get("RFUI.Image.LED_Off");
            // Gives LED_Yellow only for CAUTION, and LED_Off for every other status.
            if ((SCENARIO_STATUS)value == SCENARIO_STATUS.CAUTION)
            {
                image = (ImageSource)RH.Get("RFUI.Image.LED_Yellow");
            }
            return image;
        }
        #endregion
    }

    public class ScenarioStatusToReadyImage : ValueConverterBase<ScenarioStatusToReadyImage>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var image = (ImageSource)RH.Get("RFUI.Image.LED_Off");
            // Gives LED_Green only for READY, and LED_Off for every other status.
            if ((SCENARIO_STATUS)value == SCENARIO_STATUS.READY)
            {
                image = (ImageSource)RH.Get("RFUI.Image.LED_Green");
            }
            return image;
        }
        #endregion
    }

    public class ScenarioStatusToText : ValueConverterBase<ScenarioStatusToText>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The switch has no case for a none status, so this None text covers it and any other
            // status outside BUSY, CAUTION and READY.
            var text = SH.Get("String.Paging.Scenario.Status.None");

            switch ((SCENARIO_STATUS)value)
            {
                case SCENARIO_STATUS.BUSY:
                    text = SH.Get("String.Paging.Scenario.Status.Busy");
                    break;
                case SCENARIO_STATUS.CAUTION:
                    text = SH.Get("String.Paging.Scenario.Status.Caution");
                    break;
                case SCENARIO_STATUS.READY:
                    text = SH.Get("String.Paging.Scenario.Status.Ready");
                    break;
            }

            return text;
        }

        #endregion
    }

    public class PagingZoneActiveToImage : ValueConverterBase<PagingZoneActiveToImage>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // True gives LED_Green and false gives LED_Off, with no third state.
            if ((bool)value)
            {
                return (ImageSource)RH.Get("RFUI.Image.LED_Green");
            }

            return (ImageSource)RH.Get("RFUI.Image.LED_Off");
        }

        #endregion
    }

    public class PagingZoneActiveToText : ValueConverterBase<PagingZoneActiveToText>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Uses the same true/false split as the zone image converter, with the Active and Off
            // text keys.
            if ((bool)value)
            {
                return SH.Get("String.Paging.Zone.Status.Active");
            }

            return SH.Get("String.Paging.Zone.Status.Off");
        }

        #endregion
    }

    public class SelectedScenarioIndexToInScenarioEnabled: ValueConverterBase<SelectedScenarioIndexToInScenarioEnabled>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any index of 0 or more enables, and -1 or any lower value disables. The result is a
            // boxed bool.
            if ((int)value > -1)
            {
                return true;
            }

            return false;
        }

        #endregion

    }

    public class SelectedStationIndexToInStationEnabled : ValueConverterBase<SelectedStationIndexToInStationEnabled>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Follows the same rule as the scenario index converter: an index of 0 gives true and
            // -1 gives false.
            if ((int)value > -1)
            {
                return true;
            }

            return false;
        }

        #endregion

    }

    public class CurrentStationNameToLabelText : ValueConverterBase<CurrentStationNameToLabelText>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var name = (string) value;

            // A null name concatenates as empty, leaving the prefix followed by one trailing
            // space.
            return SH.Get("String.Paging.GroupBox.InStation") + " " + name;
        }

        #endregion
    }

    public class CurrentScenarioNameToLabelText : ValueConverterBase<CurrentScenarioNameToLabelText>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var name = (string) value;

            // Built the same way as the station label, so a null name also gives the prefix and a
            // trailing space.
            return SH.Get("String.Paging.GroupBox.InScenario") + " " + name;
        }

        #endregion
    }

    public class SelectedScenarioIndexToVisibility : ValueConverterBase<SelectedScenarioIndexToVisibility>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var index = (int)value;

            // Only exactly -1 collapses. The enabled converters above test > -1, but here an index
            // of -2 would give Visible.
            if (index == -1)
            {
                return System.Windows.Visibility.Collapsed;
            }
            return System.Windows.Visibility.Visible; 
        }

        #endregion
    }

    public class ListViewHeightToPathGeometry : ValueConverterBase<ListViewHeightToPathGeometry>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double height = (double)value;
            // The outline is 42 units wide, with a point sticking out to the left by half that
            // width. Only the height follows the bound value.
            double cornersizes = 42;

            var lines = new System.Collections.Generic.List<System.Windows.Media.LineSegment>();

            // Each segment passes true for isStroked, so every edge, including the two edges of
            // the left point, is drawn when the geometry is stroked.
            lines.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(cornersizes, 0.0), true));
            lines.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(cornersizes, height), true));
            lines.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(0.0, height), true));
            // cornersizes / -2 is -21, so the left edge comes to a point at (-21, height/2). For a
            // height of 100 the outline runs (0,0), (42,0), (42,100), (0,100), (-21,50) and back
            // to (0,0).
            lines.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(cornersizes/-2, height/2), true));
            lines.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(0.0, 0.0), true));
            // The figure starts at (0,0), the same point the last segment returns to, and is
            // marked closed.
            var path = new System.Windows.Media.PathFigure(new System.Windows.Point(0,0), lines, true);
            var geom = new System.Windows.Media.PathGeometry(new System.Collections.Generic.List<System.Windows.Media.PathFigure>() { path });
            return geom;
        }

        #endregion
    }
    

    class LinkSelectionsToLevelVisibilityCollapsed : MultiValueConverterBase<LinkSelectionsToLevelVisibilityCollapsed>
    {
        #region Implementation

        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            // value[0] is the link type and value[1] is a selection index. Both must already hold
            // a LINK_TYPE and an int, because any other entry, such as
            // DependencyProperty.UnsetValue, fails the cast.
            var linkType = (LINK_TYPE)value[0];
            var selectIndex = (int)value[1];

            // Returns Visible only for the LEVEL link type with an index of 0 or more. For
            // example, LEVEL with -1 gives Collapsed, and so does SELECT with 2.
            if (linkType != LINK_TYPE.LEVEL)
            {
                return System.Windows.Visibility.Collapsed;
            }

            if (selectIndex < 0)
            {
                return System.Windows.Visibility.Collapsed;
            }

            return System.Windows.Visibility.Visible;
        }

        #endregion
    }

    class LinkAndParticipantSettingsToMasterRadioEnable : MultiValueConverterBase<LinkAndParticipantSettingsToMasterRadioEnable>
    {
        #region Implementation

        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns true only when both flags are false, so either flag being set disables.
            var isLocked = (bool)value[0];
            var isSelected = (bool)value[1];

            if (isLocked == true || isSelected == true)
            {
                return false;
            }
            
            return true;
        }

        #endregion
    }

    class LinkSelectionsToSelectVisibilityCollapsed : MultiValueConverterBase<LinkSelectionsToSelectVisibilityCollapsed>
    {
        #region Implementation

        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            var linkType = (LINK_TYPE)value[0];
            var selectIndex = (int)value[1];

            // Runs the same test as the level converter but for SELECT. Because each converter
            // checks a different type, a given link type makes at most one of the four
            // link-selection converters return Visible.
            if (linkType != LINK_TYPE.SELECT)
            {
                return System.Windows.Visibility.Collapsed;
            }

            if (selectIndex < 0)
            {
                return System.Windows.Visibility.Collapsed;
            }

            return System.Windows.Visibility.Visible;
        }

        #endregion
    }

    class LinkSelectionsToCommandVisibilityCollapsed : MultiValueConverterBase<LinkSelectionsToCommandVisibilityCollapsed>
    {
        #region Implementation

        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            var linkType = (LINK_TYPE)value[0];
            var selectIndex = (int)value[1];

            // Returns Visible only for COMMAND with an index of 0 or more.
            if (linkType != LINK_TYPE.COMMAND)
            {
                return System.Windows.Visibility.Collapsed;
            }

            if (selectIndex < 0)
            {
                return System.Windows.Visibility.Collapsed;
            }

            return System.Windows.Visibility.Visible;
        }

        #endregion
    }

    class LinkSelectionsToBooleanVisibilityCollapsed : MultiValueConverterBase<LinkSelectionsToBooleanVisibilityCollapsed>
    {
        #region Implementation

        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            var linkType = (LINK_TYPE)value[0];
            var selectIndex = (int)value[1];

            // Returns Visible only for BOOLEAN with an index of 0 or more.
            if (linkType != LINK_TYPE.BOOLEAN)
            {
                return System.Windows.Visibility.Collapsed;
            }

            if (selectIndex < 0)
            {
                return System.Windows.Visibility.Collapsed;
            }

            return System.Windows.Visibility.Visible;
        }

        #endregion
    }

    public class ListCountToVisibilityCollapsed : ValueConverterBase<ListCountToVisibilityCollapsed>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var count = (int)value;

            // Only a count of exactly 0 collapses. Any other count, including a negative one, is
            // Visible.
            if (count == 0)
            { 
                return System.Windows.Visibility.Collapsed;
            }

            return System.Windows.Visibility.Visible;
 
        }

        #endregion
    }

    class ListSourceAndTargetCountToVisibilityCollapsed : MultiValueConverterBase<ListSourceAndTargetCountToVisibilityCollapsed>
    {
        #region Implementation

        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            var visibility = System.Windows.Visibility.Visible;

            var source = (int) value[0];
            var target = (int) value[1];

            // Collapses only when both counts are zero, so (0, 3) or (2, 0) stays Visible.
            if (source == 0 && target == 0)
            {
                visibility = System.Windows.Visibility.Collapsed;
            }

            return visibility;
        }

        #endregion
    }

    public class PrependWithToParticipantName : ValueConverterBase<PrependWithToParticipantName>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var holdVal = (string)value;

            // A null name gives the With text followed by one trailing space.
            return SH.Get("String.Linking.Create.With") + " " + holdVal;
        }

        #endregion
    }

    public class IsActiveInLinkToImage : ValueConverterBase<IsActiveInLinkToImage>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var holdVal = (bool) value;

            // True picks the Linkable_Linked_Active key and false picks the
            // Linkable_Linked_NotActive key.
            if (holdVal)
            {
                return (ImageSource)RH.Get("Image.Linking.Linkable_Linked_Active");
            }

            return (ImageSource)RH.Get("Image.Linking.Linkable_Linked_NotActive");
        }

        #endregion
    }

    public class IsActiveInLinkToImage_Hot : ValueConverterBase<IsActiveInLinkToImage_Hot>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var holdVal = (bool)value;

            if (holdVal)
            {
                // Uses the same true/false split as IsActiveInLinkToImage, with keys ending in
                // _Hot.
                return (ImageSource)RH.Get("Image.Linking.Linkable_Linked_Active_Hot");
            }

            return (ImageSource)RH.Get("Image.Linking.Linkable_Linked_NotActive_Hot");
        }

        #endregion
    }

    public class IsActiveInLinkToImage_Down : ValueConverterBase<IsActiveInLinkToImage_Down>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var holdVal = (bool)value;

            if (holdVal)
            {
                // Uses the same split again with keys ending in _Down, so the three link image
                // converters differ only in the key suffix.
                return (ImageSource)RH.Get("Image.Linking.Linkable_Linked_Active_Down");
            }

            return (ImageSource)RH.Get("Image.Linking.Linkable_Linked_NotActive_Down");
        }

        #endregion
    }
}
