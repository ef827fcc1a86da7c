/*
 * Turns the chosen places, travel mode and weighting into route results from every registered
 * algorithm. Compute builds a matrix from the stored routes through GetMatrix and stops early if
 * any cell is -1. Otherwise it runs each compute algorithm, then each optimisation on that
 * algorithm's route, and turns every outcome into a ResultRoute with per-leg texts. The routes
 * with the lowest length and the lowest clocked time are then flagged. Durations are handled as
 * seconds and distances as metres, as GetlenghtText's conversions show.
 */
namespace Valsanix.Web.Services
{
    using Microsoft.AspNetCore.Mvc;
    using Valsanix.Db;
    using Valsanix.Db.Model;
    using Valsanix.TSPAlgorithm;
    using Valsanix.Web.Models.Home;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class ComputeAlgorithmRoutesService : IComputeAlgorithmRoutesService
    {

        private readonly ITSPComputeAlgorithmProviderService _tspComputeRoutes;
        private readonly ITSPOptimaliseAlgorithmProviderService _tspOpimaseRoutes;
        private readonly DbContext _dbContext;
        
        
        private readonly ICodeBookService _codebookservice;

        public ComputeAlgorithmRoutesService(ITSPComputeAlgorithmProviderService tspComputeRoutes, ITSPOptimaliseAlgorithmProviderService tspOpimaseRoutes, DbContext dbContext, ICodeBookService codebookservice)
        {
            _tspComputeRoutes = tspComputeRoutes;
            _tspOpimaseRoutes = tspOpimaseRoutes;
            _dbContext = dbContext;
            _codebookservice = codebookservice;
        }

        /// <summary>
        /// Compares enum names with the posted strings to pick the stored route's measure for the
        /// travel mode, then returns its duration or distance; SingleOrDefault throws if several
        /// measures match.
        /// </summary>
        private int GetLength(IndexViewModel model, Db.Model.Route route)
        {
            var measure = route.MeasuresLenght.SingleOrDefault(d => d.TravelMode.ToString() == model.TravelModeValue);
            return model.RouteWeightValue == Db.Model.WeightMode.Duration.ToString()
                ? measure.Duration
                : measure.Distance;
        }

        public ResultRoutesViewModel Compute(IndexViewModel model)
        {
            var matrix = GetMatrix(model);

            var result = new ResultRoutesViewModel();

            // Minutes for duration, since LenghtRoute holds the seconds total divided by 60;
            // metres otherwise.
            result.LenghtUnits = model.RouteWeightValue == Db.Model.WeightMode.Duration.ToString() ? "min" : "m";

            // Icons are set before the failure check, so the view has them either way; a posted
            // value matching no code-book entry gives null here and throws.
            result.WeightIcon = _codebookservice.GetWeightModes().SingleOrDefault(d => d.Mode.ToString() == model.RouteWeightValue).WeightIcon;
            result.TravelModeIcon = _codebookservice.GetTravelModes().SingleOrDefault(d => d.Travel.ToString() == model.TravelModeValue).TravelIcon;

            result.FailedToFindRoute = RecognizeFailToFindRoute(matrix);

            if (result.FailedToFindRoute)
            {
                return result;
            }


            foreach (var algoritm in _tspComputeRoutes.GetAllComputeAlgorithms())
            {
                var tspRoute = algoritm.ComputeTSPRoute(matrix);
                result.ResultRoutes.Add(CreateResultRoute(model, tspRoute, algoritm.Name, algoritm.ShortName));

                // Each optimisation starts from this compute algorithm's route, so three compute
                // algorithms and one optimisation give six results.
                foreach (var algoritOpti in _tspOpimaseRoutes.GetAllOptimalizationAlgorithms())
                {
                    var route = algoritOpti.OptimaliseTSPPRoute(matrix, tspRoute);

                    result.ResultRoutes.Add(CreateResultRoute(model, route, algoritOpti.Name + ": " + algoritm.Name, algoritOpti.ShortName + ": " + algoritm.ShortName));
                }

            }


            // Every route equal to the minimum is flagged, so ties give several shortest routes,
            // and the same holds for the fastest below.
            var lenghtRoute = result.ResultRoutes.Min(d => d.LenghtRoute);

            foreach (var item in result.ResultRoutes.Where(b => b.LenghtRoute == lenghtRoute))
            {
                item.ShortestRoute = true;
            }

            var clockedTime = result.ResultRoutes.Min(d => d.ClockedTime);

            foreach (var item in result.ResultRoutes.Where(b => b.ClockedTime == clockedTime))
            {
                item.FastestAlgorithm = true;
            }


            return result;
        }

        /// <summary>
        /// Builds one result with a leg for each place in the order, each measured against the next
        /// place and wrapping from the last back to the first.
        /// </summary>
        private ResultRoute CreateResultRoute(IndexViewModel model, RouteTSPResult tspRoute, string name, string shortName)
        {
            List<ResultRoute.Route> listRoutes = new List<ResultRoute.Route>();
            for (int i = 0; i < tspRoute.AddressisRoute.Count(); i++)
            {
                // A later repeat of the start is skipped, so the order A, B, C, A gives legs A-B,
                // B-C and C-A and no extra A-A wrap.
                if (tspRoute.AddressisRoute[i] != tspRoute.AddressisRoute[0] ||i == 0)
                {
                    // Stored routes are matched in either direction, and the next index wraps to 0
                    // after the last place.
                    var route = _dbContext.Routes.SingleOrDefault(d =>
                        (d.OriginId == tspRoute.AddressisRoute[i] &&
                        d.DestinationId == tspRoute.AddressisRoute[i + 1 < tspRoute.AddressisRoute.Count() ? i + 1 : 0]) ||

                        (d.DestinationId == tspRoute.AddressisRoute[i] &&
                        d.OriginId == tspRoute.AddressisRoute[i + 1 < tspRoute.AddressisRoute.Count() ? i + 1 : 0]));

                    var measure = route?.MeasuresLenght.SingleOrDefault(d => d.TravelMode.ToString() == model.TravelModeValue);

                    // The test needs exactly one default place, since none makes .Id throw and
                    // several make SingleOrDefault throw; with no end city the test is simply
                    // false.
                    if (
                        (route?.OriginId == _dbContext.Places.SingleOrDefault(d => d.Default).Id &&
                        route?.DestinationId == _dbContext.Places.SingleOrDefault(d => d.EndCity)?.Id)
                        ||
                        (route?.OriginId == _dbContext.Places.SingleOrDefault(d => d.EndCity)?.Id &&
                        route?.DestinationId == _dbContext.Places.SingleOrDefault(d => d.Default).Id))
                    {
                        // The leg between the default place and the end city is shown as zero,
                        // through a new measure, so the database's measure keeps its values.
                        measure = new Measure();
                    }

                    listRoutes.Add(new ResultRoute.Route
                    {

                        OriginName = _dbContext.Places.Single(d => d.Id == tspRoute.AddressisRoute[i]).NickName,
                        OriginEndCity = _dbContext.Places.Single(d => d.Id == tspRoute.AddressisRoute[i]).EndCity,
                        DestinationName = _dbContext.Places.Single(d => d.Id == tspRoute.AddressisRoute[i + 1 < tspRoute.AddressisRoute.Count() ? i + 1 : 0]).NickName,
                        LenghtText = GetlenghtText(model.RouteWeightValue == WeightMode.Duration.ToString() ?
                            measure.Duration : measure.Distance, model.RouteWeightValue)
                    });
                }
            }

            // For duration the total is whole minutes by integer division, so 5399 s gives 89,
            // while the text formats the raw total; legs zeroed above do not change it.
            return new ResultRoute
            {
                Name = name,
                Shortname = shortName,
                LenghtRoute = model.RouteWeightValue == WeightMode.Duration.ToString() ? tspRoute.Length / 60 : tspRoute.Length,
                ClockedTime = tspRoute.TimeCalculation,
                LenghtRouteText = GetlenghtText(tspRoute.Length, model.RouteWeightValue),
                AlgorithmRoute = tspRoute.AddressisRoute.Select(d => _dbContext.Places.Single(b => b.Id == d).NickName).ToList(),
                RoutesWithTime = listRoutes
            };

        }
        /// <summary>
        /// Reports failure if any cell of the square matrix holds -1, scanning every cell without
        /// stopping early.
        /// </summary>
        private bool RecognizeFailToFindRoute(Valsanix.TSPAlgorithm.MatrixRoute matrix)
        {
            bool failed = false;
            for (int item = 0; item < matrix.placeIDs.Count(); item++)
            {
                for (int insideItem = 0; insideItem < matrix.placeIDs.Count(); insideItem++)
                {
                    if (matrix.matrixRoute[item, insideItem] == -1 )
                    {
                        failed = true;
                    }
                }
            }

            return failed;
        }

        /// <summary>
        /// Uses integer division: 90000 s gives "1 d 1 h 0 min", 5400 s gives "1 h 30 min", under
        /// 60 s gives "0 min"; 12345 m rounds to 12.3 and shows "12,3 km", any dot turned into a
        /// comma.
        /// </summary>
        private string GetlenghtText(int length, string routeWeightValue)
        {
            if (routeWeightValue == WeightMode.Duration.ToString())
            {
                if (length / 60 / 60 / 24 >= 1)
                {
                    TimeSpan ts = TimeSpan.FromMinutes(length / 60);
                    return string.Format("{0} d {1} h {2} min", ts.Days, ts.Hours, ts.Minutes);
                }
                else if (length / 60 / 60 >= 1)
                {
                    TimeSpan ts = TimeSpan.FromMinutes(length / 60);
                    return string.Format("{0} h {1} min", ts.Hours, ts.Minutes);
                }

                TimeSpan ts1 = TimeSpan.FromMinutes(length / 60);
                return string.Format("{0} min", ts1.Minutes);
            }

            double lenghtKM = Math.Round(length / (double)1000, 1);

            return string.Format("{0:0.0} km", lenghtKM).Replace(".",",");
        }

        /// <summary>
        /// The default place is always added, even if not selected, so it may appear twice, which
        /// the Contains filters ignore. Only stored routes with both ends in the set become input.
        /// </summary>
        private Valsanix.TSPAlgorithm.MatrixRoute GetMatrix(IndexViewModel model)
        {
            //Vybere pouze vybrané route.
            var checkedAddressIDs = model.Addresses.Where(d => d.Selected).Select(d => d.Id).ToList();

            checkedAddressIDs.Add(_dbContext.Places.Single(d => d.Default).Id);

            var relevantAddresses = _dbContext.Routes
                .Where(d => checkedAddressIDs.Contains(d.OriginId) && checkedAddressIDs.Contains(d.DestinationId)).ToList();


            // Counts end-city flags across all posted addresses, selected or not, after the route
            // query has run; more than one aborts with an exception.
            if (model.Addresses.Where(d=>d.EndCity).ToList().Count > 1)
            {
                throw new ApplicationException("Není možné mít vybrané více konečných poboček");
            }

            // DefaultPlaceID finds the default because its id was added above; EndPlaceID is null
            // when no selected place is an end city.
            var input = new InputAlgorithmRoute()
            {
                InputRoutes = relevantAddresses.Select(d => new Valsanix.TSPAlgorithm.Route
                {
                    OriginID = d.OriginId,
                    DestinationId = d.DestinationId,

                    Length = GetLength(model, d)
                }).ToList(),
                DefaultPlaceID = _dbContext.Places.Single(d => d.Default && checkedAddressIDs.Contains(d.Id)).Id,
                EndPlaceID = _dbContext.Places.SingleOrDefault(d => d.EndCity && checkedAddressIDs.Contains(d.Id))?.Id
            };

            return new Valsanix.TSPAlgorithm.MatrixRoute(input);

        }



    }
}
