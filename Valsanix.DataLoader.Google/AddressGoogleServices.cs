/*
 * Looks up addresses and route distances through Google's geocode and distance-matrix JSON
 * endpoints, using one RestSharp client that the constructor builds from the base URL with the API
 * key as a default query parameter. RecognizeAddress sends one geocode request and maps its first
 * result to an AddressResult. FindRouteLenght splits destinations into batches of at most 25,
 * sends one request per batch with every origin, and flattens the replies into one
 * RouteMatrixResult. Requests run one after another, and any non-OK HTTP status throws
 * ApplicationException.
 */
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Valsanix.DataLoader.Google
{
    public class AddressGoogleServices : IAddressRecognizer
    {
        /// <summary>
        /// Shared by both methods; adds the API key to every request it sends.
        /// </summary>
        private readonly IRestClient _client;

        /// <summary>
        /// Both arguments must be non-empty, otherwise ArgumentException is thrown before the
        /// client is created.
        /// </summary>
        public AddressGoogleServices(string apiKey, string baseURL)
        {
            if (string.IsNullOrEmpty(apiKey))
            {
                throw new ArgumentException("'apiKey' cannot be null or empty.", nameof(apiKey));
            }

            if (string.IsNullOrEmpty(baseURL))
            {
                throw new ArgumentException("'baseURL' cannot be null or empty.", nameof(baseURL));
            }

            _client = new RestClient(baseURL);
            _client.AddDefaultQueryParameter("key", apiKey);
        }

        public async Task<AddressResult> RecognizeAddress(string queryAddress)
        {
            var request = new RestRequest("/geocode/json", Method.GET);
            request.AddParameter("address", queryAddress, ParameterType.QueryString);
            var response = await _client.ExecuteAsync(request);

            if (response.StatusCode != HttpStatusCode.OK)
            {
                throw new ApplicationException($"Chyba při volání Google.API geocode. Status kód: {response.StatusCode}");
            }

            // Only the first result is used; an empty Results list makes First() throw
            // InvalidOperationException.
            var objectResponse = JsonConvert.DeserializeObject<GeocodingnResults>(response.Content);
            return new AddressResult
            {
                FullAdress = objectResponse.Results.First().FullAddress,
                PlaceID = objectResponse.Results.First().PlaceId
            };
        }

        public async Task<RouteMatrixResult> FindRouteLenght(FindRouteModel addressesToVisit)
        {
            List<List<string>> destinationList = new List<List<string>>();
            // With no destinations the loop below never runs, so no request is sent and Routes
            // stays empty.
            int maxItemsToCall = 25;

            // Rozdělí množinu cílů na skupiny po nejvýše 25 prvcích.
            for (int i = 0; i < addressesToVisit.Destinations.Count; i += maxItemsToCall)
            {
                int skip = i;
                int take = maxItemsToCall;
                // The last batch takes only the remainder, e.g. with 60 destinations the batches
                // hold 25, 25 and 10 because 50 + 25 exceeds 60.
                if (i + maxItemsToCall > addressesToVisit.Destinations.Count)
                    take = addressesToVisit.Destinations.Count - i;

                destinationList.Add(addressesToVisit.Destinations.Skip(skip).Take(take).ToList());

            }


            RouteMatrixResult routeResult = new RouteMatrixResult();

            foreach (var destinations in destinationList)
            {
                // voláme Google.API na vytvoření matice vzdálenosti
                var request = new RestRequest("/distancematrix/json", Method.GET);
                // Every batch repeats the full origin list joined with '|', so each reply has one
                // row per origin.
                request.AddParameter("origins", string.Join('|', addressesToVisit.Origins), ParameterType.QueryString);
                request.AddParameter("destinations", string.Join('|', destinations), ParameterType.QueryString);
                // The enum name is lowercased, e.g. Driving is sent as "driving".
                request.AddParameter("mode", addressesToVisit.TravelMode.ToString().ToLower(), ParameterType.QueryString);
                var response = await _client.ExecuteAsync(request);

                if (response.StatusCode != HttpStatusCode.OK)
                {
                    throw new ApplicationException($"Chyba při volání Google.API distancematrix. Status kód: {response.StatusCode}");
                }

                var objectResponse = JsonConvert.DeserializeObject<DistancematrixResults>(response.Content);

                // sestavíme kompletní matici vzdálenosti a výsledné řádky uložíme do seznamu.
                for (int originIndex = 0; originIndex < addressesToVisit.Origins.Count(); originIndex++)
                {
                    // Indexing relies on the reply listing origins, destinations, rows and
                    // elements in the order they were sent.
                    for (int destinationIndex = 0; destinationIndex < destinations.Count(); destinationIndex++)
                    {
                        // Entries go in batch by batch and origin by origin, so with 2 origins and
                        // 30 destinations the first 50 cover the first 25 destinations; a missing
                        // Distance or Duration is stored as -1.
                        routeResult.Routes.Add(new Route
                        {
                            Origin = new Place
                            {
                                OriginalAddress = addressesToVisit.Origins[originIndex],
                                RecognizedAddress = objectResponse.OriginAddresses[originIndex]
                            },
                            Destination = new Place
                            {
                                OriginalAddress = destinations[destinationIndex],
                                RecognizedAddress = objectResponse.DestinationAddresses[destinationIndex]
                            },
                            DistanceMeters = objectResponse.Rows[originIndex].Elements[destinationIndex].Distance?.Value ?? -1,
                            DurationTime = objectResponse.Rows[originIndex].Elements[destinationIndex].Duration?.Value ?? -1
                        });
                    }
                }
            }
            return routeResult;
        }

    }
}
