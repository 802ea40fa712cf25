/*
 * Simulates a mixer that works an ingredient list for sekundy one-second steps, each made of a
 * LoadCreator spin that a local source cancels after 1000 ms. Progress is reported after every
 * finished step. A set caller token stops it at the start of a step and returns the list unmixed.
 * Otherwise every entry gets a mixed suffix and is printed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static System.Console;

namespace TAP
{
    class Mikser
    {
        public string Name { get; }

        public Mikser(string name)
        {
            Name = name;
        }


        /// <summary>
        /// Appends to each element of the caller's list; the same list object is returned by
        /// MiksujSkladnikiAsync.
        /// </summary>
        private void miksujSkladniki(ref List<String> skladniki)
        {
            int liczba_skladnikow = skladniki.Count();
            for (int i = 0; i < liczba_skladnikow; i++)
            {
                skladniki[i] += " - zmiksowany";
            }
        }


        public async Task<List<string>> MiksujSkladnikiAsync(int sekundy, List<String> skladniki, IProgress<int> progress, CancellationToken cancellationToken)
        {
            WriteLine("Mikser " + Name + " zaczyna miksowanie");
            // With no ingredients, nothing spins, no progress is reported and the empty list is
            // returned.
            if (skladniki.Count == 0)
            {
                Console.WriteLine("Mikser " + Name + " brak składników!!!");
                return skladniki;
            }
            for (int i = 1; i <= sekundy; i++)
            {
                using (var cts = new CancellationTokenSource())
                {
                    Task heavyTask = LoadCreator.MakeSomeLoadAsync(cts.Token);
                    // Checked only between steps, after this step's load has started, so
                    // cts.Cancel stops that load before the early return leaves the list unmixed.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        WriteLine("Wyłączam mikser " + Name);
                        cts.Cancel();
                        return skladniki;
                    }
                    try
                    {
                        cts.CancelAfter(1000);
                        await heavyTask;
                    }
                    catch (OperationCanceledException)
                    {
                    }
                }
                // With sekundy 10, the values 1 to 10 are reported, one per finished second.
                progress.Report(i);
            }
            miksujSkladniki(ref skladniki);
            WriteLine("Składniki zmiksowane przez mikser " + Name);
            foreach (string skladnik in skladniki)
            {
                WriteLine(skladnik);
            }
            return skladniki;
        }
    }
}
