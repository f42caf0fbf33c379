/*
 * Downloads the list of gallery file names and fills a three-column grid with square thumbnails,
 * each opening the full photo on its own page when tapped. The constructor starts Scarica without
 * awaiting it, so the page shows first and tiles appear once the download finishes. An empty list,
 * which is also the download's failure result, leaves the grid empty.
 */
using System;
using Xamarin.Forms;

namespace Bradevex
{
	public partial class GalleriaPage : ContentPage
	{
		public GalleriaPage()
		{
			InitializeComponent();
            Scarica();
            Title = "Galleria Fotografica";
            Xamarin.Forms.NavigationPage.SetBackButtonTitle(this, " ");

        }

        async void Scarica()
        {
            var risposta = await WordpressManager.Shared.DownloadGalleriaFotografica();

            grid.RowSpacing = 2;
            grid.ColumnSpacing = 2;
            grid.Padding = 2;

            var rowCounter = 0;
            var columnCounter = 0;

            foreach (var urlFoto in risposta)
            {
                var thumbnail = new Image
                {
                    Source = $"http://www.fitnessclub.example/wp-content/uploads/photo-gallery/{urlFoto}",
                    WidthRequest = 1,
                    HeightRequest = 1,
                    Aspect = Aspect.AspectFill,
                };

                var tapGestureRecognizer = new TapGestureRecognizer();

                tapGestureRecognizer.NumberOfTapsRequired = 1;
                // Reuses the thumbnail's own Source, so the full-size page shows the same image
                // file without building a new URL.
                tapGestureRecognizer.Tapped += async (e, a) =>
                {
                    await Navigation.PushAsync(new ContentPage
                    {
                        Content = new Image
                        {
                            Source = thumbnail.Source
                        },
                        Title = "Foto"
                    });
                };

                thumbnail.GestureRecognizers.Add(tapGestureRecognizer);

                grid.Children.Add(thumbnail, columnCounter, rowCounter);
                // Before layout Width has no final value, so the SizeChanged handler re-applies
                // height equal to width whenever the width changes, keeping tiles square.
                thumbnail.HeightRequest = thumbnail.Width;
                thumbnail.SizeChanged += (sender, e) =>
                {
                    (sender as Image).HeightRequest = (sender as Image).Width;
                };

                columnCounter++;

                // Wraps after three columns: the fifth photo (index 4) lands in column 1, row 1.
                if (columnCounter == 3)
                {
                    columnCounter = 0;
                    rowCounter++;
                }

            }
        }
    }
}
