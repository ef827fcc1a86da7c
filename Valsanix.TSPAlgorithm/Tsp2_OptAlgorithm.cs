using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Valsanix.TSPAlgorithm
{
    /// <summary>
    /// Reprezentuje algoritmus "2-opt" 
    /// reprezentuje jedno konkrétní 
    /// <a"https://www.google.cz/url?sa=i&url=https%3A%2F%2Fen.wikipedia.org%2Fwiki%2F2-opt&psig=AOvVaw0FEN48QUbz9LX-yIIxE_54&ust=1604926983120000&source=images&cd=vfe&ved=0CAIQjRxqFwoTCLirqNqTjewCFQAAAAAdAAAAABAD">"2-opt"</a> 
    /// algoritmu ktery si zvolíme, existuje více druhů algoritmu</a>
    /// </summary>
    public class Tsp2_OptAlgorithm : TSPAlgorithmOptimalisation
    {
        public override string Name => "2-opt";
        public override string ShortName => "2-opt";
        /// <summary>
        /// Metoda pro optimalizaci 
        /// <a "https://www.google.cz/url?sa=i&url=https%3A%2F%2Fen.wikipedia.org%2Fwiki%2F2-opt&psig=AOvVaw0FEN48QUbz9LX-yIIxE_54&ust=1604926983120000&source=images&cd=vfe&ved=0CAIQjRxqFwoTCLirqNqTjewCFQAAAAAdAAAAABAD">"2-opt"</a> 
        /// algoritmu pomocí 
        /// <a href="https://www.google.cz/search?newwindow=1&sxsrf=ALeKk03ZkEbXtbvLCKI0_ulCRoAXekB_iw%3A1604926972592&ei=mnGlX9SRC_GS8ALF34yYBg&q=Greedy+algorithm&spell=1&sa=X&ved=2ahUKEwiutf-dk4nsAhWMMuwKHYjAByEQkeECKAB6BAgKECw&biw=1920&bih=969">Greedy algorithm</a>, 
        /// <b>metoda vrací pouze vstupní route pokud je již v nejlepším stavu</b>
        /// </summary>
        /// <param name="matrixRoute">vstupní matice reprezentující jednotlivé úseky mezi místy</param>
        /// <param name="inputRoute">vstup reprezentující jednotlivé úseky routu</param>
        /// <returns>Output reprezentující kompletní sekvenci Id míst routu</returns>
        public override RouteTSPResult OptimaliseTSPPRoute(MatrixRoute matrixRoute, RouteTSPResult inputRoute)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            // A closing repeat of the start place is dropped from a copy, so the list holds each
            // place once as a cyclic tour and the caller's route stays whole.
            var addressisRoute = inputRoute.AddressisRoute.ToList();
            if (addressisRoute.Last() == matrixRoute.DefaultPlaceID) addressisRoute.RemoveAt(addressisRoute.Count - 1);
            var currentRoute = GetIndexRouteFromIdsRoute(addressisRoute, matrixRoute.placeIDs).ToList();

            var twoRoutes = new List<TwoRoutes>();
            // Gap i between the two swapped edges runs from 1 to floor((n - 2) / 2); with 3 places
            // no pair of non-adjacent edges exists, so no moves are built.
            int maxPath = Convert.ToInt32(Math.Floor((matrixRoute.placeIDs.Count() - 2) * 1.0 / 2));

            if (matrixRoute.placeIDs.Count() == 3) maxPath = 0;
            for (int i = 1; i <= maxPath; i++) // the max length of the route to be changed, we can decrease this param to speed up the algorithm
            {
                var length = matrixRoute.placeIDs.Count();
                // For an even count at the largest gap, moves j and j + n/2 cut the same two
                // edges, so only the first half is kept to avoid duplicates.
                if (length % 2 == 0 && i == maxPath) length = length / 2;
                for (int j = 0; j < length; j++)
                {
                    // Each move names two cyclic edges, (j, j+1) and (j+1+i, j+2+i), all positions
                    // taken modulo the place count.
                    twoRoutes.Add(new TwoRoutes()
                    {
                        FromRoute1 = j,
                        ToRoute1 = (j + 1) % matrixRoute.placeIDs.Count(),
                        FromRoute2 = (j + 1 + i) % matrixRoute.placeIDs.Count(),
                        ToRoute2 = (j + 1 + i + 1) % matrixRoute.placeIDs.Count()
                    });
                }
            }

            bool improve = true;
            while (improve)
            {
                improve = false;
                foreach (var twoRoute in twoRoutes)
                {
                    // d1 is the length of the two current edges, d2 the length after reconnecting
                    // them crosswise.
                    int d1 = matrixRoute.matrixRoute[currentRoute[twoRoute.FromRoute1], currentRoute[twoRoute.ToRoute1]] + matrixRoute.matrixRoute[currentRoute[twoRoute.FromRoute2], currentRoute[twoRoute.ToRoute2]];
                    int d2 = matrixRoute.matrixRoute[currentRoute[twoRoute.FromRoute1], currentRoute[twoRoute.FromRoute2]] + matrixRoute.matrixRoute[currentRoute[twoRoute.ToRoute1], currentRoute[twoRoute.ToRoute2]];
                    // Only strict gains are applied, so the loop ends once a full pass finds no
                    // shorter exchange.
                    if (d2 < d1)
                    {
                        int auxiliaryCicle1 = currentRoute[twoRoute.FromRoute2];
                        int auxiliaryCicle2 = currentRoute[twoRoute.ToRoute1];
                        currentRoute[twoRoute.ToRoute1] = auxiliaryCicle1;
                        currentRoute[twoRoute.FromRoute2] = auxiliaryCicle2;
                        // Count of positions strictly between the two swapped ends; the outer pair
                        // is already swapped, so only the inner part needs reversing. Example:
                        // ends at 2 and 6 in 8 places give (6 + 8 - 2) % 8 - 1 = 3.
                        var auxiliaryCicle3 = (twoRoute.FromRoute2 + currentRoute.Count() - twoRoute.ToRoute1) % currentRoute.Count() - 1;
                        if (auxiliaryCicle3 >= 2) currentRoute = ReversePartial(currentRoute, twoRoute.ToRoute1 + 1, auxiliaryCicle3);
                        improve = true;
                    }
                }
            }

            stopWatch.Stop();
            var result = new RouteTSPResult()
            {
                TimeCalculation = stopWatch.ElapsedMilliseconds,
                AddressisRoute = GetRightOrderOFPlaceID(GetPlaceIDsRouteFromIndex(currentRoute, matrixRoute.placeIDs).ToList(), matrixRoute.DefaultPlaceID, matrixRoute.EndPlaceID),
                Length = GetFullRouteLength(currentRoute, matrixRoute.matrixRoute)
            };

            return result;
        }
        /// <summary>
        /// Třída repzentující jednotlivé úseky routs
        /// </summary>
        private class TwoRoutes
        {
            public int FromRoute1 { get; set; }
            public int ToRoute1 { get; set; }
            public int FromRoute2 { get; set; }
            public int ToRoute2 { get; set; }
        }
    }
}
