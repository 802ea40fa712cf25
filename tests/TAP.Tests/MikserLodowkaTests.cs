/*
 * Runs the mixer and the fridge through the same checks. After the given seconds, each ingredient
 * gets its device's suffix, and two ingredients give progress reports 1 and 2. An empty list, or a
 * token cancelled before the call, returns the ingredients unchanged and reports no progress.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace TAP.Tests
{
    // Mikser and Lodowka are twins: each test runs through both.
    public class MikserLodowkaTests
    {
        /// <summary>
        /// Any name other than "mikser" selects the fridge.
        /// </summary>
        private static Task<List<string>> Wykonaj(string urzadzenie, int sekundy, List<string> skladniki, IProgress<int> postep, CancellationToken token)
        {
            return urzadzenie == "mikser"
                ? new Mikser("Test").MiksujSkladnikiAsync(sekundy, skladniki, postep, token)
                : new Lodowka("Test").SchlodzSkladnikiAsync(sekundy, skladniki, postep, token);
        }

        [Theory]
        [InlineData("mikser", " - zmiksowany")]
        [InlineData("lodowka", " - schlodzony")]
        public async Task Kazdy_skladnik_zmieniony_po_sekundach(string urzadzenie, string dopisek)
        {
            var postep = new Zapis();
            var wynik = await Wykonaj(urzadzenie, 2, new List<string> { "cukier", "śmietana" }, postep, CancellationToken.None);

            Assert.Equal(new[] { "cukier" + dopisek, "śmietana" + dopisek }, wynik);
            // With 2 seconds and two ingredients, progress is reported as 1 and then 2.
            Assert.Equal(new[] { 1, 2 }, postep.Wartosci);
        }

        [Theory]
        [InlineData("mikser")]
        [InlineData("lodowka")]
        public async Task Pusta_lista_i_anulowanie_oddaja_skladniki_bez_zmian(string urzadzenie)
        {
            var postep = new Zapis();
            var pusta = await Wykonaj(urzadzenie, 60, new List<string>(), postep, CancellationToken.None);
            var anulowana = await Wykonaj(urzadzenie, 60, new List<string> { "mleko" }, postep, new CancellationToken(true));

            Assert.Empty(pusta);
            Assert.Equal(new[] { "mleko" }, anulowana);
            // One recorder is shared by both calls, so an empty list here proves that neither the
            // empty run nor the cancelled run reported anything.
            Assert.Empty(postep.Wartosci);
        }
    }
}
