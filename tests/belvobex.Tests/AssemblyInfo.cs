using System.Globalization;
using System.Runtime.CompilerServices;
using Xunit;

// The Android stand-in is one phone for the whole test run (StandIn.Device is process-wide), so tests that start it
// must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace belvobex.Tests
{
    static class Phone
    {
        /// <summary>The tests run on an Italian phone, as StandIn.Device.Start sets it (settings.txt, locale=it-IT).</summary>
        [ModuleInitializer]
        internal static void Italian()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("it-IT");
        }
    }
}
