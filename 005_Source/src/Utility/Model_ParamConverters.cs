/*
 * Converts parameter values between view-model types and the boxed object form used by the model,
 * in groups for ECM values, GUI values and enum codes, plus status mapping from model enums and
 * flag sets. The ECM bool and enum readers unbox with a float cast and enums are encoded as small
 * float codes, while the GUI converters mostly pass values through. An unrecognised code maps to a
 * fixed default instead of throwing. A value boxed as the wrong type still throws
 * InvalidCastException on unboxing.
 */
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.Model;
using System;

namespace Elsalix.Rooster.ViewModel.Utility
{
    static class Model_ParamConverters
    {
        #region ECM VALUE CONVERSIONS

        // To ECM
        public static Object Bool_ToECM(bool vmValue)
        {
            // Encodes true as 1f and false as 0f, returned as a boxed float.
            float fnewValue = 0;
            if (vmValue == true)
            {
                fnewValue = 1;
            }
            return (fnewValue);
        }

        // From ECM
        public static bool Bool_FromECM(Object mValue)
        {
            bool boolValue = false;
            // The object must be a boxed float, since unboxing needs the exact type; any positive
            // value reads as true, so 0.5f is true and -1f is false.
            if ((float)mValue > 0)
            {
                boolValue = true;
            }
            return (boolValue);
        }

        /// <summary>
        /// Returns a boxed int; Int_FromECM reads it back through Convert, which also accepts a
        /// boxed float.
        /// </summary>
        public static Object Int_ToECM(int vmValue)
        {
            return (vmValue);
        }

        public static int Int_FromECM(Object mValue)
        {
            // Convert.ToInt32 rounds a float to the nearest integer with halves going to even, so
            // 2.5f gives 2 and 3.7f gives 4.
            return (Convert.ToInt32(mValue));
        }

        /// <summary>
        /// Extension method on float; the value is boxed unchanged.
        /// </summary>
        public static Object Float_ToECM(this float vmValue)
        {
            return (vmValue);
        }

        public static float Float_FromECM(this Object mValue)
        {
            // Extension method on object; Convert.ToSingle accepts any convertible numeric type,
            // unlike the direct unboxing in Float_FromGUI.
            return (Convert.ToSingle(mValue));
        }

        /// <summary>
        /// LR orders get codes 1 to 4, BW 5 to 11, BES 12 to 18 and FIRST_ORDER 19; any value
        /// without a case, such as OFF, yields 0.
        /// </summary>
        public static float TypeOrderEnum_ToECMTypeOrder(FILTER_TYPE_ORDER vmValue)
        {
            float filterTypeOrder = 0;

            switch (vmValue)
            {
                case FILTER_TYPE_ORDER.LR_12:
                    filterTypeOrder = 1; break;
                case FILTER_TYPE_ORDER.LR_24:
                    filterTypeOrder = 2; break;
                case FILTER_TYPE_ORDER.LR_36:
                    filterTypeOrder = 3; break;
                case FILTER_TYPE_ORDER.LR_48:
                    filterTypeOrder = 4; break;
                case FILTER_TYPE_ORDER.BW_12:
                    filterTypeOrder = 5; break;
                case FILTER_TYPE_ORDER.BW_18:
                    filterTypeOrder = 6; break;
                case FILTER_TYPE_ORDER.BW_24:
                    filterTypeOrder = 7; break;
                case FILTER_TYPE_ORDER.BW_30:
                    filterTypeOrder = 8; break;
                case FILTER_TYPE_ORDER.BW_36:
                    filterTypeOrder = 9; break;
                case FILTER_TYPE_ORDER.BW_42:
                    filterTypeOrder = 10; break;
                case FILTER_TYPE_ORDER.BW_48:
                    filterTypeOrder = 11; break;
                case FILTER_TYPE_ORDER.BES_12:
                    filterTypeOrder = 12; break;
                case FILTER_TYPE_ORDER.BES_18:
                    filterTypeOrder = 13; break;
                case FILTER_TYPE_ORDER.BES_24:
                    filterTypeOrder = 14; break;
                case FILTER_TYPE_ORDER.BES_30:
                    filterTypeOrder = 15; break;
                case FILTER_TYPE_ORDER.BES_36:
                    filterTypeOrder = 16; break;
                case FILTER_TYPE_ORDER.BES_42:
                    filterTypeOrder = 17; break;
                case FILTER_TYPE_ORDER.BES_48:
                    filterTypeOrder = 18; break;
                case FILTER_TYPE_ORDER.FIRST_ORDER:
                    filterTypeOrder = 19; break;
            }

            return (filterTypeOrder);
        }

