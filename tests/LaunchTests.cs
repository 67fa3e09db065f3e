/*
 * Starts the sample launch.sh script through an environment and checks, from the file the script
 * writes, which handle and arguments it got and which folder it ran in.
 */
using System;
using System.IO;
using System.Threading;
using Xunit;

namespace Ixvidex.Common.Tests
{
  public class LaunchTests : HostTest
  {
    /// <summary>What the sample program (stubs/root/program/launch.sh) wrote into its folder.</summary>
    static string Launched(string folder)
    {
      string file = Path.Combine(folder, "launched.txt");
      // Polls every 20 ms for at most 500 tries, about ten seconds, until the file exists and ends
      // in a newline, taken as the script being done; if it never appears, the read below throws.
      for (int i = 0; i < 500 && !(File.Exists(file) && File.ReadAllText(file).EndsWith("\n")); i++)
        Thread.Sleep(20);
      return File.ReadAllText(file).Trim();
    }

    [Fact]
    public void CallStartsAProgramInTheEnvironment()
    {
      Product prod = Product.getCurProd();
      using (EnvData env = prod.newEnv())
      {
        ProcessInformation pi = env.call("launch.sh", "one two");
        Assert.True(pi.Process.Id > 0);
        Assert.Equal(pi.Process.Id, pi.PrimaryThread.Id);
        // The script writes the environment handle followed by its arguments; with no working
        // folder given, the file lands beside env.ini.
        Assert.Equal(env.EnvHandle + " one two", Launched(env.findDirectory("env.ini")));

        pi.PrimaryThread.Dispose();
        Assert.NotEqual(IntPtr.Zero, (IntPtr)pi.PrimaryThread.Handle);
        pi.Process.AutoClose = true;
        Assert.NotEqual(IntPtr.Zero, (IntPtr)pi.Process.Handle);
        pi.Process.Dispose();
        Assert.Equal(IntPtr.Zero, (IntPtr)pi.Process.Handle);
      }
    }

    [Fact]
    public void Call32AndRunUseTheProductAndTheWorkingFolder()
    {
      Product prod = Product.getCurProd();
      using (EnvData env = prod.newEnv())
      {
        string work = Path.Combine(Root, "work");
        Directory.CreateDirectory(work);
        Assert.NotNull(env.call32(prod, "launch.sh", "32", false, System.Diagnostics.ProcessWindowStyle.Hidden, work));
        Assert.Equal(env.EnvHandle + " 32", Launched(work));
        // Removed so the next Launched call waits for the run output instead of reading the call32
        // result.
        File.Delete(Path.Combine(work, "launched.txt"));
        Assert.NotNull(env.run("run", false, System.Diagnostics.ProcessWindowStyle.Normal, work));
        Assert.Equal(env.EnvHandle + " run", Launched(work));
        // A script that cannot be found yields null, not an exception.
        Assert.Null(env.call("missing.sh"));
      }
    }
  }
}
