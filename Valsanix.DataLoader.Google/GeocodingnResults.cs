/*
 * Shape of a geocode reply: a list of matches, each with formatted address and place ID.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Valsanix.DataLoader.Google
{
    public class GeocodingnResults
    {
        public List<GeocodingResultItem> Results { get; set; } = new List<GeocodingResultItem>();
    }

    public class GeocodingResultItem
    {

        [JsonProperty("formatted_address")]
        public string FullAddress { get; set; }
        [JsonProperty("place_id")]
        public string PlaceId { get; set; }
    }
}
