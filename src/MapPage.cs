/*
 * Shows a map of training centers. After the download, each city name is geocoded and gets one
 * orange pin tagged with its Citta. Tapping a pin's info window opens that city's trainer list.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace Bradevex
{
    public class MapPage : ContentPage
    {
        Map TrainersMap;
        Geocoder geocoder;

        public MapPage()
        {
            TrainersMap = new Map();
            TrainersMap.InfoWindowClicked += TrainersMap_InfoWindowClicked;

            // Centers the map on a fixed position, spanning 11 degrees of latitude and 11 of
            // longitude.
            TrainersMap.MoveToRegion(new MapSpan(new Position(42.519560, 12.527580), 11.0, 11.0), true);

            Content = TrainersMap;

            Title = "Training Centers";

            Xamarin.Forms.NavigationPage.SetBackButtonTitle(this, " ");

            PopolaMap();
        }

        public async void PopolaMap()
        {
            var arrayCitta = await WordpressManager.Shared.DownloadTrainingCenters();
            geocoder = new Geocoder();

            foreach (var unaCitta in arrayCitta)
            {
                // Cities are geocoded one at a time, in download order; a name with no match gets
                // no pin.
                var posizioni = await geocoder.GetPositionsForAddressAsync(unaCitta.Nome);

                foreach (var position in posizioni)
                {
                    var pin = new Pin
                    {
                        Position = position,
                        Label = unaCitta.Nome,
                        Address = $"Trainers in questa città: {unaCitta.Trainers.Count}",
                        Icon = BitmapDescriptorFactory.DefaultMarker(Color.Orange),
                        Tag = unaCitta
                    };

                    TrainersMap.Pins.Add(pin);

                    // Only the first geocoded position is used, so each city gets at most one pin.
                    break;
                }
            }
        }

        void TrainersMap_InfoWindowClicked(object sender, InfoWindowClickedEventArgs e)
        {
            // The Tag set in PopolaMap carries the Citta, so no lookup is needed here.
            if (e.Pin.Tag is Citta lacitta)
            {
                Navigation.PushAsync(new ListaTrainersPage(lacitta));
            }
        }
    }
}
