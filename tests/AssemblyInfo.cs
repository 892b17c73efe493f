using Xunit;

// The game's singletons (Main, Futile, the databases) live once per process: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
