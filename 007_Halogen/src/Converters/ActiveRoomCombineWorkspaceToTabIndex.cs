/*
 * Maps the active room-combine workspace to a tab index and back, so a tab selection can be
 * two-way bound to the workspace enum. CASCADE_WORKSPACE pairs with tab 0 and PROCESSING_WORKSPACE
 * with tab 1.
 */
using System;

using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    public class ActiveRoomCombineWorkspaceToTabIndex : ValueConverterBase<ActiveRoomCombineWorkspaceToTabIndex> 
    {
        public override object DoConvert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            int tabIndex = 0;

            ACTIVE_ROOMCOMBINE_WORKSPACE activeWS = (ACTIVE_ROOMCOMBINE_WORKSPACE)value;
            // Any enum value other than the two handled ones lands on tab 0, the same tab as the
            // cascade workspace.
            switch (activeWS)
            {
                case ACTIVE_ROOMCOMBINE_WORKSPACE.CASCADE_WORKSPACE:
                    tabIndex = 0;
                    break;

                case ACTIVE_ROOMCOMBINE_WORKSPACE.PROCESSING_WORKSPACE:
                    tabIndex = 1;
                    break;
                default:
                    tabIndex = 0;
                    break;
            }

            return tabIndex;
        }

        public override object DoConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            ACTIVE_ROOMCOMBINE_WORKSPACE workspace = ACTIVE_ROOMCOMBINE_WORKSPACE.CASCADE_WORKSPACE;
            int tabIndex = (int)value;

            // Any index outside 0 and 1, such as -1, maps back to CASCADE_WORKSPACE, so the
            // reverse conversion always yields a defined workspace.
            switch (tabIndex)
            {
                case 0:
                    workspace = ACTIVE_ROOMCOMBINE_WORKSPACE.CASCADE_WORKSPACE;
                    break;

                case 1:
                    workspace = ACTIVE_ROOMCOMBINE_WORKSPACE.PROCESSING_WORKSPACE;
                    break;

                default:
                    workspace = ACTIVE_ROOMCOMBINE_WORKSPACE.CASCADE_WORKSPACE;
                    break;
            }

            return workspace;
        }
    }
}
