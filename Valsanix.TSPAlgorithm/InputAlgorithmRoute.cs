using System.Collections.Generic;

namespace Valsanix.TSPAlgorithm
{
    /// <summary>
    /// Vstupní třída pro algoritmus počítající nejlepší routu pro TSP problém
    /// </summary>
    public class InputAlgorithmRoute
    {
        // Seznam všech routů, které bude algoritmus uvažovat
        public List<Route> InputRoutes { get; set; } = new List<Route>();
        // Id místa ze kterého startuje algoritmus
        public int DefaultPlaceID { get; set; }
        // Id místa kde algoritmus konèí, pokud lze libovolnì, tak je hodnota null
        public int? EndPlaceID { get; set; }
    }
    /// <summary>
    /// Route pro výpoèet TSP algorithm
    /// </summary>
    public class Route
    {
        // Id místa ze kterého startuje Route
        public int OriginID { get; set; }
        // Id místa kde Router konèí 
        public int DestinationId { get; set; }
        // Vzdálenost patøící k destinaci
        public int Length { get; set; }
    }
}
