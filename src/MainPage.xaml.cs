/*
 * Master-detail shell. The detail starts on InEvidenzaPage, and each menu tap closes the menu and
 * replaces the detail with a fresh page wrapped in a NavigationPage.
 */
using System;
using Xamarin.Forms;

namespace Bradevex
{
	public partial class MainPage : MasterDetailPage
	{
		public MainPage()
		{
			InitializeComponent();

            CaricaPage(new InEvidenzaPage());

            menuPage.ListView.ItemTapped += ListView_ItemTapped;
            menuPage.ListView.SelectedItem = menuPage.firstMenu;
        }

		void ListView_ItemTapped (object sender, ItemTappedEventArgs e)
		{
            IsPresented = false;

            // TargetType must be a Page with a public parameterless constructor, or the creation
            // or the cast throws.
            CaricaPage((Page)Activator.CreateInstance(((MenuItem)e.Item).TargetType));
		}

        void CaricaPage(Page page)
        {
            Detail = new NavigationPage(page)
            {
                BarBackgroundColor = Color.FromHex("#FF9800"),
                BarTextColor = Color.White
            };
        }
    }
}
