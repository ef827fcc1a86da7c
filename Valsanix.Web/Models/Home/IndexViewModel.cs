/*
 * Model of the Index form. The GET action fills it with places and the two codebook lists. The
 * POST action binds it back, and it then travels to ResultRoutes as JSON in TempData before the
 * compute service reads it.
 */
using System;
using System.Collections.Generic;
using Valsanix.Db.Model;
using Valsanix.TSPAlgorithm;
using Valsanix.Web.Services;

namespace Valsanix.Web.Models.Home
{
    [Serializable]
    public class IndexViewModel
    {
        public List<AddressViewModel> Addresses { get; set; } = new List<AddressViewModel>();

        /// <summary>
        /// Holds the chosen weight and travel mode as enum names, as the controller sets them from
        /// ToString().
        /// </summary>
        public string RouteWeightValue { get; set; }
        public string TravelModeValue { get; set; }

        public List<TravelModeViewModel> TravelModes { get; set; } = new List<TravelModeViewModel>();
        public List<RouteWeightViewModel> RouteWeights { get; set; } = new List<RouteWeightViewModel>();
    }

    [Serializable]
    public class AddressViewModel
    {
        public int Id { get; set; }
        public string NickName { get; set; }
        public bool Default { get; set; }
        public bool EndCity { get; set; }
        /// <summary>
        /// Set for the places ticked on the form; the GET action ticks a fixed set of ids.
        /// </summary>
        public bool Selected { get; set; }
    }

    [Serializable]
    public class TravelModeViewModel
    {
        public string Value { get; set; }
        public string Icon { get; set; }
        public string TravelModeText { get; set; }
    }

    [Serializable]
    public class RouteWeightViewModel
    {
        public string Value { get; set; }
        public string RouteWeightText { get; set; }
        public string Icon { get; set; }
    }
}
