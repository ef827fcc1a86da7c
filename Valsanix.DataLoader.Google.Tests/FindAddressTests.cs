/*
 * Integration tests call the live geocoding and route-matrix service through
 * AddressGoogleServices, build JSON place and route databases from its answers, and feed those
 * databases into the TSP algorithms. A DbContext is filled with places, then GenerateJSON geocodes
 * each place, asks for travel figures between every unordered pair of places in four travel modes,
 * and saves the file. GetMatrixRoute later reloads such a file, keeps one travel mode and one
 * weight (duration or distance) per route, and builds a MatrixRoute for the algorithms. Several
 * tests read files under C:\data, such as DbBefere.json written by CreateFullmatrixPELMEDEXBefore,
 * so their outcome depends on what earlier runs left there and on the service's current answers.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Newtonsoft.Json;
using Valsanix.TSPAlgorithm;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Valsanix.DataLoader.Google.Tests
{
    /// <summary>
    /// MSTest class whose tests share the two service settings below. Its helper methods turn
    /// service results into Db.Model records and turn saved databases into algorithm input.
    /// </summary>
    [TestClass()]
    public class FindAddressTests
    {
        /// <summary>
        /// Passed unchanged as the first constructor argument of every AddressGoogleServices this
        /// class creates, so every service test uses the same credentials.
        /// </summary>
        private string _googleApiKey = "YOUR_GOOGLE_API_KEY";
        /// <summary>
        /// Base address handed to every AddressGoogleServices instance together with the key. All
        /// requests in this class go through services built from these two fields.
        /// </summary>
        private string _googleBaseURL = "https://maps.googleapis.com/maps/api";
        /// <summary>
        /// Geocodes a partial street address and checks both the full formatted address and the
        /// place ID the service returns. Both expected strings come from the live service, so the
        /// test breaks if the service formats or identifies the place differently.
        /// </summary>
        [TestMethod()]
        public async Task FindAddress1()
        {
            AddressGoogleServices addressService = new AddressGoogleServices(_googleApiKey, _googleBaseURL);
            var result = await addressService.RecognizeAddress("Příkladová 1017/252");
            Assert.AreEqual("Příkladová 1017, 190 00 Praha 9, Czechia", result.FullAdress);
            Assert.AreEqual("ChIJByfn_bLsC0cRTenMBaGYp6A", result.PlaceID);
        }

        /// <summary>
        /// Requests one route in transit mode from one place ID to another and checks the
        /// recognized addresses, the echoed inputs, the distance and the duration. It then writes
        /// the returned routes as JSON to C:\data\results.json.
        /// </summary>
        [TestMethod()]
        public async Task FindRoute()
        {
            AddressGoogleServices addressService = new AddressGoogleServices(_googleApiKey, _googleBaseURL);
            // Origins and destinations use the "place_id:" prefix followed by a place ID.
            // GenerateJSON stores AddressGoogleId in the same form, so MapPlace output can be sent
            // to the service without change.
            List<string> origins = new() { "place_id:ChIJGV15QbTsC0cRcdeEGEHl4N8" };
            List<string> destinations = new() { "place_id:ChIJs4h8LAQ1CUcRC1N2hm1zxWE" };
            var addresisToVisit = new FindRouteModel(origins, destinations, TravelMode.Transit);

            // One origin and one destination give a single route, which is why the checks below
            // read only Routes[0].
            var result = await addressService.FindRouteLenght(addresisToVisit);
            Assert.AreEqual("Ukázková 1871, 190 00 Praha 9, Czechia", result.Routes[0].Origin.RecognizedAddress);
            // OriginalAddress echoes the exact string that was sent, prefix included. GenerateJSON
            // depends on this echo to match each returned route back to its Place.
            Assert.AreEqual(origins.First(), result.Routes.First().Origin.OriginalAddress);
            Assert.AreEqual("Vzorová 231, 468 04 Vzorovice, Czechia", result.Routes[0].Destination.RecognizedAddress);
            Assert.AreEqual(destinations.First(), result.Routes.First().Destination.OriginalAddress);
            // 103681 and 4041 are the same figures that CreateDbTest stores for its transit
            // measure.
            Assert.AreEqual(103681, result.Routes.First().DistanceMeters);
            Assert.AreEqual(4041, result.Routes.First().DurationTime);

            // File.WriteAllTextAsync does not create missing folders, so the directory is created
            // first. CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(@"C:\data");
            await File.WriteAllTextAsync(@"C:\data\results.json", Newtonsoft.Json.JsonConvert.SerializeObject(result.Routes));
        }

        /// <summary>
        /// Builds a two-place database by hand, without calling the service, and saves it to
        /// C:\data\Db.json. This test does not create the folder, so C:\data must already exist,
        /// for example from a run of FindRoute.
        /// </summary>
        [TestMethod()]
        public async Task CreateDbTest()
        {
            Db.DbContext jsonDb = new Db.DbContext();
            // Exactly one place has Default = true. GetMatrixRoute calls SingleOrDefault on that
            // flag and reads .Id, so it needs exactly one default place to read this file.
            jsonDb.Places.Add(new Db.Model.Place()
            {
                Id = 1,
                NickName = "PELMEDEX",
                Address = "Ukázková 1871, 190 00 Praha 9",
                AddressGoogleId = "ChIJGV15QbTsC0cRcdeEGEHl4N8",
                Default = true,
                FullAddress = "Ukázková 1871, 190 00 Praha 9, Czechia",

            });
            jsonDb.Places.Add(new Db.Model.Place()
            {
                Id = 2,
                NickName = "Vzorovice",
                Address = "Vzorová 231, 468 04 Vzorovice",
                AddressGoogleId = "ChIJs4h8LAQ1CUcRC1N2hm1zxWE",
                FullAddress = "Vzorová 231, 468 04 Vzorovice, Czechia",
                Default = false

            });
            // The single route links place Id 1 to place Id 2 and carries one Measure per travel
            // mode. GetMatrixRoute selects a measure with SingleOrDefault by mode, so a duplicate
            // mode in this list would make that lookup throw.
            jsonDb.Routes.Add(new Db.Model.Route()
            {
                Id = 1,
                OriginId = 1,
                DestinationId = 2,
                MeasuresLenght = new List<Db.Model.Measure>()
                {
                    new Db.Model.Measure()
                    {
                         Duration = 4041,
                         Distance = 103681,
                          TravelMode = Db.Model.TravelMode.Transit
                    },
                    new Db.Model.Measure()
                    {
                         Duration = 5041,
                         Distance = 103000,
                          TravelMode = Db.Model.TravelMode.Bicycling
                    },
                      new Db.Model.Measure()
                    {
                         Duration = 3041,
                         Distance = 103600,
                          TravelMode = Db.Model.TravelMode.Driving
                    },
                        new Db.Model.Measure()
                    {
                         Duration = 10041,
                         Distance = 93681,
                          TravelMode = Db.Model.TravelMode.Walking
                    }

                }
            });

            await jsonDb.SaveToFile(@"C:\data\Db.json");

        }

        /// <summary>
        /// The body throws at once, so running the test never reaches the service and it always
        /// reports failure. Because the method is async, the exception is stored in the returned
        /// task and surfaces when MSTest awaits it.
        /// </summary>
        [TestMethod]
        public async Task CreateFullmatrixEU()
        {
            throw new ApplicationException("To stojí peníze! Opravdu mě chceš spustit? To mě musíš zakomentovat!"); //Ochrana peněz a duševního zdraví
        }


        /// <summary>
        /// Lists 57 zoo stops and passes them to GenerateJSON, which geocodes each one and saves
        /// the full pairwise matrix to C:\data\DbZOO.json.
        /// </summary>
        [TestMethod]
        public async Task CreateFullmatrixZOO()
        {
            // Ids run 0–5 and then 7–57, with no 6. Routes refer to places by Id, so Ids need not
            // match list positions. The Places list given here replaces whatever list the new
            // DbContext started with.
            Db.DbContext jsonDb = new Db.DbContext()
            {
                Places = new List<Db.Model.Place>()
                {
                    new Db.Model.Place()
                    {
                        // Id 0 is the only place marked Default; GetMatrixRoute uses it as
                        // DefaultPlaceID. No place here sets EndCity, so EndPlaceID stays null for
                        // this database.
                        Id = 0,
                        NickName = "Vstup",
                        Address = "7PC8+J3 Zlín",
                        FullName = "Vstup - pokladna",
                        Default = true
                    },
                      new Db.Model.Place()
                    {
                        Id = 1,
                        NickName = "YUCATAN",
                        Address = "7PF7+6P Zlín",
                          FullName = "Tropická hala YUCATAN (lachtani/vydry)",
                    },
                    new Db.Model.Place()
                    {
                        Id = 2,
                        NickName = "Lachtani",
                        Address = "7PF7+3M Zlín",
                          FullName = "Lachtani hřívnatí",
                    },
                    new Db.Model.Place()
                    {
                        Id = 3,
                        NickName = "Jaguar Trek",
                        Address = "7PF7+46 Zlín",
                        FullName = "Jaguar Trek",
                    },
                    new Db.Model.Place()
                    {
                        Id = 4,
                        NickName = "Jihoamerická ptactva",
                        Address = "7PF7+9HG, Zlín",
                        FullName = "Jihoamerická ptactva",
                    },
                     new Db.Model.Place()
                    {
                        Id = 5,
                        NickName = "Tamaríni a mravenečníci",
                        Address ="7PF7+85G, Zlín",
                        FullName = "Tamaríni a mravenečníci"
                    },
                    new Db.Model.Place()
                    {
                        Id = 7,
                        NickName = "Kapybary",
                        Address = "7PF6+8VV, Zlín",
                        FullName = "Kapybary",
                    },
                    new Db.Model.Place()
                    {
                        Id = 8,
                        NickName = "Vikuně, nandu",
                        Address = "7PF6+9P6, Zlín",
                        FullName = "Vikuně, nandu"
                    },
                    new Db.Model.Place()
                    {
                        Id = 9,
                        NickName = "Tapíři",
                        Address = "7PF6+CMX, Zlín",
                        FullName = "Tapíři jihoameričtí",
                    },
                    new Db.Model.Place()
                    {
                       Id = 10,
                        NickName = "Kotulové",
                        Address = "7PF6+CGP Zlín",
                        FullName = "Kotulové veverovití"
                    },
                    new Db.Model.Place()
                    {
                        Id = 11,
                        NickName = "Chápáni",
                        Address = "7PF6+C4H Zlín",
                        FullName = "Chápáni vlnatí",

                    },
                    new Db.Model.Place()
                    {
                        Id = 12,
                        NickName = "Jihoamerické ptactvo",
                        Address = "7PF5+FV, Zlín",
                        FullName = "Jihoamerické ptactvo",
                    },
                     new Db.Model.Place()
                    {
                        Id = 13,
                        NickName = "Kapybary (letní)",
                        Address = "7PF5+PM5 Zlín",
                        FullName = "Kapybary (letní expozice)"
                    },
                    new Db.Model.Place()
                    {
                        Id = 14,
                        NickName = "Pelikáni",
                        Address = "7PF7+X6P Zlín",
                        FullName = "Pelikáni",
                    },
                    new Db.Model.Place()
                    {
                        Id = 15,
                        NickName = "Ovčárna",
                        Address = "7PF6+XCV Zlín",
                        FullName = "Ovčárna"
                    },
                    new Db.Model.Place()
                    {
                        Id = 16,
                        NickName = "Kivi",
                        Address = "7PG6+2J3 Zlín",
                        FullName = "Kivi",

                    },
                    new Db.Model.Place()
                    {
                        Id = 17,
                        NickName = "Nestor Kea",
                        Address = "7PG6+2PF Zlín",
                        FullName = "Nestor Kea",
                    },
                     new Db.Model.Place()
                    {
                        Id = 18,
                        NickName = "Puštíci",
                        Address = "7PG7+4H9 Zlín",
                        FullName = "Puštíci",

                    },
                    new Db.Model.Place()
                    {
                        Id = 19,
                        NickName = "Klokani a Emu",
                        Address = "7PG7+6FV Zlín",
                        FullName = "Klokani a Emu",
                    },
                    new Db.Model.Place()
                    {
                        Id = 20,
                        NickName = "Dvojzoborožci",
                        Address = "7PG7+9QF, Zlín",
                        FullName = "Dvojzoborožci",
                    },
                     new Db.Model.Place()
                    {
                        Id = 21,
                        NickName = "Psi",
                        Address = "7PG7+CMG Zlín",
                        FullName = "Psi novoguinejští"
                    },
                    new Db.Model.Place()
                    {
                        Id = 22,
                        NickName = "Kasuáři",
                        Address = "7PG8+C2P Zlín",
                           FullName = "Kasuáři"
                    },
                    new Db.Model.Place()
                    {
                        Id = 23,
                        NickName = "Gauři",
                        Address = "7PG8+G3W Zlín",
                        FullName = "Gauři indičtí",

                    },
                    new Db.Model.Place()
                    {
                        Id = 24,
                        NickName = "Tygři",
                        Address = "7PG8+MMX Zlín",
                        FullName = "Tygři ussurijští",
                    },
                     new Db.Model.Place()
                    {
                        Id = 25,
                        NickName = "Medvědi",
                        Address = "7PG8+JRF Zlín",
                        FullName = "Medvědi pyskatí"
                    },
                    new Db.Model.Place()
                    {
                        Id = 26,
                        NickName = "Asijské ptactvo",
                        Address = "7PG9+J7C Zlín",
                        FullName = "Asijské ptactvo",

                    },
                    new Db.Model.Place()
                    {
                        Id = 27,
                        NickName = "Dravci",
                        Address = "7PG9+H4G Zlín",
                        FullName = "Dravci",
                    },
                    new Db.Model.Place()
                    {
                        Id = 28,
                        NickName = "Pandy",
                        Address = "7PG8+8RV Zlín",
                        FullName = "Pandy červené",

                    },
                    new Db.Model.Place()
                    {
                        Id = 29,
                        NickName = "Giboni a pelikáni",
                        Address = "7PG9+73F Zlín",
                        FullName = "Giboni a pelikáni"
                    },
                    new Db.Model.Place()
                    {
                        Id = 30,
                        NickName = "Jeřábi",
                        Address = "7PG9+6CF Zlín",
                        FullName = "Jeřábi"
                    },
                     new Db.Model.Place()
                    {
                        Id = 31,
                        NickName = "Plameňáci a lemuři",
                        Address = "7PG9+GJC Zlín",
                         FullName = "Plameňáci a lemuři",
                    },
                    new Db.Model.Place()
                    {
                        Id = 32,
                        NickName = "Nosorožci a antilopy",
                        Address = "7PG9+JV Zlín",
                         FullName = "Nosorožci a antylopy",
                    },
                    new Db.Model.Place()
                    {
                        Id = 33,
                        NickName = "Tapíři",
                        Address = "7PGC+F6 Zlín",
                        FullName = "Tapíři čabrakoví",
                    },
                     new Db.Model.Place()
                    {
                        Id = 34,
                        NickName = "Lvi",
                        Address = "7PGC+MF9 Zlín",
                        FullName = "Lvi konžští",
                    },
                    new Db.Model.Place()
                    {
                        Id = 35,
                        NickName = "OMO ptáci",
                        Address = "7PGC+MW Zlín",
                        FullName = "OMO ptačí voliéra",
                    },
                    new Db.Model.Place()
                    {
                        Id = 36,
                        NickName = "Sloni",
                        Address = "7PGC+V9 Zlín",
                        FullName = "Sloni afričtí",
                    },
                     new Db.Model.Place()
                    {
                        Id = 37,
                        NickName = "SENKELE",
                        Address = "7PGF+GF4 Zlín",
                        FullName = "Voliera SENKELE",
                    },
                    new Db.Model.Place()
                    {
                        Id = 38,
                        NickName = "Dželady",
                        Address = "7PGC+CQH Zlín",
                        FullName = "Dželady",

                    },
                    new Db.Model.Place()
                    {
                        Id = 39,
                        NickName = "Zebu",
                        Address = "7PGF+H92 Zlín",
                        FullName = "Zebu",

                    },
                     new Db.Model.Place()
                    {
                        Id = 40,
                        NickName = "Antilopy bongo",
                        Address = "7PGF+FC4 Zlín",
                        FullName = "Antilopy bongo",
                    },
                    new Db.Model.Place()
                    {
                        Id = 41,
                        NickName = "Výři",
                        Address = "7PGF+77P Zlín",
                        FullName = "Výři",
                    },
                    new Db.Model.Place()
                    {
                        Id = 42,
                        NickName = "Surikaty",
                        Address = "7PGF+CFG Zlín",
                        FullName = "Surikaty"
                    },
                    new Db.Model.Place()
                    {
                        Id = 43,
                        NickName = "Hyeny",
                        Address = "7PGF+F55 Zlín",
                        FullName = "Hyeny skvrnité",
                    },
                    new Db.Model.Place()
                    {
                        Id = 44,
                        NickName = "Ovce",
                        Address = "7PGC+9RG Zlín",
                         FullName = "Ovce somálské",
                    },
                    new Db.Model.Place()
                    {
                        Id = 45,
                        NickName = "Žirafy",
                        Address = "7PGF+22Q Zlín",
                        FullName = "Žirafy rothschildovy",
                    },
                    new Db.Model.Place()
                    {
                        Id = 46,
                        NickName = "Damani želvy",
                        Address = "7PFC+VC Zlín",
                        FullName = "Damani želvy",
                    },
                     new Db.Model.Place()
                    {
                        Id = 47,
                        NickName = "GORA ARK supi",
                        Address = "7PGC+2HX Zlín",
                        FullName = "GORA ARK supi",
                    },
                    new Db.Model.Place()
                    {
                        Id = 48,
                        NickName = "Africké ptactvo",
                        Address = "7PFC+R8H Zlín",
                        FullName = "Africké ptactvo",
                    },
                    new Db.Model.Place()
                    {
                        Id = 49,
                        NickName = "Velbloudi",
                        Address = "7PF8+F3C Zlín",
                        FullName = "Velbloudi dvouhrbí",
                    },
                    new Db.Model.Place()
                    {
                        Id = 50,
                        NickName = "Jeřábi 2",
                        Address = "7PF9+MXC Zlín",
                        FullName = "Jeřábi 2"
                    },
                    new Db.Model.Place()
                    {
                        Id = 51,
                        NickName = "Aligátoři",
                        Address = "7PF9+GC4 Zlín",
                        FullName = "Aligátoři",
                    },
                    new Db.Model.Place()
                    {
                       Id = 52,
                        NickName = "Plameńáci",
                        Address = "7PF8+8W9 Zlín",
                        FullName = "Plameňáci",
                    },
                     new Db.Model.Place()
                    {
                        Id = 53,
                        NickName = "Rejnoci",
                        Address = "7PF8+GX Zlín",
                        FullName = "Zátoka rejnoků"
                    },
                    new Db.Model.Place()
                    {
                        Id = 54,
                        NickName = "Tučňáci",
                        Address = "7PF9+M2 Zlín",
                        FullName = "Tučňáci",
                    },
                    new Db.Model.Place()
                    {
                        Id = 55,
                        NickName = "Zoborožci",
                        Address = "7PF8+JV9 Zlín",
                        FullName = "Zoborožci",
                    },
                    new Db.Model.Place()
                    {
                        Id = 56,
                        NickName = "Brodiví ptáci",
                        Address = "7PF8+CRV Zlín",
                        FullName = "Brodiví ptáci"
                    },
                    new Db.Model.Place()
                    {
                        Id = 57,
                        NickName = "Ara",
                        Address = "7PF8+FJM Zlín",
                        FullName = "Papoušci ara",
                    }
                }
            };

            // With 57 places, GenerateJSON makes 57 geocoding calls and loops over 56 origins with
            // four matrix requests each, 224 requests in all, and stores 57·56/2 = 1596 routes.
            await GenerateJSON(jsonDb, @"C:\data\DbZOO.json");
        }

        /// <summary>
        /// Same as CreateFullmatrixEU: the first statement throws, so nothing after it runs and the
        /// test always fails.
        /// </summary>
        [TestMethod]
        public async Task CreateFullmatrixPELMEDEX()
        {
            throw new ApplicationException("To stojí peníze! Opravdu mě chceš spustit? To mě musíš zakomentovat!"); //Ochrana peněz a duševního zdraví

        }

        /// <summary>
        /// Builds 22 places with Ids 0–21 and generates their full matrix into
        /// C:\data\DbBefere.json, which GetRouteLenght reads later. Id 0 is the default place and
        /// Id 21 is the only one with EndCity = true, so GetMatrixRoute sets both DefaultPlaceID =
        /// 0 and EndPlaceID = 21 for this file.
        /// </summary>
        [TestMethod]
        public async Task CreateFullmatrixPELMEDEXBefore()
        {
            Db.DbContext jsonDb = new Db.DbContext()
            {
                Places = new List<Db.Model.Place>()
                {
                    new Db.Model.Place()
                    {
                        Id = 0,
                        NickName = "Vzorová firma",
                        Address = "Ukázková 1871, 190 00 Praha 9",
                        FullName = "Vzorová firma s. r. o.",
                        Default = true
                    },
                      new Db.Model.Place()
                    {
                        Id = 1,
                        Address = "Rohanské nábř. 693, 186 00 Praha 8-Karlín",
                        NickName = "Amundi",
                        FullName = "Amundi Czech Republic, investiční společnost, a.s."
                    },
                    new Db.Model.Place()
                    {
                        Id = 2,
                        NickName = "Avant",
                        Address = "Rohanské nábřeží 671/15, 186 00 Praha, Karlín",
                        FullName = "AVANT investiční společnost, a.s."
                    },
                    new Db.Model.Place()
                    {
                        Id = 3,
                        NickName = "Conseq",
                        Address = "Rybná 682, 110 00 Staré Město",
                        FullName = "Conseq Investment Management, a.s. & Conseq penzijní společnost, a.s."
                    },
                    new Db.Model.Place()
                    {
                        Id = 4,
                        NickName = "Efekta",
                        Address ="náměstí Svobody 91/20, 602 00 Brno",
                        FullName = "EFEKTA obchodník s cennými papíry a.s."
                    },
                    new Db.Model.Place()
                    {
                        Id = 5,
                        NickName = "EIC",
                        Address = "Veveří 2581/102, 616 00 Brno - Žabovřesky, Česko",
                        FullName = "European Investment Centre o.c.p., a.s., (EIC)"
                    },
                    new Db.Model.Place()
                    {
                        Id = 6,
                        NickName = "Generali",
                        Address = "Na Pankráci 1720/123, 140 21 Praha 4" ,
                        FullName = "Generali penzijní / investiční společnost, a.s." ,
                    },
                    new Db.Model.Place()
                    {
                        Id = 7,
                        NickName = "Hello bank!",
                        Address = "Karla Engliše 3208/5, 150 00 Praha 5-Smíchov",
                        FullName = "Hello bank!"
                    },
                    new Db.Model.Place()
                    {
                        Id = 8,
                        NickName = "INVESTIKA",
                        Address = "U Zvonařky 291, 120 00 Vinohrady",
                        FullName = "INVESTIKA, investiční společnost, a.s."
                    },
                    new Db.Model.Place()
                    {
                        Id = 9,
                        NickName = "J&T Banka",
                        Address = "Pobřežní 14, 186 00 Praha 8",
                        FullName = "J&T Banka, a.s."
                    },
                     new Db.Model.Place()
                    {
                        Id = 10,
                        NickName = "Moventum",
                        Address ="Palác Padowetz, Bašty 413/2, 602 00 Brno",
                        FullName = "Moventum a.s."
                    },
                    new Db.Model.Place()
                    {
                        Id = 11,
                        NickName = "Tesla",
                        Address = "Konviktská 291/24, 110 00 Staré Město",
                        FullName = "Tesla investiční společnost, a.s."
                    },
                    new Db.Model.Place()
                    {
                        Id = 12,
                        NickName = "Artesa",
                        Address = "28. října 212/37, Ostrava, 702 00",
                        FullName = "Artesa, spořitelní družstvo"
                    },
                    new Db.Model.Place()
                    {
                        Id = 13,
                        NickName = "EKKA-Gold",
                        Address = "Kostelní 89/13, 702 00 Moravská Ostrava a Přívoz",
                        FullName = "EKKA-Gold, s.r.o."
                    },
                    new Db.Model.Place()
                    {
                        Id = 14,
                        NickName = "Allianz",
                        Address = "Ke Štvanici 656/3, 186 00 Karlín",
                        FullName = "Allianz penzijní společnost, a.s."
                    },
                    new Db.Model.Place()
                    {
                        Id = 15,
                        NickName = "ČSOB",
                        Address = "Radlická 333/150, 150 00 Praha 5",
                        FullName = "ČSOB Penzijní společnost, a. s."
                    },
                    new Db.Model.Place()
                    {
                        Id = 16,
                        NickName = "Česká spořitelna",
                        Address = "Poláčkova 1976, 140 00 Praha 4-Krč",
                        FullName = "Česká spořitelna\u2009—\u2009penzijní společnost, a.s."
                    },
                    new Db.Model.Place()
                    {
                        Id = 17,
                        NickName ="KB",
                        Address = "Bílinská 175/2 , Ústí nad Labem, 400 42",
                        FullName ="KB Penzijní společnost, a.s."
                    },
                    new Db.Model.Place()
                    {
                        Id = 18,
                        NickName = "NN",
                        Address = "Nádražní 344, 150 00 Praha 5-Smíchov",
                        FullName = "NN Penzijní společnost, a.s."
                    },
                    new Db.Model.Place()
                    {
                        Id = 19,
                        NickName = "Uniqa",
                        Address = "Úzká 488, 602 00 Brno-střed-Trnitá",
                        FullName = "Uniqa penzijní společnost a.s."
                    },
                    new Db.Model.Place()
                    {
                        Id = 20,
                        NickName = "Insia",
                        Address = "Vinohradská 2828, 130 00 Praha 3-Žižkov",
                        FullName = "INSIA a.s."
                    },
                    new Db.Model.Place()
                    {
                        Id = 21,
                        NickName = "Domov",
                        Address = "Vymyšlená 22, 150 00 Praha 5",
                        FullName = "Bydliště - Konečná adresa",
                        EndCity = true
                    }
                }
            };

            // With 22 places this means 21 origins × 4 modes = 84 matrix requests and 22·21/2 =
            // 231 stored routes, with Ids 1 to 231.
            await GenerateJSON(jsonDb, @"C:\data\DbBefere.json");
        }



        /// <summary>
        /// Finds the one route in a matrix result whose echoed origin and destination strings equal
        /// the given pair, and copies its distance and duration into a Measure tagged with the
        /// given mode. Matching goes by the pair, not by position, so the four mode results may
        /// list routes in different orders.
        /// </summary>
        private Db.Model.Measure GetMesasure(RouteMatrixResult resultDriving, string originAddress, string destinationAddress, Db.Model.TravelMode mode)
        {
            var results = resultDriving.Routes.Where(d => d.Origin.OriginalAddress == originAddress && d.Destination.OriginalAddress == destinationAddress);
            // Counting the matches first lets an attached debugger pause on a duplicate pair
            // before Single throws. Single still throws when there is no match or more than one,
            // which stops GenerateJSON.
            if (results.Count() > 1)
                Debugger.Break();
            var driving = resultDriving.Routes.Single(d => d.Origin.OriginalAddress == originAddress && d.Destination.OriginalAddress == destinationAddress);
            return new Db.Model.Measure()
            {
                TravelMode = mode,
                Distance = driving.DistanceMeters,
                Duration = driving.DurationTime
            };
        }

        /// <summary>
        /// Maps places to their AddressGoogleId strings in list order. The result is the origins or
        /// destinations list for FindRouteModel. A place that was never geocoded yields a null
        /// entry.
        /// </summary>
        private List<string> MapPlace(List<Db.Model.Place> places)
        {
            return places.Select((Db.Model.Place place) => place.AddressGoogleId).ToList();
        }

        /// <summary>
        /// Loads a saved database and turns each stored route into a TSPAlgorithm.Route whose
        /// Length is the chosen weight for the chosen travel mode. The default place, and the
        /// optional end place, are passed along so MatrixRoute can build its matrix from the
        /// InputAlgorithmRoute.
        /// </summary>
        public async Task<MatrixRoute> GetMatrixRoute(string file, Db.Model.TravelMode travelMode, Db.Model.WeightMode weight)
        {
            var fileRoutes = await Db.DbContext.LoadFromFile(file);

            InputAlgorithmRoute algoRoute = new InputAlgorithmRoute();
            algoRoute.InputRoutes = new List<TSPAlgorithm.Route>();
            foreach (var route in fileRoutes.Routes)
            {
                // SingleOrDefault throws if a route holds two measures for the mode. It returns
                // null if the route holds none, and then reading Duration or Distance throws.
                var measure = route.MeasuresLenght.SingleOrDefault((Db.Model.Measure d) => d.TravelMode == travelMode);

                // Only one Length is taken from each stored route. With WeightMode.Duration the
                // CreateDbTest route would give Length 4041 for Transit or 3041 for Driving; with
                // any other weight it gives the Distance, for example 103681 for Transit.
                algoRoute.InputRoutes.Add(new TSPAlgorithm.Route()
                {
                    DestinationId = route.DestinationId,
                    OriginID = route.OriginId,
                    Length = weight == Db.Model.WeightMode.Duration ? measure.Duration : measure.Distance

                });
            }
            // Exactly one place must have Default set. Two such places make SingleOrDefault throw,
            // and none makes it return null, so reading .Id throws.
            algoRoute.DefaultPlaceID = fileRoutes.Places.SingleOrDefault(d => d.Default == true).Id;
            // The end place is optional. The null-conditional access gives a null EndPlaceID when
            // no place has EndCity, but two such places still make SingleOrDefault throw.
            algoRoute.EndPlaceID = fileRoutes.Places.SingleOrDefault(d => d.EndCity == true)?.Id;
            return new MatrixRoute(algoRoute);


        }

        /// <summary>
        /// Fills a database with service data and saves it. First it geocodes every place. Then it
        /// asks for routes from each place to all later places in four travel modes and records one
        /// Route per unordered pair, holding four measures. Only pairs with i &lt; j are stored,
        /// one direction each. FieldMatrixForAlgorytmsTest expects matrixRoute[0,4] and [4,0] both
        /// to be 8458.
        /// </summary>
        private async Task GenerateJSON(Db.DbContext jsonDb, string file)
        {
            AddressGoogleServices addressService = new AddressGoogleServices(_googleApiKey, _googleBaseURL);


            // Geocoding is sequential, one awaited request per place. It overwrites FullAddress
            // and stores the ID with the "place_id:" prefix, the form that the matrix request and
            // the later matching both use.
            foreach (var adress in jsonDb.Places)
            {
                AddressResult result = await addressService.RecognizeAddress(adress.Address);
                adress.FullAddress = result.FullAdress;
                adress.AddressGoogleId = "place_id:" + result.PlaceID;
            }

            // Route Ids run on across all origins, so with n places they go from 1 to n(n-1)/2.
            int currentRouteId = 1;
            // The last place is skipped as an origin because no places come after it. With zero or
            // one place the loop never runs, and only the geocoded places are saved.
            for (int i = 0; i < jsonDb.Places.Count() - 1; i++)
            {
                List<Db.Model.Place> origins = new List<Db.Model.Place>() { jsonDb.Places[i] };
                List<Db.Model.Place> destinations = new List<Db.Model.Place>();

                // Destinations are places i+1 to the end. For 4 places: i=0 gives 1,2,3; i=1 gives
                // 2,3; i=2 gives 3; that is 6 pairs, each stored once.
                for (int j = i + 1; j < jsonDb.Places.Count(); j++)
                {
                    destinations.Add(jsonDb.Places[j]);
                }


                // The four modes are requested one after another with the same origin and
                // destination lists, so each call should return the same set of pairs that the
                // matching below relies on.
                RouteMatrixResult resultDriving = await addressService.FindRouteLenght(new FindRouteModel(MapPlace(origins), MapPlace(destinations), TravelMode.Driving));
                RouteMatrixResult resultTransit = await addressService.FindRouteLenght(new FindRouteModel(MapPlace(origins), MapPlace(destinations), TravelMode.Transit));
                RouteMatrixResult resultBicyclink = await addressService.FindRouteLenght(new FindRouteModel(MapPlace(origins), MapPlace(destinations), TravelMode.Bicycling));
                RouteMatrixResult resultWalking = await addressService.FindRouteLenght(new FindRouteModel(MapPlace(origins), MapPlace(destinations), TravelMode.Walking));

                // The driving result decides which pairs are recorded. Every other mode must
                // contain the same pair, or GetMesasure throws.
                foreach (var routeResult in resultDriving.Routes)
                {
                    var driving = this.GetMesasure(resultDriving, routeResult.Origin.OriginalAddress, routeResult.Destination.OriginalAddress, Db.Model.TravelMode.Driving);
                    var tranzit = this.GetMesasure(resultTransit, routeResult.Origin.OriginalAddress, routeResult.Destination.OriginalAddress, Db.Model.TravelMode.Transit);
                    var Bicycling = this.GetMesasure(resultBicyclink, routeResult.Origin.OriginalAddress, routeResult.Destination.OriginalAddress, Db.Model.TravelMode.Bicycling);
                    var Walking = this.GetMesasure(resultWalking, routeResult.Origin.OriginalAddress, routeResult.Destination.OriginalAddress, Db.Model.TravelMode.Walking);

                    // OriginId and DestinationId are found by matching the echoed place strings
                    // back to AddressGoogleId. Single throws if two places in the current lists
                    // share an ID, for example when two addresses geocode to the same place.
                    jsonDb.Routes.Add(new Db.Model.Route()
                    {
                        Id = currentRouteId++,
                        DestinationId = destinations.Single(item => item.AddressGoogleId == routeResult.Destination.OriginalAddress).Id,
                        OriginId = origins.Single(item => item.AddressGoogleId == routeResult.Origin.OriginalAddress).Id,
                        MeasuresLenght = new List<Db.Model.Measure>() { driving, tranzit, Bicycling, Walking }
                    });
                }
            }

            // The file is written only after every request has finished, so a failure part way
            // through leaves no new file.
            await jsonDb.SaveToFile(file);
        }

        /// <summary>
        /// Loads the driving-duration matrix from a fixed test file and checks place IDs and chosen
        /// cells. The equal values at [0,4] and [4,0] show the matrix holds the same figure in both
        /// directions, although each pair is stored once.
        /// </summary>
        [TestMethod()]
        public async Task FieldMatrixForAlgorytmsTest()
        {

            MatrixRoute result = await GetMatrixRoute(@"C:\data\Test_Db_Nemazat.json", Db.Model.TravelMode.Driving, Db.Model.WeightMode.Duration);

            // placeIDs[3] being 4 shows that matrix indices and place Ids need not match one to
            // one. The file's Ids decide this mapping.
            Assert.AreEqual(result.placeIDs[3], 4);
            Assert.AreEqual(result.placeIDs.Count(), 5);

            // The diagonal is expected to be zero: a place is zero distance from itself.
            Assert.AreEqual(result.matrixRoute[0, 0], 0);
            Assert.AreEqual(result.matrixRoute[1, 0], 534);
            Assert.AreEqual(result.matrixRoute[2, 3], 934);
            Assert.AreEqual(result.matrixRoute[0, 4], 8458);
            Assert.AreEqual(result.matrixRoute[4, 0], 8458);
            Assert.AreEqual(result.matrixRoute[3, 1], 593);
        }

        /// <summary>
        /// Runs the random and the greedy TSP algorithms on the same matrix without any assertions.
        /// The test passes as long as loading and both computations finish without throwing.
        /// </summary>
        [TestMethod()]
        public async Task RandomSPAlgoritmTest()
        {

            MatrixRoute result = await GetMatrixRoute(@"C:\data\Test_Db_Nemazat.json", Db.Model.TravelMode.Driving, Db.Model.WeightMode.Duration);



            RouteTSPResult randomResult = new TSPAlgorithmRandom().ComputeTSPRoute(result);
            RouteTSPResult greedyResult = new TSPAlgorithmGreedy().ComputeTSPRoute(result);
        }

        /// <summary>
        /// Prints the lengths of hand-picked visiting orders so that alternatives can be compared.
        /// Every order starts at 0 and ends at 21. In DbBefere.json, 0 is the default place and 21
        /// the EndCity place. There are no assertions, so only exceptions make it fail.
        /// </summary>
        [TestMethod]
        public async Task GetRouteLenght()
        {
            // Weight is Duration, so the sum is in the same units as the stored Duration. The
            // printout divides it by 60 and labels the result as minutes.
            MatrixRoute Zoo1 = await GetMatrixRoute(@"C:\data\FinalDb.json", Db.Model.TravelMode.Transit, Db.Model.WeightMode.Duration);
            int Priklad1 = new Tsp2_OptAlgorithm().GetFullRouteLength(new List<int>() { 0, 1, 9, 14, 3, 21 }, Zoo1.matrixRoute);
            // Integer division truncates: a total of 4041 prints as 67.
            Debug.WriteLine($"Prijkald 1 je o délce {Priklad1 / 60} minut");

            // Loaded with the same file, mode and weight as Zoo1, so the two printed totals
            // compare only the two visiting orders, which differ in the swap of 9 and 14.
            MatrixRoute Zoo1_Opt = await GetMatrixRoute(@"C:\data\FinalDb.json", Db.Model.TravelMode.Transit, Db.Model.WeightMode.Duration);
            int Priklad1Opt = new Tsp2_OptAlgorithm().GetFullRouteLength(new List<int>() { 0, 1, 14, 9, 3, 21 }, Zoo1_Opt.matrixRoute);
            Debug.WriteLine($"Prijkald 1 Optimaluzovaný je o délce {Priklad1Opt / 60} minut");


            MatrixRoute Zoo2 = await GetMatrixRoute(@"C:\data\FinalDb.json", Db.Model.TravelMode.Transit, Db.Model.WeightMode.Duration);
            int Priklad2 = new Tsp2_OptAlgorithm().GetFullRouteLength(new List<int>() { 0, 1, 9, 3, 11, 21 }, Zoo2.matrixRoute);
            Debug.WriteLine($"Prijkald 2 je o délce {Priklad2 / 60} minut");

            // This example alone uses Driving; the later DbBefere examples use Transit, so its
            // total is not comparable with theirs.
            MatrixRoute Occ1 = await GetMatrixRoute(@"C:\data\DbBefere.json", Db.Model.TravelMode.Driving, Db.Model.WeightMode.Duration);
            int Priklad3 = new Tsp2_OptAlgorithm().GetFullRouteLength(new List<int>() { 0, 1, 14, 9, 3, 15, 18, 21 }, Occ1.matrixRoute);
            Debug.WriteLine($"Prijkald 3 je o délce {Priklad3 / 60} minut");


            MatrixRoute Occ2 = await GetMatrixRoute(@"C:\data\DbBefere.json", Db.Model.TravelMode.Transit, Db.Model.WeightMode.Duration);
            int Priklad4 = new Tsp2_OptAlgorithm().GetFullRouteLength(new List<int>() { 0, 1, 2, 14, 9, 3, 18, 21 }, Occ2.matrixRoute);
            Debug.WriteLine($"Prijkald 4 je o délce {Priklad4 / 60} minut");

            // Same file and mode as Occ2. The order differs only in the swap of 14 and 9, so the
            // two totals show the effect of that one swap.
            MatrixRoute Occ2Opt = await GetMatrixRoute(@"C:\data\DbBefere.json", Db.Model.TravelMode.Transit, Db.Model.WeightMode.Duration);
            int Priklad4Opt = new Tsp2_OptAlgorithm().GetFullRouteLength(new List<int>() { 0, 1, 2, 9, 14, 3, 18, 21 }, Occ2Opt.matrixRoute);
            Debug.WriteLine($"Prijkald 4 optimalizovaný je o délce {Priklad4Opt / 60} minut");

            // A shorter order through five places, printed in the same truncated minutes as the
            // examples above it.
            MatrixRoute Occ3 = await GetMatrixRoute(@"C:\data\DbBefere.json", Db.Model.TravelMode.Transit, Db.Model.WeightMode.Duration);
            int Priklad5 = new Tsp2_OptAlgorithm().GetFullRouteLength(new List<int>() { 0, 20, 14, 3, 15, 21 }, Occ3.matrixRoute);
            Debug.WriteLine($"Prijkald 5 je o délce {Priklad5 / 60} minut");
        }
    }
}
