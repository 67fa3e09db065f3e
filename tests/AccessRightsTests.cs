/*
 * Checks how access-rights tables move between a managed AccessRights object and an environment.
 * Assigning copies the table in, and reading copies it out. The stored copy persists, so a freshly
 * loaded last environment sees it too. The second test shows a denied GeneralSettings entry in the
 * effective rights blocking later assignments.
 */
using System;
using Xunit;

namespace Ixvidex.Common.Tests
{
  public class AccessRightsTests : HostTest
  {
    [Fact]
    public void RightsTablesAreCopiedInAndOut()
    {
      using (EnvData env = Product.getCurProd().newEnv())
      {
        AccessRights rights = new AccessRights();
        Assert.Equal(Environment.UserName, rights.Owner);
        Assert.Equal(AccessRights.Value.IsNotSpecified, rights[AccessRights.Name.LayerMaint]);
        Assert.False(env.AccessControlled);

        rights[AccessRights.Name.LayerMaint] = AccessRights.Value.IsAllowed;
        rights[AccessRights.Name.BomDbMaint] = AccessRights.Value.IsDenied;
        env.EngineersAccessRights = rights;
        // Changing the local object after assigning it must not reach the environment, so the
        // read-back below still shows LayerMaint as allowed.
        rights[AccessRights.Name.LayerMaint] = AccessRights.Value.IsDenied;
        Assert.True(env.AccessControlled);

        AccessRights engineers = env.EngineersAccessRights;
        Assert.Equal(AccessRights.Value.IsAllowed, engineers[AccessRights.Name.LayerMaint]);
        Assert.True(engineers.isAllowed(AccessRights.Name.LayerMaint));
        Assert.True(engineers.isDenied(AccessRights.Name.BomDbMaint));
        Assert.True(engineers.isSpecified(AccessRights.Name.BomDbMaint));
        Assert.False(engineers.isSpecified(AccessRights.Name.GateMaint));
        // The owner read back is the environment's creating user and domain, not whatever the
        // local object held.
        Assert.Equal(env.CUser, engineers.Owner);
        Assert.Equal(env.CDomain, engineers.OwnerDomain);
        Assert.Equal(AccessRights.Value.IsNotSpecified, env.OperatorsAccessRights[AccessRights.Name.LayerMaint]);
        using (EnvData again = Product.getCurProd().getLastEnv())
          Assert.True(again.EngineersAccessRights.isDenied(AccessRights.Name.BomDbMaint));
      }
    }

    [Fact]
    public void DeniedGeneralSettingsRefuseFurtherChanges()
    {
      using (EnvData env = Product.getCurProd().newEnv())
      {
        AccessRights effective = new AccessRights();
        effective[AccessRights.Name.GeneralSettings] = AccessRights.Value.IsDenied;
        env.EffectiveAccessRights = effective;
        Assert.True(env.EffectiveAccessRights.isDenied(AccessRights.Name.GeneralSettings));

        AccessRights operators = new AccessRights();
        operators[AccessRights.Name.GateMaint] = AccessRights.Value.IsAllowed;
        // With GeneralSettings denied, the assignment throws. The rejected object keeps no
        // unmanaged table, and the effective rights alone leave AccessControlled false.
        Assert.Throws<UnauthorizedAccessException>(() => env.OperatorsAccessRights = operators);
        Assert.Equal(IntPtr.Zero, operators.UnmanagedObject);
        Assert.False(env.AccessControlled);
      }
    }
  }
}
