using System;
using System.Collections.Generic;
using System.Linq;

namespace Valsanix.TSPAlgorithm
{
    /// <summary>
    /// Shared helpers for converting between place IDs and matrix indices and for measuring tours.
    /// </summary>
    public abstract class TSPAlgorithm
    {    /// <summary>
         /// Třída reprezentující index jednoltivých vzdáleností pro jednotlivá místa
         /// </summary>
        public class RouteIndex
        {
            public int RouteLentght { get; set; }
            public int FromIndex { get; set; }
            public int ToIndex { get; set; }
        }
        /// <summary>
        /// Metoda vracející ID místa z grafu
        /// </summary>
        /// <param name="indexRoute">index</param>
        /// <param name="placeIDs">seznam všech placeId</param>
        /// <returns>Id Místa z grafu podle èísla indexu</returns>
        protected IEnumerable<int> GetPlaceIDsRouteFromIndex(List<int> indexRoute, List<int> placeIDs)
        {
            // Each index must lie within placeIDs.
            foreach(var element in indexRoute)
                yield return  placeIDs[element];
        }
        /// <summary>
        /// Metoda vracející index jednoho místa v grafu
        /// </summary>
        /// <param name="idsRoute">Id místa</param>
        /// <param name="placeIDsBook">seznam všech placeId</param>
        /// <returns>Index vrchloho z grafu podle èísla indexu</returns>
        protected IEnumerable<int> GetIndexRouteFromIdsRoute(List<int> idsRoute, List<int> placeIDsBook) {
            // IndexOf returns -1 for an ID absent from the book, which later breaks matrix access.
            foreach (var element in idsRoute)
            yield return placeIDsBook.IndexOf(element);
        }
        /// <summary>
        /// Metoda dání správného pořadí pro routu,
        /// nutno poskládat pole  pokud je pevný aby začal i končil na určitém bodě, metoda zachovává správné
        /// pøoèadí rouet v rámci rotace
        /// např. máme 3 vrcholy, jeden je start , jeden je cíl a jeden jen použijeme pro navigaci => pole (0 - délka 1) [0,1,2]
        /// -> endCityId = 2 ; -> pole => [1,2] -> default city (start) ! nesmí být komplement
        /// </summary>
        protected List<int> GetRightOrderOFPlaceID(List<int> placeIDs, int defaltCityId, int? endCityId)
        {
            // A closed tour given with its start repeated at the end is opened first.
            if (placeIDs.First() == placeIDs.Last()) placeIDs.RemoveAt(placeIDs.Count() - 1);
            Queue<int> queue = new Queue<int>(placeIDs);
            while (queue.Peek() != defaltCityId) queue.Enqueue(queue.Dequeue());
            var queueCopy = new Queue<int>(queue);
            queueCopy.Dequeue();
            // If the end place directly follows the start, the tour is walked in reverse so the
            // end place comes last.
            if (queueCopy.Peek() == endCityId)
            {
                queue = new Queue<int>(queue.Reverse());
                while (queue.Peek() != defaltCityId) queue.Enqueue(queue.Dequeue());
            }

            // Without a fixed end, the start place is appended so the result is a closed round
            // trip.
            if (queue.Last() != endCityId && queue.Last() != defaltCityId) queue.Enqueue(defaltCityId);
            return queue.ToList();
        }
        /// <summary>
        /// Obrací skupinu prvků, tzn. změna pořadí cest
        /// </summary>
        /// <param name="list">seznam cest v rouet</param>
        /// <param name="indexFromReverse">start od kterého se reverzuje</param>
        /// <param name="itemNumber">pocet prvku od indexFromReverse, které se reverzuje</param>
        /// <returns>seznam opraveny</returns>
        protected List<int> ReversePartial(List<int> list, int indexFromReverse, int itemNumber)
        {
            var supportDataStore = new int[itemNumber];

            for (int i = 0; i < itemNumber; i++)
            {
                // Indices wrap modulo the list size, so a reversed segment may cross the end of
                // the list.
                supportDataStore[i] = list[(indexFromReverse + i) % list.Count()];
            }

            supportDataStore = supportDataStore.Reverse().ToArray();

            for (int i = 0; i < itemNumber; i++)
            {
                list[(indexFromReverse + i) % list.Count()] = supportDataStore[i];
            }
            // The list is changed in place and also returned.
            return list;
        }
        /// <summary>
        /// Vrátí délku routu 
        /// </summary>
        /// <param name="indexRoute">Sekvence indexů cest</param>
        /// <param name="lenghtMatrix">graf Matrix</param>
        /// <returns>celková délka routu</returns>
        public int GetFullRouteLength(List<int> indexRoute, int[,] lenghtMatrix) 
        {
            int length = 0;
            for (int j = 0; j < indexRoute.Count; j++)
            {
                length += lenghtMatrix[indexRoute[j], indexRoute[(j + 1) % indexRoute.Count]];
            }
            return length;
        }
        /// <summary>
        /// Vrátí délku routu podle id míst
        /// </summary>
        /// <param name="matrixRoute">Matrix routu</param>
        /// <param name="route">seznam id míst v routu</param>
        public int CalculateRouteLength(MatrixRoute matrixRoute, List<int> route)
        {
            int length = 0;
            for (int i = 0; i < route.Count() - 1; i++)
            {
                var from = matrixRoute.placeIDs.IndexOf(route[i]);
                var to = matrixRoute.placeIDs.IndexOf(route[i + 1]);

                length += matrixRoute.matrixRoute[from, to];
            }
            return length;
        }
    }
}
