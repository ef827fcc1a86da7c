/*
 * Holds the address rows for a list view; the list starts empty, so callers can add to it without
 * a null check.
 */
using Microsoft.AspNetCore.Mvc.Rendering;
using Valsanix.Db.Model;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Security.AccessControl;

namespace Valsanix.Web.Models.Home
{
    public class AddressesListViewModel
    {
        public List<AddressListViewModel> Addresses { get; set; } = new List<AddressListViewModel>();
    }
}
