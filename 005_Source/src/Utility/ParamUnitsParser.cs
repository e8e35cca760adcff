/*
 * Converts a number typed with an optional unit suffix into a float expressed in a chosen base
 * unit, and supplies the unit arithmetic around that conversion. Parse splits the text at its
 * first letter and picks a unit table from the family of the base unit. It then resolves the
 * suffix through parseUnitString and multiplies the number by Scaler(parsed unit, base unit).
 * Scaler and PrecisionScaler are keyed the same way, target unit first and then source unit, and
 * give 1 and 0 respectively for any pair they do not list. AutoScaleUnits chooses a display unit
 * for a value already in a base unit, limited by minimum and maximum units; it keeps no state and
 * does no conversion.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Elsalix.Rooster.ViewModel.Utility
{
    /// <summary>
    /// Stateless helper: every member is static, and the only shared data are the read-only lookup
    /// tables below.
    /// </summary>
    public class ParamUnitsParser
    {
        /// <summary>
        /// Frequency suffixes accepted when the base unit is HZ or KHZ. Entries are tried in order
        /// and a typed suffix matches an entry it is a prefix of, so "k" resolves to KHZ and "h" to
        /// HZ.
        /// </summary>
        static ParamUnitsParser.UnitStringMap[] _frequencyUnitsMap = new UnitStringMap[]
        {
            new UnitStringMap("hz", Enums.SYSTEMLEVEL_UNITS.HZ),
            new UnitStringMap("khz", Enums.SYSTEMLEVEL_UNITS.KHZ),
        };

        /// <summary>
        /// Time suffixes, tried in this order. Because a prefix is enough to match, "m" resolves to
        /// MSEC before "min" is reached, while "mi" skips msec and sec and lands on MIN. Text
        /// longer than an entry, such as "minutes" or "seconds", matches nothing.
        /// </summary>
        static ParamUnitsParser.UnitStringMap[] _timeUnitsMap = new UnitStringMap[]
        {
            new UnitStringMap("usec", Enums.SYSTEMLEVEL_UNITS.USEC),
            new UnitStringMap("msec", Enums.SYSTEMLEVEL_UNITS.MSEC),
            new UnitStringMap("sec", Enums.SYSTEMLEVEL_UNITS.SEC),
            new UnitStringMap("min", Enums.SYSTEMLEVEL_UNITS.MIN),
        };

        /// <summary>
        /// Imperial distance suffixes. "feet" comes before "ft", so "f" resolves through "feet",
        /// and "ft" fails on "feet" at its second letter before matching the "ft" entry. "in"
        /// matches "inches".
        /// </summary>
        static ParamUnitsParser.UnitStringMap[] _englishDistanceUnitsMap = new UnitStringMap[]
        {
            new UnitStringMap("inches", Enums.SYSTEMLEVEL_UNITS.DIST_IN),
            new UnitStringMap("feet", Enums.SYSTEMLEVEL_UNITS.DIST_FT),
            new UnitStringMap("ft", Enums.SYSTEMLEVEL_UNITS.DIST_FT),
        };
        /// <summary>
        /// Metric distance suffixes. "m" skips "cm" because its first letter differs and then
        /// matches "meters". "mm" fails on both entries and leads to a FormatException.
        /// </summary>
        static ParamUnitsParser.UnitStringMap[] _metricDistanceUnitsMap = new UnitStringMap[]
        {
            new UnitStringMap("cm", Enums.SYSTEMLEVEL_UNITS.DIST_CM),
            new UnitStringMap("meters", Enums.SYSTEMLEVEL_UNITS.DIST_M),
        };
        /// <summary>
        /// Pairs one lowercase suffix spelling with the unit it stands for. The spelling must be
        /// lowercase because parseUnitString lowercases only the typed text before comparing.
        /// </summary>
        private struct UnitStringMap
        {
            public string unitString;
            public Enums.SYSTEMLEVEL_UNITS unitID;

            public UnitStringMap(string units, Enums.SYSTEMLEVEL_UNITS id)
	        {
                unitString = units;
                unitID = id;
            }
        };

        /// <summary>
        /// Example: "2.5khz" with base HZ splits at index 3 into "2.5" and "khz". "khz" maps to
        /// KHZ, Scaler(KHZ, HZ) is 1000, and the result is 2500. Text with no letters is parsed as
        /// a plain number in baseUnits. A suffix from a different family than baseUnits, or any
        /// suffix when baseUnits has no table (for example PERCENT), throws FormatException.
        /// </summary>
        public static float Parse(string valueString, Enums.SYSTEMLEVEL_UNITS baseUnits)
        {
            float retVal = 0;
            string numString = valueString;

            // Stays 1 when no suffix is present, so the number is taken as already being in
            // baseUnits.
            float scaler = 1.0f;

            // The first ASCII letter, in either case, marks where the suffix begins. An exponent
            // letter such as the "e" in "1e3" is therefore read as the start of the suffix, and
            // "e3" matches no unit table.
            Match match = Regex.Match(valueString, "[a-z]", RegexOptions.IgnoreCase);

            // The number part keeps any spaces before the suffix, as in "5 " from "5 ms".
            // float.Parse accepts such leading and trailing white space by default.
            if (match.Success)
            {
                //Strings start with a number without units so parse them
                // first 
                numString = valueString.Substring(0, match.Index);

                // second get the units
                string unitString = valueString.Substring(match.Index, valueString.Length - match.Index);

                Enums.SYSTEMLEVEL_UNITS unitXlat;
                // Only the family of baseUnits picks the table, so a suffix is checked only
                // against units that Scaler can convert into baseUnits.
                switch(baseUnits)
                {
                    case Enums.SYSTEMLEVEL_UNITS.HZ:
                    case Enums.SYSTEMLEVEL_UNITS.KHZ:
                        unitXlat = parseUnitString(unitString, _frequencyUnitsMap);
                        break;
                    case Enums.SYSTEMLEVEL_UNITS.USEC:
                    case Enums.SYSTEMLEVEL_UNITS.MSEC:
                    case Enums.SYSTEMLEVEL_UNITS.SEC:
                    case Enums.SYSTEMLEVEL_UNITS.MIN:
                        unitXlat = parseUnitString(unitString, _timeUnitsMap);
                        break;
                    case Enums.SYSTEMLEVEL_UNITS.DIST_IN:
                    case Enums.SYSTEMLEVEL_UNITS.DIST_FT:
                        unitXlat = parseUnitString(unitString, _englishDistanceUnitsMap);
                        break;
                    case Enums.SYSTEMLEVEL_UNITS.DIST_CM:
                    case Enums.SYSTEMLEVEL_UNITS.DIST_M:
                        unitXlat = parseUnitString(unitString, _metricDistanceUnitsMap);
                        break;
                    // Base units outside the four families have no suffix table, so any letters in
                    // the input are rejected here.
                    default:
                        throw new System.FormatException();
                };

                // Scaler takes the target first: the parsed suffix is the source and baseUnits is
                // the target. Example: "3 sec" with base MSEC gives Scaler(SEC, MSEC) = 1000, so
                // the result is 3000.
                scaler = ParamUnitsParser.Scaler(unitXlat, baseUnits);
            }

            // finally parse the number and scale it.
            retVal = float.Parse(numString);
            // float.Parse runs after the unit has been resolved, so a bad suffix is reported
            // before a bad number. Its FormatException, or an OverflowException for out-of-range
            // text, passes to the caller uncaught.
            retVal *= scaler;

            return retVal;
        }

        /// <summary>
        /// Returns the factor that turns a value in fromUnits into toUnits. The switch is on the
        /// target, and inside each case the source picks the constant. Example: Scaler(SEC, MSEC)
        /// is 1000, so 2 s becomes 2000 ms. Identical units and pairs that are not listed, such as
        /// HZ to SEC, fall through and return 1 without error.
        /// </summary>
        public static float Scaler(Enums.SYSTEMLEVEL_UNITS fromUnits, Enums.SYSTEMLEVEL_UNITS toUnits)
        {
            // The default of 1 covers the same-unit case and every pair the switch does not name.
            float retVal = 1;

            // handle conversions.  

            Enums.SYSTEMLEVEL_UNITS sl = toUnits;
            switch (sl)
            {
                // Target microseconds: each larger source multiplies, and one minute is 60 ×
                // 1,000,000 = 60,000,000 µs.
                case Enums.SYSTEMLEVEL_UNITS.USEC:
                    {
                        if (fromUnits == Enums.SYSTEMLEVEL_UNITS.MSEC)
                        {
                            retVal = 1000;
                        }
                        else if (fromUnits == Enums.SYSTEMLEVEL_UNITS.SEC)
                        {
                            retVal = 1000000;
                        }
                        else if (fromUnits == Enums.SYSTEMLEVEL_UNITS.MIN)
                        {
                            retVal = 60000000;
                        }
                    }
                    break;
                case Enums.SYSTEMLEVEL_UNITS.MSEC:
                    {
                        if (fromUnits == Enums.SYSTEMLEVEL_UNITS.USEC)
                        {
                            retVal = 0.001f;
                        }
                        else if (fromUnits == Enums.SYSTEMLEVEL_UNITS.SEC)
                        {
                            retVal = 1000;
                        }
                        else if (fromUnits == Enums.SYSTEMLEVEL_UNITS.MIN)
                        {
                            retVal = 60000;
                        }
                    }
                    break;
                case Enums.SYSTEMLEVEL_UNITS.SEC:
                    {
                        if (fromUnits == Enums.SYSTEMLEVEL_UNITS.USEC)
                        {
                            retVal = 0.000001f;
                        }
                        else if (fromUnits == Enums.SYSTEMLEVEL_UNITS.MSEC)
                        {
                            retVal = 0.001f;
                        }
                        else if (fromUnits == Enums.SYSTEMLEVEL_UNITS.MIN)
                        {
                            retVal = 60;
                        }
                    }
                    break;
                case Enums.SYSTEMLEVEL_UNITS.MIN:
                    {
                        if (fromUnits == Enums.SYSTEMLEVEL_UNITS.USEC)
                        {
                            // Micro-, milli- and whole seconds to minutes divide the per-second
                            // factor by 60. For example, 30 s × (1/60) = 0.5 min.
                            retVal = 0.000001f / 60;
                        }
                        else if (fromUnits == Enums.SYSTEMLEVEL_UNITS.MSEC)
                        {
                            retVal = 0.001f / 60;
                        }
                        else if (fromUnits == Enums.SYSTEMLEVEL_UNITS.SEC)
                        {
                            retVal = 1.0f / 60;
                        }
                    }
                    break;
                // Frequency conversions exist only between HZ and KHZ. For example, 2500 Hz ×
                // (1/1000) = 2.5 kHz.
                case Enums.SYSTEMLEVEL_UNITS.KHZ:
                    {
                        if (fromUnits == Enums.SYSTEMLEVEL_UNITS.HZ)
                        {
                            retVal = 1.0f / 1000;
                        }
                    }
                    break;
                case Enums.SYSTEMLEVEL_UNITS.HZ:
                    {
                        if (fromUnits == Enums.SYSTEMLEVEL_UNITS.KHZ)
                        {
                            retVal = 1000;
                        }
                    }
                    break;
                // 12 inches per foot, so 18 in × (1/12) = 1.5 ft.
                case Enums.SYSTEMLEVEL_UNITS.DIST_FT:
                    {
                        if (fromUnits == Enums.SYSTEMLEVEL_UNITS.DIST_IN)
                        {
                            retVal = (1.0f / 12);
                        }
                    }
                    break;
                case Enums.SYSTEMLEVEL_UNITS.DIST_IN:
                    {
                        if (fromUnits == Enums.SYSTEMLEVEL_UNITS.DIST_FT)
                        {
                            retVal = 12;
                        }
                    }
                    break;
                // 100 centimetres per metre, so 250 cm × 0.01 = 2.5 m.
                case Enums.SYSTEMLEVEL_UNITS.DIST_M:
                    {
                        if (fromUnits == Enums.SYSTEMLEVEL_UNITS.DIST_CM)
                        {
                            retVal = (1.0f / 100);
                        }
                    }
                    break;
                case Enums.SYSTEMLEVEL_UNITS.DIST_CM:
                    {
                        if (fromUnits == Enums.SYSTEMLEVEL_UNITS.DIST_M)
                        {
                            retVal = 100;
                        }
                    }
                    break;
                // PERCENT and RATIO convert only between each other, for example 0.25 × 100 = 25
                // %. Parse never reaches these two cases, because it has no suffix table for them.
                case Enums.SYSTEMLEVEL_UNITS.PERCENT:
                    {
                        if (fromUnits == Enums.SYSTEMLEVEL_UNITS.RATIO)
                        {
                            retVal = 100;
                        }
                    }
                    break;
                case Enums.SYSTEMLEVEL_UNITS.RATIO:
                    {
                        if (fromUnits == Enums.SYSTEMLEVEL_UNITS.PERCENT)
                        {
                            retVal = 1.0f / 100;
                        }
                    }
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Returns a signed integer for a unit pair, keyed target first as in Scaler. For pairs
        /// separated by a power of ten, it is the negative base-10 exponent of Scaler for the same
        /// pair: Scaler(MSEC, USEC) = 1000 = 10^3, giving -3, and Scaler(DIST_CM, DIST_M) = 10^-2,
        /// giving 2. Each step along usec, msec, sec and min counts as 3, and inches to feet also
        /// gives 3.
        /// </summary>
        public static int PrecisionScaler(Enums.SYSTEMLEVEL_UNITS fromUnits, Enums.SYSTEMLEVEL_UNITS toUnits)
        {
            // Identical units, PERCENT/RATIO pairs and any unlisted pair return 0.
            int retVal = 0;

            // handle conversions.  

            Enums.SYSTEMLEVEL_UNITS sl = toUnits;
            switch (sl)
            {
                case Enums.SYSTEMLEVEL_UNITS.USEC:
                    {
                        if (fromUnits == Enums.SYSTEMLEVEL_UNITS.MSEC)
                        {
                            retVal = -3;
                        }
                        else if (fromUnits == Enums.SYSTEMLEVEL_UNITS.SEC)
                        {
                            retVal = -6;
                        }
                        else if (fromUnits == Enums.SYSTEMLEVEL_UNITS.MIN)
                        {
                            retVal = -9;
                        }
                    }
                    break;
                case Enums.SYSTEMLEVEL_UNITS.MSEC:
                    {
                        if (fromUnits == Enums.SYSTEMLEVEL_UNITS.USEC)
                        {
                            retVal = 3;
                        }
                        else if (fromUnits == Enums.SYSTEMLEVEL_UNITS.SEC)
                        {
                            retVal = -3;
                        }
                        else if (fromUnits == Enums.SYSTEMLEVEL_UNITS.MIN)
                        {
                            retVal = -6;
                        }
                    }
                    break;
                case Enums.SYSTEMLEVEL_UNITS.SEC:
                    {
                        if (fromUnits == Enums.SYSTEMLEVEL_UNITS.USEC)
                        {
                            retVal = 6;
                        }
                        else if (fromUnits == Enums.SYSTEMLEVEL_UNITS.MSEC)
                        {
                            retVal = 3;
                        }
                        else if (fromUnits == Enums.SYSTEMLEVEL_UNITS.MIN)
                        {
                            retVal = -3;
                        }
                    }
                    break;
                // Target minutes: the values keep counting 3 per step, so USEC gives 9 and SEC
                // gives 3. The 60-to-1 ratio of seconds to minutes does not enter the calculation.
                case Enums.SYSTEMLEVEL_UNITS.MIN:
                    {
                        if (fromUnits == Enums.SYSTEMLEVEL_UNITS.USEC)
                        {
                            retVal = 9;
                        }
                        else if (fromUnits == Enums.SYSTEMLEVEL_UNITS.MSEC)
                        {
                            retVal = 6;
                        }
                        else if (fromUnits == Enums.SYSTEMLEVEL_UNITS.SEC)
                        {
                            retVal = 3;
                        }
                    }
                    break;
                case Enums.SYSTEMLEVEL_UNITS.KHZ:
                    {
                        if (fromUnits == Enums.SYSTEMLEVEL_UNITS.HZ)
                        {
                            retVal = 3;
                        }
                    }
                    break;
                case Enums.SYSTEMLEVEL_UNITS.HZ:
                    {
                        if (fromUnits == Enums.SYSTEMLEVEL_UNITS.KHZ)
                        {
                            retVal = -3;
                        }
                    }
                    break;
                case Enums.SYSTEMLEVEL_UNITS.DIST_FT:
                    {
                        if (fromUnits == Enums.SYSTEMLEVEL_UNITS.DIST_IN)
                        {
                            retVal = 3;
                        }
                    }
                    break;
                case Enums.SYSTEMLEVEL_UNITS.DIST_IN:
                    {
                        if (fromUnits == Enums.SYSTEMLEVEL_UNITS.DIST_FT)
                        {
                            retVal = -3;
                        }
                    }
                    break;
                case Enums.SYSTEMLEVEL_UNITS.DIST_M:
                    {
                        if (fromUnits == Enums.SYSTEMLEVEL_UNITS.DIST_CM)
                        {
                            retVal = 2;
                        }
                    }
                    break;
                case Enums.SYSTEMLEVEL_UNITS.DIST_CM:
                    {
                        if (fromUnits == Enums.SYSTEMLEVEL_UNITS.DIST_M)
                        {
                            retVal = -2;
                        }
                    }
                    break;
            }

            // The result only describes the pair; it is never applied to a value here.
            return retVal;
        }

        /// <summary>
        /// Returns a unit in which to show value, where value is given in baseUnits. Nothing is
        /// converted; callers would use Scaler to move the value into the returned unit. In every
        /// case `&amp;&amp;` binds tighter than `||`. A value threshold applies only if the bounds
        /// allow the new unit, but minUnits or maxUnits naming a unit can force that unit on its
        /// own. Base units without a case are returned unchanged.
        /// </summary>
        public static Enums.SYSTEMLEVEL_UNITS AutoScaleUnits(float value, Enums.SYSTEMLEVEL_UNITS baseUnits, Enums.SYSTEMLEVEL_UNITS minUnits, Enums.SYSTEMLEVEL_UNITS maxUnits)
        {
            Enums.SYSTEMLEVEL_UNITS retVal = baseUnits;

            switch (baseUnits)
            {
                case Enums.SYSTEMLEVEL_UNITS.HZ:
                    {
                        // Example: 1500 Hz with maxUnits KHZ becomes KHZ. With minUnits KHZ the
                        // result is KHZ even for 5 Hz.
                        if ((value >= 1000) && (maxUnits == Enums.SYSTEMLEVEL_UNITS.KHZ) ||
                            (minUnits == Enums.SYSTEMLEVEL_UNITS.KHZ))
                        {
                            retVal = Enums.SYSTEMLEVEL_UNITS.KHZ;
                        }
                    }
                    break;
                case Enums.SYSTEMLEVEL_UNITS.KHZ:
                    {
                        // Values under 1 kHz drop to HZ only when minUnits is HZ. A maxUnits of HZ
                        // forces HZ for any value.
                        if ((value < 1) && (minUnits == Enums.SYSTEMLEVEL_UNITS.HZ) ||
                            (maxUnits == Enums.SYSTEMLEVEL_UNITS.HZ))
                        {
                            retVal = Enums.SYSTEMLEVEL_UNITS.HZ;
                        }
                    }
                    break;
                case Enums.SYSTEMLEVEL_UNITS.USEC:
                    {
                        // The (int) comparisons depend on the numeric order of the enum members: a
                        // maxUnits at or above MIN is taken to allow minutes. Larger units are
                        // tested first, so 90,000,000 µs with maxUnits MIN gives MIN rather than
                        // SEC.
                        if (((value >= 60000000) && ((int)maxUnits >= (int)Enums.SYSTEMLEVEL_UNITS.MIN)) ||
                            (minUnits == Enums.SYSTEMLEVEL_UNITS.MIN))
                        {
                            retVal = Enums.SYSTEMLEVEL_UNITS.MIN;
                        }
                        else if (((value >= 1000000) && ((int)maxUnits >= (int)Enums.SYSTEMLEVEL_UNITS.SEC)) ||
                                 (minUnits == Enums.SYSTEMLEVEL_UNITS.SEC))
                        {
                            retVal = Enums.SYSTEMLEVEL_UNITS.SEC;
                        }
                        else if (((value >= 1000) && ((int)maxUnits >= (int)Enums.SYSTEMLEVEL_UNITS.MSEC)) ||
                                 (minUnits == Enums.SYSTEMLEVEL_UNITS.MSEC))
                        {
                            retVal = Enums.SYSTEMLEVEL_UNITS.MSEC;
                        }
                    }
                    break;
                case Enums.SYSTEMLEVEL_UNITS.MSEC:
                    {
                        // The same ladder as the microsecond case, with thresholds of 60,000 ms
                        // per minute and 1,000 ms per second. A value under 1 ms moves down to
                        // USEC only if minUnits is USEC or lower in enum order.
                        if (((value >= 60000) && ((int)maxUnits >= (int)Enums.SYSTEMLEVEL_UNITS.MIN)) ||
                            (minUnits == Enums.SYSTEMLEVEL_UNITS.MIN))
                        {
                            retVal = Enums.SYSTEMLEVEL_UNITS.MIN;
                        }
                        else if (((value >= 1000) && ((int)maxUnits >= (int)Enums.SYSTEMLEVEL_UNITS.SEC)) ||
                                 (minUnits == Enums.SYSTEMLEVEL_UNITS.SEC))
                        {
                            retVal = Enums.SYSTEMLEVEL_UNITS.SEC;
                        }
                        else if (((value < 1) && ((int)minUnits <= (int)Enums.SYSTEMLEVEL_UNITS.USEC)) ||
                                 (maxUnits == Enums.SYSTEMLEVEL_UNITS.USEC))
                        {
                            retVal = Enums.SYSTEMLEVEL_UNITS.USEC;
                        }
                    }
                    break;
                case Enums.SYSTEMLEVEL_UNITS.SEC:
                    {
                        // Minutes are tested first, then the smaller units from smallest up. A
                        // value under 0.001 s therefore becomes USEC before the MSEC test is
                        // reached, and 0.5 s becomes MSEC.
                        if (((value >= 60) && ((int)maxUnits >= (int)Enums.SYSTEMLEVEL_UNITS.MIN)) ||
                            (minUnits == Enums.SYSTEMLEVEL_UNITS.MIN))
                        {
                            retVal = Enums.SYSTEMLEVEL_UNITS.MIN;
                        }
                        else if (((value < 0.001f) && ((int)minUnits <= (int)Enums.SYSTEMLEVEL_UNITS.USEC)) ||
                                 (maxUnits == Enums.SYSTEMLEVEL_UNITS.USEC))
                        {
                            retVal = Enums.SYSTEMLEVEL_UNITS.USEC;
                        }
                        else if (((value < 1) && ((int)minUnits <= (int)Enums.SYSTEMLEVEL_UNITS.MSEC)) ||
                                 (maxUnits == Enums.SYSTEMLEVEL_UNITS.MSEC))
                        {
                            retVal = Enums.SYSTEMLEVEL_UNITS.MSEC;
                        }
                    }
                    break;
                case Enums.SYSTEMLEVEL_UNITS.MIN:
                    {
                        // Dividing by the value turns the test into a threshold on the value's
                        // size: more than 60,000,000 reciprocal minutes means less than one
                        // microsecond. A value of 0 gives float infinity and passes the test
                        // without an exception. A negative value fails both reciprocal tests but
                        // passes value < 1, so it becomes SEC if minUnits allows.
                        if (((1.0f / value > 60000000) && ((int)minUnits <= (int)Enums.SYSTEMLEVEL_UNITS.USEC)) ||
                            (minUnits == Enums.SYSTEMLEVEL_UNITS.USEC))
                        {
                            retVal = Enums.SYSTEMLEVEL_UNITS.USEC;
                        }
                        else if (((1.0f / value > 60000) && ((int)minUnits <= (int)Enums.SYSTEMLEVEL_UNITS.MSEC)) ||
                                 (minUnits == Enums.SYSTEMLEVEL_UNITS.MSEC))
                        {
                            retVal = Enums.SYSTEMLEVEL_UNITS.MSEC;
                        }
                        else if (((value < 1) && ((int)minUnits <= (int)Enums.SYSTEMLEVEL_UNITS.SEC)) ||
                                 (maxUnits == Enums.SYSTEMLEVEL_UNITS.SEC))
                        {
                            retVal = Enums.SYSTEMLEVEL_UNITS.SEC;
                        }
                    }
                    break;
                case Enums.SYSTEMLEVEL_UNITS.DIST_IN:
                    {
                        // 12 inches or more moves up to feet only when maxUnits is DIST_FT. A
                        // minUnits of DIST_FT forces feet regardless of value.
                        if ((value >= 12) && (maxUnits == Enums.SYSTEMLEVEL_UNITS.DIST_FT) ||
                            (minUnits == Enums.SYSTEMLEVEL_UNITS.DIST_FT))
                        {
                            retVal = Enums.SYSTEMLEVEL_UNITS.DIST_FT;
                        }
                    }
                    break;
                case Enums.SYSTEMLEVEL_UNITS.DIST_FT:
                    {
                        if ((value < 1) && (minUnits == Enums.SYSTEMLEVEL_UNITS.DIST_IN) ||
                            (maxUnits == Enums.SYSTEMLEVEL_UNITS.DIST_IN))
                        {
                            retVal = Enums.SYSTEMLEVEL_UNITS.DIST_IN;
                        }
                    }
                    break;
                case Enums.SYSTEMLEVEL_UNITS.DIST_CM:
                    {
                        // 100 cm or more moves up to metres only when maxUnits is DIST_M. A
                        // minUnits of DIST_M forces metres.
                        if ((value >= 100) && (maxUnits == Enums.SYSTEMLEVEL_UNITS.DIST_M) ||
                            (minUnits == Enums.SYSTEMLEVEL_UNITS.DIST_M))
                        {
                            retVal = Enums.SYSTEMLEVEL_UNITS.DIST_M;
                        }
                    }
                    break;
                case Enums.SYSTEMLEVEL_UNITS.DIST_M:
                    {
                        if ((value < 1) && (minUnits == Enums.SYSTEMLEVEL_UNITS.DIST_CM) ||
                            (maxUnits == Enums.SYSTEMLEVEL_UNITS.DIST_CM))
                        {
                            retVal = Enums.SYSTEMLEVEL_UNITS.DIST_CM;
                        }
                    }
                    break;
                // RATIO and PERCENT have no value threshold. Either bound naming the other unit
                // makes the switch.
                case Enums.SYSTEMLEVEL_UNITS.RATIO:
                    {
                        if ((minUnits == Enums.SYSTEMLEVEL_UNITS.PERCENT) ||
                            (maxUnits == Enums.SYSTEMLEVEL_UNITS.PERCENT))
                        {
                            retVal = Enums.SYSTEMLEVEL_UNITS.PERCENT;
                        }
                    }
                    break;
                case Enums.SYSTEMLEVEL_UNITS.PERCENT:
                    {
                        if ((minUnits == Enums.SYSTEMLEVEL_UNITS.RATIO) ||
                            (maxUnits == Enums.SYSTEMLEVEL_UNITS.RATIO))
                        {
                            retVal = Enums.SYSTEMLEVEL_UNITS.RATIO;
                        }
                    }
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Compares the typed suffix with each entry in table order, skipping white space and
        /// lowercasing letters, and returns the first entry the suffix is a prefix of. Example: "M
        /// Sec" reduces to "msec", fails "usec" at its first letter and matches "msec". A suffix
        /// longer than an entry fails that entry. If no entry matches, the method throws
        /// FormatException.
        /// </summary>
        private static Enums.SYSTEMLEVEL_UNITS parseUnitString(string unitString, UnitStringMap[] map)
        {
            int mapMax = map.Length;

            for (int i = 0; i < mapMax; i++)
            {
                // A suffix that is empty or all white space compares nothing, keeps matched true
                // and returns the first entry. Parse never passes one, because its suffix always
                // starts with a letter.
                int inUnitsLen = unitString.Length;

                // Separate from x, so that skipped white space does not move the position in the
                // entry's spelling.
                int unitsIndex = 0;
                bool matched = true;

                // The loop stops at the first mismatch, so each entry costs at most one pass over
                // the suffix.
                for (int x = 0; ((x < inUnitsLen) && (matched != false)); x++)
                {

                    char c = unitString[x];

                    if (!char.IsWhiteSpace(c))
                    {
                        c = char.ToLower(c);
                        // The length check comes first, so indexing never runs past the entry. The
                        // post-increment advances the entry position only when a character is
                        // actually compared.
                        if ((unitsIndex >= map[i].unitString.Length) || (c != map[i].unitString[unitsIndex++]))
                        {
                            matched = false;
                        }
                    }
                }
                // Reaching the end of the suffix with no mismatch is enough to match. Any unused
                // tail of the entry's spelling is ignored, which is what allows prefix matches
                // like "s" for "sec".
                if (matched)
                {
                    return map[i].unitID;
                }
            }

            // Reached when no entry in the chosen table accepts the suffix. Parse lets this
            // exception pass to its caller.
            throw new System.FormatException();
        }
    }
}
