/*
 * One row of the place list page, filled from a stored place with the country suffix removed from
 * FullAddress.
 */
using Valsanix.Db.Model;

namespace Valsanix.Web.Models.Home
{
    public class AddressListViewModel
    {
        public int Id { get; set; }
        public string NickName { get; set; }
        public string FullName { get; set; }
        public string FullAddress { get; set; }
        public bool Default { get; set; }
        public bool EndCity { get; set; }
    }
}
