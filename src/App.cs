/*
 * Starts the app with a new HomePage as its main page.
 */
using Xamarin.Forms;

namespace NumerosDeLaSuerteNS
{
    public class App : Application
    {
        public App()
        {
            MainPage = new HomePage();
        }
    }
}
