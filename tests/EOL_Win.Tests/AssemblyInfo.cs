using Xunit;

// The program keeps its model, recipe and port in process-wide singletons, and its windows live
// on one thread: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
