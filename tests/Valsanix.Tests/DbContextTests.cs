/*
 * Saves a DbContext with two places and one route with one walking measure to a temp file. It
 * loads the file back with both the async and the sync loader and checks that the same values
 * return.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Valsanix.Db;
using Valsanix.Db.Model;

namespace Valsanix.Tests
{
    [TestClass]
    public class DbContextTests
    {
        [TestMethod]
        public async Task SavedFileHoldsTheTravelModeByNameAndLoadsBack()
        {
            var file = Path.GetTempFileName();
            var db = new DbContext();
            db.Places.Add(new Place { Id = 0, NickName = "Doma", Default = true, AddressGoogleId = "place_id:A" });
            db.Places.Add(new Place { Id = 1, NickName = "Práce", EndCity = true });
            db.Routes.Add(new Route
            {
                Id = 1, OriginId = 0, DestinationId = 1,
                MeasuresLenght = new List<Measure> { new Measure { TravelMode = TravelMode.Walking, Distance = 1200, Duration = 900 } }
            });

            await db.SaveToFile(file);

            // The enum must be written as its name rather than its number, and the match also
            // expects a space after the colon.
            StringAssert.Contains(await File.ReadAllTextAsync(file), "\"TravelMode\": \"Walking\"");
            foreach (var loaded in new[] { await DbContext.LoadFromFile(file), DbContext.LoadFromFileSync(file) })
            {
                // Places are read by list position, so loading must keep their order.
                Assert.AreEqual("Práce", loaded.Places[1].NickName);
                Assert.IsTrue(loaded.Places[0].Default && loaded.Places[1].EndCity);
                var measure = loaded.Routes[0].MeasuresLenght[0];
                Assert.AreEqual((TravelMode.Walking, 1200, 900), (measure.TravelMode, measure.Distance, measure.Duration));
            }
            File.Delete(file);
        }
    }
}
