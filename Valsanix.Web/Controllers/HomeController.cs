/*
 * Runs the route-planning web pages: the Index form lets the user tick stored places and pick a
 * travel mode and a route weight. Posting the form stores it as JSON in TempData and redirects to
 * ResultRoutes. ResultRoutes reads it back, passes it to the compute service and shows the result,
 * or redirects to RouteNotFound when no route was found. The other pages list stored places and
 * list stored routes per travel mode, with durations and distances formatted by GetLengthText.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Valsanix.Db;
using Valsanix.Db.Model;
using Valsanix.TSPAlgorithm;
using Valsanix.Web.Models;
using Valsanix.Web.Models.Home;
using Valsanix.Web.Services;
using Route = Valsanix.Db.Model.Route;
using TravelMode = Valsanix.Db.Model.TravelMode;

namespace Valsanix.Web.Controllers
{
    public class HomeController : Controller
    {
        private readonly ILogger<HomeController> _logger;
        private readonly DbContext _dbContext;
        private readonly IComputeAlgorithmRoutesService _computeService;
        private readonly ICodeBookService _codebookservice;

        public HomeController(ILogger<HomeController> logger, DbContext dbContext, IComputeAlgorithmRoutesService computeService, ICodeBookService codebookservice)
        {
            _logger = logger;
            _dbContext = dbContext;
            _computeService = computeService;
            _codebookservice = codebookservice;
        }

        [HttpGet]
        public IActionResult Index( ) {
            // Builds the form from every stored place and the codebook lists, and preselects
            // Duration as the weight and Driving as the travel mode by their enum names.
            var model = new IndexViewModel {
                Addresses = _dbContext.Places.Select(d => new AddressViewModel {
                    Id = d.Id,
                    NickName = d.NickName,
                    Default = d.Default,
                    EndCity = d.EndCity
                }).ToList(),
                TravelModes = _codebookservice.GetTravelModes().Select(d => new TravelModeViewModel {
                    Value = d.Travel.ToString(), TravelModeText = d.TravelText, Icon = d.TravelIcon
                }).ToList(),
                RouteWeights = _codebookservice.GetWeightModes().Select(d => new RouteWeightViewModel() {
                    Value = d.Mode.ToString(), Icon = d.WeightIcon, RouteWeightText = d.WeightText
                }).ToList(),
                RouteWeightValue = WeightMode.Duration.ToString(),
                TravelModeValue = TravelMode.Driving.ToString()
            };

            // Place ids ticked by default on the form. An id that is no longer stored is skipped.
            var preselectAddressIds = new List<int> {1, 2, 3, 6, 7, 8, 9, 11, 14, 15, 16, 18,20};

            foreach (var id in preselectAddressIds) {
                // SingleOrDefault throws if two places share an id.
                model.Addresses.SingleOrDefault(d => d.Id == id)?.Selected = true;
            }

            return View(model);
        }

        [HttpPost]
        public IActionResult Index(IndexViewModel model) {
            // The model is stored as a JSON string so it survives the redirect; ResultRoutes
            // deserializes it back into an IndexViewModel.
            TempData["IndexViewModel"] = Newtonsoft.Json.JsonConvert.SerializeObject(model);

            return RedirectToAction("ResultRoutes");
        }

        public IActionResult AddressesList () {
            var model = new AddressesListViewModel() {
                Addresses = _dbContext.Places.Select(d => new AddressListViewModel {
                    Id = d.Id,
                    NickName = d.NickName,
                    FullName = d.FullName,
                    FullAddress = d.FullAddress.Replace(", Czechia", ""),
                    Default = d.Default,
                    EndCity = d.EndCity
                }).ToList()
            };

            return View(model);
        }


        public IActionResult RoutesList() {
            var model = new RouteListViewModel() {

                Routes = _codebookservice.GetTravelModes().Select(d => new RouteListSetViewModel() {
                    Icon = d.TravelIcon,
                    TravelModeText = d.TravelText,
                    Routes = GetRoutes(d.Travel)
                }).ToList()
            };

            return View(model);
        }

        public IActionResult ResultRoutes() {

            // Reading TempData marks the entry for removal, so reloading this page without a new
            // POST finds null and goes back to Index.
            var rawData = TempData["IndexViewModel"] as string;
            if (rawData == null) {
                return RedirectToAction("index");
            }

            var model = Newtonsoft.Json.JsonConvert.DeserializeObject<IndexViewModel>(rawData);

            var vm = _computeService.Compute(model);

            // A failed computation sends the browser to a separate page instead of rendering an
            // empty result.
            if (vm.FailedToFindRoute) {
                return Redirect(Url.Action("RouteNotFound", "Home"));
            }

            return View(vm);
        }

        public IActionResult RouteNotFound() {
            return View(true);
        }

        /// <summary>
        /// Makes one row per stored route for the given mode. A route with no measure for that mode
        /// shows "0 min" and "0,0 km", and more than one measure for the mode makes SingleOrDefault
        /// throw.
        /// </summary>
        private List<RouteViewModel> GetRoutes(TravelMode m) {
            return _dbContext.Routes.Select(d => new RouteViewModel() {
                Id = d.Id,
                Destination = GetPlaceNameById(d.DestinationId),
                Origin = GetPlaceNameById(d.OriginId),
                DurationText = GetLengthText(d.MeasuresLenght.SingleOrDefault(b => b.TravelMode == m)?.Duration ?? 0, WeightMode.Duration.ToString()),
                DistanceText = GetLengthText(d.MeasuresLenght.SingleOrDefault(b => b.TravelMode == m)?.Distance ?? 0, WeightMode.Distance.ToString())
            }).ToList();
        }

        private string GetPlaceNameById(int destinationId) {
            // An id with no stored place yields an empty name, so the row still renders.
            return _dbContext.Places.SingleOrDefault(d => d.Id == destinationId)?.NickName ?? "";
        }

        [ResponseCache(Duration = 0, Location = ResponseCacheLocation.None, NoStore = true)]
        public IActionResult Error() {
            return View(new ErrorViewModel { RequestId = Activity.Current?.Id ?? HttpContext.TraceIdentifier });
        }

        /// <summary>
        /// For Duration the length is seconds, cut to whole minutes by integer division. For
        /// example, 5430 gives 90 minutes, shown as "1 h 30 min", and 90000 gives "1 d 1 h 0 min".
        /// Any other weight string treats the length as metres, rounded to one decimal with a comma
        /// separator. For example, 12345 gives "12,3 km".
        /// </summary>
        internal static string GetLengthText(int length, string routeWeightValue) {
            if (routeWeightValue == WeightMode.Duration.ToString()) {
                var ts = TimeSpan.FromMinutes(length/60);
                if (length / 60 / 60 / 24 >= 1) {
                    return $"{ts.Days} d {ts.Hours} h {ts.Minutes} min";
                }
                if (length / 60 / 60 >= 1) {
                    return $"{ts.Hours} h {ts.Minutes} min";
                }
                return $"{ts.Minutes} min";
            }
            var km = Math.Round(length / 1000d, 1);

            return string.Format("{0:0.0} km", km).Replace(".", ",");
        }

    }
}
