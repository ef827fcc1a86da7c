/*
 * Holds the route-improving algorithms given at construction and returns them in that order as a
 * new list on each call; Compute applies each one to every computed route.
 */
using System.Collections.Generic;
using System.Linq;
using Valsanix.TSPAlgorithm;


namespace Valsanix.Web.Services
{
    public class TSPOptiAlgorithmProviderService : ITSPOptimaliseAlgorithmProviderService
    {
        private readonly TSPAlgorithmOptimalisation[] _supportedOptimalizationAlgorithms;

        public TSPOptiAlgorithmProviderService(params TSPAlgorithmOptimalisation[] supportedAlgorithms)
        {
            _supportedOptimalizationAlgorithms = supportedAlgorithms;
        }

        public List<TSPAlgorithmOptimalisation> GetAllOptimalizationAlgorithms()
        {
            return _supportedOptimalizationAlgorithms.ToList();
        }
    }
}
