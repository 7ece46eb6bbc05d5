using Xunit;

namespace SimpleEdi.Tests
{
    /// <summary>
    /// Tests that read or replace the shared AppContext.ListErreurs run one at a time.
    /// </summary>
    [CollectionDefinition("AppContext", DisableParallelization = true)]
    public class AppContextCollection
    {
    }
}
