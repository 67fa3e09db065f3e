using System;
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
      Assert.Equal(new Version(12, 1, 0, 4), prod.ProductVersion);
      Assert.True(prod.ProgramLocation.isValid());
    }
  }
}
