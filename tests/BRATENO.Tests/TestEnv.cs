using System;
using System.IO;
using DBAccess.BRATANIA;
using Xunit;

// The program keeps its settings in static fields (ClsGlobal): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BRATENO.Tests
{
    /// <summary>
    /// A fresh program folder for a test: settings, local database and files go there, as they go
    /// beside the program when it runs.
    /// </summary>
    internal static class TestEnv
    {
        public static string NewProgramFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "brateno-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            ClsGlobal.xmlConfigPath = dir;
            ClsGlobal.ssFileSaveDir = dir;
            ClsGlobal.ssFileSendDir = dir;
            ClsGlobal.objTempDataConnect = new ClsOleDataHepler();
            return dir;
        }
    }
}
