using Xunit;

// The tests drive WinForms controls, and Mono's WinForms and libgdiplus are not safe with several UI threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
