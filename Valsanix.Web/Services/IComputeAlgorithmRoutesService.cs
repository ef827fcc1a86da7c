/*
 * Turns the submitted form into result routes; the controller redirects when FailedToFindRoute is
 * set.
 */
using Valsanix.Db.Model;
using Valsanix.Web.Models;
using Valsanix.Web.Models.Home;

namespace Valsanix.Web.Services
{
    public interface IComputeAlgorithmRoutesService
    {
        ResultRoutesViewModel Compute(IndexViewModel model);
    }
}
