/*
 * Hands out one shared Framework_VM and one shared UserPreferences_VM held in static fields, so
 * every locator instance and every static caller gets the same objects. Instance properties
 * forward to the static ones, and the static getters create an instance when none exists. Dispose
 * tears both down, so the next access builds new ones.
 */
namespace Elsalix.Rooster.ViewModel
{
    public class VMLocator
    {
        #region singletons

        // static resource ensuring (only one exists and) all handles
        // get the same (only existing) instance of Framework_VM
        static Framework_VM _main;

        static UserPreferences_VM _userPreferencesVM;
        #endregion

        #region ctors

        /// <summary>
        /// Creates both shared view models eagerly; a second locator finds them already set and
        /// creates nothing new.
        /// </summary>
        public VMLocator()
        {
            CreateMain();
            CreateUserPrefs();
        }

        public static void Dispose()
        {
            ClearMain();
            ClearUserPrefs();
        }

        #endregion

        #region MAIN

        /// <summary>
        /// In design mode CreateMain creates nothing, so this getter returns null there.
        /// </summary>
        public static Framework_VM MainStatic
        {
            get
            {
                if (_main == null)
                {
                    CreateMain();
                }

                return _main;
            }
        }

        public Framework_VM Main
        {
            get
            {
                return MainStatic;
            }
        }

        public static void CreateMain()
        {
            if (_main == null && !GalaSoft.MvvmLight.ViewModelBase.IsInDesignModeStatic)
            {
                _main = new Framework_VM();
            }
        }

        public static void ClearMain()
        {
            _main.Dispose();
            _main = null;
        }

        #endregion

        #region CONFIG

        /// <summary>
        /// Reads through MainStatic, so the first access can create the Framework_VM.
        /// </summary>
        public static Configuration_VM ConfigurationStatic
        {
            get { return MainStatic.ConfigurationVM; }
        }

        public Configuration_VM Configuration
        {
            get { return MainStatic.ConfigurationVM; }
        }
        #endregion

        #region USER PREFS

        public static UserPreferences_VM UserPrefsStatic
        {
            get
            {
                if (_userPreferencesVM == null)
                {
                    CreateUserPrefs();
                }

                return _userPreferencesVM;
            }
        }

        public UserPreferences_VM UserPrefs
        {
            get
            {
                return UserPrefsStatic;
            }
        }

        public static void CreateUserPrefs()
        {
            if (_userPreferencesVM == null)
            {
                _userPreferencesVM = new UserPreferences_VM();
            }
        }

        public static void ClearUserPrefs()
        {
            _userPreferencesVM.Dispose();
            _userPreferencesVM = null;
        }
        #endregion
    }
}
