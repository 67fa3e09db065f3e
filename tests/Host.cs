/*
 * Gives each test instance a private copy of the root folder beside the test binaries and points
 * DENKI_ROOT at it. Dispose clears the variable and deletes the copy. Parallel runs are off
 * because DENKI_ROOT is one process-wide variable that concurrent tests would overwrite.
 */
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixvidex.Common.Tests
{
  /// <summary>
  /// Every test runs on a fresh copy of the stand-in's sample host root (stubs/root), named by
  /// DENKI_ROOT.
  /// </summary>
  public abstract class HostTest : IDisposable
  {
    /// <summary>
    /// The "N" format gives a hyphen-free hex name, so each instance gets its own folder under the
    /// temp path.
    /// </summary>
    protected readonly string Root = Path.Combine(Path.GetTempPath(), "denki-" + Guid.NewGuid().ToString("N"));

    protected HostTest()
    {
      Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "root"), Root);
      Environment.SetEnvironmentVariable("DENKI_ROOT", Root);
    }

    static void Copy(string from, string to)
    {
      Directory.CreateDirectory(to);
      foreach (string file in Directory.GetFiles(from))
        File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
      foreach (string dir in Directory.GetDirectories(from))
        Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
    }

    public void Dispose()
    {
      Environment.SetEnvironmentVariable("DENKI_ROOT", null);
      Directory.Delete(Root, true);
    }
  }
}
