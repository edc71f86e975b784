// The configurator's tests share Form1's statics (localDir, currentDir, commonDefs): one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
