/*
 * Holds a duration, a distance and the travel mode they belong to; the mode is written to JSON by
 * its name rather than its number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Valsanix.Db.Model
{
    public class Measure
    {
        public int Duration { get; set; }
        public int Distance { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public TravelMode TravelMode { get; set; }
    }

    public enum TravelMode
    {
        Driving,
        Bicycling,
        Transit,
        Walking
    }

    public enum WeightMode
    {
        Duration,
        Distance
    }
}
