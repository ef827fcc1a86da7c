/*
 * Carries a request id to the error view, which shows it only when set.
 */
namespace Valsanix.Web.Models
{
    using System;

    public class ErrorViewModel
    {
        public string RequestId { get; set; }

        public bool ShowRequestId => !String.IsNullOrEmpty(RequestId);
    }
}
