using Xunit;

// The tests share the local servers' mailboxes and show forms and message boxes: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
