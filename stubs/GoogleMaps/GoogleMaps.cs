// Stand-in for the Xamarin.Forms.GoogleMaps package, which NuGet doesn't serve here: only the members
// that MapPage calls, plus SendInfoWindowClicked for the host. No map is drawn: the host shows the pins.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Xamarin.Forms.GoogleMaps
{
    public struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public class MapSpan
    {
        public MapSpan(Position center, double latitudeDegrees, double longitudeDegrees)
        {
            Center = center;
            LatitudeDegrees = latitudeDegrees;
            LongitudeDegrees = longitudeDegrees;
        }

        public Position Center { get; }
        public double LatitudeDegrees { get; }
        public double LongitudeDegrees { get; }
    }

    public class BitmapDescriptor
    {
        public Color Color { get; set; }
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor DefaultMarker(Color color)
        {
            return new BitmapDescriptor { Color = color };
        }
    }

    public class Pin
    {
        public Position Position { get; set; }
        public string Label { get; set; }
        public string Address { get; set; }
        public BitmapDescriptor Icon { get; set; }
        public object Tag { get; set; }
    }

    public class InfoWindowClickedEventArgs : EventArgs
    {
        public InfoWindowClickedEventArgs(Pin pin)
        {
            Pin = pin;
        }

        public Pin Pin { get; }
    }

    public class Map : View
    {
        public IList<Pin> Pins { get; } = new ObservableCollection<Pin>();

        public MapSpan VisibleRegion { get; private set; }

        public event EventHandler<InfoWindowClickedEventArgs> InfoWindowClicked;

        /// <summary>
        /// In this stub the span only becomes VisibleRegion, at once, and animate is ignored; the
        /// library's map instead moves its camera, animated by default.
        /// </summary>
        public void MoveToRegion(MapSpan mapSpan, bool animate = true)
        {
            VisibleRegion = mapSpan;
        }

        public void SendInfoWindowClicked(Pin pin)
        {
            InfoWindowClicked?.Invoke(this, new InfoWindowClickedEventArgs(pin));
        }
    }

    public class Geocoder
    {
        // Set by the platform at start.
        public static Func<string, Task<IEnumerable<Position>>> GetPositionsForAddressAsyncFunc;

        public Task<IEnumerable<Position>> GetPositionsForAddressAsync(string address)
        {
            return GetPositionsForAddressAsyncFunc(address);
        }
    }
}
