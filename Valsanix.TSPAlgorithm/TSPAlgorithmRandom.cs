/*
 * Produces a route in random order. The middle places are shuffled and framed by the default place
 * and the end place, or the default again. The length is summed hop by hop from the distance
 * matrix.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Valsanix.TSPAlgorithm
{
    public class TSPAlgorithmRandom: TSPAlgorithmCompute
    {
        public override string Name => "Náhodná cesta";
        public override string ShortName => "Random";

        public override RouteTSPResult ComputeTSPRoute(MatrixRoute matrixRoute)
        {
            var watch = new Stopwatch();
            watch.Start();
            var length = 0;
            // Randomize routes;
            var middlePlaces = matrixRoute.placeIDs.Where(d => d!=matrixRoute.DefaultPlaceID && d != matrixRoute.EndPlaceID).ToList();
            var rng = new Random();
            // Sorting by random keys gives a random ordering of the middle places.
            var random = middlePlaces.OrderBy(a => rng.Next()).ToArray();
            //Add to Complete route need this operation
            var placesIDs = new List<int>();

            placesIDs.Add(matrixRoute.DefaultPlaceID);
            for (int i=0;i< random.Count(); i++)
            {
                placesIDs.Add(random[i]);
            }
            // Without an end place, the route returns to the default place.
            if(matrixRoute.EndPlaceID.HasValue)
            placesIDs.Add(matrixRoute.EndPlaceID.Value);  
            else placesIDs.Add(matrixRoute.DefaultPlaceID);


            //add length to Complete route
            for (int i = 0; i < placesIDs.Count()-1; i++)
            {
                // IndexOf maps each place ID to its matrix row and column; a route D, a, b, D sums
                // three hops.
                var leftIndexInRoute = matrixRoute.placeIDs.IndexOf(placesIDs[i]);
                var rightIndexInRoute = matrixRoute.placeIDs.IndexOf(placesIDs[i + 1]);
                length += matrixRoute.matrixRoute[leftIndexInRoute,rightIndexInRoute];
            }
            watch.Stop();
            var result = new RouteTSPResult()
            {
                AddressisRoute = placesIDs,
                Length = length,
                TimeCalculation = watch.ElapsedMilliseconds
            };
            return result;
        }
    }
}
