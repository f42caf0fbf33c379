/*
 * Creates the application with a new MainPage as its root page.
 */
using Xamarin.Forms;

namespace Bradevex
{
    public class App : Application
    {
        public App()
        {
            MainPage = new MainPage();
        }
    }
}
