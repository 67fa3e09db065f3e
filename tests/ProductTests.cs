/*
 * Checks the current product read from the installation under DENKI_ROOT. It covers names, version
 * and locations, settings written back to product.ini, import compatibility, and the CAD target
 * products with the one chosen for the product.
 */
using System;
using System.IO;
using Xunit;

namespace Ixvidex.Common.Tests
{
  public class ProductTests : HostTest
  {
    [Fact]
    public void CurrentProductDescribesTheInstalledProduct()
    {
      Product prod = Product.getCurProd();
      Assert.Equal("Schematic", prod.ProdName);
      Assert.Equal("Schematic Designer", prod.DisplayString);
      Assert.Equal("12.1 SP1", prod.DisplayVersion);
      Assert.Equal(new Version(12, 1, 0, 4), prod.ProductVersion);
      Assert.True(prod.ProgramLocation.isValid());
      Assert.True(prod.SystemDataLocation.isValid());
      Assert.True(prod.EnvDefaultsLocation.isValid());
      Assert.True(prod.SampleSymbolsLocation.isValid());
      using (RawLocator loc = new RawLocator())
      {
        Assert.True(prod.getSystemDataSubLocation(loc, "fonts"));
        Assert.True(loc.isValid());
        // A name with no matching folder yields false.
        Assert.False(prod.getSystemDataSubLocation(loc, "missing"));
      }
      Assert.True(prod.setCurProd());
      Assert.Equal(prod, Product.getCurProd());
    }

    [Fact]
    public void ProductSettingsAreKeptInTheInstallation()
    {
      Product prod = Product.getCurProd();
      Assert.Equal("envs", prod.EnvBaseDirectory);
      prod.SymbolLibraryDirectory = "shared/symbols";
      prod.DocumentDirectory = "shared/documents";
      // A fresh getCurProd sees the new value, and the value is stored in product.ini, so settings
      // are read back from the installation.
      Assert.Equal("shared/symbols", Product.getCurProd().SymbolLibraryDirectory);
      Assert.Contains("Documents=shared/documents", File.ReadAllText(Path.Combine(Root, "product.ini")));
    }

    [Fact]
    public void WithoutAnInstallationThereIsNoCurrentProduct()
    {
      Environment.SetEnvironmentVariable("DENKI_ROOT", null);
      Assert.Null(Product.getCurProd());
      // A folder that is not an installation root also gives no current product.
      Environment.SetEnvironmentVariable("DENKI_ROOT", Path.Combine(Root, "system"));
      Assert.Null(Product.getCurProd());
    }

    [Fact]
    public void CompatibilityFollowsTheProductsImportList()
    {
      Product prod = Product.getCurProd();
      // The product's own name is Identical; an empty name cannot be judged and gives
      // UnknownCompatibility.
      Assert.Equal(CompatibilityStatus.Identical, prod.getProductCompatibility("Schematic"));
      Assert.Equal(CompatibilityStatus.Compatible, prod.getProductCompatibility("SchematicViewer", CompatibilityCategory.ImportCompatibility));
      Assert.Equal(CompatibilityStatus.NotCompatible, prod.getProductCompatibility("PanelSuite"));
      Assert.Equal(CompatibilityStatus.UnknownCompatibility, prod.getProductCompatibility(""));
      Assert.True(prod.isImportCompatible("SchematicLite"));
      // The product counts as import compatible with itself.
      Assert.True(prod.isImportCompatible("Schematic"));
      Assert.False(prod.isImportCompatible("PanelSuite"));
    }

    [Fact]
    public void CadTargetProductsComeFromTheInstallation()
    {
      Assert.Equal(2, TargetProduct.count());
      TargetProduct plot = TargetProduct.open(1);
      Assert.Equal("PlotCad", plot.Name);
      Assert.Equal("7.5", plot.DisplayVersion);
      Assert.Equal("Plot CAD host", plot.Description);
      Assert.Equal("cad/plot", plot.Location);
      Assert.Equal("plot.exe", plot.FileName);
      Assert.False(plot.AllowUTF16);
      Assert.True(TargetProduct.open(0).AllowUTF16);
      // Targets are indexed from 0 to count() - 1, here 0 and 1; any index outside that gives
      // null.
      Assert.Null(TargetProduct.open(2));
      Assert.Null(TargetProduct.open(-1));

      Product prod = Product.getCurProd();
      Assert.True(prod.setTargetProduct(plot));
      TargetProduct target;
      Assert.True(prod.openTargetProduct(out target));
      Assert.Equal("PlotCad", target.Name);
      // closeTargetProduct and TargetProduct.close both release the target and set the caller's
      // variable to null.
      prod.closeTargetProduct(ref target);
      Assert.Null(target);
      TargetProduct.close(ref plot);
      Assert.Null(plot);

      // A null target clears the choice, after which openTargetProduct fails and yields null.
      Assert.True(prod.setTargetProduct(null));
      Assert.False(prod.openTargetProduct(out target));
      Assert.Null(target);
    }
  }
}
