/*
 * Holds a draggable marker's plot position and visibility, and raises PropertyChanged on every
 * property set so that bindings can redraw the marker. The constructors set the fields directly
 * and raise nothing.
 */
using System.ComponentModel;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    public class GraphHandle : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Raised even when the new value equals the old one, because the setters do not
            // compare.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private double x;
        private double y;
        private bool visible;

        public double X
        {
            get { return x; }
            set { x = value; OnPropertyChanged("X"); }
        }
        public double Y
        {
            get { return y; }
            set { y = value; OnPropertyChanged("Y"); }
        }
        public bool Visible
        {
            get { return visible; }
            set { visible = value; OnPropertyChanged("Visible"); }
        }

        public GraphHandle(double x, double y, bool visible)
        {
            this.x = x;
            this.y = y;
            this.visible = visible;
        }

        public GraphHandle()
        {
            x = 0;
            y = 0;
            visible = false;
        }
    }
}
