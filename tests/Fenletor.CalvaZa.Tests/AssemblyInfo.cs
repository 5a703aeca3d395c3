using Xunit;

// The add-in is one instance per process, with one settings file: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
