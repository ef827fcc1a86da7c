using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Linq;

namespace Valsanix.TSPAlgorithm
{
    /// <summary>
    /// Reprezenutje algoritmus
    /// <a "https://www.google.cz/url?sa=i&url=https%3A%2F%2Fen.wikipedia.org%2Fwiki%2FAnt_colony_optimization_algorithms&psig=AOvVaw3Ts6_VIogW5phux7YzYRt_&ust=1604929578512000&source=images&cd=vfe&ved=0CAIQjRxqFwoTCMi50bX0k-wCFQAAAAAdAAAAABAD">
    /// mravenčí kolonie</a>
    /// </summary>
    public class TSPAlgorithmAntColony : TSPAlgorithmCompute
    {
        private Object lockObject = new Object();
        public override string Name => "Mravenčí kolonie";

        public override string ShortName => "ACO";
        /// <summary>
        /// Metoda algoritmu mravenčí kolonie
        /// </summary>
        /// <param name="matrixRoute">Vstupní matric routu mezi jednotlivými místy</param>
        /// <returns>Výstupní route pro TSP algoritmus</returns>
        public override RouteTSPResult ComputeTSPRoute(MatrixRoute matrixRoute)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            // Size of the matrix, equal to the number of places.
            var cityCount = matrixRoute.matrixRoute.GetLength(0);
            // opening feromonového pole uložiště 
            double[, ] feromonMatrix = new double[cityCount, cityCount];

            int feromon = 300;
            
            for (int i = 0; i < feromonMatrix.GetLength(0); i++)
            {
                for (int j = 0; j < feromonMatrix.GetLength(1); j++)
                {
                    // Every off-diagonal edge starts with the same pheromone of 300, so the first
                    // tours depend only on distances.
                    if (i != j) feromonMatrix[i, j] = feromon;
                }
            }
            //
            // Redimonzizace vzdálenosti
            //
            
            double[, ] approximationMatrix = new double[cityCount, cityCount];
            double approximationFactor = 1500 * 1000;

            for (int i = 0; i < feromonMatrix.GetLength(0); i++)
            {
                for (int j = 0; j < feromonMatrix.GetLength(1); j++)
                {
                    approximationMatrix[i, j] = matrixRoute.matrixRoute[i, j];

                    // Attractiveness is inverse distance scaled by 1,500,000; a zero-length edge
                    // such as the start-end edge counts as length 1, the largest finite value.
                    if (i != j) approximationMatrix[i, j] = approximationFactor / (matrixRoute.matrixRoute[i, j] == 0 ? 1 : matrixRoute.matrixRoute[i, j]);
                }
            }

            List<int> currentBestRoute = new List<int>();
            // int.MaxValue marks that no tour has been found yet.
            int currentBestlengthOfRoute = int.MaxValue;

            //
            // Paramtertry ACO algoritmu , 
            //
            int numberOfIterations = 2000;//How times run the algo
            for (int iterationIndex = 0; iterationIndex < numberOfIterations; iterationIndex++)
            {
                bool optimize = false;
                var antPaths = new ConcurrentBag<List<int>>();

                // Each iteration sends two ants from every place, so 2 * cityCount paths feed the
                // pheromone update.
                Parallel.For(0, cityCount, (i) =>
                {
                    Parallel.For(0, 2, (iteration) =>
                     {
                         var antPth = SendTheAnt(matrixRoute, feromonMatrix, approximationMatrix, i);
                         antPaths.Add(antPth);
                         var lengthOfPath = GetFullRouteLength(antPth, matrixRoute.matrixRoute);

                         // The unlocked check filters out most paths; the check is repeated under
                         // the lock before updating.
                         if (currentBestlengthOfRoute > lengthOfPath)
                             lock (lockObject)
                             {
                                 if (currentBestlengthOfRoute > lengthOfPath)
                                 {
                                     currentBestRoute = antPth;
                                     currentBestlengthOfRoute = lengthOfPath;
                                     // Only improvements after the first fifteenth of the
                                     // iterations (133 of 2000) switch on the bonus deposit for
                                     // the best tour.
                                     if (iterationIndex > numberOfIterations / 15) optimize = true;
                                 }
                             }
                     });
                });
                // Runs once all ants of the iteration have finished, since Parallel.For waits for
                // its body.
                RecalculateFheromons(matrixRoute, feromonMatrix, antPaths.ToList(), currentBestlengthOfRoute, optimize);
            }

