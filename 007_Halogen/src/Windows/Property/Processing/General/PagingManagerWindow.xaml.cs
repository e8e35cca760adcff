/*
 * Code-behind for a window with three list views: stations, scenarios and zones. Selecting an item
 * scrolls it into view. Clicking a column header sorts that list through sortItNow, which keeps
 * one current column and one SortAdorner per list in paired fields passed by reference.
 * SortAdorner draws the arrow on the sorted header, and ZoneNameTemplateSelector picks each zone's
 * name template by its emergency flag.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;

using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.General;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Paging;

namespace Elsalix.Rooster.View.Windows.Property.Processing.General
{
    public partial class PagingManagerWindow : PropertyWindow
    {

        public PagingManagerWindow()
        {
            InitializeComponent();
        }

        private void _listviewStations_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {     
            // Only the first newly selected item is scrolled to; a pure deselection leaves
            // AddedItems empty and is ignored.
            if (e.AddedItems.Count > 0)
            {
                PagingStation_VM pagingStation = e.AddedItems[0] as PagingStation_VM;
                _listviewStations.ScrollIntoView(pagingStation);
            }
        }

        private void _listviewScenarios_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                Scenario_VM scenarios = e.AddedItems[0] as Scenario_VM;
                _listviewScenarios.ScrollIntoView(scenarios);
            }
        }

        private void _listviewZones_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                PagingZone_VM pagingZone = e.AddedItems[0] as PagingZone_VM;
                _listviewZones.ScrollIntoView(pagingZone);
            }
        }

        #region ListView Sorting
        /// <summary>
        /// Each list keeps its own sorted header and arrow, so sorting one list never clears
        /// another; a null header means that list is not sorted yet.
        /// </summary>
        private GridViewColumnHeader _stationsSortCol = null;
        private SortAdorner _stationsAdorner = null;
        private GridViewColumnHeader _scenariosSortCol = null;
        private SortAdorner _scenariosAdorner = null;
        private GridViewColumnHeader _zonesSortCol = null;
        private SortAdorner _zonesAdorner = null;

        private void _stationsSortClick(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader column = sender as GridViewColumnHeader;
            // The fields go by ref so sortItNow can replace this list's current column and
            // adorner.
            this.sortItNow(_listviewStations, column, ref this._stationsSortCol, ref this._stationsAdorner);
        }

        private void _scenariosSortClick(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader column = sender as GridViewColumnHeader;
            this.sortItNow(_listviewScenarios, column, ref this._scenariosSortCol, ref this._scenariosAdorner);
        }

        private void _zonesSortClick(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader column = sender as GridViewColumnHeader;
            this.sortItNow(_listviewZones, column, ref this._zonesSortCol, ref this._zonesAdorner);
        }

        /// <summary>
        /// Applies a single-key sort on the property named in the header's Tag and moves the arrow
        /// to that header. Clicking the column already sorted ascending sorts it descending, and
        /// any other click sorts ascending, so three clicks on one column give ascending,
        /// descending, ascending.
        /// </summary>
        private void sortItNow(System.Windows.Controls.ListView listView, GridViewColumnHeader column, ref GridViewColumnHeader currentSortColumn, ref SortAdorner currentAdorner)
        {
            string sortOption = column.Tag as string;
            if (currentSortColumn != null)
            {
                // The old arrow and sort key go first so the list never carries two sort
                // descriptions or two arrows.
                AdornerLayer.GetAdornerLayer(currentSortColumn).Remove(currentAdorner);
                listView.Items.SortDescriptions.Clear();
            }

            ListSortDirection direction = ListSortDirection.Ascending;
            // currentAdorner is read only when the same column is clicked again, and it was set
            // together with currentSortColumn.
            if (currentSortColumn == column && currentAdorner.Direction == direction)
                direction = ListSortDirection.Descending;

            currentSortColumn = column;
            currentAdorner = new SortAdorner(currentSortColumn, direction);
            AdornerLayer.GetAdornerLayer(currentSortColumn).Add(currentAdorner);
            listView.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription(sortOption, direction));

        }
        #endregion
    }

    #region SortAdorner
    public class SortAdorner : Adorner
    {
        /// <summary>
        /// Both triangles are 8 wide and 4 high: descending has its apex at the bottom, ascending
        /// at the top.
        /// </summary>
        private static readonly Geometry _DescGeometry = Geometry.Parse("M 0,0 L 8,0 L 4,4 Z");
        private static readonly Geometry _AscGeometry = Geometry.Parse("M 0,4 L 8,4 L 4,0 Z");

        public ListSortDirection Direction { get; private set; }

        public SortAdorner(UIElement element, ListSortDirection dir) : base(element) { this.Direction = dir; }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // Headers narrower than 20 units get no arrow, since the triangle sits 15 units in
            // from the right edge.
            if (AdornedElement.RenderSize.Width < 20) 
                return;

            // Places the triangle 15 units from the right and centres it vertically, e.g. width
            // 100 and height 25 put its origin at (85, 10).
            drawingContext.PushTransform(new TranslateTransform(AdornedElement.RenderSize.Width - 15, (AdornedElement.RenderSize.Height - 5) / 2));
            drawingContext.DrawGeometry(RH.Get("RFUI.Brush.Text_Light") as Brush, null, this.Direction == ListSortDirection.Ascending ? _AscGeometry : _DescGeometry);
            drawingContext.Pop();
        }
    }
    #endregion //SortAdorner

    #region ZoneNameTemplateSelector
   
    /// <summary>
    /// Both templates are set through their properties; an unset one makes SelectTemplate return
    /// null for that case.
    /// </summary>
    public class ZoneNameTemplateSelector : DataTemplateSelector
    {
        private DataTemplate _zoneNameTemplate;

        public DataTemplate ZoneNameTemplate
        {
            get { return _zoneNameTemplate; }
            set { _zoneNameTemplate = value; }
        }


        private DataTemplate _emergencyNameTemplate;

        public DataTemplate EmergencyNameTemplate
        {
            get { return _emergencyNameTemplate; }
            set { _emergencyNameTemplate = value; }
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate template = null;
            // Every item must be a PagingZone_VM, as the direct cast throws for any other type.
            PagingZone_VM pagingZoneVM = (PagingZone_VM)item;
            if (pagingZoneVM.IsEmergency)
            {
                template = this.EmergencyNameTemplate;
            }
            else
            {
                template = this.ZoneNameTemplate;
            }
            
            return template;
        }
    }
    #endregion //ZoneNameTemplateSelector
}
