using System.Runtime.CompilerServices;
using System.Threading;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace JALRERIX.Tests
{
    internal static class AssemblySettings
    {
        /// <summary>
        /// Channels raise their events on pool threads while a test blocks in Read, and the test
        /// host holds pool threads of its own: start with enough of them that events are not
        /// held back past Read's wait.
        /// </summary>
        [ModuleInitializer]
        internal static void Init()
        {
            ThreadPool.SetMinThreads(16, 16);
        }
    }
}
