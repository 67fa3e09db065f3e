/*
 * Checks that licence requests fail: a named feature gives Fail, converts to false and leaves a
 * nonzero last error, an empty name gives UnknownAppName, and release also fails.
 */
using System;
using Xunit;

namespace Ixvidex.Common.Tests
{
  public class LicenceTests : HostTest
  {
    [Fact]
    public void TheLicenceServerRefusesEveryFeature()
    {
      LicenseResult result = LicenseManager.get("Schematic.Pro", new Version(12, 0));
      Assert.Equal(LicenseStatus.Fail, result.Status);
      Assert.False(result);
      Assert.True(!result);
      Assert.NotEqual(0u, LicenseManager.lastError());
      Assert.Equal(LicenseStatus.UnknownAppName, LicenseManager.get("").Status);
      Assert.Equal(LicenseStatus.Fail, LicenseManager.release("Schematic.Pro"));
    }
  }
}
