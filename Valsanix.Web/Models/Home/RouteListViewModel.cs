/*
 * Model of the route list page: one set per codebook travel mode. Each set holds every stored
 * route with origin and destination names and its duration and distance texts from GetLengthText.
 */
using System.Collections.Generic;

namespace Valsanix.Web.Models.Home
{
    public class RouteListViewModel
    {
        public List<RouteListSetViewModel> Routes { get; set; } = new();
    }

    public class RouteListSetViewModel
    {
        public string TravelModeText { get; set; }
        public string Icon { get; set; }
        public List<RouteViewModel> Routes { get; set; } = new();
    }

    public class RouteViewModel {
        public int Id { get; set; }
        public string Origin { get; set; }
        public string Destination { get; set; }
        public string DurationText { get; set; }
        public string DistanceText { get; set; }
    }
}
