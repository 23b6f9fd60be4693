using System;
using System.IO;

namespace MeldeRix.Tests
{
    /// <summary>
    /// Runs each test in a new working folder of its own (lowercase, as StartupArgsModel takes paths);
    /// the previous folder is restored afterwards.
    /// </summary>
    public abstract class WorkingFolderTest : IDisposable
    {
        private readonly string m_previousDirectory = Environment.CurrentDirectory;
        protected readonly string m_folder = Path.Combine(Path.GetTempPath(), "test-" + Guid.NewGuid().ToString("n"));

        protected WorkingFolderTest()
        {
            Directory.CreateDirectory(m_folder);
            Environment.CurrentDirectory = m_folder;
        }

        public virtual void Dispose()
        {
            Environment.CurrentDirectory = m_previousDirectory;
            Directory.Delete(m_folder, true);
        }
    }
}
