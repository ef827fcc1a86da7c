/*
 * Shape that Newtonsoft.Json fills from a distance-matrix reply: one row per origin, one element
 * per destination, each with numeric value and text for distance and duration.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Valsanix.DataLoader.Google
{
    public class DistancematrixResults
    {
        /// <summary>
        /// Bound to the JSON "rows" key by case-insensitive name matching.
        /// </summary>
        public List<RowItem> Rows { get; set; }
        [JsonProperty("destination_addresses")]
        public List<string> DestinationAddresses { get; set; }

        [JsonProperty("origin_addresses")]
        public List<string> OriginAddresses { get; set; }

    }

    public class RowItem
    {
        public List<DistancematrixResultsItem> Elements { get; set; } = new List<DistancematrixResultsItem>();
    }

    public class DistancematrixResultsItem
    {
        public DataItem Distance { get; set; }
        public DataItem Duration { get; set; }
    }

    public class DataItem
    {
        public int Value { get; set; }
        public string Text { get; set; }
    }

}
