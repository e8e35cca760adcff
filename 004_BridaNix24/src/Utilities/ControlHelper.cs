using System;
using System.Collections;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Media;

namespace Elsalix.BridaNix.Utilities
{
    /// <summary>
    /// Static helpers for sizing list columns, searching the visual tree, and pumping the
    /// dispatcher.
    /// </summary>
    public class ControlHelper
    {
        #region Methods
        /// <summary>
        /// Resizes one column in a ListView based on the aggregate width of the rest of the columns
        /// in the list view.  I.e., gvcTarget is sized automatically to fill the rest of the list view area
        /// not taken up by the other column widths.
        /// </summary>
        /// <param name="lv">Target ListView control</param>
        /// <param name="gvcTarget">Target column within the ListView to resize to fit the rest of the list view area</param>
        /// <param name="minWidth">Minimum width for gvcTarget</param>
        /// <returns>width calculated for gvcTarget</returns>
        /// <example>
        /// This example shows how to resize the second column to fit the rest of the list view
        /// with a minimum of 30. 
        /// 
        /// <code>
        /// GridViewColumn SecondColumn = ((GridView)ListUsers.View).Columns[1];
        /// double SecondColumnWidth = ControlHelper.ResizeListView(ListUsers, SecondColumn, 30);
        /// SecondColumn.Width = SecondColumnWidth;
        /// </code>
        /// </example>
        public static double ResizeListView(ListView lv, GridViewColumn gvcTarget, double minWidth = 30)
        {
            double rWidth = 0.0;

            if ((lv == null) || (gvcTarget == null))
            {
                new System.NullReferenceException(" Null values for ListView and GridViewColumn not allowed. ResizeListView utility asserting.");
            }
            if ((lv != null) && (gvcTarget != null))
            {
                // A fixed allowance for a vertical scroll bar, taken off whether or not one is
                // currently shown.
                double StandardScrollBarWidth = 27;
                double TotalOtherColumnWidths = 0.0;

                // lv.View must be a GridView, or this cast fails.
                foreach (GridViewColumn gvc in ((GridView)lv.View).Columns)
                {
                    if (gvc != gvcTarget)
                    {
                        TotalOtherColumnWidths += gvc.ActualWidth;
                    }
                }
                // Example: a list 400 wide whose other columns total 150 leaves 400 - 150 - 27 =
                // 223.
                double tWidth = lv.ActualWidth - TotalOtherColumnWidths - StandardScrollBarWidth;
                if (tWidth > 0)
                {
                    // A positive result below minWidth is raised to minWidth. When no space is
                    // left, rWidth stays 0.
                    rWidth = (tWidth > minWidth) ? tWidth : minWidth;
                }
            }
            // When no space is left, the column's current Width is returned so the caller leaves
            // the column as it is.
            if (rWidth <= 0.0)
            {
                rWidth = gvcTarget.Width;
            }
            return rWidth;
        }

        /// <summary>
        /// Shares the remaining space equally between two columns. The returned width is meant for
        /// each of them.
        /// </summary>
        public static double ResizeListViewTwoColumns(ListView lv, GridViewColumn gvcTarget1, GridViewColumn gvcTarget2, double minWidth = 30)
        {
            double rWidth = 0.0;

            if ((lv == null) || (gvcTarget1 == null) || (gvcTarget2 == null))
            {
                new System.NullReferenceException(" Null values for ListView and GridViewColumns not allowed. ResizeListViewTwoColumns utility asserting.");
            }
            if ((lv != null) && (gvcTarget1 != null) && (gvcTarget2 != null))
            {
                double StandardScrollBarWidth = 27;
                double TotalOtherColumnWidths = 0.0;
                foreach (GridViewColumn gvc in ((GridView)lv.View).Columns)
                {
                    if ((gvc != gvcTarget1) && (gvc != gvcTarget2))
                    {
                        TotalOtherColumnWidths += gvc.ActualWidth;
                    }
                }
                // Example: a list 400 wide whose other columns total 150 gives (400 - 150 - 27) /
                // 2 = 111.5 for each column.
                double tWidth = (lv.ActualWidth - TotalOtherColumnWidths - StandardScrollBarWidth) / 2;
                if (tWidth > 0)
                {
                    rWidth = (tWidth > minWidth) ? tWidth : minWidth;
                }
            }
            if (rWidth <= 0.0)
            {
                // The fallback uses only the first target's Width, on the assumption that both
                // columns share it.
                rWidth = gvcTarget1.Width;
            }
            return rWidth;
        }

