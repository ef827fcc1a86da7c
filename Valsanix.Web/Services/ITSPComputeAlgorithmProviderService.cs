/*
 * Provides one list of every TSPAlgorithmCompute instance the implementation offers.
 */
using System.Collections.Generic;
using Valsanix.TSPAlgorithm;

namespace Valsanix.Web.Services
{
    public interface ITSPComputeAlgorithmProviderService
    {
        public List<TSPAlgorithmCompute> GetAllComputeAlgorithms();
    }
}
