using System;
using System.Collections.Generic;

namespace TAP.Tests
{
    // Records reported values at once, unlike Progress<T>, which reports later on the pool;
    // po runs after each report, so a test can cancel in the middle of a job.
    class Zapis : IProgress<int>
    {
        public List<int> Wartosci { get; } = new List<int>();
        private readonly Action<int> po;

        public Zapis(Action<int> po = null)
        {
            this.po = po;
        }

        public void Report(int value)
        {
            Wartosci.Add(value);
            po?.Invoke(value);
        }
    }
}
