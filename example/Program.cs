/*
 * Runs through the product, target CAD, environment, sub-product, access-rights, archive, profile,
 * last-data and licence calls in one pass, printing one labelled line per step. It exits with 1
 * when there is no current product and with 0 otherwise. The environment created in the middle
 * block is the state shared by the description, sub-product, rights, archive and launch steps. It
 * is disposed when that block ends, before the last-data and licence steps.
 */
using System;
using System.IO;
using Ixvidex.Common;

// Walks the public API on the host root that DENKI_ROOT names (a fresh copy of stubs/root).
static class Program
{
  static int Main()
  {
    Product prod = Product.getCurProd();
    // Every later step needs a product, so without one the run stops here with exit code 1.
    if (prod == null)
    {
      Console.WriteLine("no current product: set DENKI_ROOT to a copy of stubs/root");
      return 1;
    }
    Console.WriteLine($"product      {prod.ProdName} ({prod.DisplayString} {prod.DisplayVersion}, {prod.ProductVersion})");
    Console.WriteLine($"imports      SchematicLite: {prod.getProductCompatibility("SchematicLite")}, Other: {prod.getProductCompatibility("Other")}");
    for (int i = 0; i < TargetProduct.count(); i++)
    {
      TargetProduct cad = TargetProduct.open(i);
      Console.WriteLine($"CAD {i}        {cad.Name} {cad.DisplayVersion} at {cad.Location}");
    }

    using (EnvData env = prod.newEnv(true))
    {
      env.EnvDescription = "Example environment";
      Console.WriteLine($"environment  {env.EnvHandle} of {env.CUser} ({env.CUserSid}), \"{env.EnvDescription}\", updated {env.EnvUpdated}");
      Console.WriteLine($"settings     {env.findDirectory("settings.ini")}");
      SubProduct harness = new SubProduct("Harness");
      // The append comes before the print, so hasSubProduct reports on the environment as it is
      // after the append.
      harness.appendEnv(env);
      Console.WriteLine($"sub-product  {harness.ProdName}: {harness.getPriority(prod)}, in environment {env.hasSubProduct("Harness")}");

      AccessRights rights = new AccessRights();
      rights[AccessRights.Name.LayerMaint] = AccessRights.Value.IsDenied;
      // The rights are built on a local object and assigned as a whole. The print reads them back
      // through the environment, so it shows what the environment holds after the assignment.
      env.OperatorsAccessRights = rights;
      Console.WriteLine($"rights       operators LayerMaint {env.OperatorsAccessRights[AccessRights.Name.LayerMaint]}, controlled {env.AccessControlled}");

      string archive = Path.Combine(Path.GetTempPath(), env.EnvHandle + ".zip");
      using (PackFile pack = new PackFile(archive))
      {
        // The pack is opened for the product before packin writes the environment into it, and it
        // is closed before the using block disposes it.
        pack.openForUpdate(prod);
        Console.WriteLine($"archive      packin {env.packin(pack)} into {archive}");
        pack.close();
      }
      // The archive file is removed only after the pack has been disposed.
      File.Delete(archive);

      Console.WriteLine($"profile lock {env.@lock(0)}, unlock {env.unlock()}, wait to run {env.getWaitToRunTimeout()} ms");
      ProcessInformation pi = env.call("launch.sh", "from the example");
      // When pi is null, the null-conditional yields a null id, which prints as an empty value.
      Console.WriteLine($"launch       process {pi?.Process.Id}");
    }

    using (LastData last = new LastData(prod))
    {
      // The counter is read, raised by one and written back, so the print shows one more than the
      // value read.
      last.set_Int32("runs", last.get_Int32("runs") + 1);
      Console.WriteLine($"last data    runs {last.get_Int32("runs")}, profile {last.Profile.ProfileName}");
    }

    LicenseResult licence = LicenseManager.get("Schematic.Pro");
    Console.WriteLine($"licence      {licence.Status} (error {LicenseManager.lastError()})");
    return 0;
  }
}
