namespace Valsanix.TSPAlgorithm
{
    /// <summary>
    /// Reprezentuje optimalizaèní TSP algoritmus
    /// </summary>
    public abstract class TSPAlgorithmOptimalisation : TSPAlgorithm
    {
        /// <summary>
        /// Metoda pro optimalizaci TSP algorithm
        /// </summary>
        /// <param name="matrixRoute">vstupní data, matice reprezentující grafové propojení jednotlivýxh míst a vzdálenosti</param>
        /// <param name="inputRoute">vstup reprezentující jednotlivé úseky routu</param>
        /// <returns>Výsledek optimální route podle zvoleného algorithm ( pokud vrací ise stejnou cestu, je to nejlepší možné podle zvoleného algorithmu </returns>
        public abstract RouteTSPResult OptimaliseTSPPRoute(MatrixRoute matrixRoute, RouteTSPResult inputRoute);

        /// <summary>
        /// Display name of the optimisation.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Short label of the optimisation.
        /// </summary>
        public abstract string ShortName { get; }
    }
}
