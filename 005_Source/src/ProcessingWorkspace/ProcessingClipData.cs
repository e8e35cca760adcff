/*
 * Serializable holder for a format string, a rectangle in grid units, an arbitrary payload object
 * and a block-in-block flag; it has no behaviour of its own.
 */
namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    using System;

    [Serializable]
    public class ProcessingClipData
    {
        public string Format = String.Empty;
        public double LeftEdge_GridUnits;
        public double TopEdge_GridUnits;
        public double Width_GridUnits;
        public double Height_GridUnits;
        public object Data;
        public bool IsBlockInBlock;
        public ProcessingClipData()
        {
        }
    }
}
