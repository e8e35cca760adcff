/*
 * A ribbon section with a header, an optional status area and a content slot, exposed through
 * dependency properties for XAML use. HeaderText, HeaderBrush, StatusText, StatusMinWidth and
 * StatusIcon carry no logic beyond storage. ShowStatus switches between the "ShowStatusOn" and
 * "ShowStatusOff" visual states, and SectionContent is copied into the named _contentPresenter.
 * Change callbacks do not run for default values, so until these two are first set, the control
 * keeps the state and content its XAML starts with.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Elsalix.BridaNix.Controls
{
    public partial class RibbonSectionControl : UserControl
    {
        public RibbonSectionControl()
        {
            // Creates _contentPresenter, which OnSectionContentChanged writes to whenever
            // SectionContent changes.
            InitializeComponent();
        }
                #region Dependency Properties

        //---------------------------- HeaderText ----------------------
        public static readonly DependencyProperty HeaderTextProperty = DependencyProperty.Register("HeaderText", typeof(string), 
            typeof(RibbonSectionControl), new FrameworkPropertyMetadata(""));

        public string HeaderText
        {
            get { return (string)GetValue(HeaderTextProperty); }
            set { SetValue(HeaderTextProperty, value); }
        }

        //---------------------------- HeaderBrush ----------------------
        public static readonly DependencyProperty HeaderBrushProperty = DependencyProperty.Register("HeaderBrush", typeof(Brush),
            typeof(RibbonSectionControl), new FrameworkPropertyMetadata(Application.Current.TryFindResource("RFUI.Brush.Header_Toolbar") as Brush));

        /// <summary>
        /// The default brush is looked up once, when the class's static fields initialize, from the
        /// application resource "RFUI.Brush.Header_Toolbar"; if that resource is missing or is not
        /// a Brush, the default is null.
        /// </summary>
        public Brush HeaderBrush
        {
            get { return (Brush)GetValue(HeaderBrushProperty); }
            set { SetValue(HeaderBrushProperty, value); }
        }

        //---------------------------- StatusText ----------------------
        public static readonly DependencyProperty StatusTextProperty = DependencyProperty.Register("StatusText", typeof(string), 
            typeof(RibbonSectionControl), new FrameworkPropertyMetadata(""));

        public string StatusText
        {
            get { return (string)GetValue(StatusTextProperty); }
            set { SetValue(StatusTextProperty, value); }
        }

        //---------------------------- StatusMinWidth ----------------------
        public static readonly DependencyProperty StatusMinWidthProperty = DependencyProperty.Register("StatusMinWidth", typeof(double),
            typeof(RibbonSectionControl), new FrameworkPropertyMetadata(0.0));

        /// <summary>
        /// The default is written as 0.0 because a dependency property default must match the
        /// registered type; an int 0 would be rejected at registration.
        /// </summary>
        public double StatusMinWidth
        {
            get { return (double)GetValue(StatusMinWidthProperty); }
            set { SetValue(StatusMinWidthProperty, value); }
        }

        //---------------------------- StatusIcon ----------------------
        public static readonly DependencyProperty StatusIconProperty = DependencyProperty.Register("StatusIcon", typeof(ImageSource),
            typeof(RibbonSectionControl), new FrameworkPropertyMetadata(null));
 
        public ImageSource StatusIcon
        {
            get { return (ImageSource)GetValue(StatusIconProperty); }
            set { SetValue(StatusIconProperty, value); }
        }

        //---------------------------- ShowStatus ----------------------
        public static readonly DependencyProperty ShowStatusProperty = DependencyProperty.Register("ShowStatus", typeof(bool?),
            typeof(RibbonSectionControl), new FrameworkPropertyMetadata(null, OnShowStatusChanged));

        /// <summary>
        /// A null new value counts as false, so clearing ShowStatus goes to "ShowStatusOff";
        /// sources that are not this control are ignored.
        /// </summary>
        private static void OnShowStatusChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            RibbonSectionControl section = o as RibbonSectionControl;
            if (section != null)
            {
                bool bShowStatus = ((bool?)e.NewValue) ?? false;
                if (bShowStatus)
                {
                    VisualStateManager.GoToState(section, "ShowStatusOn", true);
                }
                else
                {
                    VisualStateManager.GoToState(section, "ShowStatusOff", true);
                }
            }
        }

        /// <summary>
        /// Registered as bool? with a null default, so the getter reports false while unset, and
        /// the setter always stores a non-null bool.
        /// </summary>
        public bool ShowStatus
        {
            get { return ((bool?)GetValue(ShowStatusProperty)) ?? false; }
            set { SetValue(ShowStatusProperty, value); }
        }

        //---------------------------- SectionContent ----------------------
        public static readonly DependencyProperty SectionContentProperty = DependencyProperty.Register("SectionContent", typeof(object),
            typeof(RibbonSectionControl), new FrameworkPropertyMetadata("", OnSectionContentChanged));

        /// <summary>
        /// Reads SectionContent, which already holds the new value, and pushes it into the
        /// presenter.
        /// </summary>
        private static void OnSectionContentChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            RibbonSectionControl section = o as RibbonSectionControl;
            if (section != null)
            {
                section._contentPresenter.Content = section.SectionContent;
            }
        }

        /// <summary>
        /// The default is an empty string rather than null; since the default never fires the
        /// callback, the presenter is not touched until a value is set.
        /// </summary>
        public object SectionContent
        {
            get { return GetValue(SectionContentProperty); }
            set { SetValue(SectionContentProperty, value); }
        }

        #endregion
    }
}
