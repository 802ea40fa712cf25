/*
 * Checks the oven's heating and baking tasks using Zapis, which records each report at once and
 * can cancel from inside it. Heating to 20 reports 0 and 10. RozgrzejTaskAsync4 ends Canceled when
 * it is cancelled during the run. The token overloads of RozgrzejTaskAsync and PieczTaskAsync
 * return true when they finish and false when they are cancelled during the run. A token that is
 * already cancelled at the call throws OperationCanceledException instead.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace TAP.Tests
{
    // Each 10 degrees take seconds, so the oven heats to 10 or 20 and is cancelled from its
    // first progress report, while it heats.
    public class PiekarnikTests
    {
        [Fact]
        public async Task Rozgrzewanie_raportuje_temperatury_ponizej_docelowej()
        {
            var postep = new Zapis();
            await new Piekarnik("Test").RozgrzejTaskAsync(20, postep);

            // Reports stop below the target, so heating to 20 yields 0 and 10 but never 20.
            Assert.Equal(new[] { 0, 10 }, postep.Wartosci);
        }

        [Fact]
        public async Task Rozgrzewanie_anulowane_konczy_sie_Canceled()
        {
            var piekarnik = new Piekarnik("Test");
            using (var cts = new CancellationTokenSource())
            {
                var task = piekarnik.RozgrzejTaskAsync4(20, new Zapis(p => cts.Cancel()), cts.Token);

                // ThrowsAnyAsync also accepts TaskCanceledException, which derives from
                // OperationCanceledException.
                await Assert.ThrowsAnyAsync<OperationCanceledException>(() => task);
                Assert.Equal(TaskStatus.Canceled, task.Status);
                // A token cancelled before the call gives a canceled task, not an exception.
                await Assert.ThrowsAnyAsync<OperationCanceledException>(() => piekarnik.RozgrzejTaskAsync4(20, new Zapis(), cts.Token));
                // The first run has already cancelled cts, so both of these calls start with a
                // cancelled token.
                await Assert.ThrowsAnyAsync<OperationCanceledException>(() => piekarnik.RozgrzejTaskAsync(20, new Zapis(), cts.Token));
            }
        }

        [Fact]
        public async Task Rozgrzewanie_z_tokenem_daje_true_a_anulowane_false()
        {
            var piekarnik = new Piekarnik("Test");
            using (var cts = new CancellationTokenSource())
            {
                var anulowany = new Zapis(p => cts.Cancel());

                Assert.True(await piekarnik.RozgrzejTaskAsync(10, new Zapis(), CancellationToken.None));
                // Cancelled after its first report of 0, the same method returns false rather than
                // throwing, unlike the call above that was cancelled before it started.
                Assert.False(await piekarnik.RozgrzejTaskAsync(20, anulowany, cts.Token));
                Assert.Equal(new[] { 0 }, anulowany.Wartosci);
            }
        }

        [Fact]
        public async Task Pieczenie_daje_true_a_anulowane_false()
        {
            var piekarnik = new Piekarnik("Test");
            var postep = new Zapis();
            using (var cts = new CancellationTokenSource())
            {
                var anulowany = new Zapis(p => cts.Cancel());

                Assert.True(await piekarnik.PieczTaskAsync(2, postep, CancellationToken.None));
                Assert.False(await piekarnik.PieczTaskAsync(2, anulowany, cts.Token));
                // Baking for 2 reports 1 and 2, and the cancelled run stops after its first report
                // of 1.
                Assert.Equal(new[] { 1, 2 }, postep.Wartosci);
                Assert.Equal(new[] { 1 }, anulowany.Wartosci);
            }
        }
    }
}
