/*
 * Supplies the travel mode and weight mode lists used by the Index form and the route list.
 */
using System.Collections.Generic;

namespace Valsanix.Web.Services
{

    public interface ICodeBookService
    {
        public List<TravelMode> GetTravelModes();
        public List<WeighMode> GetWeightModes();

    }
}
