/*
 * Each test builds its own AddressGoogleServices on the shared base URL and checks recognized
 * addresses, the order and values of route results, the -1 pair where no route exists, and which
 * exception each failure gives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Valsanix.DataLoader.Google;

namespace Valsanix.Tests
{
    /// <summary>
    /// The loader against the Google Maps stand-in of stubs/GoogleMaps, started here on a loopback
    /// port.
    /// </summary>
    [TestClass]
    public class AddressGoogleServicesTests
    {
        private static WebApplicationFactory<Program> _googleMaps;
        private static string _baseURL;

        [ClassInitialize]
        public static void StartGoogleMaps(TestContext context)
        {
            _googleMaps = new WebApplicationFactory<Program>();
            // UseKestrel(0) serves on a real socket at a port the system picks; the loader reaches
            // the app by URL, which the factory's in-memory server could not serve.
            _googleMaps.UseKestrel(0);
            _googleMaps.StartServer();
            // BaseAddress carries the chosen port; its trailing slash is dropped because paths
            // such as /nothing are appended to it.
            _baseURL = _googleMaps.ClientOptions.BaseAddress.ToString().TrimEnd('/');
        }

        [ClassCleanup]
        public static void StopGoogleMaps() => _googleMaps.Dispose();

        [TestMethod]
        public async Task RecognizeAddressGivesTheFullAddressAndPlaceId()
        {
            var result = await new AddressGoogleServices("key", _baseURL).RecognizeAddress("Rybná 682, 110 00 Staré Město");

            Assert.AreEqual("Rybná 682, 110 00 Staré Město, Czechia", result.FullAdress);
            Assert.AreEqual("stub-place-03", result.PlaceID);
        }

        [TestMethod]
        public async Task FindRouteLenghtSendsDestinationsInBatchesAndKeepsTheirOrder()
        {
            var ids = new[] { "00", "01", "02", "03", "06", "07", "08", "09", "11", "14", "15", "16", "18", "20", "04" };
            // Thirty destinations cycle through the 15 ids: indexes 0 and 15 give stub-place-00,
            // and index 29 gives stub-place-04 because 29 % 15 = 14.
            var destinations = Enumerable.Range(0, 30).Select(i => "place_id:stub-place-" + ids[i % ids.Length]).ToList();
            var model = new FindRouteModel(new List<string> { "Ukázková 1871, 190 00 Praha 9" }, destinations, TravelMode.Driving);

            var routes = (await new AddressGoogleServices("key", _baseURL).FindRouteLenght(model)).Routes;

            Assert.HasCount(30, routes);
            // Each result keeps the destination string as sent, so this pins results to request
            // order across all 30.
            CollectionAssert.AreEqual(destinations, routes.Select(d => d.Destination.OriginalAddress).ToList());
            Assert.IsTrue(routes.All(d => d.Origin.RecognizedAddress == "Ukázková 1871, 190 00 Praha 9, Czechia"));
            Assert.AreEqual("nám. Svobody 91/20, 602 00 Brno-střed, Czechia", routes[29].Destination.RecognizedAddress);
            // The same place is 0 away, Brno is the farthest, and the durations follow the distances.
            Assert.AreEqual((0, 0), (routes[15].DistanceMeters, routes[15].DurationTime));
            Assert.AreEqual(routes.Max(d => d.DistanceMeters), routes[29].DistanceMeters);
            // In the stubs/GoogleMaps app, duration is distance over one speed per mode, so both
            // sorts give one order; OrderBy is stable, so equal distances also tie in the same
            // order.
            CollectionAssert.AreEqual(routes.OrderBy(d => d.DistanceMeters).ToList(), routes.OrderBy(d => d.DurationTime).ToList());
        }

        [TestMethod]
        public async Task FindRouteLenghtGivesMinusOneWhereTheServiceHasNoRoute()
        {
            // Walking from stub-place-00: stub-place-04 is in Brno, beyond the 50 km walking limit
            // of the app; stub-place-21 is within it; place_id:unknown matches no place.
            var model = new FindRouteModel(new List<string> { "place_id:stub-place-00" },
                new List<string> { "place_id:stub-place-04", "place_id:stub-place-21", "place_id:unknown" }, TravelMode.Walking);

            var routes = (await new AddressGoogleServices("key", _baseURL).FindRouteLenght(model)).Routes;

            Assert.AreEqual((-1, -1), (routes[0].DistanceMeters, routes[0].DurationTime));
            Assert.IsTrue(routes[1].DistanceMeters > 0 && routes[1].DurationTime > 0);
            Assert.AreEqual((-1, -1), (routes[2].DistanceMeters, routes[2].DurationTime));
        }

        [TestMethod]
        public async Task LoaderErrors()
        {
            // No handler exists under /nothing, so the request fails; "Nikde 1" is not in the
            // gazetteer, so geocoding answers ZERO_RESULTS.
            await Assert.ThrowsExactlyAsync<ApplicationException>(() => new AddressGoogleServices("key", _baseURL + "/nothing").RecognizeAddress("Rybná 682, 110 00 Staré Město"));
            await Assert.ThrowsExactlyAsync<InvalidOperationException>(() => new AddressGoogleServices("key", _baseURL).RecognizeAddress("Nikde 1"));
        }
    }
}
