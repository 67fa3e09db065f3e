/*
 * Round-trips environments through a zip archive with PackFile. Packin writes an environment into
 * an open archive, and updateEnv merges the archive into another environment. Packout replaces an
 * environment with the archive's content, handle included. The archive must be opened for update
 * with the matching product before either direction works.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Xunit;

namespace Ixvidex.Common.Tests
{
  public class ArchiveTests : HostTest
  {
    string Archive => Path.Combine(Root, "archive.zip");

    [Fact]
    public void PackInAndOutCarriesFilesAndSettings()
    {
      Product prod = Product.getCurProd();
      using (EnvData env = prod.newEnv())
      using (EnvData copy = prod.newEnv())
      {
        env.EnvDescription = "archived";
        File.WriteAllText(Path.Combine(env.findDirectory("env.ini"), "net.txt"), "netlist");
        using (PackFile pack = new PackFile(Archive))
        {
          Assert.True(pack.openForUpdate(prod));
          Assert.True(env.packin(pack));
          pack.close();
        }
        File.WriteAllText(Path.Combine(copy.findDirectory("env.ini"), "local.txt"), "local");

        using (PackFile pack = new PackFile(Archive))
        {
          Assert.True(pack.openForUpdate(prod));
          // updateEnv merges, so the archived description and net.txt arrive while the local-only
          // local.txt survives.
          Assert.True(copy.updateEnv(pack));
          Assert.Equal("archived", copy.EnvDescription);
          Assert.NotNull(copy.findDirectory("local.txt"));
          Assert.NotNull(copy.findDirectory("net.txt"));
          // Packout, by contrast, leaves only what the archive holds, so local.txt goes and the
          // handle becomes the archived environment's.
          Assert.True(copy.packout(pack));
          Assert.Null(copy.findDirectory("local.txt"));
          Assert.Equal(env.EnvHandle, copy.EnvHandle);
        }
      }
    }

    [Fact]
    public void PackInWithClearAllDropsWhatTheArchiveHeld()
    {
      Product prod = Product.getCurProd();
      using (EnvData first = prod.newEnv())
      using (EnvData second = prod.newEnv())
      using (PackFile pack = new PackFile(Archive))
      {
        File.WriteAllText(Path.Combine(first.findDirectory("env.ini"), "first.txt"), "1");
        Assert.True(pack.openForUpdate(prod));
        Assert.True(first.packin(pack));
        // Packing in with the flag set empties the archive first, so first.txt from the earlier
        // packin is gone while the second environment's env.ini is there.
        Assert.True(second.packin(pack, true));
        pack.close();
      }
      using (ZipArchive zip = new ZipArchive(File.OpenRead(Archive), ZipArchiveMode.Read))
      {
        Assert.Null(zip.GetEntry("first.txt"));
        Assert.NotNull(zip.GetEntry("env.ini"));
      }
    }

    [Fact]
    public void AnArchiveMustBeOpenAndImportable()
    {
      Product prod = Product.getCurProd();
      using (EnvData env = prod.newEnv())
      {
        using (PackFile closed = new PackFile(Archive))
        {
          Assert.False(env.packin(closed));
          Assert.False(env.packout(closed));
        }
        // Constructing a PackFile without opening it creates no file on disk.
        Assert.False(File.Exists(Archive));
        Assert.Throws<ArgumentNullException>(() => env.packin(null));

        using (ZipArchive zip = new ZipArchive(File.Create(Archive), ZipArchiveMode.Create))
        using (Stream s = zip.CreateEntry("env.ini").Open())
        {
          byte[] ini = Encoding.UTF8.GetBytes("[Environment]\nProduct=PanelSuite\n");
          s.Write(ini, 0, ini.Length);
        }
        using (PackFile foreign = new PackFile(Archive))
          Assert.False(foreign.openForUpdate(prod));

        using (PackFile pack = new PackFile(Archive))
          Assert.Throws<ArgumentNullException>(() => pack.openForUpdate(new SubProduct("NoSuch")));

        PackFile gone = new PackFile(Archive);
        gone.Dispose();
        // Once disposed, a PackFile throws InvalidOperationException rather than reporting failure
        // with false.
        Assert.Throws<InvalidOperationException>(() => gone.openForUpdate(prod));
      }
    }
  }
}
