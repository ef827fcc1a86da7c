/*
 * Holds one stored place: two names, the address as typed and in full, its Google place id, and
 * the Default and EndCity flags.
 */
namespace Valsanix.Db.Model
{
    public class Place
    {
        public int Id { get; set; }
        public string NickName { get; set; }
        public string FullName { get; set; }
        public string Address { get; set; }
        public string FullAddress { get; set; }
        public string AddressGoogleId { get; set; }
        public bool Default { get; set; }
        public bool EndCity { get; set; }
    }
}
