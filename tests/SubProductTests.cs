/*
 * Checks installed sub-products: their details and priority for a product, joining and retiring
 * from an environment, their document folder, and how one that is not installed behaves.
 */
using System;
using System.IO;
using Xunit;

namespace Ixvidex.Common.Tests
{
  public class SubProductTests : HostTest
  {
    [Fact]
    public void SubProductsJoinAndLeaveAnEnvironment()
    {
      Product prod = Product.getCurProd();
      SubProduct harness = new SubProduct("Harness");
      Assert.Equal("Harness", harness.ProdName);
      Assert.Equal("3.2", harness.DisplayVersion);
      Assert.True(harness.SampleDataLocation.isValid());
      Assert.Equal(ProductPriority.Recomended, harness.getPriority(prod));
      Assert.Equal(ProductPriority.NotApplicable, new SubProduct("Panel").getPriority(prod));

      using (EnvData env = prod.newEnv())
      {
        // hasInstalledSubProduct asks whether it is installed; hasSubProduct asks whether it was
        // added to this environment.
        Assert.True(env.hasInstalledSubProduct("Harness"));
        Assert.False(env.hasInstalledSubProduct("Cabling"));
        Assert.False(env.hasSubProduct(harness));
        Assert.True(harness.appendEnv(env));
        Assert.True(env.hasSubProduct(harness));
        // Names match without regard to case.
        Assert.True(env.hasSubProduct("harness"));
        Assert.False(env.hasSubProduct("Panel"));
        // The addition is stored, since a freshly fetched last environment also reports it.
        using (EnvData again = prod.getLastEnv())
          Assert.True(again.hasSubProduct("Harness"));
        Assert.True(env.retireSubProduct("Harness"));
        Assert.False(env.hasSubProduct(harness));
        // Retiring a sub-product no longer in the environment returns false.
        Assert.False(env.retireSubProduct(harness));
      }
    }

    [Fact]
    public void DocumentDirectoryJoinsTheProductsDocuments()
    {
      Product prod = Product.getCurProd();
      SubProduct harness = new SubProduct("Harness");
      Assert.Equal("harness", harness.DocumentSubDirectory);
      Assert.Equal(Path.Combine(Root, "documents", "harness"), harness.getDocumentDirectory(prod));
      harness.DocumentSubDirectory = "looms";
      // The new subfolder is stored, as a fresh SubProduct with the same name reads it back.
      Assert.Equal(Path.Combine(Root, "documents", "looms"), new SubProduct("Harness").getDocumentDirectory(prod));
    }

    [Fact]
    public void AnUninstalledSubProductHasNoHandle()
    {
      SubProduct none = new SubProduct("Cabling");
      // A sub-product that is not installed has a zero handle, so its properties throw and
      // environments reject it as null.
      Assert.Equal(IntPtr.Zero, none.UnmanagedObject);
      Assert.Throws<InvalidOperationException>(() => none.ProdName);
      using (EnvData env = Product.getCurProd().newEnv())
        Assert.Throws<ArgumentNullException>(() => env.hasSubProduct(none));
    }
  }
}
