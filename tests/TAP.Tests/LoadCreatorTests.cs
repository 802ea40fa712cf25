/*
 * Checks that the load task runs until its token is cancelled and then ends in the Canceled state,
 * not Faulted. This holds whether the cancellation comes during the run or before the call.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace TAP.Tests
{
    public class LoadCreatorTests
    {
        [Fact]
        public async Task Obciazenie_trwa_az_do_anulowania()
        {
            using (var cts = new CancellationTokenSource())
            {
                var task = LoadCreator.MakeSomeLoadAsync(cts.Token);
                // After 300 ms without cancellation, the task must still be running.
                await Task.Delay(300);
                Assert.False(task.IsCompleted);

                cts.Cancel();
                await Assert.ThrowsAnyAsync<OperationCanceledException>(() => task);
                Assert.Equal(TaskStatus.Canceled, task.Status);
            }
        }

        [Fact]
        public async Task Anulowany_token_daje_anulowane_zadanie()
        {
            var task = LoadCreator.MakeSomeLoadAsync(new CancellationToken(true));

            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => task);
            Assert.Equal(TaskStatus.Canceled, task.Status);
        }
    }
}
