/*
 * Drives the whole site over HTTP: the form at /, the comparison it posts, and the places,
 * distances and error pages. Compare rebuilds the posted form from the page itself, so each test
 * changes only the fields it names. Tests that change stored places or compare pages before and
 * after a post start a separate site through StartNewSite. The rest share _site, its client and
 * the DbContext resolved from it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Valsanix.Db;

namespace Valsanix.Tests
{
    /// <summary>
    /// The site as Program and Startup start it, in the Production environment that a plain
    /// dotnet run gives, on the database of Valsanix.Web/wwwroot/FinalDb.json.
    /// </summary>
    [TestClass]
    public class WebTests
    {
        private static WebApplicationFactory<Valsanix.Web.Program> _site;
        private static HttpClient _client;
        /// <summary>
        /// The DbContext of _site, from which tests take expected places and route counts.
        /// </summary>
        private static DbContext _db;

        [ClassInitialize]
        public static void StartSite(TestContext context)
        {
            _site = StartNewSite();
            _client = _site.CreateClient();
            _db = (DbContext)_site.Services.GetService(typeof(DbContext));
        }

        [ClassCleanup]
        public static void StopSite() => _site.Dispose();

        /// <summary>
        /// Each call builds a separate host with its own service container.
        /// </summary>
        private static WebApplicationFactory<Valsanix.Web.Program> StartNewSite() =>
            new WebApplicationFactory<Valsanix.Web.Program>().WithWebHostBuilder(b => b.UseEnvironment("Production"));

        /// <summary>
        /// Parses each input tag into its name="value" attributes, HTML-decoded; a bare attribute
        /// without a value is not captured, so checked is found only when written with a value.
        /// </summary>
        private static List<Dictionary<string, string>> Inputs(string html) =>
            Regex.Matches(html, "<input ([^>]*)>").Select(input => Regex.Matches(input.Groups[1].Value, "([\\w-]+)=\"([^\"]*)\"")
                .ToDictionary(a => a.Groups[1].Value, a => WebUtility.HtmlDecode(a.Groups[2].Value))).ToList();

        /// <summary>
        /// Posts the form of / as a browser would, with the given fields changed.
        /// </summary>
        private static async Task<(HttpResponseMessage Response, string Page)> Compare(HttpClient client, params (string Name, string Value)[] changes)
        {
            // Keeps named inputs as a browser submits them: checkboxes and radios only when
            // checked, all others always; fields named in changes are replaced, or added when
            // absent.
            var form = Inputs(await client.GetStringAsync("/"))
                .Where(d => d.ContainsKey("name") && (d["type"] is not ("checkbox" or "radio") || d.ContainsKey("checked")))
                .Select(d => (Name: d["name"], Value: d["value"]))
                .Where(d => !changes.Any(c => c.Name == d.Name))
                .Concat(changes)
                .Select(d => new KeyValuePair<string, string>(d.Name, d.Value));
            // The client follows redirects, so Response.RequestMessage.RequestUri is the final
            // page, which tests use to see where the post led.
            var response = await client.PostAsync("/", new FormUrlEncodedContent(form));
            return (response, WebUtility.HtmlDecode(await response.Content.ReadAsStringAsync()));
        }

        // Addresses[15] of the form is the end city Domov (21), Addresses[4] Efekta in Brno (4).
        private static readonly (string, string) TickEndCity = ("Addresses[15].Selected", "true");

        [TestMethod]
        public async Task FormListsEveryPlaceTravelModeAndWeight()
        {
            var inputs = Inputs(await _client.GetStringAsync("/"));

            var ids = inputs.Where(d => Regex.IsMatch(d["name"], @"^Addresses\[\d+\]\.Id$")).Select(d => int.Parse(d["value"]));
            CollectionAssert.AreEqual(_db.Places.Select(d => d.Id).ToList(), ids.ToList());
            // The first number in a checkbox name is its Addresses index, used as a position in
            // _db.Places; the assertion above ties form order to stored order.
            var ticked = inputs.Where(d => d["type"] == "checkbox" && d.ContainsKey("checked")).Select(d => _db.Places[int.Parse(Regex.Match(d["name"], @"\d+").Value)].Id);
            CollectionAssert.AreEqual(new[] { 1, 2, 3, 6, 7, 8, 9, 11, 14, 15, 16, 18, 20 }, ticked.ToList());
            // Each radio becomes name=value with * when checked, so the list pins both the order
            // and the defaults Driving and Duration.
            var radios = inputs.Where(d => d["type"] == "radio").Select(d => d["name"] + "=" + d["value"] + (d.ContainsKey("checked") ? "*" : ""));
            CollectionAssert.AreEqual(new[] { "TravelModeValue=Driving*", "TravelModeValue=Transit", "TravelModeValue=Bicycling", "TravelModeValue=Walking",
                "RouteWeightValue=Duration*", "RouteWeightValue=Distance" }, radios.ToList());

            // A preselected place that is no longer stored is left out.
            using var site = StartNewSite();
            ((DbContext)site.Services.GetService(typeof(DbContext))).Places.RemoveAll(d => d.Id == 1);
            // Only the status is asserted: the page must render without failing on the missing id
            // 1.
            var response = await site.CreateClient().GetAsync("/");
            Assert.AreEqual(HttpStatusCode.OK, response.StatusCode);
        }

        [TestMethod]
        public async Task ComparisonShowsTheShortestRouteAndEveryAlgorithm()
        {
            // Posts the form unchanged, with its preselected places and default mode and weight.
            var (response, page) = await Compare(_client);

            Assert.AreEqual("/Home/ResultRoutes", response.RequestMessage.RequestUri.AbsolutePath);
            StringAssert.Contains(page, "Nejkratší nalezená cesta");
            var table = page.Substring(page.IndexOf("Tabulka srovnání"));
            // Bold names from light-backround cells of the comparison table, skipping the first
            // two matches; the rest are the heuristics, each followed by its 2-opt version.
            var shortNames = Regex.Matches(table, "light-backround\"><b>([^<]*)</b>").Select(m => m.Groups[1].Value).Skip(2).ToList();
            CollectionAssert.AreEqual(new[] { "Random", "2-opt: Random", "NS", "2-opt: NS", "HA", "2-opt: HA" }, shortNames);
            var route = Regex.Match(page, "<b>Trasa:</b></div>(.*?)</div>", RegexOptions.Singleline).Groups[1].Value;
            // Each matching span holds one place name; spans containing → are excluded by the
            // character class.
            var places = Regex.Matches(route, "<span>([^<→]+)</span>").Select(m => m.Groups[1].Value).ToList();
            Assert.AreEqual("Vzorová firma", places.First());
            Assert.AreEqual("Vzorová firma", places.Last());
            Assert.HasCount(15, places);
        }

        [TestMethod]
        public async Task PlacesListShowsEveryPlace()
        {
            var page = WebUtility.HtmlDecode(await _client.GetStringAsync("/Home/AddressesList"));

            foreach (var place in _db.Places)
            {
                StringAssert.Contains(page, $">{place.FullName}<");
                // Full addresses are shown without their ", Czechia" suffix.
                StringAssert.Contains(page, $">{place.FullAddress.Replace(", Czechia", "")}<");
            }
            StringAssert.Contains(page, "výchozí místo");
            StringAssert.Contains(page, "konečná adresa");
        }

        [TestMethod]
        public async Task DistancesListShowsEveryRouteButTheBicycleTable()
        {
            var page = WebUtility.HtmlDecode(await _client.GetStringAsync("/Home/RoutesList"));

            var tables = Regex.Matches(page, "Vzdálenosti míst ([^<]*) <i").Select(m => m.Groups[1].Value);
            // No bicycle table is shown, and each of the three tables has one row per stored
            // route.
            CollectionAssert.AreEqual(new[] { "Autem", "Veřejnou dopravou", "Pěšky" }, tables.ToList());
            Assert.AreEqual(3 * _db.Routes.Count, Regex.Matches(page, "white-table-row mob-border-bottom-White").Count);
        }

        [TestMethod]
        public async Task ErrorPageShowsTheRequestId()
        {
            var page = await _client.GetStringAsync("/Home/Error");

            StringAssert.Contains(page, "Při zpracování požadavku došlo k chybě.");
            StringAssert.Contains(page, "Request ID:");
        }

        [TestMethod]
        public async Task EndCityEndsTheRouteAndStartsNoListedLeg()
        {
            var (_, page) = await Compare(_client, TickEndCity);

            var random = page.Substring(page.IndexOf("(Random)</H1>"));
            var route = Regex.Match(random, "<b>Trasa:</b></div>(.*?)</div>", RegexOptions.Singleline).Groups[1].Value;
            Assert.AreEqual("Domov", Regex.Matches(route, "<span>([^<→]+)</span>").Last().Groups[1].Value);
            // Legs come before the comparison table; Domov must appear in the cell without
            // border-white-right but never in the one with it, which the test takes as a leg's
            // start.
            var legs = page.Substring(0, page.IndexOf("Tabulka srovnání"));
            StringAssert.Contains(legs, "<div class=\"pading-inTable mob-noBorder\">Domov</div>");
            Assert.DoesNotContain("<div class=\"pading-inTable border-white-right mob-noBorder\">Domov</div>", legs);
        }

        [TestMethod]
        public async Task DistanceWeightShowsKilometres()
        {
            var (_, page) = await Compare(_client, ("RouteWeightValue", "Distance"));

            StringAssert.Contains(page, "<b>Délka (m)</b>");
            // The total is given in km with one decimal after a comma, such as 12,3 km, while the
            // leg column is headed in metres.
            StringAssert.Matches(page, new Regex(@"<b>Délka trasy:</b></div>\s*\d+,\d km"));
        }

        [TestMethod]
        public async Task PairWithoutRouteGoesToRouteNotFound()
        {
            // Adds Efekta in Brno to the default places and switches to walking; the pair without
            // a route sends the browser to RouteNotFound.
            var (response, page) = await Compare(_client, ("Addresses[4].Selected", "true"), ("TravelModeValue", "Walking"));

            Assert.AreEqual("/Home/RouteNotFound", response.RequestMessage.RequestUri.AbsolutePath);
            StringAssert.Contains(page, "není možné najít cestu");
        }

        [TestMethod]
        public async Task ResultRoutesWithoutTheFormGoesBackToTheForm()
        {
            // A new client holds none of the cookies _client gathered, so no earlier post can
            // supply form data.
            var response = await _site.CreateClient().GetAsync("/Home/ResultRoutes");

            Assert.AreEqual("/", response.RequestMessage.RequestUri.AbsolutePath);
            StringAssert.Contains(await response.Content.ReadAsStringAsync(), "<form method=\"post\" action=\"/\">");
        }

        [TestMethod]
        public async Task MoreThanOneEndCityEndsOnTheErrorPage()
        {
            // Marks a second place as end city alongside the ticked Domov; the site answers 500
            // with the error page.
            var (response, page) = await Compare(_client, ("Addresses[3].EndCity", "True"), TickEndCity);

            Assert.AreEqual(HttpStatusCode.InternalServerError, response.StatusCode);
            StringAssert.Contains(page, "Při zpracování požadavku došlo k chybě.");
        }

        [TestMethod]
        public async Task ComparisonWithTheEndCityLeavesTheDistancesListUnchanged()
        {
            using var site = StartNewSite();
            var client = site.CreateClient();
            var before = await client.GetStringAsync("/Home/RoutesList");

            await Compare(client, TickEndCity);

            // The whole page must match character for character, so any change in the stored
            // routes or their order shows up.
            Assert.AreEqual(before, await client.GetStringAsync("/Home/RoutesList"));
        }
    }
}
