/*
 * Runs one cake-making sequence. It starts oven heating, prepares the cream ingredients, mixes
 * them while preparing the sponge ingredients, mixes the sponge, waits for heating and then bakes.
 * Blocking Result calls set the order of the steps. Progress callbacks here are posted to the
 * thread pool, so their messages can interleave with other output.
 */
using System;
using System.Threading;

namespace TAP
{
    class Program
    {
        static void Main(string[] args)
        {
            var wacek = new Kucharz("Wacław");
            var piekarnik = new Piekarnik("Piekiełko");
            var mikser = new Mikser("Miksuś");
            Progress<int> postepRozgrzewania = new Progress<int>(p => Console.WriteLine($"Piekarnik rozgrzał się już do {p} C"));
            Progress<int> postepPieczenia = new Progress<int>(p => Console.WriteLine($"Piekarnik piecze już {p} s"));
            Progress<int> postepMiksowania = new Progress<int>(p => Console.WriteLine($"Mikser miksuje już {p} s"));
            // One token is shared by the cook, both mixer runs and the oven, so cancelling it would
            // stop all of them.
            CancellationTokenSource ctsMiksowanie = new CancellationTokenSource();
            Console.WriteLine("Zaczynamy robić Tort!");
            // Heating to 100 gives ten progress reports, 0 to 90, and runs alongside everything
            // below until Result is read.
            var rozgrzewanieTask = piekarnik.RozgrzejTaskAsync(100, postepRozgrzewania, ctsMiksowanie.Token);

            // 5 seconds over two cream ingredients is 2500 ms each.
            var kremSkladniki = wacek.przygotujSkladniki(NaCoSkladniki.NaKrem, 5, ctsMiksowanie.Token).Result;
            var kremMixTask = mikser.MiksujSkladnikiAsync(10, kremSkladniki, postepMiksowania, ctsMiksowanie.Token);
            // Sponge preparation runs while the cream mix task spins in the background, so both
            // compete for CPU.
            var biszkoptSkladniki = wacek.przygotujSkladniki(NaCoSkladniki.NaBiszkopt, 5, ctsMiksowanie.Token).Result;
            // The cream mix must finish before the sponge mix starts, so the one mixer runs a
            // single job at a time.
            var kremZmiksowany = kremMixTask.Result;
            var biszkoptMixTask = mikser.MiksujSkladnikiAsync(10, biszkoptSkladniki, postepMiksowania, ctsMiksowanie.Token);
            var biszkoptZmiksowany = biszkoptMixTask.Result;
            var rozgrzany = rozgrzewanieTask.Result;
            // Ten one-second baking steps start only after heating has ended.
            var upieczony = piekarnik.PieczTaskAsync(10, postepPieczenia, ctsMiksowanie.Token).Result;
            // Keeps the process alive so queued progress callbacks can still print.
            Console.ReadLine();
            Console.ReadLine();
        }

        private static void Postep31_ProgressChanged(object sender, int e)
        {
            Console.WriteLine($"Temperatura piekarnika3.1 wzrosła do {e}");
        }
    }
}
