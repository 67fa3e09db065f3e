/*
 * Checks that locators copy a path by value, and that a disposed locator reads as null and refuses
 * further changes.
 */
using System;
using Xunit;

namespace Ixvidex.Common.Tests
{
  public class LocatorTests : HostTest
  {
    [Fact]
    public void LocatorsHoldAndCopyAPath()
    {
      Product prod = Product.getCurProd();
      using (RawLocator program = prod.ProgramLocation)
      using (RawLocator copy = new RawLocator())
      using (EnvLocator user = new EnvLocator())
      {
        Assert.True(copy.isNull());
        Assert.False(copy.isValid());
        Assert.Same(copy, copy.op_Assign(program));
        Assert.False(copy.isNull());
        Assert.True(copy.isValid());
        // Clearing the source leaves the copy valid, so op_Assign copies the path rather than
        // sharing it.
        program.setNull();
        Assert.True(program.isNull());
        Assert.True(copy.isValid());
        Assert.True(user.isNull());
        using (EnvData env = prod.newEnv())
          Assert.True(env.getUserDataLocation(user));
        Assert.True(user.isValid());
      }
    }

    [Fact]
    public void ADisposedLocatorIsNullAndCannotBeReset()
    {
      RawLocator loc = Product.getCurProd().ProgramLocation;
      loc.Dispose();
      Assert.True(loc.isNull());
      Assert.False(loc.isValid());
      Assert.Throws<InvalidOperationException>(() => loc.setNull());
      Assert.Throws<InvalidOperationException>(() => loc.op_Assign(new RawLocator()));
      using (RawLocator other = new RawLocator())
        Assert.Throws<ArgumentNullException>(() => other.op_Assign(loc));
    }
  }
}
