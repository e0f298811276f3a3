// The engine and the game keep static state, as the program does: one test runs at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
