/*
 * Checks a TargetProfile taken from LastData. It follows the last environment created, shares that
 * environment's settings and lock, and cannot be set to a profile whose environment belongs to
 * another product.
 */
using System;
using System.IO;
using Xunit;

namespace Ixvidex.Common.Tests
{
  public class ProfileTests : HostTest
  {
    [Fact]
    public void ProfileLocksFindsFilesAndKnowsItsWait()
    {
      Product prod = Product.getCurProd();
      using (EnvData env = prod.newEnv(true))
      using (LastData last = new LastData(prod))
      using (TargetProfile profile = last.Profile)
      {
        Assert.Equal("Schematic", profile.ProductKey);
        Assert.Equal("Schematic Designer 12.1 SP1", profile.ProfileName);
        Assert.Equal(1500u, profile.getWaitToRunTimeout());
        // findDirectory returns the folder holding the given relative file, looking in the
        // environment's defaults and the system folder, or null if none holds it.
        Assert.Equal(Path.Combine(env.findDirectory("env.ini"), "defaults"), profile.findDirectory("settings.ini"));
        Assert.Equal(Path.Combine(Root, "system"), profile.findDirectory("fonts" + Path.DirectorySeparatorChar + "fonts.txt"));
        Assert.Null(profile.findDirectory("nowhere.txt"));
        profile.EnvDescription = "from the profile";
        // A description set through the profile is seen by the environment after reloading, so
        // both edit the same environment data.
        Assert.True(env.reloadEnv());
        Assert.Equal("from the profile", env.EnvDescription);

        Assert.True(env.@lock());
        // Profile and environment share one lock, so while the environment holds it the profile's
        // attempt fails after waiting 50.
        Assert.False(profile.@lock(50));
        Assert.True(env.unlock());
        // Unlocking a lock that is not held returns false.
        Assert.False(env.unlock());
        Assert.True(profile.@lock(0));
        Assert.False(env.@lock(0));
        Assert.True(profile.unlock());
      }
    }

    [Fact]
    public void LastDataProfileChoosesTheLastEnvironment()
    {
      Product prod = Product.getCurProd();
      using (LastData last = new LastData(prod))
      {
        // With no environment there is no profile to return.
        Assert.Throws<InvalidOperationException>(() => last.Profile);
        using (EnvData first = prod.newEnv())
        {
          TargetProfile firstProfile = last.Profile;
          using (EnvData second = prod.newEnv())
          {
            Assert.Equal(second.EnvHandle, prod.getLastEnv().EnvHandle);
            // Assigning a profile makes its environment the product's last environment again.
            last.Profile = firstProfile;
            Assert.Equal(first.EnvHandle, prod.getLastEnv().EnvHandle);
          }
        }
      }
      using (LastData machine = new LastData())
        Assert.Throws<InvalidOperationException>(() => machine.Profile);
    }

    [Fact]
    public void AnotherProductsProfileIsRefused()
    {
      Product prod = Product.getCurProd();
      string archive = Path.Combine(Root, "lite.zip");
      using (EnvData env = prod.newEnv())
      {
        string ini = Path.Combine(env.findDirectory("env.ini"), "env.ini");
        File.WriteAllText(ini, File.ReadAllText(ini).Replace("Product=Schematic", "Product=SchematicLite"));
        Assert.True(env.reloadEnv());
        using (PackFile pack = new PackFile(archive))
        {
          Assert.True(pack.openForUpdate(prod));
          Assert.True(env.packin(pack));
          // With the product line in env.ini changed and reloaded, the environment no longer
          // belongs to this product, so assigning its profile is refused.
          Assert.False(env.isProductOf(prod));
        }
        using (LastData last = new LastData(prod))
        using (TargetProfile lite = last.Profile)
          Assert.Throws<ArgumentException>(() => last.Profile = lite);
      }
    }
  }
}
