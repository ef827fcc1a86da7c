/*
 * Pairs two place Ids and holds the pair's Measure list, which starts empty rather than null.
 */
using System.Collections.Generic;

namespace Valsanix.Db.Model
{
    public class Route
    {
        public int Id { get; set; }
        public int OriginId { get; set; }
        public int DestinationId { get; set; }
        public List<Measure> MeasuresLenght { get; set; } = new List<Measure>();
    }
}
