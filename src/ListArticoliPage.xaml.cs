/*
 * Lists the posts of one category. Subclasses set CategoriaSlug and then call Prepare, which
 * downloads the category and uses its title as the page title and its posts as list items. Tapping
 * a post opens it in ContentutoPage.
 */
using System;
using Xamarin.Forms;

namespace Bradevex
{
    public partial class ListArticoliPage : ContentPage
    {
        protected string CategoriaSlug;

        public ListArticoliPage()
        {
            InitializeComponent();
            Xamarin.Forms.NavigationPage.SetBackButtonTitle(this, " ");
        }

        protected async void Prepare()
        {
            articoliListView.IsRefreshing = true;
            // A failed download returns null, so the null-conditional accesses leave the title and
            // list empty instead of throwing.
            var risposta = await WordpressManager.Shared.DownloadContenutoCategoria(CategoriaSlug);
            Title = risposta?.category?.title;
            articoliListView.ItemsSource = risposta?.posts;
            articoliListView.IsRefreshing = false;
        }

        protected void Handle_Refreshing(object sender, EventArgs e)
        {
            Prepare();
        }

        protected void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            Navigation.PushAsync(new ContentutoPage((Articolo)e.Item));
            articoliListView.SelectedItem = null;
        }
    }

    public class InEvidenzaPage : ListArticoliPage
    {
        public InEvidenzaPage()
        {
            // Must be set before Prepare, which reads it to build the request.
            CategoriaSlug = "in-evidenza";
            Prepare();
        }
    }

    public class SfidaDelMesePage : ListArticoliPage
    {
        public SfidaDelMesePage()
        {
            CategoriaSlug = "sfida-del-mese";
            Prepare();
        }
    }
}
