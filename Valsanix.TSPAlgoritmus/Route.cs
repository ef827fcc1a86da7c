/*
 * A link from one place ID to another, with an integer length.
 */
namespace Valsanix.TSPAlgoritmus
{
    public class Route
    {
        public int OriginID { get; set; }
        public int DestinationId { get; set; }
        public int Length { get; set; }
        public Route()
        {

        }
    }
}
