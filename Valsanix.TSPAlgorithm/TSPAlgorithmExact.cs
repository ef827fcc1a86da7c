/*
 * Finds a shortest route by brute force. A local recursive function builds every ordering of the
 * middle places and frames each with the default place in front and the end place, or the default
 * again, behind. It scores each with CalculateRouteLength, keeps the best in captured locals, and
 * returns it with the elapsed milliseconds.
 */
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;

namespace Valsanix.TSPAlgorithm
{
    public class TSPAlgorithmExact : TSPAlgorithmCompute
    {
        public override string Name => "Exaktní algoritmus";
        public override string ShortName => "EX";

        public override RouteTSPResult ComputeTSPRoute(MatrixRoute matrixRoute)
        {
            var watch = new Stopwatch();
            watch.Start();
            // Default and end places are pinned to the ends of every complete route, so only the
            // remaining places are permuted.
            var placeIDs = matrixRoute.placeIDs.Where(d => d!= matrixRoute.DefaultPlaceID && d!=matrixRoute.EndPlaceID).ToList();
            var currentBestRoute = new List < int >();
            var currentBestlengthOfRoute = int.MaxValue;
            RouteGenerationAlghoritm(new List<int>(), placeIDs);

            void RouteGenerationAlghoritm(List<int> currentPartialRoute, List<int> placeIDsLeft)
            {
                //Celá dostupná vyplněná trasa, prvek poslední musí být || default pláčová Id
                if (placeIDsLeft.Count == 0)
                {
                    var currentCompleteRoute = new List<int>();
                    currentCompleteRoute.Add(matrixRoute.DefaultPlaceID);
                    currentCompleteRoute.AddRange(currentPartialRoute);
                    // Without an end place the route returns to the default place, closing a loop.
                    currentCompleteRoute.Add(matrixRoute.EndPlaceID ?? matrixRoute.DefaultPlaceID);
                    var lengthOfRoute = CalculateRouteLength(matrixRoute, currentCompleteRoute);
                    // Strict comparison keeps the first route found among equal-length ones.
                    if(currentBestlengthOfRoute > lengthOfRoute)
                    {
                        currentBestlengthOfRoute = lengthOfRoute;
                        currentBestRoute = currentCompleteRoute;
                    }
                }
                else
                {
                    // Each remaining place is tried as the next stop, so n middle places yield n!
                    // complete routes; for example, 4 places give 24.
                    for(int i = 0; i < placeIDsLeft.Count; i++)
                    {
                        // The copies keep this branch's additions and removal out of the lists
                        // that later iterations and the caller still use.
                        var currentPartialRouteNew = currentPartialRoute.ToList(); //Clone
                        currentPartialRouteNew.Add(placeIDsLeft[i]);
                        var placeIDsLeftNew = placeIDsLeft.ToList();//Clone
                        placeIDsLeftNew.RemoveAt(i);

                        RouteGenerationAlghoritm(currentPartialRouteNew, placeIDsLeftNew);
                    }

                }

        }
            watch.Stop();

            var result = new RouteTSPResult()
            {
                AddressisRoute = currentBestRoute,
                Length = currentBestlengthOfRoute,
                TimeCalculation = watch.ElapsedMilliseconds,

            };
            return result;
        }
    }
}
