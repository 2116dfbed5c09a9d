using Xunit;

// The stand-in engine's scene is shared state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
