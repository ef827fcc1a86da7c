/*
 * Builds a route with the greedy edge heuristic. All place pairs are sorted by distance and taken
 * shortest first, skipping any that would give a place a third connection or close a loop before
 * the last edge. A group number per place tracks which chain it lies on. The chosen edges are then
 * walked as a cycle from place index 0, turned into place IDs, reversed and passed to
 * GetRightOrderOFPlaceID.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Valsanix.TSPAlgorithm
{
    public class TSPAlgorithmGreedy : TSPAlgorithmCompute
    {
        public override string Name => "Hladový algoritmus";
        public override string ShortName => "HA";

        public override RouteTSPResult ComputeTSPRoute(MatrixRoute matrixRoute)
        {
            var watch = new Stopwatch();
            watch.Start();
            //Step 1: Vytvoření seznamu všech vzdálenoastí do listu a jejich následné setřídění;
            var allHops = new List<RouteIndex>();
            for (int from = 0; from < matrixRoute.placeIDs.Count(); from++)
            {
                for (int to = 0; to < matrixRoute.placeIDs.Count(); to++)
                {
                    // Only pairs with from < to are listed, so each pair appears once and only the
                    // upper triangle of the matrix is read; 4 places give 6 pairs.
                    if (from >= to)
                    {
                        continue;
                    }
                    allHops.Add(new RouteIndex()
                    {
                        RouteLentght = matrixRoute.matrixRoute[from, to],
                        FromIndex = from,
                        ToIndex = to
                    });
                }
            }         
            // OrderBy is stable, so pairs of equal length keep their row-by-row order.
            var orderedAllHops = allHops.OrderBy(d => d.RouteLentght).ToList();

       

            //Step 2: přiřazování tras, v případě dvou atraakcí, které jsou patří do odděleneý skupin(jiné řádky správcovského indexu routeGroupIndex) dojde k spojení a zbytý stejného řádku přiřazen řádku na největším indexu

            var routeGroupIndex = new int[matrixRoute.placeIDs.Count()];
            // Each place may hold at most two chosen edges, one in and one out. In
            // routeGroupIndex, 0 means the place has no edge yet; otherwise the value is its
            // chain's number.
            var hopCountOnStep = new int[matrixRoute.placeIDs.Count()];
            var satisfiedRoutesIndex= new List<RouteIndex>();
            var indexPosition = 0;
            
            // A closed route over n places uses exactly n edges.
            while (satisfiedRoutesIndex.Count() < matrixRoute.placeIDs.Count())
            {
                var fromIndex =  orderedAllHops[indexPosition].FromIndex;
                var toIndex = orderedAllHops[indexPosition].ToIndex;
                // The group numbers are read before any update. Equal nonzero numbers mean both
                // places are on one chain, so joining them early would close a loop.
                var fromRouteGroupIndexFirstStep = routeGroupIndex[fromIndex];
                var toRouteGroupIndexFirstStep = routeGroupIndex[toIndex];
                    
                  
                //Autopilot
                if (satisfiedRoutesIndex.Count() == matrixRoute.placeIDs.Count() - 1 &&
                    hopCountOnStep[fromIndex] + 1 <= 2 &&
                    hopCountOnStep[toIndex] + 1 <= 2)
                {
                }




                else if ((fromRouteGroupIndexFirstStep != toRouteGroupIndexFirstStep ||
                   fromRouteGroupIndexFirstStep == 0 ||
                   satisfiedRoutesIndex.Count() == matrixRoute.placeIDs.Count() - 1) &&
                    hopCountOnStep[fromIndex] + 1 <= 2 &&
                    hopCountOnStep[toIndex] + 1 <= 2)
                {

                }
                else
                {
                   
                    
                    // A rejected pair is passed over for good, because indexPosition only grows.
                    indexPosition++;
                    continue;
                }


            
                // Both accepting branches reach this point. The last edge may join any two places
                // with a free connection, while earlier edges must link different chains or a
                // place not yet on one.
                satisfiedRoutesIndex.Add(orderedAllHops[indexPosition]);
                hopCountOnStep[fromIndex] ++;
                hopCountOnStep[toIndex] ++;
               
                // Group numbers are never negative, so a zero sum means both places are new and
                // start a chain numbered one above the highest in use.
                if (fromRouteGroupIndexFirstStep + toRouteGroupIndexFirstStep == 0 )
                {
                    fromRouteGroupIndexFirstStep = routeGroupIndex.Max() + 1;
                    toRouteGroupIndexFirstStep = fromRouteGroupIndexFirstStep;
                    routeGroupIndex[fromIndex] = fromRouteGroupIndexFirstStep;
                    routeGroupIndex[toIndex] = toRouteGroupIndexFirstStep;
                }
                else if (fromRouteGroupIndexFirstStep == 0 && fromRouteGroupIndexFirstStep != toRouteGroupIndexFirstStep )
                {
                    // Only the from place is new, so it joins the to place's chain.
                    fromRouteGroupIndexFirstStep = toRouteGroupIndexFirstStep;
                    routeGroupIndex[fromIndex] = fromRouteGroupIndexFirstStep;
                    routeGroupIndex[toIndex] = toRouteGroupIndexFirstStep;
                }
                else if (toRouteGroupIndexFirstStep == 0 && fromRouteGroupIndexFirstStep != toRouteGroupIndexFirstStep)
                {
                    // Only the to place is new, so it joins the from chain.
                    toRouteGroupIndexFirstStep = fromRouteGroupIndexFirstStep;
                    routeGroupIndex[fromIndex] = fromRouteGroupIndexFirstStep;
                    routeGroupIndex[toIndex] = toRouteGroupIndexFirstStep;
                }
                else
                {
                    // This merges two chains: every member of the from chain is renumbered to the
                    // to chain. For example, A=1, B=1, C=2 with edge B–C all become 2.
                    for (int i = 0; i < routeGroupIndex.Count(); i++)
                    {
                        if (routeGroupIndex[i] == fromRouteGroupIndexFirstStep)
                            routeGroupIndex[i] = toRouteGroupIndexFirstStep;
                    }
                    routeGroupIndex[fromIndex] = fromRouteGroupIndexFirstStep;
                    routeGroupIndex[toIndex] = toRouteGroupIndexFirstStep;
                }
                
                indexPosition++;
            }



            //Step 3: Vypočítání aktuální trasy.

            var dicIndexRoute = new Dictionary<int, RouteIndex[]>();

            foreach(var indexSatisfiedRoute in satisfiedRoutesIndex)
            {
                // Each edge is recorded under both of its places, so every place on the finished
                // cycle lists its two edges.
                AddRouteToPlacesDictionary(dicIndexRoute, indexSatisfiedRoute, indexSatisfiedRoute.FromIndex);
                AddRouteToPlacesDictionary(dicIndexRoute, indexSatisfiedRoute, indexSatisfiedRoute.ToIndex);
            }

            var previousPlace = dicIndexRoute[0][0].FromIndex;
            var currentPlace = dicIndexRoute[0][0].ToIndex;
            var loopingRoute = new List<int>(); //Uzávky nebo - (0, not default and endPlaceId) - default und - EndPlaceId
            loopingRoute.Add(previousPlace);
            loopingRoute.Add(currentPlace);
            while (true)
            {
                // The next edge is whichever of the current place's two edges does not touch the
                // previous place.
                var nextPlace = !(dicIndexRoute[currentPlace][0].ToIndex != previousPlace && dicIndexRoute[currentPlace][0].FromIndex != previousPlace) 
                    ? dicIndexRoute[currentPlace][1] 
                    : dicIndexRoute[currentPlace][0];
                previousPlace = currentPlace;
                // The far end is the endpoint that is not the place just left.
                currentPlace =  nextPlace.FromIndex == previousPlace? nextPlace.ToIndex : nextPlace.FromIndex;
                loopingRoute.Add(currentPlace);
                // Index 0 appears at both ends, so 4 places give 5 entries.
                if (currentPlace == 0)
                    //Ukoèení cyklu ve chvìli návratu do poèáteèního bodu. 
                {
                    break;
                }
            }
            loopingRoute = loopingRoute.Select(d => matrixRoute.placeIDs[d]).ToList();

            loopingRoute.Reverse();
            // With no end place, this nullable comparison is never true. Otherwise the last entry,
            // the repeated start place, is dropped.
            if (loopingRoute.Any(d => d == matrixRoute.EndPlaceID))
                loopingRoute.RemoveAt(loopingRoute.Count - 1);


            watch.Stop();
            var result = new RouteTSPResult()
            {
                AddressisRoute = GetRightOrderOFPlaceID(loopingRoute, matrixRoute.DefaultPlaceID, matrixRoute.EndPlaceID),
                Length = satisfiedRoutesIndex.Sum(d => d.RouteLentght),
                TimeCalculation = watch.ElapsedMilliseconds,
               
            };
            return result;
        }
       
       
        /// <summary>
        /// Each place gets a two-slot array. The first call creates it with an empty second slot,
        /// and the second fills slot 1; the two-edge cap means no third call.
        /// </summary>
        private void AddRouteToPlacesDictionary(Dictionary<int, RouteIndex[]> dictionaryIndexRoute, RouteIndex route, int place)
        {
            if(!dictionaryIndexRoute.TryGetValue(place, out RouteIndex[] routeCP))
                dictionaryIndexRoute.Add(place, new RouteIndex[2] { route, null });
            else
                routeCP[1] = route;
        }
    }
}
