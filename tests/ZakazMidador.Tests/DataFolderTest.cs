using System;
using System.IO;
using Xunit;
using ZakazMidador.Utils;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZakazMidador.Tests
{
    /// <summary>
    /// Gives each test a fresh local application data folder (Mono follows XDG_DATA_HOME).
    /// </summary>
    public abstract class DataFolderTest
    {
        protected DataFolderTest()
        {
            var folder = Path.Combine(Path.GetTempPath(), "ZakazMidador.Tests", Guid.NewGuid().ToString());
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
            AppFiles.CreateFolders();
        }
    }
}
