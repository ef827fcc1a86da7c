/*
 * Flat list of origin–destination pairs, each with the input and recognized addresses, distance in
 * meters and duration; -1 marks a missing value.
 */
using System.Collections.Generic;

namespace Valsanix.DataLoader.Google
{
    public class RouteMatrixResult
    {
        public List<Route> Routes { get; set; } = new List<Route>();

    }

    public class Route
    {
        public Place Origin { get; set; }
        public Place Destination { get; set; }

        public int DistanceMeters { get; set; }
        public int DurationTime { get; set; }


    }

    public class Place
    {
        public string OriginalAddress { get; set; }
        public string RecognizedAddress { get; set; }
    }

    /// <summary>
    /// Sent lowercased as the mode parameter.
    /// </summary>
    public enum TravelMode { Driving, Bicycling, Transit, Walking }
}
