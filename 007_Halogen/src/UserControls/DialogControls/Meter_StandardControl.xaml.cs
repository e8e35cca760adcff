/*
 * Holds two plot areas and their Y-axis grid labels for a meter, one set marked dBFS and one
 * marked dBr. They are built before InitializeComponent, and the properties raise no change
 * notification, so markup that reads them at load sees these instances.
 */
namespace Elsalix.Rooster.View.UserControls.DialogControls
{
  using System.Windows.Controls;
  using Elsalix.Rooster.View.UserControls.GraphControls;

  /// <summary>
  /// Provides a meter control of limiter block.
  /// </summary>
  public partial class Meter_StandardControl : UserControl
  {
    // === members ===
    private PlotArea _dBFSPlotArea;
    private PlotArea _dBrPlotArea;
    private PlotGridLabels _dbfsLabels;
    private PlotGridLabels _dbrLabels;

    // === constructor ===
    /// <summary>
    /// Initializes a new instance of the Meter_StandardControl class
    /// </summary>
    public Meter_StandardControl()
    {
      // The two areas differ only in the pair marked by the comment: -60 and 0 for dBFS, and -40
      // and 20 for dBr.
      this.dBFSPlotArea = new PlotArea(0, 0, -60, 0 /*dBFS*/, PlotScales.Linear, PlotScales.Linear, 15, 150, 10, true);
      this.dBrPlotArea = new PlotArea(0, 0, -40, 20 /*dBr*/, PlotScales.Linear, PlotScales.Linear, 15, 150, 10, true);
      // Each label set is tied to its own plot area on the Y axis with 4 passed in.
      this.dBFSLabels = new PlotGridLabels(this.dBFSPlotArea, Elsalix.Rooster.View.UserControls.GraphControls.PlotsAxis.Y, 4);
      this.dBrLabels = new PlotGridLabels(this.dBrPlotArea, Elsalix.Rooster.View.UserControls.GraphControls.PlotsAxis.Y, 4);
      // Runs last so the four properties are already filled in when the markup loads.
      this.InitializeComponent();
    }

    // === properties ===
    public PlotArea dBFSPlotArea
    {
      get { return this._dBFSPlotArea; }
      set { this._dBFSPlotArea = value; }
    }

    public PlotArea dBrPlotArea
    {
      get { return this._dBrPlotArea; }
      set { this._dBrPlotArea = value; }
    }

    public PlotGridLabels dBFSLabels
    {
      get { return this._dbfsLabels; }
      set { this._dbfsLabels = value; }
    }

    public PlotGridLabels dBrLabels
    {
      get { return this._dbrLabels; }
      set { this._dbrLabels = value; }
    }
  }
}
