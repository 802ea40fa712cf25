/*
 * Checks the cook's two ingredient paths and the cake step. The sponge gives five ingredients in a
 * fixed order, and so does a token that is already cancelled. The cream path gives two ingredients
 * and takes the whole requested time. The synchronous cake call blocks for at least the given
 * milliseconds.
 */
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace TAP.Tests
{
    public class KucharzTests
    {
        [Fact]
        public async Task Biszkopt_ma_piec_skladnikow_po_kolei()
        {
            var skladniki = await new Kucharz("Test").przygotujSkladniki(NaCoSkladniki.NaBiszkopt, 1, CancellationToken.None);

            Assert.Equal(new[] { "mąka", "jajka", "woda", "cukier", "mleko" }, skladniki);
        }

        [Fact]
        public async Task Krem_dzieli_caly_czas_na_dwa_skladniki()
        {
            var zegar = Stopwatch.StartNew();
            // The cream path blocks on .Result inside, so it runs on the pool, away from xunit's context.
            var skladniki = await Task.Run(() => new Kucharz("Test").przygotujSkladniki(NaCoSkladniki.NaKrem, 2, CancellationToken.None));

            // With 2 seconds asked for the two cream ingredients, the whole run must take at least
            // 2000 ms.
            Assert.True(zegar.ElapsedMilliseconds >= 2000, $"trwało {zegar.ElapsedMilliseconds} ms");
            Assert.Equal(new[] { "cukier", "śmietana" }, skladniki);
        }

        [Fact]
        public async Task Anulowany_kucharz_oddaje_wszystkie_skladniki()
        {
            var skladniki = await new Kucharz("Test").przygotujSkladniki(NaCoSkladniki.NaBiszkopt, 60, new CancellationToken(true));

            Assert.Equal(new[] { "mąka", "jajka", "woda", "cukier", "mleko" }, skladniki);
        }

        [Fact]
        public void Tort_trwa_co_najmniej_jakDlugo_milisekund()
        {
            var zegar = Stopwatch.StartNew();
            // The call is synchronous, so the stopwatch measures how long the calling thread
            // itself is held.
            new Kucharz("Test").zrobTort("biszkopt", "krem", 1000);

            Assert.True(zegar.ElapsedMilliseconds >= 1000, $"trwało {zegar.ElapsedMilliseconds} ms");
        }
    }
}
