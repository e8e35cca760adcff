namespace Elsalix.Rooster.View.Windows.Property.Framework
{
    /// <summary>
    /// Interaction logic for AppSettingsWindow.xaml
    /// </summary>
    public partial class AppSettingsWindow
    {
        public AppSettingsWindow()
        {
            // Loads the XAML content; named elements are null until this runs.
            InitializeComponent();
        }        
    }
}
