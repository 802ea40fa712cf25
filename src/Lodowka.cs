/*
 * Simulates a fridge that chills an ingredient list over sekundy steps. Each step is a LoadCreator
 * spin cancelled after 1000 ms, and progress is reported after each step. The caller's token is
 * checked at the start of every step; if it is set, the list comes back unmarked. Only after all
 * steps have run is each entry suffixed and printed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static System.Console;
namespace TAP
{
    public class Lodowka
    {
        public string Name { get; }

        public Lodowka(string nazwa)
        {
            Name = nazwa;
        }


        /// <summary>
        /// Changes the elements of the caller's own list in place; ref is not needed for that.
        /// </summary>
        private void schlodzSkladniki(ref List<String> skladniki)
        {
            int liczba_skladnikow = skladniki.Count();
            for (int i = 0; i < liczba_skladnikow; i++)
            {
                skladniki[i] += " - schlodzony";
            }
        }


        public async Task<List<string>> SchlodzSkladnikiAsync(int sekundy, List<String> skladniki, IProgress<int> progress, CancellationToken cancellationToken)
        {
            WriteLine("Lodówka " + Name + " zaczyna schładzanie");
            // An empty list returns at once with no progress reports.
            if (skladniki.Count == 0)
            {
                Console.WriteLine("Lodówka " + Name + " brak składników!!!");
                return skladniki;
            }
            for (int i = 1; i <= sekundy; i++)
            {
                using (var cts = new CancellationTokenSource())
                {
                    Task heavyTask = LoadCreator.MakeSomeLoadAsync(cts.Token);
                    // The check comes after the step's load has started, so the load is cancelled
                    // before returning. A cancellation during a step is noticed only at the next
                    // step, up to about one second later.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        WriteLine("Wyłączam lodowka " + Name);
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
                // Reports 1 through sekundy; with sekundy 0 the loop is skipped and the list is
                // still marked.
                progress.Report(i);
            }
            schlodzSkladniki(ref skladniki);
            WriteLine("Składniki schłodzone przez lodówkę " + Name);
            foreach (string skladnik in skladniki)
            {
                WriteLine(skladnik);
            }
            return skladniki;
        }
    }
}
