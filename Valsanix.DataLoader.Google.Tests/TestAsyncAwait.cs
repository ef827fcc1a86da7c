/*
 * Runs three workers on thread-pool tasks that log progress to Debug output, awaiting them in a
 * staggered order so that the lines interleave.
 */
using System;
using System.Threading.Tasks;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Valsanix.DataLoader.Google.Tests
{
    [TestClass]
    public class TestAsyncAwait
    {
        [TestMethod]
        public async Task TestAsyncAwaitMethod()
        {


            Task<string> vysledek1 = Task.Run(()=>Work("Hana",20));
            Task<string> vysledek2 = Task.Run(() => Work("Olga",13));
            System.Diagnostics.Debug.WriteLine(await vysledek2);
            // This starts only after Olga's 13 steps (about 1.3 s), so it ends near 2.8 s, later
            // than Hana's 2 s.
            Task<string> vysledek3 = Task.Run(() => Work("Karel",15));
            

            System.Diagnostics.Debug.WriteLine(await vysledek1);
            System.Diagnostics.Debug.WriteLine(await vysledek3);
        }
        public string Work(string nameOfWorker, int taskCount)
        {
            for (int i = 0; i < taskCount; i++)
            {

                // Blocking the pool thread makes each worker take about taskCount × 100 ms.
                System.Threading.Thread.Sleep(100);
                System.Diagnostics.Debug.WriteLine($"{nameOfWorker}: task {i} finished");
            }
            return $"{nameOfWorker} going home";
        }
    }
}
