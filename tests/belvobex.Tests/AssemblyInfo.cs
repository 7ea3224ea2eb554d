using Xunit;

// The Android stand-in is one phone for the whole test run (StandIn.Device is process-wide), so tests that start it
// must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
