namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    /// <summary>
    /// One grid label of a plot: its position on the plot (X, Y) and its text.
    /// PlotGridLabels creates these for an ItemsControl to show.
    /// </summary>
    public class GridLabelData
    {
        public GridLabelData(double x, double y, string name)
        {
            X = x;
            Y = y;
            Name = name;
        }

        public double X { get; private set; }

        public double Y { get; private set; }

        public string Name { get; private set; }
    }
}
