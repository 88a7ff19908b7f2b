using Xunit;

// The games and the XNA stand-in keep static state (engine, screens, standard input and output),
// so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
