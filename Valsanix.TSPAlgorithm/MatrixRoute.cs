/*
 * Turns a list of directed routes into a square, symmetric distance matrix that the algorithms
 * index by position. Each place gets an index by first appearance, with all origins before any
 * destinations. The city count comes from the route count, and each matrix cell is filled from the
 * one route for that ordered pair of places.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Valsanix.TSPAlgorithm
{
    /// <summary>
    /// Reprezentuje maticovou vzdálenost (reprezentace grafu) pro výpoèet TSP algoritmù
    /// </summary>
    public class MatrixRoute
    {
        /// <summary>
        /// Matice vzdáleností mezi místy
        /// </summary>
        public int[,] matrixRoute { get; set; }
        /// <summary>
        /// Seznam všech mìst/vrcholù
        /// </summary>
        public List<int> placeIDs { get; set; } = new List<int>();
        /// <summary>
        /// Výchozí místo
        /// </summary>
        public int DefaultPlaceID { get; set; }
        /// <summary>
        /// Koncové místo
        /// </summary>
        public int? EndPlaceID { get; set; }
        /// <summary>
        /// Pomocí Input route sestroj matici vzdáleností
        /// </summary>
        /// <param name="inputAlgoritmRoute">Vstup reprezentující jednotlivé routy</param>
        public MatrixRoute(InputAlgorithmRoute inputAlgoritmRoute)
        {
            var numberOfRoutes = inputAlgoritmRoute.InputRoutes.Count();
            // Solves r = n(n-1)/2 for n, as if each unordered pair of places has one route. For
            // example, 3 routes give sqrt(25) = 5, and (1 + 5) / 2 = 3 cities.
            var numberOfCity = (1 + (int)Math.Round(Math.Sqrt(1 + 8 * numberOfRoutes))) / 2; //criando matriz de representação das distâncias
            this.matrixRoute = new int[numberOfCity, numberOfCity];

            foreach (var route in inputAlgoritmRoute.InputRoutes)
            {
                if (!this.placeIDs.Any(d => d == route.OriginID)) this.placeIDs.Add(route.OriginID);
            }

            // Runs after the origin pass, so a place seen only as a destination gets a later
            // index.
            foreach (var route in inputAlgoritmRoute.InputRoutes)
            {
                if (!this.placeIDs.Any(d => d == route.DestinationId)) this.placeIDs.Add(route.DestinationId);
            }

            for (int i = 0; i < numberOfCity; i++)
            {
                for (int j = 0; j < numberOfCity; j++)
                {
                    // SingleOrDefault throws if two routes share the same origin and destination,
                    // and gives null when the pair has no route.
                    var chosenRoute = inputAlgoritmRoute.InputRoutes.SingleOrDefault(d => d.OriginID == placeIDs[i] && d.DestinationId == placeIDs[j]);

                    // The diagonal and the edge between the start and end places, in either
                    // direction, stay zero.
                    if (!(i == j || (i != j && (chosenRoute?.OriginID == inputAlgoritmRoute.EndPlaceID && chosenRoute?.DestinationId == inputAlgoritmRoute.DefaultPlaceID) || (i != j && chosenRoute?.OriginID == inputAlgoritmRoute.DefaultPlaceID && chosenRoute?.DestinationId == inputAlgoritmRoute.EndPlaceID))))
                    {
                        var length = chosenRoute?.Length;
                        if (length == null)
                            continue;
                        matrixRoute[i, j] = length.Value;
                        // Mirrors the length, so a pair listed in one direction only still fills
                        // both cells; a later pair overwrites an earlier one.
                        matrixRoute[j, i] = length.Value;
                    }
                }
            }
            DefaultPlaceID = inputAlgoritmRoute.DefaultPlaceID;
            EndPlaceID = inputAlgoritmRoute.EndPlaceID;
        }
    }
}
