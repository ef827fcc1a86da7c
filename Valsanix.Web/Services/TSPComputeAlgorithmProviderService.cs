/*
 * Holds the route-building algorithms given at construction and returns them in that order as a
 * new list on each call; Startup registers it as a singleton with three of them.
 */
using System.Collections.Generic;
using System.Linq;
using Valsanix.TSPAlgorithm;

namespace Valsanix.Web.Services
{
    public class TSPComputeAlgorithmProviderService : ITSPComputeAlgorithmProviderService
    {
        private readonly TSPAlgorithmCompute[] _supportedComputeAlgorithms;

        public TSPComputeAlgorithmProviderService(params TSPAlgorithmCompute[] supportedAlgorithms)
        {
            _supportedComputeAlgorithms = supportedAlgorithms;
        }

        public List<TSPAlgorithmCompute> GetAllComputeAlgorithms()
        {
            return _supportedComputeAlgorithms.ToList();
        }
    }
}
