using System.Collections.Generic;

namespace Valsanix.DataLoader.Google
{
    /// <summary>
    /// Představuje množinu cílů při výpočtu matice vzdálenosti pro zadanou množinu originů
    /// </summary>
    public class FindRouteModel
    {
        /// <summary>
        /// The lists are stored as given, so later changes to them show up in the model.
        /// </summary>
        public FindRouteModel(List<string> origins, List<string> destinations, TravelMode travelMode)
        {
            Origins = origins;
            Destinations = destinations;
            TravelMode = travelMode;
        }

        /// <summary>
        /// Zdrojový pozice
        /// </summary>
        public List<string> Origins { get; }

        /// <summary>
        /// Cílové pozice
        /// </summary>
        public List<string> Destinations { get; }

        /// <summary>
        /// Prostředek.
        /// </summary>
        public TravelMode TravelMode { get; }


    }
}
