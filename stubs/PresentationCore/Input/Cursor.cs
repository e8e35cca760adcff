// Stand-in for WPF's System.Windows.Input.Cursor, Cursors and Mouse (PresentationCore, which Mono
// lacks), written from their caller (BridaNix's CursorHelper, which the view models call when a
// parameter is dropped to link it): the standard cursors, and the cursor that overrides every
// element's while it is set.
namespace System.Windows.Input
{
    public sealed class Cursor
    {
        private readonly string _name;

        internal Cursor(string name)
        {
            _name = name;
        }
    }

    public static class Cursors
    {
        private static readonly Cursor _arrow = new Cursor("Arrow");
        private static readonly Cursor _cross = new Cursor("Cross");
        private static readonly Cursor _sizeAll = new Cursor("SizeAll");
        private static readonly Cursor _hand = new Cursor("Hand");

        public static Cursor Arrow
        {
            get { return _arrow; }
        }

        public static Cursor Cross
        {
            get { return _cross; }
        }

        public static Cursor SizeAll
        {
            get { return _sizeAll; }
        }

        public static Cursor Hand
        {
            get { return _hand; }
        }
    }

    public static class Mouse
    {
        public static Cursor OverrideCursor { get; set; }
    }
}