        /// <summary>
        /// Depth-first search of the visual tree for the first child of type T. With a non-empty
        /// childName, the child must also be a FrameworkElement with that name. A null parent or no
        /// match returns null.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName)
             where T : DependencyObject
        {
            // Confirm parent and childName are valid. 
            if (parent == null) return null;

            T foundChild = null;

            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                // If the child is not of the request child type child
                T childType = child as T;
                // Children that are not of type T are still searched beneath, so a match can sit
                // at any depth.
                if (childType == null)
                {
                    // recursively drill down the tree
                    foundChild = FindChild<T>(child, childName);

                    // If the child is found, break so we do not overwrite the found child. 
                    if (foundChild != null) break;
                }
                else if (!string.IsNullOrEmpty(childName))
                {
                    // A T whose name does not match is searched in turn, so a named T nested
                    // inside another T is still found.
                    var frameworkElement = child as FrameworkElement;
                    // If the child's name is set for search
                    if (frameworkElement != null && frameworkElement.Name == childName)
                    {
                        // if the child's name is of the request name
                        foundChild = (T)child;
                        break;
                    }
                    else
                    {
                        // recursively drill down the tree
                        foundChild = FindChild<T>(child, childName);

                        // If the child is found, break so we do not overwrite the found child. 
                        if (foundChild != null) break;
                    }
                }
                else
                {
                    // child element found.
                    foundChild = (T)child;
                    // With no name given, the first T in depth-first order wins. A match deep in
                    // an earlier branch beats a direct child that comes later.
                    break;
                }
            }

            return foundChild;
        }

        /// <summary>
        /// Returns the indices of items whose generated containers overlap the list's visible area
        /// by more than 5 units on every side. Items with no container yet, such as virtualized
        /// ones, are skipped.
        /// </summary>
        public static ArrayList FindVisibleListBoxItems(ListBox list)
        {
            // The visible area is expressed in the list's own coordinates, with the origin at its
            // top-left corner.
            Rect viewableRect = new Rect(new Point(0, 0), list.RenderSize);
            // The list holds boxed int indices in ascending order.
            ArrayList indices = new ArrayList();

            //loop thru the elements  
            for (int i = 0; i < list.Items.Count; i++)
            {
                //get the itemcontainer for the item with index i 
                ListBoxItem item = list.ItemContainerGenerator.ContainerFromIndex(i) as ListBoxItem;

                //if item was found 
                if (item != null)
                {

                    //get the transform object 
                    GeneralTransform transform = item.TransformToAncestor(list);

                    //transform the item to the coordinate of the listbox 
                    Rect rect1 = transform.TransformBounds(new Rect(new Point(0, 0), item.RenderSize));

                    //deflate the rect a bit. this makes the rect shrink a little bit so that little tiny parts of the 
                    //items are not counted in the intersection 
                    rect1.Inflate(-5, -5);

                    //intersect the item with the view rect 
                    //if an items coordinates are still within this rect then that item is still visible 
                    Rect rect2 = Rect.Intersect(viewableRect, rect1);

                    //if an item is intersected out then it's off the view 
                    if (rect2 != Rect.Empty)
                    {
                        //add the index to the arraylist
                        indices.Add(i);
                    }
                }
            }
            return indices;
        }

        /// <summary>
        /// Blocks the caller while the UI thread keeps pumping messages. It returns once the
        /// dispatcher reaches the queued callback, after pending work at higher priority has run.
        /// It must be called on a thread that has a dispatcher.
        /// </summary>
        public static void WaitForPriority(DispatcherPriority priority)
        {
            // Create new nested message pump.
            DispatcherFrame frame = new DispatcherFrame();

            // Dispatch a callback to the current message queue, when getting called,
            // this callback will end the nested message loop.
            // note that the priority of this callback should be lower than the that of the UI tasks.
            DispatcherOperation exitOp = Dispatcher.CurrentDispatcher.BeginInvoke(priority, (DispatcherOperationCallback)ExitFrameOperation, frame);
 
            // pump the nested message loop, the nested message loop will
            // immediately process the messages left inside the message queue.
            Dispatcher.PushFrame(frame);

            // If the priority is non-idle, abort the callback.
            // so that frame doesn't get exited later.
            if (exitOp.Status != DispatcherOperationStatus.Completed)
            {
               exitOp.Abort();
            }
        }

        /// <summary>
        /// This exit frame operation will cause dispatcher
        /// to no longer dispatch messages for the, passed in, DispatcherFrame.
        /// </summary>
        private static object ExitFrameOperation(object obj)
        {
           ((DispatcherFrame)obj).Continue = false;
           // The return value is ignored; it exists only because DispatcherOperationCallback must
           // return an object.
           return null;
        }
        #endregion
    }
}
