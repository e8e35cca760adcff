/*
 * Declares a framework-owned property window view model whose only setting of its own is help
 * topic 1305.
 */
using Elsalix.Rooster.Model;
using Elsalix.VelveTia.MVVM;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Framework
{
    public class AppSettingsWindow_VM : BaseProperty_VM
    {
        public AppSettingsWindow_VM() : base(WINDOW_OWNER.FRAMEWORK)
        {
            this.HelpTopicID = 1305;
        }
    }
}
