// The game keeps its state in statics (MstData, Env, the engine's world), so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
