/*
 * Wraps a selector link view model in a property window owned by the processing workspace, with a
 * fixed help topic.
 */
namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking {
  using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;

  public class SelectorLinkProperty_VM : BaseProperty_VM {

    /// <summary>
    /// Set only by the constructor, so the wrapped view model stays the same for this window's
    /// life.
    /// </summary>
    public SelectorLink_VM SelectorLinkVM { get; private set; }

    public SelectorLinkProperty_VM(SelectorLink_VM selectorLinkVM) : base(WINDOW_OWNER.PROCESSING) {
      SelectorLinkVM = selectorLinkVM;

      HelpTopicID = 1117;
    }

  }
}
