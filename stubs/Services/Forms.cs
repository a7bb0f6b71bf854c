// Stand-in for the phone's platform (what Xamarin.Forms.Platform.Android or .iOS hands to Xamarin.Forms), which
// can't be built here: Init() installs the platform services and the system resources, as Forms.Init does on a phone.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init()
        {
            Device.PlatformServices = new PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
        }
    }

    class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary();
        }
    }

    class PlatformServices : IPlatformServices
    {
        // Indexed by NamedSize: Default, Micro, Small, Medium, Large, Body, Header, Title, Subtitle, Caption.
        static readonly double[] sizes = { 14, 10, 14, 17, 22, 16, 14, 24, 16, 12 };

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            // Gives a fixed size per NamedSize and ignores the element type and useOldSizes,
            // unlike the phone platforms, whose sizes depend on the device.
            return sizes[(int)size];
        }

        public void OpenUriAction(Uri uri)
        {
            // Prints the address where a phone would open it in the browser.
            Console.WriteLine("OpenUri: " + uri);
        }

        /// <summary>
        /// From here on the members throw, where a phone's platform carries them out.
        /// </summary>
        public bool IsInvokeRequired => throw new NotSupportedException();
        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;
        public string RuntimePlatform => throw new NotSupportedException();
        public void BeginInvokeOnMainThread(Action action) => throw new NotSupportedException();
        public Ticker CreateTicker() => throw new NotSupportedException();
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        public Color GetNamedColor(string name) => throw new NotSupportedException();
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
    }
}
