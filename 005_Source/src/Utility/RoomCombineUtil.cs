/*
 * Holds the fixed grid sizes of the room combine workspace and turns room flag sets into display
 * names and counts. The size getters return the integer constants as doubles, and the two rounding
 * helpers snap a pixel position onto the room unit grid. A single ROOM_ID is named by listing its
 * letters A to F joined with "+". Several such names are joined with "  |  ".
 */
using System;
using System.Collections.ObjectModel;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Utility
{
    public class RoomCombineUtil
    {
        #region FIELDS

        /// <summary>
        /// Grid step in pixels along each axis; the getters and rounding helpers all read these, so
        /// changing one moves every snapped position.
        /// </summary>
        private static int ROOMCOMBINE_WORKSPACE_ROOMUNITS_HORZ = 113;
        private static int ROOMCOMBINE_WORKSPACE_ROOMUNITS_VERT = 75;
        private static int ROOMCOMBINE_WORKSPACE_WALL_OPEN_HORZ = 12;
        private static int ROOMCOMBINE_WORKSPACE_WALL_OPEN_VERT = 12;
        private static int ROOMCOMBINE_WORKSPACE_WALL_THICKNESS = 9;
        private static int ROOMCOMBINE_WORKSPACE_WALL_MARGIN = 7;

        #endregion

        #region "METHODS"

        public static double GetRoomUnits_Horz()
        {
            return ROOMCOMBINE_WORKSPACE_ROOMUNITS_HORZ;
        }

        public static double GetRoomUnits_Vert()
        {
            return ROOMCOMBINE_WORKSPACE_ROOMUNITS_VERT;
        }

        public static double GetOpenWallLength_Horz()
        {
            return ROOMCOMBINE_WORKSPACE_WALL_OPEN_HORZ;
        }

        public static double GetOpenWallLength_Vert()
        {
            return ROOMCOMBINE_WORKSPACE_WALL_OPEN_VERT;
        }

        public static double GetWallThickness()
        {
            return ROOMCOMBINE_WORKSPACE_WALL_THICKNESS;
        }

        public static double GetWallMargin()
        {
            return ROOMCOMBINE_WORKSPACE_WALL_MARGIN;
        }

        public static double GetWallThickness_Offset()
        {
            //if 9, this would be 4 (integer division)
            double d1 = ROOMCOMBINE_WORKSPACE_WALL_THICKNESS / 2;

            //4.0
            double d2 = Math.Floor(d1);

            return d2;
        }

        /// <summary>
        /// Snaps down to the grid line at or below the position: 200 pixels gives 1 unit and
        /// returns 113, and -50 gives -1 unit and returns -113.
        /// </summary>
        public static int RoundToClosestRoomUnitBoundry_Horz(double pixels)
        {
            int iUnits = (int)Math.Floor((double)(pixels / ROOMCOMBINE_WORKSPACE_ROOMUNITS_HORZ));
            int ipos = iUnits * ROOMCOMBINE_WORKSPACE_ROOMUNITS_HORZ;

            return ipos;
        }

        /// <summary>
        /// Same snapping with the vertical step of 75: 160 pixels gives 2 units and returns 150.
        /// </summary>
        public static int RoundToClosestRoomUnitBoundry_Vert(double pixels)
        {
            int iUnits = (int)Math.Floor((double)(pixels / ROOMCOMBINE_WORKSPACE_ROOMUNITS_VERT));
            int ipos = iUnits * ROOMCOMBINE_WORKSPACE_ROOMUNITS_VERT;

            return ipos;
        }

        /// <summary>
        /// Names each ROOM_ID in collection order and joins the names, so a collection of A|B and C
        /// becomes "A+B  |  C"; an empty collection gives an empty string.
        /// </summary>
        public static string GetRoomCombinationName(ObservableCollection<ROOM_ID> roomProcessorIDs)
        {
            string fullName = string.Empty;
            string roomName;
            foreach (ROOM_ID rpid in roomProcessorIDs)
            {
                roomName = GetRoomProcessorName(rpid);
                fullName = appendRoomProcessorName(fullName, roomName);
            }
            return fullName;
        }

        /// <summary>
        /// Letters always come out in A to F order whatever order the flags were combined in, so
        /// ROOM_C|ROOM_A gives "A+C"; a value with none of the six flags gives an empty string.
        /// </summary>
        public static string GetRoomProcessorName(ROOM_ID roomID)
        {
            string fullName = string.Empty;

            if ((roomID & ROOM_ID.ROOM_A) == ROOM_ID.ROOM_A)
                fullName = appendBaseRoomName(fullName, "A");

            if ((roomID & ROOM_ID.ROOM_B) == ROOM_ID.ROOM_B)
                fullName = appendBaseRoomName(fullName, "B");

            if ((roomID & ROOM_ID.ROOM_C) == ROOM_ID.ROOM_C)
                fullName = appendBaseRoomName(fullName, "C");

            if ((roomID & ROOM_ID.ROOM_D) == ROOM_ID.ROOM_D)
                fullName = appendBaseRoomName(fullName, "D");

            if ((roomID & ROOM_ID.ROOM_E) == ROOM_ID.ROOM_E)
                fullName = appendBaseRoomName(fullName, "E");

            if ((roomID & ROOM_ID.ROOM_F) == ROOM_ID.ROOM_F)
                fullName = appendBaseRoomName(fullName, "F");

            return fullName;
        }

        /// <summary>
        /// The first name is taken as is so there is no leading separator.
        /// </summary>
        private static string appendBaseRoomName(string fullName, string roomName)
        {
            if (string.IsNullOrEmpty(fullName))
            {
                fullName = roomName;
            }
            else
            {
                fullName = fullName + '+' + roomName;
            }

            return fullName;
        }

        /// <summary>
        /// Same rule as appendBaseRoomName with a wider separator; an empty fullName, including one
        /// left by a leading group with no room flags, is replaced rather than prefixed.
        /// </summary>
        private static string appendRoomProcessorName(string fullName, string roomName)
        {
            if (string.IsNullOrEmpty(fullName))
            {
                fullName = roomName;
            }
            else
            {
                fullName = fullName + "  |  " + roomName;
            }

            return fullName;
        }

        /// <summary>
        /// Counts which of the six room flags are set and ignores any other bits, so ROOM_A|ROOM_D
        /// gives 2.
        /// </summary>
        public static int RoomIDToRoomCount(ROOM_ID roomId)
        {
            int roomCount = 0;

            if ((roomId & ROOM_ID.ROOM_A) == ROOM_ID.ROOM_A)
                roomCount++;

            if ((roomId & ROOM_ID.ROOM_B) == ROOM_ID.ROOM_B)
                roomCount++;

            if ((roomId & ROOM_ID.ROOM_C) == ROOM_ID.ROOM_C)
                roomCount++;

            if ((roomId & ROOM_ID.ROOM_D) == ROOM_ID.ROOM_D)
                roomCount++;

            if ((roomId & ROOM_ID.ROOM_E) == ROOM_ID.ROOM_E)
                roomCount++;

            if ((roomId & ROOM_ID.ROOM_F) == ROOM_ID.ROOM_F)
                roomCount++;

            return roomCount;
        }


        #endregion
    }
}
