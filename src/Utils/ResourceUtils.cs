using System.Windows;

namespace RenlaRix.WPF.Utils
{
    public static class ResourceUtils
    {
        public static T GetResource<T>(this ResourceDictionary resource, string key)
        {
            return (T)resource[key];
        }

        public static T GetResource<T>(this Application application, string key)
        {
            return (T)application.TryFindResource(key);
        }

        /// <summary>
        /// Gets a resource <see cref="string"/> from application resources.
        /// Resource ex. app:Name.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static T AppResource<T>(string key)
        {
            return Application.Current.GetResource<T>(key);
        }

        /// <summary>
        /// Gets a resource <see cref="string"/> from application resources. Shortened version of generic method.
        /// Resource ex. app:Name.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string AppResource(string key)
        {
            return AppResource<string>(key);
        }
    }
}
