using Xunit;

// The engine stand-in keeps one scene and one input state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
