/*
 * Provides one list of every TSPAlgorithmOptimalisation instance the implementation offers.
 */
using System.Collections.Generic;
using Valsanix.TSPAlgorithm;

namespace Valsanix.Web.Services
{
    public interface ITSPOptimaliseAlgorithmProviderService
    {
        List<TSPAlgorithmOptimalisation> GetAllOptimalizationAlgorithms();
    }
}
