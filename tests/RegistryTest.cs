using System;
using System.IO;
using Xunit;

// The tests share Core's static state and one registry, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GarneLix.ThinkDKIM.Manager.Tests
{
    /// <summary>
    /// Under Mono, MONO_REGISTRY_PATH keeps HKEY_LOCAL_MACHINE in a folder; it is set to a new
    /// temporary one before any test reads the registry, so no test writes a machine-wide store.
    /// </summary>
    public abstract class RegistryTest
    {
        static RegistryTest()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dkim-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", folder);
        }
    }
}
