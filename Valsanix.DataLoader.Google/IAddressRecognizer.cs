using System.Threading.Tasks;

namespace Valsanix.DataLoader.Google
{
    /// <summary>
    /// Definice metod pro načítání dat z WWW služeb.
    /// </summary>
    public interface IAddressRecognizer
    {

        /// <summary>
        /// Rozpozná adresu pomocí zadaného hledaného řetězce.
        /// </summary>
        /// <param name="queryAddress">Hledaná adresa.</param>
        /// <returns> Adresa s rozpoznaným Placid </returns>
        Task<AddressResult> RecognizeAddress(string queryAddress);

        /// <summary>
        /// Získá matici vzdálenosti na zákalde speifikace původu a cíle 
        /// </summary>
        /// <param name="findRouteModel"><see cref="FindRouteModel"/></param>
        /// <returns>Maticemi vzdálenosti v metrech </returns>
        Task<RouteMatrixResult> FindRouteLenght(FindRouteModel findRouteModel);

    }
}
