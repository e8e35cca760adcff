/*
 * Presents a model Wire on the processing canvas. The view model sits at the top-left corner of
 * the box that spans both endpoints, and each EndPoint_VM is placed relative to that corner with a
 * half-grid-unit offset. Observers on the wire and on both endpoints copy validity, connection
 * state and coordinates as the model changes. When one end moves, the other end's current
 * coordinate is read again so that both positions are recomputed together. IsMatch and
 * GetMatchingEndPoint let callers find the view model for a model wire or endpoint.
 */
namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    using GalaSoft.MvvmLight;
    using Elsalix.VelveTia.MVVM;
    using Elsalix.Rooster.Model;
    using Elsalix.Rooster.ViewModel.Utility;
    using System;
    using System.Diagnostics.CodeAnalysis;

    public class Wire_VM : BaseProcessingItem_VM
    {
        /// <summary>
        /// The observers are kept in fields so that this view model keeps a reference to its
        /// handlers on the model wire and its ends.
        /// </summary>
        private Wire _wire;
        private PropertyObserver<Wire> _observerWire;
        private PropertyObserver<EndPoint> _observerEndPoint1;
        private PropertyObserver<EndPoint> _observerEndPoint2;

        public Wire_VM(Wire wire)
        {
            _wire = wire;

            // Writes the backing field directly, so no IsValid notification is raised during
            // construction.
            _isValid = _wire.Valid;

            // Both endpoint view models must exist before setXPositions and setYPositions run,
            // because those methods write into them.
            EndPoint1VM = new EndPoint_VM(_wire.End1, this);
            EndPoint2VM = new EndPoint_VM(_wire.End2, this);

            EndPoint1VM.IsConnected = _wire.End1.Connected;
            EndPoint2VM.IsConnected = _wire.End2.Connected;

            #region Position of end points
            setXPositions(
                    ProcessingUtil.GridUnitsToPixels(_wire.End1.X),
                    ProcessingUtil.GridUnitsToPixels(_wire.End2.X));

            setYPositions(
                    ProcessingUtil.GridUnitsToPixels(_wire.End1.Y),
                    ProcessingUtil.GridUnitsToPixels(_wire.End2.Y));
            #endregion Position of end points

            #region observers
            _observerWire = new PropertyObserver<Wire>(_wire)
                .RegisterHandler(n => n.Valid, n => IsValid = n.Valid);

            _observerEndPoint1 = new PropertyObserver<EndPoint>(_wire.End1)
                .RegisterHandler(n => n.Connected, n => EndPoint1VM.IsConnected = n.Connected)
                .RegisterHandler(n => n.X, n => setXPositions(ProcessingUtil.GridUnitsToPixels(n.X), ProcessingUtil.GridUnitsToPixels(_wire.End2.X)))
                .RegisterHandler(n => n.Y, n => setYPositions(ProcessingUtil.GridUnitsToPixels(n.Y), ProcessingUtil.GridUnitsToPixels(_wire.End2.Y)));

            _observerEndPoint2 = new PropertyObserver<EndPoint>(_wire.End2)
                .RegisterHandler(n => n.Connected, n => EndPoint2VM.IsConnected = n.Connected)
                .RegisterHandler(n => n.X, n => setXPositions(ProcessingUtil.GridUnitsToPixels(_wire.End1.X), ProcessingUtil.GridUnitsToPixels(n.X)))
                .RegisterHandler(n => n.Y, n => setYPositions(ProcessingUtil.GridUnitsToPixels(_wire.End1.Y), ProcessingUtil.GridUnitsToPixels(n.Y)));
            #endregion observers
        }

        #region IsMatch
        /// <summary>
        /// Returns true only when the given wire is the wrapped one under Wire's != operator.
        /// </summary>
        public bool IsMatch(Wire wire)
        {
            if (_wire != wire)
            {
                return false;
            }
            return true;
        }
        #endregion IsMatch

        #region GetMatchingEndPoint
        /// <summary>
        /// End1 is checked first; an endpoint that is neither end gives null.
        /// </summary>
        public EndPoint_VM GetMatchingEndPoint(EndPoint endPoint)
        {
            EndPoint_VM evmFound = null;
            if(_wire.End1 == endPoint)
            {
                evmFound = EndPoint1VM;
            }
            else if(_wire.End2 == endPoint)
            {
                evmFound = EndPoint2VM;
            }
            return evmFound;
        }
        #endregion GetMatchingEndPoint

        #region data
        #region Wire
        public Wire Wire
        {
            get
            {
                return _wire;
            }
        }
        #endregion Wire
        #region EndPoint1VM
        public EndPoint_VM EndPoint1VM
        {
            get;
            private set;
        }
        #endregion EndPoint1VM
        #region EndPoint2VM
        public EndPoint_VM EndPoint2VM
        {
            get;
            private set;
        }
        #endregion EndPoint2VM
        #region Width_GridUnits
        public int Width_GridUnits
        {
            get
            {
                // The half-grid offset is added to both ends, so it cancels in the difference and
                // the width depends only on the model's X spread.
                return ProcessingUtil.PixelsToGridUnits(Math.Abs(EndPoint1VM.XPixelPos - EndPoint2VM.XPixelPos));
            }
        }
        #endregion
        #region Height_GridUnits
        public int Height_GridUnits
        {
            get
            {
                return ProcessingUtil.PixelsToGridUnits(Math.Abs(EndPoint1VM.YPixelPos - EndPoint2VM.YPixelPos));
            }
        }
        #endregion
        #region IsValid

        private bool _isValid;
        public bool IsValid
        {
            get
            {
                return _isValid;
            }
            set
            {
                // Notifies only on an actual change, so repeated model updates with the same
                // validity stay silent.
                if(value != _isValid)
                {
                    _isValid = value;
                    RaisePropertyChanged("IsValid");
                }
            }
        }
        #endregion
        #endregion data

        #region private helper functions
        /// <summary>
        /// Example: x1 = 100 and x2 = 40 put the wire at X 40, endpoint 1 at 60 plus the half-grid
        /// offset and endpoint 2 at the half-grid offset alone.
        /// </summary>
        private void setXPositions(double x1, double x2)
        {
            XPixelPos = Math.Min(x1, x2);
            EndPoint1VM.XPixelPos = x1 - XPixelPos + ProcessingUtil.GetGridUnits_Half();
            EndPoint2VM.XPixelPos = x2 - XPixelPos + ProcessingUtil.GetGridUnits_Half();
        }
        /// <summary>
        /// Same scheme as setXPositions on the vertical axis; the smaller Y becomes the wire's top
        /// edge.
        /// </summary>
        private void setYPositions(double y1, double y2)
        {
            YPixelPos = Math.Min(y1, y2);
            EndPoint1VM.YPixelPos = y1 - YPixelPos + ProcessingUtil.GetGridUnits_Half();
            EndPoint2VM.YPixelPos = y2 - YPixelPos + ProcessingUtil.GetGridUnits_Half();
        }
        #endregion private helper functions

    }
}
