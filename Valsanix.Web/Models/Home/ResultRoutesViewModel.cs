/*
 * Result that the compute service returns for ResultRoutes. When FailedToFindRoute is set, the
 * controller redirects instead of rendering. Otherwise each ResultRoute carries a name, a length
 * with its text, a measured time, flags for fastest and shortest, an ordered list of stop names
 * and its legs with their length texts.
 */
using System.Collections.Generic;
using Valsanix.TSPAlgorithm;
using Valsanix.Web.Services;

namespace Valsanix.Web.Models.Home
{
    public class ResultRoutesViewModel
    {
        public List<ResultRoute> ResultRoutes { get; set; } =new List<ResultRoute>();
        public string WeightIcon { get; set; }
        public string TravelModeIcon { get; set; }
        public bool FailedToFindRoute { get; set; }
        public string LenghtUnits { get; set; }
    }

    public class ResultRoute
    {
        public string Name { get; set; }
        public string Shortname { get; set; }
        public string LenghtRouteText { get; set; }
        public long ClockedTime { get; set; } 
        public int LenghtRoute { get; set; }
        public bool FastestAlgorithm { get; set; }
        public bool ShortestRoute { get; set; }
        public List<string> AlgorithmRoute { get; set; } =new List<string>();
        public List<Route> RoutesWithTime { get; set; } = new List<Route>();

        /// <summary>
        /// This nested class shadows the outer Route name, so inside ResultRoute "Route" means this
        /// leg type.
        /// </summary>
        public class Route {
            public string OriginName { get; set; }
            public string DestinationName { get; set; }
            public bool OriginEndCity { get; set; }
            public string LenghtText { get; set; }
        }
    }
}
