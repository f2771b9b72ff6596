using System.Configuration;

namespace Selsaza.CollegeManagement.Common
{
    /// <summary>
    /// Description of AppVariables.
    /// </summary>
    public static class AppVariables
    {
        private static int _pageSize;
        private static string _passKey;
        /// <summary>
        /// Gets the app settings value.
        /// </summary>
        /// <param name="appSettingName">Name of the app setting.</param>
        /// <returns>Returns the result.</returns>
        public static string GetAppSettings(string appSettingName)
        {
            return ConfigurationManager.AppSettings[appSettingName];
        }

        /// <summary>
        /// Pages the size.
        /// </summary>
        /// <returns>Returns the page size.</returns>
        public static int PageSize()
        {
            if (_pageSize != 0) return _pageSize;
            string pageSize = GetAppSettings("PageSize");
            _pageSize = string.IsNullOrEmpty(pageSize)
                        ? 10
                        : int.Parse(pageSize, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture);
            return _pageSize;
        }

        /// <summary>
        /// Passes the key.
        /// </summary>
        /// <returns>Returns the key.</returns>
        public static string PassKey()
        {
            if(!string.IsNullOrEmpty(_passKey)) return _passKey;

            string passKey = GetAppSettings("PassKey");
            if (string.IsNullOrEmpty(passKey)) throw new ConfigurationErrorsException("The PassKey app setting is missing.");
            _passKey = passKey;

            return _passKey;
        }
    }
}
