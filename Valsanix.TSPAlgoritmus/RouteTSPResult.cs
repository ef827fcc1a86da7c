/*
 * Holds a total length and an ordered list of place IDs.
 */
using System;
using System.Collections.Generic;

namespace Valsanix.TSPAlgoritmus
{
    public class RouteTSPResult
    {
        public int Lentght { get; set; }
        public List<Int32> AddressisRoute { get; set; } = new List<Int32>();

    }
}
