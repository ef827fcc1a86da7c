/*
 * Checks MatrixRoute and the route algorithms on six points of a rectangle whose best routes are
 * known. Matrix feeds every unordered pair once with its rounded straight-line length. AssertRoute
 * then runs an algorithm and checks the route's start and end, that each place appears once, and
 * that the reported length matches CalculateRouteLength. The exact search and 2-opt are held to
 * exact routes, the heuristics only to valid ones, and the ant colony to the exact length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Valsanix.TSPAlgorithm;

namespace Valsanix.Tests
{
    [TestClass]
    public class TSPAlgorithmTests
    {
        // Six places on the border of a 200 x 100 rectangle, listed in border order: the shortest
        // round trip from place 0 is the border (600), the shortest route from 0 to 5 leaves out
        // their edge (500).
        private static readonly (int X, int Y)[] Points = { (0, 0), (100, 0), (200, 0), (200, 100), (100, 100), (0, 100) };

        /// <summary>
        /// Rounded Euclidean length: (0,0) to (200,100) is √50000 ≈ 223.6, giving 224, and (100,0)
        /// to (0,100) gives 141.
        /// </summary>
        private static int Distance(int i, int j) =>
            (int)Math.Round(Math.Sqrt(Math.Pow(Points[i].X - Points[j].X, 2) + Math.Pow(Points[i].Y - Points[j].Y, 2)));

        /// <summary>
        /// Only pairs with i &lt; j are added, each once in one direction, so MatrixRoute must fill
        /// in the reverse entries itself.
        /// </summary>
        private static MatrixRoute Matrix(int? endPlaceID, int defaultPlaceID = 0)
        {
            var input = new InputAlgorithmRoute { DefaultPlaceID = defaultPlaceID, EndPlaceID = endPlaceID };
            for (int i = 0; i < Points.Length; i++)
                for (int j = i + 1; j < Points.Length; j++)
                    input.InputRoutes.Add(new Route { OriginID = i, DestinationId = j, Length = Distance(i, j) });
            return new MatrixRoute(input);
        }

        private static RouteTSPResult AssertRoute(TSPAlgorithmCompute algorithm, int? endPlaceID, int defaultPlaceID = 0)
        {
            var matrix = Matrix(endPlaceID, defaultPlaceID);
            var result = algorithm.ComputeTSPRoute(matrix);
            var route = result.AddressisRoute;

            Assert.AreEqual(defaultPlaceID, route.First(), algorithm.Name);
            Assert.AreEqual(endPlaceID ?? defaultPlaceID, route.Last(), algorithm.Name);
            // A round trip repeats the start place at the end, so that last entry is dropped
            // before the set comparison; a route to an end place is compared whole.
            var places = endPlaceID.HasValue ? route : route.Take(route.Count - 1).ToList();
            CollectionAssert.AreEquivalent(new[] { 0, 1, 2, 3, 4, 5 }, places, algorithm.Name);
            // The reported Length must equal CalculateRouteLength over the same matrix and route.
            Assert.AreEqual(algorithm.CalculateRouteLength(matrix, route), result.Length, algorithm.Name);
            return result;
        }

        [TestMethod]
        public void MatrixRouteMirrorsEachPairAndLeavesTheStartEndEdgeAtZero()
        {
            var open = Matrix(null);
            var withEnd = Matrix(5);

            CollectionAssert.AreEqual(new[] { 0, 1, 2, 3, 4, 5 }, open.placeIDs);
            Assert.AreEqual(6, open.matrixRoute.GetLength(0));
            for (int i = 0; i < 6; i++)
                for (int j = 0; j < 6; j++)
                {
                    Assert.AreEqual(i == j ? 0 : Distance(i, j), open.matrixRoute[i, j]);
                    var startEnd = (i == 0 && j == 5) || (i == 5 && j == 0);
                    // With end place 5, the edge between start 0 and 5 is zero like the diagonal,
                    // so closing a tour from 5 back to 0 adds nothing.
                    Assert.AreEqual(i == j || startEnd ? 0 : Distance(i, j), withEnd.matrixRoute[i, j]);
                }
            Assert.IsNull(open.EndPlaceID);
            Assert.AreEqual(5, withEnd.EndPlaceID);
        }

        [TestMethod]
        public void ExactFindsTheShortestRouteWithAndWithoutAnEndPlace()
        {
            var roundTrip = new TSPAlgorithmExact().ComputeTSPRoute(Matrix(null));
            Assert.AreEqual(600, roundTrip.Length);
            CollectionAssert.AreEqual(new[] { 0, 1, 2, 3, 4, 5, 0 }, roundTrip.AddressisRoute);

            var toEnd = new TSPAlgorithmExact().ComputeTSPRoute(Matrix(5));
            // The border minus the free 0–5 edge: 600 − 100 = 500.
            Assert.AreEqual(500, toEnd.Length);
            CollectionAssert.AreEqual(new[] { 0, 1, 2, 3, 4, 5 }, toEnd.AddressisRoute);
        }

        [TestMethod]
        public void RandomVisitsEveryPlaceOnce()
        {
            AssertRoute(new TSPAlgorithmRandom(), null);
            AssertRoute(new TSPAlgorithmRandom(), 5);
        }

        [TestMethod]
        public void NearestNeighbourVisitsEveryPlaceOnce()
        {
            AssertRoute(new TSPAlgorithmNearestNeighbour(), null);
            AssertRoute(new TSPAlgorithmNearestNeighbour(), 5);

            // Place ids that are not matrix positions, and place 20 at the start place's address.
            var x = new[] { 0, 0, 0, 100, 100 };
            // Places 10 to 50 sit at (0,0), (0,0), (0,200), (100,0) and (100,100) with Manhattan
            // lengths, so the pair 10–20 has length 0 like a diagonal entry and must still be
            // visited.
            var y = new[] { 0, 0, 200, 0, 100 };
            var input = new InputAlgorithmRoute { DefaultPlaceID = 10, EndPlaceID = 50 };
            for (int i = 0; i < 5; i++)
                for (int j = i + 1; j < 5; j++)
                    input.InputRoutes.Add(new Route { OriginID = 10 * (i + 1), DestinationId = 10 * (j + 1), Length = Math.Abs(x[i] - x[j]) + Math.Abs(y[i] - y[j]) });
            var route = new TSPAlgorithmNearestNeighbour().ComputeTSPRoute(new MatrixRoute(input)).AddressisRoute;
            Assert.AreEqual(10, route.First());
            Assert.AreEqual(50, route.Last());
            // Five entries for five places and no closing return, since an end place is set.
            Assert.AreEqual(5, route.Count);
        }

        [TestMethod]
        public void GreedyVisitsEveryPlaceOnce()
        {
            AssertRoute(new TSPAlgorithmGreedy(), null);
            AssertRoute(new TSPAlgorithmGreedy(), 5);
            // The start place is not the first in the place list.
            AssertRoute(new TSPAlgorithmGreedy(), 3, 2);
        }

        [TestMethod]
        public void AntColonyFindsTheExactLengthWithAndWithoutAnEndPlace()
        {
            foreach (var endPlaceID in new int?[] { 5, null })
            {
                var exact = new TSPAlgorithmExact().ComputeTSPRoute(Matrix(endPlaceID));
                // Only lengths are compared, since tours of equal length may differ in order.
                Assert.AreEqual(exact.Length, AssertRoute(new TSPAlgorithmAntColony(), endPlaceID).Length);
            }

            // Only the start and the end place: every tour is their zero-length edge.
            var input = new InputAlgorithmRoute { DefaultPlaceID = 0, EndPlaceID = 1 };
            // This 700 is replaced by zero as the start–end edge, so the expected Length is 0.
            input.InputRoutes.Add(new Route { OriginID = 0, DestinationId = 1, Length = 700 });
            var pair = new TSPAlgorithmAntColony().ComputeTSPRoute(new MatrixRoute(input));
            CollectionAssert.AreEqual(new[] { 0, 1 }, pair.AddressisRoute);
            Assert.AreEqual(0, pair.Length);
        }

        [TestMethod]
        public void TwoOptUncrossesATour()
        {
            var matrix = Matrix(null);
            var crossed = new RouteTSPResult { AddressisRoute = new List<int> { 0, 1, 2, 4, 3, 5, 0 } };
            // Crossed tour: 100 + 100 + 141 (2→4) + 100 + 200 (3→5) + 100 = 741, against 600 along
            // the border.
            Assert.AreEqual(741, new Tsp2_OptAlgorithm().CalculateRouteLength(matrix, crossed.AddressisRoute));

            var result = new Tsp2_OptAlgorithm().OptimaliseTSPPRoute(matrix, crossed);

            Assert.AreEqual(600, result.Length);
            CollectionAssert.AreEqual(new[] { 0, 1, 2, 3, 4, 5, 0 }, result.AddressisRoute);
        }

        [TestMethod]
        public void TwoOptKeepsTheEndPlaceLast()
        {
            var matrix = Matrix(5);
            // 0→1→3→2→4→5 costs 100 + 141 + 100 + 141 + 100 = 582; reversing the 3,2 segment gives
            // 500 with 5 still last.
            var crossed = new RouteTSPResult { AddressisRoute = new List<int> { 0, 1, 3, 2, 4, 5 } };

            var result = new Tsp2_OptAlgorithm().OptimaliseTSPPRoute(matrix, crossed);

            Assert.AreEqual(500, result.Length);
            CollectionAssert.AreEqual(new[] { 0, 1, 2, 3, 4, 5 }, result.AddressisRoute);
        }
    }
}
