/*
 * Exercises the EnvData lifecycle under a product: new, last and seed environments, identity and
 * timestamps, and sub-locations with their library and document folders. It also covers copying,
 * reloading, rebuilding and deleting. Tests check results on disk as well as through the object,
 * since getLastEnv rereads what an earlier call persisted. Here findDirectory gives the folder
 * holding a named file, or null when no such file is found.
 */
using System;
using System.IO;
using System.Threading;
using Xunit;

namespace Ixvidex.Common.Tests
{
  public class EnvironmentTests : HostTest
  {

    [Fact]
    public void NewLastAndSeedEnvironments()
    {
      Product prod = Product.getCurProd();
      // The last environment is the one just created, and the seed comes from the defaults folder
      // rather than from the envs tree.
      using (EnvData env = prod.newEnv(true))
      using (EnvData last = prod.getLastEnv())
      using (EnvData seed = prod.getEnvSeed())
      {
        Assert.True(env.EnvLocation.isValid());
        Assert.True(File.Exists(Path.Combine(env.findDirectory("settings.ini"), "settings.ini")));
        Assert.StartsWith(Path.Combine(Root, "envs"), env.findDirectory("settings.ini"));
        Assert.Equal(env.EnvHandle, last.EnvHandle);
        Assert.True(last.isProductOf(prod));
        Assert.Equal(Path.Combine(Root, "defaults"), seed.findDirectory("settings.ini"));
        Assert.Equal("Schematic", seed.ProdName);
      }
      using (EnvData plain = prod.newEnv())
        Assert.False(plain.UserDefaultsLocation.isValid());
    }

    [Fact]
    public void WithoutAnEnvironmentBaseNoEnvironmentIsMade()
    {
      Product prod = Product.getCurProd();
      prod.EnvBaseDirectory = "";
      Assert.Null(prod.newEnv());
      Assert.Null(prod.getLastEnv());
      File.WriteAllText(Path.Combine(Root, "blocked"), "");
      // A base that names a file instead of a folder also yields no environment.
      prod.EnvBaseDirectory = "blocked";
      Assert.Null(prod.newEnv());
    }

    [Fact]
    public void AnEmptyEnvironmentFailsUntilFilled()
    {
      using (EnvData env = new EnvData())
      {
        // A default-constructed environment throws for EnvHandle, while the other members checked
        // here report absence with null or false.
        Assert.Throws<InvalidOperationException>(() => env.EnvHandle);
        Assert.Null(env.EnvLocation);
        Assert.False(env.rebuildProfile());
        Assert.False(env.reloadEnv());
        Assert.Null(env.call("launch.sh"));
      }
      EnvData gone = Product.getCurProd().newEnv();
      gone.Dispose();
      Assert.Throws<InvalidOperationException>(() => gone.EnvHandle);
      // Once disposed, reloadEnv throws as well, instead of returning false as it does for the
      // empty one.
      Assert.Throws<InvalidOperationException>(() => gone.reloadEnv());
    }

    [Fact]
    public void IdentityOwnerTimesAndUpdateMarker()
    {
      Product prod = Product.getCurProd();
      using (EnvData env = prod.newEnv())
      {
        string handle = env.EnvHandle;
        Assert.True(env.isEnvHandle(handle));
        Assert.False(env.isEnvHandle(handle + "x"));
        Assert.Equal(Environment.UserName, env.CUser);
        Assert.Equal(Environment.UserDomainName, env.CDomain);
        Assert.StartsWith("S-1-22-1-", env.CUserSid.Value);
        Assert.Equal(prod.ProductVersion, env.EnvVersion);
        Assert.Equal("Schematic", env.ProductKey);
        Assert.Equal("Schematic Designer 12.1 SP1", env.ProfileName);
        Assert.Equal(new Version(12, 1, 0, 4), env.Version);
        Assert.Equal("12.1 SP1", env.DisplayVersion);
        Assert.False(env.EnvUpdated);
        DateTime created = env.CTime;
        // The pause makes the update time measurably later than the creation time checked below.
        Thread.Sleep(20);

        env.EnvDescription = "Line 3 cabinets";
        Assert.True(env.EnvUpdated);
        Assert.True(env.UTime > created);
        Assert.Equal(created, env.CTime);
        // Resetting clears the updated flag. The description, SID and update time still reach the
        // reloaded last environment.
        env.resetUpdateMarker();
        Assert.False(env.EnvUpdated);

        using (EnvData again = prod.getLastEnv())
        {
          Assert.Equal("Line 3 cabinets", again.EnvDescription);
          Assert.Equal(env.CUserSid, again.CUserSid);
          Assert.Equal(env.UTime, again.UTime);
        }
      }
    }

