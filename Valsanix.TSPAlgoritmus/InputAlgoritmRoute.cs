/*
 * Holds the list of routes that MatrixRoute turns into a distance matrix.
 */
using System.Collections.Generic;

namespace Valsanix.TSPAlgoritmus
{
    public  class InputAlgoritmRoute
    {


        public List<Route> inputRoutes { get; set; } = new List<Route>();

    }
}
