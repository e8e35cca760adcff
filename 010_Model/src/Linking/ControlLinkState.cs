using System.Collections.ObjectModel;
using System.Linq;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The links a controllable is in and the one of them that sets its value
    /// </summary>
    internal class ControlLinkState
    {
        private readonly ObservableCollection<Link> _links = new ObservableCollection<Link>();

        internal ObservableCollection<Link> Links
        {
            get { return _links; }
        }

        internal Link ActiveLink { get; private set; }

        /// <summary>
        /// The active link of highest priority (lowest number) becomes the active link; true when it changed
        /// </summary>
        internal bool Refresh()
        {
            Link active = _links.Where(l => l.IsActive).OrderBy(l => l.Priority).FirstOrDefault();
            if (active == ActiveLink)
                return false;
            ActiveLink = active;
            return true;
        }
    }
}