        public static FILTER_TYPE_ORDER TypeOrderEnum_FromECMTypeOrder(Object mValue)
        {
            FILTER_TYPE_ORDER val = FILTER_TYPE_ORDER.OFF;
            // Unboxes as float, then truncates: 2.9f becomes 2 and maps to LR_24, while 0 or
            // anything outside 1 to 19 keeps OFF, so OFF round-trips through 0.
            int filterTypeOrder = (int)(float)mValue;

            switch (filterTypeOrder)
            {
                case (1):
                    val = FILTER_TYPE_ORDER.LR_12; break;
                case (2):
                    val = FILTER_TYPE_ORDER.LR_24; break;
                case (3):
                    val = FILTER_TYPE_ORDER.LR_36; break;
                case (4):
                    val = FILTER_TYPE_ORDER.LR_48; break;
                case (5):
                    val = FILTER_TYPE_ORDER.BW_12; break;
                case (6):
                    val = FILTER_TYPE_ORDER.BW_18; break;
                case (7):
                    val = FILTER_TYPE_ORDER.BW_24; break;
                case (8):
                    val = FILTER_TYPE_ORDER.BW_30; break;
                case (9):
                    val = FILTER_TYPE_ORDER.BW_36; break;
                case (10):
                    val = FILTER_TYPE_ORDER.BW_42; break;
                case (11):
                    val = FILTER_TYPE_ORDER.BW_48; break;
                case (12):
                    val = FILTER_TYPE_ORDER.BES_12; break;
                case (13):
                    val = FILTER_TYPE_ORDER.BES_18; break;
                case (14):
                    val = FILTER_TYPE_ORDER.BES_24; break;
                case (15):
                    val = FILTER_TYPE_ORDER.BES_30; break;
                case (16):
                    val = FILTER_TYPE_ORDER.BES_36; break;
                case (17):
                    val = FILTER_TYPE_ORDER.BES_42; break;
                case (18):
                    val = FILTER_TYPE_ORDER.BES_48; break;
                case (19):
                    val = FILTER_TYPE_ORDER.FIRST_ORDER; break;
            }

            return (val);
        }

        public static float AllPassOrderEnum_ToECMAllPassOrder(ALLPASS_ORDER vmValue)
        {
            // Starts at 1, so any order without a case is sent as first order.
            float apOrder = 1;

            switch (vmValue)
            {
                case ALLPASS_ORDER.FIRST:
                    apOrder = 1; break;
                case ALLPASS_ORDER.SECOND:
                    apOrder = 2; break;
            }

            return (apOrder);
        }

        public static ALLPASS_ORDER AllPassOrderEnum_FromECMAllPassOrder(Object mValue)
        {
            ALLPASS_ORDER bqOrder = ALLPASS_ORDER.FIRST;
            // Same float unboxing and truncation as the filter code; codes other than 1 and 2 read
            // as FIRST.
            int apOrder = (int)(float)mValue;

            switch (apOrder)
            {
                case (1):
                    bqOrder = ALLPASS_ORDER.FIRST; break;
                case (2):
                    bqOrder = ALLPASS_ORDER.SECOND; break;
            }

            return (bqOrder);
        }

        #endregion

        #region GUI VALUE CONVERSIONS

        public static Object Bool_ToGUI(bool vmValue)
        {
            return (vmValue);
        }

        /// <summary>
        /// Direct unboxing: the object must be a boxed bool or this throws.
        /// </summary>
        public static bool Bool_FromGUI(Object mValue)
        {
            return ((Boolean)mValue);
        }

        public static Object Int_ToGUI(int vmValue)
        {
            return (vmValue);
        }

        public static int Int_FromGUI(Object mValue)
        {
            // Unlike Bool_FromGUI and Float_FromGUI this goes through Convert, so a boxed float or
            // a numeric string also works.
            return (Convert.ToInt32(mValue));
        }

        public static Object Float_ToGUI(float vmValue)
        {
            return (vmValue);
        }

        public static float Float_FromGUI(Object mValue)
        {
            // Needs exactly a boxed float; a boxed double or int throws.
            return ((float)mValue);
        }

        #endregion

        #region ENUM VALUE CONVERSIONS

        public static float FrameRateEnum_ToECMFrameRate(FRAME_RATES vmValue)
        {
            // Index 0 to 6 in the order listed; any value without a case gives 0.
            float dspFrameRateIndex = 0;

            switch (vmValue)
            {
                case FRAME_RATES.NTSC_23976:
                    dspFrameRateIndex = 0; break;
                case FRAME_RATES.NTSC_24:
                    dspFrameRateIndex = 1; break;
                case FRAME_RATES.PAL_25:
                    dspFrameRateIndex = 2; break;
                case FRAME_RATES.NTSC_2997:
                    dspFrameRateIndex = 3; break;
                case FRAME_RATES.PAL_50:
                    dspFrameRateIndex = 4; break;
                case FRAME_RATES.NTSC_5994:
                    dspFrameRateIndex = 5; break;
                case FRAME_RATES.NTSC_60:
                    dspFrameRateIndex = 6; break;
            }

            return (dspFrameRateIndex);
        }
        
