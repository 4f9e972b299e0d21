using Xunit;

// EvneTo keeps its configuration in static fields (Common), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
