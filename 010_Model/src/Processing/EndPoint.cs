/*
 * Keeps one wire end's grid position and the node it sits on. Assigning Node keeps that node's
 * EndPoints list in step, so a node's wires can be found from the node.
 */
using Elsalix.VelveTia.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// One end of a wire, in grid units; connected when it sits on a node
    /// </summary>
    public class EndPoint : ObservableObject
    {
        private double _x;
        private double _y;
        private Node _node;

        internal EndPoint(Wire wire, double x, double y)
            : base(false)
        {
            Wire = wire;
            _x = x;
            _y = y;
        }

        public double X
        {
            get { return _x; }
            set { _x = value; RaisePropertyChanged("X"); }
        }

        public double Y
        {
            get { return _y; }
            set { _y = value; RaisePropertyChanged("Y"); }
        }

        public bool Connected
        {
            get { return _node != null; }
        }

        internal Wire Wire { get; private set; }

        internal Node Node
        {
            get { return _node; }
            set
            {
                // The end leaves the old node's list before it joins the new one, so it is never
                // listed on two nodes at once. Setting null only detaches it.
                if (_node != null)
                    _node.EndPoints.Remove(this);
                _node = value;
                if (_node != null)
                    _node.EndPoints.Add(this);
                // Connected is raised on every assignment, even when the node is unchanged.
                RaisePropertyChanged("Connected");
            }
        }
    }
}
