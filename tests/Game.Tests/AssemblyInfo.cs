// The engine stand-in keeps its world in static state, so the tests run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
