/*
 * Checks that the Valsanix.TSPAlgoritmus MatrixRoute numbers places in order of first appearance
 * (7, 3, then 9) and fills both halves of the matrix from pairs given in one direction.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Valsanix.TSPAlgoritmus;

namespace Valsanix.Tests
{
    [TestClass]
    public class TSPAlgoritmusTests
    {
        [TestMethod]
        public void MatrixRouteIsSymmetricFromOneDirectionPairs()
        {
            var input = new InputAlgoritmRoute();
            input.inputRoutes.Add(new Route { OriginID = 7, DestinationId = 3, Length = 5 });
            input.inputRoutes.Add(new Route { OriginID = 7, DestinationId = 9, Length = 8 });
            input.inputRoutes.Add(new Route { OriginID = 3, DestinationId = 9, Length = 4 });

            var matrix = new MatrixRoute(input);

            CollectionAssert.AreEqual(new[] { 7, 3, 9 }, matrix.placeIDs);
            // 7→3 of length 5 lands at both [0,1] and [1,0].
            CollectionAssert.AreEqual(new[,] { { 0, 5, 8 }, { 5, 0, 4 }, { 8, 4, 0 } }, matrix.matrixRoute);
        }
    }
}