    [Fact]
    public void FoldersSubLocationsAndDirectories()
    {
      Product prod = Product.getCurProd();
      using (EnvData env = prod.newEnv())
      {
        // A sub-location does not exist until it is requested with the create flag, so both the
        // indexer and the plain getter return null before that.
        Assert.Null(env["work"]);
        Assert.Null(env.getEnvSubLocation("work"));
        Assert.True(env.getEnvSubLocation("work", true).isValid());
        Assert.True(env["work"].isValid());
        using (RawLocator loc = new RawLocator())
        {
          Assert.True(env.getEnvSubLocation(loc, "work"));
          Assert.False(env.getEnvSubLocation(loc, "other"));
        }
        Assert.True(env.UserDataLocation.isValid());
        // Per-user data lives in users/CUser under the environment folder, which exists once the
        // location has been read.
        Assert.True(Directory.Exists(Path.Combine(env.findDirectory("env.ini"), "users", env.CUser)));

        Assert.Equal("", env.getEnvSymbolLibraryDirectory());
        Assert.False(env.SymbolLibraryLocation.isValid());
        // Setting the folder with the flag fills it, here with relay.sym. Unsetting detaches the
        // folder but leaves it on disk, and a second unset reports false.
        Assert.True(env.setEnvSymbolLibraryDirectory("symbols", true));
        string symbols = env.getEnvSymbolLibraryDirectory();
        Assert.True(File.Exists(Path.Combine(symbols, "relay.sym")));
        Assert.True(env.SymbolLibraryLocation.isValid());
        Assert.True(env.unsetEnvSymbolLibraryDirectory());
        Assert.True(Directory.Exists(symbols));
        Assert.Equal("", env.getEnvSymbolLibraryDirectory());
        Assert.False(env.unsetEnvSymbolLibraryDirectory());

        // Without the flag, the document folder is set but left empty. Setting it again with the
        // flag copies panel.dwg in, and unsetting with the flag deletes the folder.
        Assert.True(env.setEnvDocumentDirectory("drawings"));
        string drawings = env.getEnvDocumentDirectory();
        Assert.False(File.Exists(Path.Combine(drawings, "panel.dwg")));
        Assert.True(env.setEnvDocumentDirectory("drawings", true));
        Assert.True(File.Exists(Path.Combine(drawings, "panel.dwg")));
        Assert.True(env.DocumentLocation.isValid());
        Assert.True(env.unsetEnvDocumentDirectory(true));
        Assert.False(Directory.Exists(drawings));
      }
    }

    [Fact]
    public void CopyDeleteReloadAndRebuild()
    {
      Product prod = Product.getCurProd();
      using (EnvData from = prod.newEnv())
      using (EnvData to = prod.newEnv())
      {
        from.EnvDescription = "template";
        from.getEnvSubLocation("work", true);
        File.WriteAllText(Path.Combine(from.findDirectory("env.ini"), "work", "a.txt"), "a");
        File.WriteAllText(Path.Combine(to.findDirectory("env.ini"), "old.txt"), "old");
        // Copying brings over the description and sub-locations but keeps the target's own handle.
        // Without the flag, files already in the target, such as old.txt, survive; with it they
        // are removed.
        Assert.True(to.copyEnvFrom(from));
        Assert.Equal("template", to.EnvDescription);
        Assert.NotEqual(from.EnvHandle, to.EnvHandle);
        Assert.NotNull(to["work"]);
        Assert.NotNull(to.findDirectory("old.txt"));
        Assert.True(to.copyEnvFrom(from, true));
        Assert.Null(to.findDirectory("old.txt"));
        Assert.Throws<ArgumentNullException>(() => to.copyEnvFrom(null));

        string folder = to.findDirectory("env.ini");
        // The file is edited behind the object's back, so EnvDescription keeps its cached value
        // until reloadEnv rereads env.ini.
        File.WriteAllText(Path.Combine(folder, "env.ini"), File.ReadAllText(Path.Combine(folder, "env.ini")).Replace("Description=template", "Description=edited"));
        Assert.Equal("template", to.EnvDescription);
        Assert.True(to.reloadEnv());
        Assert.Equal("edited", to.EnvDescription);
        File.Delete(Path.Combine(folder, "env.ini"));
        // With env.ini deleted, rebuildProfile restores what reloadEnv needs, so the reload
        // succeeds.
        Assert.True(to.rebuildProfile());
        Assert.True(to.reloadEnv());

        // deleteEnv without the flag removes the environment but keeps its folder; with the flag,
        // the folder goes too.
        Assert.True(to.deleteEnv());
        Assert.False(to.reloadEnv());
        Assert.True(Directory.Exists(folder));
        string fromFolder = from.findDirectory("env.ini");
        Assert.True(from.deleteEnv(true));
        Assert.False(Directory.Exists(fromFolder));
      }
    }
  }
}
