/*
 * Builds nearest-neighbour tours from every place in turn, following every tie, and returns the
 * shortest. A recursive search keeps the partial route on a shared stack. It pushes each nearest
 * unvisited place, records the tour once all places are on it, and pops to backtrack. The best
 * tour's indexes are mapped to place IDs and passed to GetRightOrderOFPlaceID.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Valsanix.TSPAlgorithm
{
    public class TSPAlgorithmNearestNeighbour : TSPAlgorithmCompute
    {

        public override string Name => "Metoda nejbližšího souseda";
        public override string ShortName => "NS";
        public override RouteTSPResult ComputeTSPRoute(MatrixRoute matrixRoute)
        {
            var watch = new Stopwatch();
            watch.Start();
            var variousNSRoutes = new List<NSRoute>();

            for(int startIndex = 0; startIndex < matrixRoute.placeIDs.Count(); startIndex++)
            {
                var indexRoute = new Stack<int>(matrixRoute.placeIDs.Count());
                indexRoute.Push(startIndex);
                FindNextCity(indexRoute, 0, variousNSRoutes, matrixRoute);
            }

            // The minimum covers every start and tie branch; FirstOrDefault takes the earliest
            // recorded tour of that length.
            var finalLenght =  variousNSRoutes.Min(d =>d.NSRouteLenght);
            var finalIndexRoute = variousNSRoutes
                .FirstOrDefault(d => d.NSRouteLenght == finalLenght)
                .IndexNSRoute;

            watch.Stop();
            var result = new RouteTSPResult()
            {

                TimeCalculation = watch.ElapsedMilliseconds,
                AddressisRoute = GetRightOrderOFPlaceID(GetPlaceIDsRouteFromIndex(finalIndexRoute, matrixRoute.placeIDs).ToList(), matrixRoute.DefaultPlaceID, matrixRoute.EndPlaceID),
                Length = finalLenght
            };
            return result;
        }



        //Metoda pro nalezení další zastáka
        private void FindNextCity(Stack<int> indexRoute, int routeLength, List<NSRoute> variousNSRoutes, MatrixRoute matrixRoute)
        {
            
            //Nalezení nejbližších měst; pokud je ten stejné vrátím více
            var nearestPlacesIndex = new List<int>();
            // Starting at int.MaxValue lets the first unvisited candidate become the nearest.
            var nearestPlacesLenght = int.MaxValue;
            for (int  i = 0; i < matrixRoute.placeIDs.Count(); i++)
            { 
                // Visited places are found by scanning the stack, whose top is the current place.
                if (indexRoute.Any(d => d == i))
                {
                    continue;
                }
                //Vstup do kondici cyklu, opakování podmínek currentCity; Rozdíl je aktuální město(nejbližší) a aktuální vypočítavní město
                var distanceToPlace = matrixRoute.matrixRoute[indexRoute.Peek(), i];
                var isZeroHopFromDefaultOrEnd = false;
                // A zero-length hop from the default or end place to a middle place is skipped
                // while fewer than two of those places are on the route. If every candidate is
                // skipped, the list stays empty and the branch ends without a tour.
                if (distanceToPlace == 0 
                    && (matrixRoute.placeIDs[indexRoute.Peek()] == matrixRoute.DefaultPlaceID || matrixRoute.placeIDs[indexRoute.Peek()] == matrixRoute.EndPlaceID)
                    && indexRoute.Where(d=> matrixRoute.placeIDs[d] == matrixRoute.DefaultPlaceID || matrixRoute.placeIDs[d] == matrixRoute.EndPlaceID).Count() < 2
                    && matrixRoute.placeIDs[i] != matrixRoute.DefaultPlaceID && matrixRoute.placeIDs[i] != matrixRoute.EndPlaceID
                ) 
                { 
                    isZeroHopFromDefaultOrEnd = true;
                }
                if (isZeroHopFromDefaultOrEnd)
                    continue;
                if (distanceToPlace < nearestPlacesLenght)
                {
                    nearestPlacesLenght = distanceToPlace;
                    nearestPlacesIndex = new List<int>() { i };
                }else if (distanceToPlace == nearestPlacesLenght)
                {
                    
                    // Ties keep every equally near place; for example, two places both 5 away make
                    // the search branch twice.
                    nearestPlacesIndex.Add(i);
                }
                
            }

            //Pokud je nalezeno více zároveň nejbližších ikon - opakování dalšího cyklu. 
            foreach (var nearestPlace in nearestPlacesIndex)
            {
                indexRoute.Push(nearestPlace);
                if(indexRoute.Count() == matrixRoute.placeIDs.Count())
                {
                    // Stack.ToList lists the top first, so the start place comes last and
                    // IndexNSRoute runs in reverse visiting order. The closing hop back to the
                    // start is added to the length.
                    variousNSRoutes.Add(new NSRoute { IndexNSRoute = indexRoute.ToList(), NSRouteLenght = routeLength + nearestPlacesLenght + matrixRoute.matrixRoute[indexRoute.Peek(), indexRoute.Last()] });
                }
                else
                    FindNextCity(indexRoute, routeLength + nearestPlacesLenght, variousNSRoutes, matrixRoute);
                // Popping restores the partial route, so the next tied place is tried from the
                // same point.
                indexRoute.Pop();
            }
        }

       

    }

    /// <summary>
    /// Holds one tour's matrix indexes, newest first, and its closed length.
    /// </summary>
    public class NSRoute
    {
        public List<int> IndexNSRoute { get; set; } = new List<int>();
        public int NSRouteLenght { get; set; }
       
    }

}
