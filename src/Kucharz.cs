/*
 * Simulates a cook who builds ingredient lists, spending a fixed time on each ingredient by
 * running a CPU-spinning background task until a timer cancels it. przygotujSkladniki picks the
 * recipe, turns seconds into milliseconds per ingredient and calls dodaj once per ingredient,
 * strictly one after another, each call appending to the same list. dodaj links the caller's token
 * with a private source, so the caller can end a wait early. zrobTort only blocks the current
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using static System.Console;
namespace TAP
{
    public enum NaCoSkladniki
    {
        NaBiszkopt, NaKrem
    }
    public class Kucharz
    {
        public string Nazwa { get; }
        // use it for internal cancel
        private CancellationTokenSource ctsInternal = new CancellationTokenSource();
        public Kucharz(string nazwa)
        {
            Nazwa = nazwa;
        }
        /// <summary>
        /// Runs the spin load until jakDlugo milliseconds pass or the token fires, swallows the
        /// resulting OperationCanceledException so a timeout counts as normal completion, then
        /// appends co to the list it was given and returns that same list instance.
        /// </summary>
        private async Task<List<string>> dodaj(string co, List<string> skladniki, int jakDlugo, CancellationToken cancellationToken)
        {
            using (var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(ctsInternal.Token, cancellationToken))
            {
                try
                {

                    // The load starts before the timer is set, so the timer counts from after the
                    // start. If the caller's token is already cancelled, the task is cancelled at
                    // once and the await throws straight into the catch.
                    Task heavyTask = LoadCreator.MakeSomeLoadAsync(linkedCts.Token);
                    linkedCts.CancelAfter(jakDlugo);
                    await heavyTask;
                }
                catch (OperationCanceledException)
                {
                }
                catch (AggregateException aex)
                {
                    Console.WriteLine("Złapany wyjątek AggregateException: " + aex.InnerException);
                    foreach (Exception inner in aex.InnerExceptions)
                    {
                        Console.WriteLine(inner.Message + inner.Source);
                    }
                }
            }
            // Reached after a timeout and after a cancellation alike, so the ingredient is added
            // either way.
            skladniki.Add(co);
            return skladniki;

        }
        public async Task<List<string>> przygotujSkladniki(NaCoSkladniki naCoSkladniki, CancellationToken cancellationToken)
        {
            // Uses a total of 10 seconds when no duration is given.
            return await przygotujSkladniki(naCoSkladniki, 10, cancellationToken);
        }
        public async Task<List<string>> przygotujSkladniki(NaCoSkladniki naCoSkladniki, int jakDlugo, CancellationToken cancellationToken)
        {
            WriteLine($"Kucharz {Nazwa} przygotowuje składniki {naCoSkladniki}");
            List<string> skladniki = new List<string>();
            switch (naCoSkladniki)
            {
                case NaCoSkladniki.NaBiszkopt:
                    // jakDlugo is in seconds and is split over five ingredients: 5 gives 5 * 1000
                    // / 5 = 1000 ms each, about 5 s in all.
                    int jakDlugoNaSkladnik = jakDlugo * 1000 / 5;

                    // Each await finishes before the next starts, so the list order matches the
                    // call order.
                    skladniki = await dodaj("mąka", skladniki, jakDlugoNaSkladnik, cancellationToken);
                    skladniki = await dodaj("jajka", skladniki, jakDlugoNaSkladnik, cancellationToken);
                    skladniki = await dodaj("woda", skladniki, jakDlugoNaSkladnik, cancellationToken);
                    skladniki = await dodaj("cukier", skladniki, jakDlugoNaSkladnik, cancellationToken);
                    skladniki = await dodaj("mleko", skladniki, jakDlugoNaSkladnik, cancellationToken);
                    break;
                case NaCoSkladniki.NaKrem:
                    // Seconds to milliseconds split over two ingredients: jakDlugo 5 gives 5 *
                    // 1000 / 2 = 2500 ms each.
                    int jakDlugoNa2Skladniki = jakDlugo * 1000 / 2;
                    var taskDodajCukier = dodaj("cukier", skladniki, jakDlugoNa2Skladniki, cancellationToken);
                    // Result blocks the calling thread until the task ends instead of awaiting it;
                    // the two cream ingredients still run one after the other, and each task has
                    // finished before it is disposed.
                    skladniki = taskDodajCukier.Result;
                    taskDodajCukier.Dispose();
                    var taskDodajSmietane = dodaj("śmietana", skladniki, jakDlugoNa2Skladniki, cancellationToken);
                    skladniki = taskDodajSmietane.Result;
                    taskDodajSmietane.Dispose();
                    break;
            }
            WriteLine($"Kucharz {Nazwa} skończył przygotowywać składniki {naCoSkladniki}");
            return skladniki;
        }
        public void zrobTort(string biszkopt, string krem)
        {
            zrobTort(biszkopt, krem, 20);

        }
        public void zrobTort(string biszkopt, string krem, int jakDlugo)
        {
            // jakDlugo is read as milliseconds here, 20 ms by default, and the two strings are not
            // used.
            Thread.Sleep(jakDlugo);
        }
    }
}
