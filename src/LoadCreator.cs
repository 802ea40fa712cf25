/*
 * Creates CPU load that runs until its token is cancelled: a long-running thread spins and checks
 * the token on each pass, so the returned task can only end as cancelled. Callers turn it into a
 * timed wait by pairing it with CancelAfter.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using static System.Console;

namespace TAP
{
    public static class LoadCreator
    {
        public static Task MakeSomeLoadAsync(CancellationToken cancellationToken)
        {
            Task myTask = Task.Factory.StartNew(() =>
            {
                while (true)
                {
                    // The same token is also passed to StartNew, so this throw puts the task in
                    // the Canceled state, and awaiting it throws OperationCanceledException. A
                    // token that is already cancelled stops the task before it runs.
                    cancellationToken.ThrowIfCancellationRequested();
                    Thread.SpinWait(1000);
                }
            },
            cancellationToken,
            TaskCreationOptions.LongRunning,
            TaskScheduler.Default);

            return myTask;
        }

    }
}