        public static FRAME_RATES FrameRateEnum_FromECMFrameRate(Object mValue)
        {
            FRAME_RATES val = FRAME_RATES.NTSC_23976;
            // Unboxes as int, unlike the other ECM readers, so the object must be a boxed int; an
            // index outside 0 to 6 falls back to NTSC_23976, the same result as index 0.
            int num = (int)mValue;

            switch (num)
            {
                case (0):
                    val = FRAME_RATES.NTSC_23976; break;
                case (1):
                    val = FRAME_RATES.NTSC_24; break;
                case (2):
                    val = FRAME_RATES.PAL_25; break;
                case (3):
                    val = FRAME_RATES.NTSC_2997; break;
                case (4):
                    val = FRAME_RATES.PAL_50; break;
                case (5):
                    val = FRAME_RATES.NTSC_5994; break;
                case (6):
                    val = FRAME_RATES.NTSC_60; break;
            }

            return (val);
        }
        #endregion

        #region "SCENARIO STATUS CONVERSIONS"

        /// <summary>
        /// Convert scenario status value from the Model to a view model enum
        /// </summary>
        /// <param name="mValue"></param>
        /// <returns></returns>
        public static SCENARIO_STATUS ScenarioStatusEnum_FromModelScenarioStatusEnum(Object mValue)
        {
            // The default of Ready covers any model status without a case below.
            SCENARIO_STATUS val = SCENARIO_STATUS.Ready;
            ScenarioStatus temp = (ScenarioStatus)mValue;

            switch(temp)
            {
                case(ScenarioStatus.Busy):
                    val = SCENARIO_STATUS.Busy;
                    break;
                case(ScenarioStatus.Caution):
                    val = SCENARIO_STATUS.Caution;
                    break;
                case(ScenarioStatus.Ready):
                    val = SCENARIO_STATUS.Ready;
                    break;
            }

            return (val);
        }
        #endregion

        #region PAGING STATUS CONVERSIONS

        /// <summary>
        /// Convert paging status value from the Model to a view model enum
        /// </summary> 
        /// <param name="modelStatus"></param>
        /// <returns></returns>
        public static PAGING_STATION_STATUS PagingStationStatusToViewModel(PagingStationStatus modelStatus)
        {
            PAGING_STATION_STATUS vmStatus = PAGING_STATION_STATUS.None;

            // Talk takes precedence, so Talk|Override gives Talk. Override gives Overridden only
            // together with Busy, Caution or Ready: Override|Busy is Overridden, while Override
            // alone is None.
            if ((modelStatus & PagingStationStatus.Talk) != 0)
                vmStatus = PAGING_STATION_STATUS.Talk;
            else if ((modelStatus & PagingStationStatus.Override) != 0)
            {
                if (((modelStatus & PagingStationStatus.Busy) == 0) &&
                    ((modelStatus & PagingStationStatus.Caution) == 0) &&
                    ((modelStatus & PagingStationStatus.Ready) == 0)  )
                    vmStatus = PAGING_STATION_STATUS.None;
                else
                    vmStatus = PAGING_STATION_STATUS.Overridden;

            }
            else
                vmStatus = PAGING_STATION_STATUS.None;

            return vmStatus;
        }

        /// <summary>
        /// Convert scenario status value from the Model to a view model enum
        /// </summary>
        /// <param name="modelStatus"></param>
        /// <returns></returns>
        public static SCENARIO_STATUS PagingStationScenarioStatusToViewModel(PagingStationStatus modelStatus)
        {
            // Takes the first set flag in the order Busy, Caution, Ready, so Busy|Ready gives
            // Busy; with none of the three set the result stays None whatever other flags are
            // present.
            SCENARIO_STATUS vmStatus = SCENARIO_STATUS.None;

            if ((modelStatus & PagingStationStatus.Busy) != 0)
                vmStatus = SCENARIO_STATUS.Busy;
            else if ((modelStatus & PagingStationStatus.Caution) != 0)
                vmStatus = SCENARIO_STATUS.Caution;
            else if ((modelStatus & PagingStationStatus.Ready) != 0)
                vmStatus = SCENARIO_STATUS.Ready;

            return vmStatus;
        }

        #endregion
    }
}
