namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    /// <summary>
    /// A straight line from (x1, y1) to (x2, y2), e.g. the unity line of a dynamics graph.
    /// </summary>
    public class LineScatter : Scatter
    {
        public LineScatter(double x1, double y1, double x2, double y2)
        {
            XSeries = new double[] { x1, x2 };
            YSeries = new double[] { y1, y2 };
            Stroke = new bool[] { true, true };
        }
    }
}
