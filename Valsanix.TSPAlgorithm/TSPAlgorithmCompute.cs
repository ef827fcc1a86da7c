namespace Valsanix.TSPAlgorithm
{
    /// <summary>
    /// Reprezentuje výpočetní TSP algoritmus
    /// </summary>
    public abstract class TSPAlgorithmCompute : TSPAlgorithm
    {
        /// <summary>
        /// Metoda výpoètu routu
        /// </summary>
        /// <param name="matrixRoute">vstupní data, matice reprezentující grafové propojení jednotlivýxh míst a vzdálenosti</param>
        /// <returns>výsledek Route až k 100%nímu optimu</returns>
        public abstract RouteTSPResult ComputeTSPRoute(MatrixRoute matrixRoute);

        /// <summary>
        /// Display name of the algorithm.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Short label of the algorithm.
        /// </summary>
        public abstract string ShortName { get; }
    }
}