            stopWatch.Stop();

            return new RouteTSPResult()
            {
                AddressisRoute = GetRightOrderOFPlaceID(GetPlaceIDsRouteFromIndex(currentBestRoute, matrixRoute.placeIDs).ToList(), matrixRoute.DefaultPlaceID, matrixRoute.EndPlaceID), //Vrací route podle zvoleného algortimu v routu,
                Length = currentBestlengthOfRoute,
                TimeCalculation = stopWatch.ElapsedMilliseconds
            };
        }
        /// <summary>
        /// Metoda pro vyslání mravence z daného místa v grafu
        /// </summary>
        /// <param name="matrixRoute">Routa matice 
        /// (int reprezentující, jak dlouhá je cesta z číslo místa x do čísla místa y)</param>
        /// <param name="feromonMatrix">Matric feromonitů (u jednotlivých cest grafu)</param>
        /// <param name="approximationMatrix">Matric reprezetující jak velký má mravenec zájem jít na dané místo</param>
        /// <param name="antIndexStartPosition">Začináte index od kterého startujeme cestu</param>
        private List<int> SendTheAnt(MatrixRoute matrixRoute, double[,] feromonMatrix, double[,] approximationMatrix, int antIndexStartPosition)
        {
            var citiesCount = matrixRoute.matrixRoute.GetLength(0);

            List<int> path = new List<int>();
            path.Add(antIndexStartPosition);

            // Each step adds one unvisited place until the path holds every place once.
            for (int i = 0; i < citiesCount; i++)
            {
                int firstPathHead = path[i];
                if (path.Count == citiesCount)
                {
                    break;
                }
                double skiResult = 0;
                double sumOfResult = 0;
                int probabilityTwo = 2;
                //count((probability * number of distance from places) ^ probability_two);
                //sum of PxD * PxD;
                for (int j = 0; j < citiesCount; j++)
                {
                    int secondCityPathEnd = j;

                    if (firstPathHead == secondCityPathEnd || path.Contains(secondCityPathEnd))
                        continue;

                    // Weight is pheromone times attractiveness squared, over unvisited places
                    // only.
                    skiResult = feromonMatrix[firstPathHead, secondCityPathEnd] * Math.Pow(approximationMatrix[firstPathHead, secondCityPathEnd], probabilityTwo);
                    sumOfResult += skiResult;
                }
                //P[i, j] = [(skip[i, j] * d[i, j])] // SUM[(skip[i, j] * d[i, j])] 

                double[] probabilityArray = new double[citiesCount];
                for (int j = 0; j < citiesCount; j++)
                {
                    int secondCityPathEnd = j;
                    if (firstPathHead == secondCityPathEnd || path.Contains(secondCityPathEnd))
                        continue;
                    
                    skiResult = feromonMatrix[firstPathHead, secondCityPathEnd] * Math.Pow(approximationMatrix[firstPathHead, secondCityPathEnd], probabilityTwo);
                    // Normalised so the probabilities of the remaining places sum to 1.
                    double probability = skiResult / sumOfResult;
                    if (sumOfResult == 0)
                        Debugger.Break();
                    probabilityArray[secondCityPathEnd] = probability;
                }
                //Add probablity to arry of 1 , so it's new root

                double random = new Random().NextDouble();
                double sum = 0;

                for (int j = 0; j < citiesCount; j++)
                {
                    if (probabilityArray.Sum() < random || Double.IsNaN(sum))
                        Debugger.Break();

                    int secondCityPathEnd = j;
                    if (firstPathHead == secondCityPathEnd || path.Contains(secondCityPathEnd))
                        continue;

                    sum += probabilityArray[secondCityPathEnd];
                    // The last unvisited column is taken even if rounding or NaN leaves the running
                    // sum below the random value.
                    if (sum >= random || Enumerable.Range(j + 1, citiesCount - j - 1).All(path.Contains))
                    {
                        path.Add(secondCityPathEnd);
                        break;
                    }
                }
            }
            return path;
        }
        /// <summary>
        /// Metoda recalkulující evolutivní proces 
        /// </summary>
        /// <param name="matrixRoute">Routa matice (int reprezentující kolik ratio znamená pohyb s jednoho místa na druhé)</param>
        /// <param name="feromonMatrix">Interní data pro rekaklulaci routu  mezi dvěmi místy</param>
        /// <param name="antPaths">Jednotlivé routs mezi dvěma místy (pole typu INT, kde index je index míst)</param>
        /// <param name="currentBestlengthOfRoute">Data pro výpočty</param>
        /// <param name="optimize">Datat pro výpočty</param>
        private void RecalculateFheromons(MatrixRoute matrixRoute, double[,] feromonMatrix, List<List<int>> antPaths, int currentBestlengthOfRoute, bool optimize)
        {

            //Decrase number in feromons array (in each element) -> evaporate all deposits
            EvaporationOfFeromons(feromonMatrix);

            for (int l = 0; l < antPaths.Count(); l++) //antPaths count - number of ants
            {
                double Q = 5000 * 1000; //some "secret" const value, but algo cna work with this cost

                var ant = antPaths[l];
                // The tour is measured with its closing edge.
                int ALg = GetFullRouteLength(ant, matrixRoute.matrixRoute); // length of the ant journey

                // Deposit is (5,000,000 / length) cubed, so shorter tours gain much more. Example:
                // length 5000 gives 1000^3 = 1e9.
                double delta = Q / ALg; // new quantity
                delta = Math.Pow(delta, 3);
                if (currentBestlengthOfRoute == ALg && optimize)
                    delta *= Math.Max(1, antPaths.Count() / 8);

                for (int pathIndex = 0; pathIndex < ant.Count; pathIndex++) //all possible paths
                {
                    var rowIndex = ant[pathIndex];
                    var columnIndex = 0;

                    if (pathIndex == ant.Count - 1) // last element
                    {
                        columnIndex = ant[0];
                    }
                    else columnIndex = ant[pathIndex + 1];

                    // Only the direction travelled is reinforced, so the pheromone matrix can
                    // become asymmetric.
                    feromonMatrix[rowIndex, columnIndex] += delta;
                }
            }
        }
        /// <summary>
        /// Metoda výparu fermonitů na jednotlivých cestách
        /// </summary>
        /// <param name="feromonMatrix">Interní data aplkace</param>
        /// <returns>Evaprirovat feromonovou matric (uniky)</returns>
        private double[,] EvaporationOfFeromons(double[,] feromonMatrix)
        {
            // Evaporation keeps 36 % of each value per iteration.
            double ro = 0.36; //some speed of evaporate ro <0;1>

            for (int i = 0; i < feromonMatrix.GetLength(0); i++)
            {
                for (int j = 0; j < feromonMatrix.GetLength(1); j++)
                {
                    // Values are clamped to a floor of 0.0001, and a value exactly at the floor is
                    // not reduced further.
                    if (feromonMatrix[i, j] < 0.0001) feromonMatrix[i, j] = 0.0001;

                    if (feromonMatrix[i, j] != 0.0001)
                        feromonMatrix[i, j] *= ro; //descrease the amount of feromon
                }
            }

            return feromonMatrix;
        }
    }
}
