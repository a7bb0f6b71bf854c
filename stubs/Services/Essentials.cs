// Stand-in for Xamarin.Essentials' Preferences and Share, the phone's own preferences store and share sheet,
// which live in the platform builds that can't be built here.
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Keeps each value in a file of its own, named by its key, under the user's local application data folder,
    /// so that a later start of the app sees what an earlier one saved.
    /// </summary>
    public static class Preferences
    {
        static string Ruta(string key)
        {
            var carpeta = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            return Path.Combine(carpeta, Assembly.GetEntryAssembly().GetName().Name, "Preferences", key);
        }

        public static string Get(string key, string defaultValue)
        {
            var ruta = Ruta(key);
            return File.Exists(ruta) ? File.ReadAllText(ruta) : defaultValue;
        }

        public static void Set(string key, string value)
        {
            var ruta = Ruta(key);
            Directory.CreateDirectory(Path.GetDirectoryName(ruta));
            File.WriteAllText(ruta, value);
        }
    }

    /// <summary>
    /// Hands the title and the text on to the console, as the share sheet would hand them on to another app.
    /// </summary>
    public static class Share
    {
        public static Task RequestAsync(string text, string title)
        {
            Console.WriteLine(title + ": " + text);
            return Task.CompletedTask;
        }
    }
}
