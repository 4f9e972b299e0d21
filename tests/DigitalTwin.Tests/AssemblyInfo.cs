using Xunit;

// Mono 6.8 on aarch64 was seen to crash in its class loader while several test threads loaded classes at once, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
