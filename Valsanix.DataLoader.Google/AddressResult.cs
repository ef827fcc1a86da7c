/*
 * Formatted address and place ID of one geocoding match.
 */
namespace Valsanix.DataLoader.Google
{
    public class AddressResult
    {

        public string FullAdress { get; set; }
        public string PlaceID { get; set; }

    }
}
