/*
 * Supplies fixed lookup lists that pair each travel mode and each route weighting with a Czech
 * label and an icon class. The lists are built once per instance, and each getter returns that
 * same list object, so a caller that edits it changes what later callers see.
 * ComputeAlgorithmRoutesService picks icons from these lists by matching the enum's ToString
 * against the posted form value, so each enum value must appear here once.
 */
using System.Collections.Generic;
using Valsanix.Db.Model;

namespace Valsanix.Web.Services
{
    using System.Collections.Generic;

    public class CodeBookService : ICodeBookService
    {
        /// <summary>
        /// Inside this namespace the name TravelMode means the class below, so the database enum
        /// has to be written with its full name.
        /// </summary>
        private List<TravelMode> _travelModeMaping = new List<TravelMode>
        {
            new TravelMode
            {
                Travel = Valsanix.Db.Model.TravelMode.Driving,
                TravelText = "Autem",
                TravelIcon = "fas fa-car"
            },
            new TravelMode
            {
                Travel = Valsanix.Db.Model.TravelMode.Transit,
                TravelText = "Veřejnou dopravou",
                TravelIcon = "fas fa-bus"
            },
            new TravelMode
            {
                Travel = Valsanix.Db.Model.TravelMode.Bicycling,
                TravelText = "Na kole",
                TravelIcon = "fas fa-bicycle"
            },
            new TravelMode
            {
                Travel = Valsanix.Db.Model.TravelMode.Walking,
                TravelText = "Pěšky",
                TravelIcon = "fas fa-walking"
            },
        };

        private List<WeighMode> _routeWeightsMaping = new List<WeighMode>
        {
            new WeighMode
            {
                Mode = Valsanix.Db.Model.WeightMode.Duration,
                WeightText = "Čas, potřebuji co nejrychlejší cestu",
                WeightIcon = "far fa-clock"
                
            },
            new WeighMode
            {
                Mode = Valsanix.Db.Model.WeightMode.Distance,
                WeightText = "Kilomety, potřebuji co nejkratší cestu",
                WeightIcon = "fas fa-ruler"
            },
        };
        public List<TravelMode> GetTravelModes()
        {
            return _travelModeMaping;
        }

        public List<WeighMode> GetWeightModes()
        {
            return _routeWeightsMaping;
        }

    }

     /// <summary>
     /// Display entry for one travel mode; it shares its name with the database enum, which code
     /// here must therefore qualify.
     /// </summary>
     public class TravelMode
     {
        public Valsanix.Db.Model.TravelMode Travel { get; set; }
        public string TravelIcon { get; set; }
        public string TravelText { get; set; }

     }

     /// <summary>
     /// Display entry for one route weighting.
     /// </summary>
     public class WeighMode
     {
        public WeightMode Mode { get; set; }
        public string WeightIcon { get; set; }
        public string WeightText { get; set; }

     }

}
