/*
 * Shows upcoming courses in a pull-to-refresh list and opens a CorsoPage for the tapped course.
 */
using System;
using Xamarin.Forms;

namespace Bradevex
{
	public partial class CorsiPage : ContentPage
	{
		public CorsiPage()
		{
			InitializeComponent();
            // PopolaList only turns the spinner off, so the first load turns it on here; on
            // pull-to-refresh the list view turns it on itself.
            corsiListView.IsRefreshing = true;
            PopolaList();
            Title = "Corsi";

            Xamarin.Forms.NavigationPage.SetBackButtonTitle(this, " ");
        }

        public async void PopolaList()
        {
            corsiListView.ItemsSource = await WordpressManager.Shared.DownloadCorsiFuturi();
            corsiListView.IsRefreshing = false;
        }

        void Handle_Refreshing(object sender, EventArgs e)
        {
            PopolaList();
        }

        void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            Navigation.PushAsync(new CorsoPage((Corso)e.Item));
            corsiListView.SelectedItem = null;
        }
    }
}
