using System.ComponentModel;
using System.Linq;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Keeps a room's or wall's X and Y as its place in the room combine layout: moving it in the layout leaves its nodes
    /// where they are on the processing workspace, and moving the room combine block on the workspace takes the nodes
    /// along but leaves the layout as it was
    /// </summary>
    internal class LayoutPlace
    {
        private readonly Block _block;
        private double _x;
        private double _y;
        private double _parentX;
        private double _parentY;
        private bool _restoring;

        internal LayoutPlace(Block block)
        {
            _block = block;
            _x = block.Message.X;
            _y = block.Message.Y;
            if (block.ParentBlock != null)
            {
                _parentX = block.ParentBlock.Message.X;
                _parentY = block.ParentBlock.Message.Y;
            }
            block.PropertyChanged += block_PropertyChanged;
        }

        private void block_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_restoring || (e.PropertyName != "X" && e.PropertyName != "Y"))
                return;
            double dx = _block.Message.X - _x, dy = _block.Message.Y - _y;
            if (dx == 0 && dy == 0)
                return;
            Block parent = _block.ParentBlock;
            _restoring = true;
            try
            {
                if (parent != null && (parent.Message.X != _parentX || parent.Message.Y != _parentY))
                {
                    /* The room combine block moved on the workspace: the nodes went along, the layout stays. */
                    _parentX = parent.Message.X;
                    _parentY = parent.Message.Y;
                    _block.Message.X = _x;
                    _block.Message.Y = _y;
                    _block.ConfigManager.Write(db => db.UpdateBlock(_block.Message));
                    _block.RaisePlaceChanged();
                }
                else
                {
                    /* Moved in the layout: the nodes stay where the workspace has them. */
                    foreach (Node node in _block.Nodes.ToList())
                        node.MoveTo(node.X - dx, node.Y - dy);
                    _x = _block.Message.X;
                    _y = _block.Message.Y;
                }
            }
            finally
            {
                _restoring = false;
            }
        }
    }
}
