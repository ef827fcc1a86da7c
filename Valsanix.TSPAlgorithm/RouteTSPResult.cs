using System.Collections.Generic;

namespace Valsanix.TSPAlgorithm
{
    /// <summary>
    /// Výsledek pro výpoèet TSP algorithm
    /// </summary>
    public class RouteTSPResult
    {
        /// <summary>
        /// Place IDs in visiting order, as produced by GetRightOrderOFPlaceID.
        /// </summary>
        public List<int> AddressisRoute { get; set; } = new List<int>();

        public int Length { get; set; }
        /// <summary>
        /// Milliseconds measured by a Stopwatch.
        /// </summary>
        public long TimeCalculation { get; set; }
    }
}
