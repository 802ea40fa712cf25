/*
 * Shows several ways to run the same oven-heating busy loop: synchronously, as a started but
 * unreturned task, as a returned task, through async void and async Task wrappers, with progress,
 * and with cancellation. The heating loops raise i by 10 from 0 while below temp, so temp 100
 * reports 0 to 90 in ten steps. PieczTaskAsync instead bakes in one-second LoadCreator steps, like
 * the mixer.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using static System.Console;


namespace TAP
{
    public class Piekarnik
    {
        public Piekarnik(string name)
        {
            Name = name;
        }

        public string Name { get; }

        /// <summary>
        /// Blocks the caller for the whole loop.
        /// </summary>
        public void Rozgrzej(int temp)
        {
            WriteLine("Piekarnik 0 włączony");
            for (int i = 0; i < temp; i+=10)
            {
                Thread.SpinWait(100000000);
                WriteLine($"Synchroniczny 0 Rozgrzał do {i}");
            }
            WriteLine("Piekarnik 0 rozgrzany");
        }
        /// <summary>
        /// The task is started but not returned, so the caller cannot wait for it or see its
        /// exceptions.
        /// </summary>
        public void RozgrzejTask(int temp)
        {
            WriteLine("Piekarnik 1 włączony");
            Task task = new Task(() =>
            {
                for (int i = 0; i < temp; i+=10)
                {
                    Thread.SpinWait(100000000);
                    WriteLine($"Task 1 Rozgrzał do {i}");
                }

                WriteLine("Piekarnik1 rozgrzany");
            });

            task.Start();
        }
        /// <summary>
        /// Start queues the task on TaskScheduler.Current, and the task is returned so the caller
        /// can await it.
        /// </summary>
        public Task RozgrzejAsync(int temp)
        {
            WriteLine("Piekarnik 2 włączony");
            Task task = new Task(() =>
            {
                for (int i = 0; i < temp; i+=10)
                {
                    Thread.SpinWait(100000000);
                    WriteLine($"Async 2 Rozgrzał do {i}");
                }

                WriteLine("Piekarnik2  rozgrzany");
            });

            task.Start();
            return task;
        }

        /// <summary>
        /// async void gives the caller nothing to await: the method returns at the await, and the
        /// closing line prints later, whenever heating ends.
        /// </summary>
        public async void RozgrzejVoidMoreAsync(int temp)
        {
            WriteLine("Piekarnik 2.1 włączony");
            await RozgrzejAsync(temp);
            WriteLine("Piekarnik 2.1 metoda się kończy");
        }
        /// <summary>
        /// Same as the async void version, but the returned Task lets the caller wait until the
        /// closing line has printed.
        /// </summary>
        public async Task RozgrzejTaskMoreAsync(int temp)
        {
            WriteLine("Piekarnik 2.2 włączony");
            await RozgrzejAsync(temp);
            WriteLine("Piekarnik 2.2 metoda się kończy");
        }
        public Task RozgrzejTaskAsync(int temp, IProgress<int> progress)
        {
            Task task = new Task(() =>
            {
                for (int i = 0; i < temp; i+=10)
                {
                    Thread.SpinWait(100000000);
                    WriteLine($"Async 3 Rozgrzał do {i}");
                    // Reports the current value before it is raised, so the last report is the
                    // highest multiple of 10 below temp.
                    progress.Report(i);
                }

                WriteLine("Piekarnik 3 rozgrzany");
            });

            task.Start();
            return task;
        }

        public Task RozgrzejTaskAsync4(int temp, IProgress<int> progress, CancellationToken cancellationToken)
        {
            Task task = Task.Run(() =>
            {
                for (int i = 0; i < temp; i+=10)
                {
                    // The token is checked at the top of each step; since Task.Run gets the same
                    // token, the throw ends the task as Canceled and not as Faulted.
                    cancellationToken.ThrowIfCancellationRequested();
                    Thread.SpinWait(100000000);
                    WriteLine($"Async 4 Rozgrzał do {i}");
                    progress.Report(i);
                }

                WriteLine("Piekarnik 4 rozgrzany");
            }, cancellationToken);

            return task;
        }

        /// <summary>
        /// Returns false on cancellation instead of throwing. If the token is already cancelled
        /// before the delegate starts, Task.Run cancels the task, and reading Result throws
        /// AggregateException.
        /// </summary>
        public Task<bool> RozgrzejTaskAsync(int temp, IProgress<int> progress, CancellationToken cancellationToken)
        {
            Task<bool> task = Task.Run(() =>
            {
                for (int i = 0; i < temp; i+=10)
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        WriteLine("Wyłączam piekarnik " + Name);
                        return false ;
                    }
                    Thread.SpinWait(100000000);
                    WriteLine($"Async {Name} Rozgrzał do {i}");
                    progress.Report(i);
                }

                WriteLine("Piekarnik " + Name + " rozgrzany");
                return true;
            }, cancellationToken);

            return task;
        }
        public async Task<bool> PieczTaskAsync(int ile, IProgress<int> progress, CancellationToken cancellationToken)
        {
            for (int i = 0; i < ile; i++)
            {
                using (var cts = new CancellationTokenSource())
                {
                    Task heavyTask = LoadCreator.MakeSomeLoadAsync(cts.Token);
                    if (cancellationToken.IsCancellationRequested)
                    {
                        WriteLine("Wyłączam piekarnik " + Name);
                        cts.Cancel();
                        return false;
                    }
                    try
                    {
                        cts.CancelAfter(1000);
                        await heavyTask;
                    }
                    catch (OperationCanceledException)
                    {
                        // The status is the one the load ended in after the cancellation.
                        WriteLine("heavyTask status: {0}", heavyTask.Status);
                    }
                }
                // i+1 makes the reports count finished seconds, 1 through ile.
                progress.Report(i+1);
            }

            return true;
        }
    }
}
