/*
 * Builds a symmetric distance matrix from a list of routes: each distinct place ID gets an index,
 * and each route's length fills both cells for its pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Valsanix.TSPAlgoritmus
{
    public class MatrixRoute
    {
        public int[,] matrixRoute { get; set; }
        public List<Int32> placeIDs { get; set; } = new List<Int32>();
        public MatrixRoute(InputAlgoritmRoute inputAlgoritmRoute)
        {
            int numberOfRoutes = inputAlgoritmRoute.inputRoutes.Count();
            // Assumes one route per pair of places, so n routes satisfy n = k(k-1)/2; for 6
            // routes, sqrt(49) = 7 and (7 + 1) / 2 = 4 places.
            var numberOfCity = ((int)Math.Round(Math.Sqrt(1 + 8 * numberOfRoutes)) + 1) / 2;
            matrixRoute = new int[numberOfCity, numberOfCity];
            foreach (var route in inputAlgoritmRoute.inputRoutes)
            {
                if (!placeIDs.Any(d => d == route.OriginID))
                {
                    placeIDs.Add(route.OriginID);
                }
            }
            // Indices follow first appearance: all origins first, then destinations not yet seen.
            foreach (var route in inputAlgoritmRoute.inputRoutes)
            {
                if (!placeIDs.Any(d => d == route.DestinationId))
                {
                    placeIDs.Add(route.DestinationId);
                }
            }
            for (int i = 0; i < numberOfCity; i++)
            {
                for (int j = 0; j < numberOfCity; j++)
                {
                    if (i == j)
                    {

                        continue;
                    }
                    var length = inputAlgoritmRoute.inputRoutes.SingleOrDefault(d => d.OriginID == placeIDs[i] && d.DestinationId == placeIDs[j])?.Length;
                    if (length != null)
                    {
                        // Writing both cells makes direction irrelevant; pairs with no route, and
                        // the diagonal, stay 0.
                        matrixRoute[i, j] = (int)length;
                        matrixRoute[j, i] = (int)length;
                    }

                }
            }
        }
    }
}
