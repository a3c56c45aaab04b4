using Xunit;

// The library's statics (AppConfig.Instance, CloudEssentials, Constants.ConstantsObj, Logger) are
// process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
