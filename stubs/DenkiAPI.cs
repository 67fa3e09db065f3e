// STAND-IN for the host's native environment layer: the entry points that part 001's
// Product_Private.cs calls as DenkiAPI.*. Each forwards in one line to the Module1 body that
// serves the same native function (see Native.cs for the model behind them).
static unsafe class DenkiAPI
{
  internal static DenkiProduct* Product_getCurProd() => Module1.getCurProd();
  internal static bool ProductCore_isValid(DenkiProductCore* core) => Module1.isValid(core);
  internal static char* ProductCore_getProdName(DenkiProductCore* core) => Module1.getProdName(core);
  internal static char* ProductCore_getDisplayString(DenkiProductCore* core) => Module1.getDisplayString(core);
  internal static char* ProductCore_getDisplayVersion(DenkiProductCore* core) => Module1.getDisplayVersion(core);
  internal static char* ProductCore_getProductVersion(DenkiProductCore* core) => Module1.getProductVersion(core);
  internal static bool ProductCore_getProgramLocation(DenkiProductCore* core, DenkiRawLocator* loc) => Module1.getProgramLocation(core, loc);
  internal static bool ProductCore_getSystemDataLocation(DenkiProductCore* core, DenkiRawLocator* loc) => Module1.getSystemDataLocation(core, loc);
  internal static bool ProductCore_getEnvDefaultsLocation(DenkiProductCore* core, DenkiRawLocator* loc) => Module1.getEnvDefaultsLocation(core, loc);
  internal static bool ProductCore_getSampleSymbolsLocation(DenkiProductCore* core, DenkiRawLocator* loc) => Module1.getSampleSymbolsLocation(core, loc);
  internal static bool ProductCore_getSampleDrawingsLocation(DenkiProductCore* core, DenkiRawLocator* loc) => Module1.getSampleDrawingsLocation(core, loc);
  internal static bool ProductCore_getSystemDataSubLocation(DenkiProductCore* core, DenkiRawLocator* loc, string SubDir) => Module1.getSystemDataSubLocation(core, loc, SubDir);

  internal static bool Product_newEnv(DenkiProduct* prod, DenkiEnvironment* env, bool CopyDefaults) => Module1.newEnv(prod, env, CopyDefaults);
  internal static bool Product_getLastEnv(DenkiProduct* prod, DenkiEnvironment* env) => Module1.getLastEnv(prod, env);
  internal static bool Product_getEnvSeed(DenkiProduct* prod, DenkiEnvironment* env) => Module1.getEnvSeed(prod, env);
  internal static bool Product_setCurProd(DenkiProduct* prod) => Module1.setCurProd(prod);
  internal static bool Product_setTargetProduct(DenkiProduct* prod, DenkiCADProduct* target) => Module1.setTargetProduct(prod, target);
  internal static DenkiCADProduct* Product_openTargetProduct(DenkiProduct* prod) => Module1.openTargetProduct(prod);
  internal static char* Product_getEnvBaseDirectory(DenkiProduct* prod) => Module1.getEnvBaseDirectory(prod);
  internal static void Product_setEnvBaseDirectory(DenkiProduct* prod, string Dir) => Module1.setEnvBaseDirectory(prod, Dir);
  internal static char* Product_getSymbolLibraryDirectory(DenkiProduct* prod) => Module1.getSymbolLibraryDirectory(prod);
  internal static void Product_setSymbolLibraryDirectory(DenkiProduct* prod, string Dir) => Module1.setSymbolLibraryDirectory(prod, Dir);
  internal static char* Product_getDocumentDirectory(DenkiProduct* prod) => Module1.getDocumentDirectory(prod);
  internal static void Product_setDocumentDirectory(DenkiProduct* prod, string Dir) => Module1.setDocumentDirectory(prod, Dir);
  internal static int Product_getProductCompatibility(DenkiProduct* prod, string ProdName, int Cat) => Module1.getProductCompatibility(prod, ProdName, Cat);
  internal static bool Product_isImportCompatible(DenkiProduct* prod, string ProdName) => Module1.isImportCompatible(prod, ProdName);

  internal static DenkiSubProduct* SubProduct_getSubProduct(string ProdName) => Module1.getSubProduct(ProdName);
  internal static bool SubProduct_getSampleDataLocation(DenkiSubProduct* sub, DenkiRawLocator* loc) => Module1.getSampleDataLocation(sub, loc);
  internal static bool SubProduct_appendEnv(DenkiSubProduct* sub, DenkiEnvironment* env) => Module1.appendEnv(sub, env);
  internal static int SubProduct_getPriority(DenkiSubProduct* sub, DenkiProduct* prod) => Module1.getPriority(sub, prod);
  internal static char* SubProduct_getDocumentDirectory(DenkiSubProduct* sub, DenkiProduct* prod) => Module1.getSubProductDocumentDirectory(sub, prod);
  internal static char* SubProduct_getDocumentSubDirectory(DenkiSubProduct* sub) => Module1.getDocumentSubDirectory(sub);
  internal static void SubProduct_setDocumentSubDirectory(DenkiSubProduct* sub, string Dir) => Module1.setDocumentSubDirectory(sub, Dir);

  internal static void Profile_Release(DenkiProfile* profile) => Module1.delete(profile);
  internal static char* Profile_getProductKey(DenkiProfile* profile) => Module1.getProductKey(profile);
  internal static char* Profile_getProfileName(DenkiProfile* profile) => Module1.getProfileName(profile);
  internal static DenkiVersion* Profile_getVersion(DenkiProfile* profile) => Module1.getVersion(profile);
  internal static char* Version_getExternalVersion(DenkiVersion* version) => Module1.getExternalVersion(version);
  internal static char* Version_getDisplayVersion(DenkiVersion* version) => Module1.getDisplayVersion(version);
  internal static bool Profile_lock(DenkiProfile* profile, uint msec) => Module1.lockProfile(profile, msec);
  internal static bool Profile_unlock(DenkiProfile* profile) => Module1.unlockProfile(profile);
  internal static uint Profile_getWaitToRunTimeout(DenkiProfile* profile) => Module1.getWaitToRunTimeout(profile);
  internal static char* Profile_getEnvDescription(DenkiProfile* profile) => Module1.getEnvDescription(profile);
  internal static void Profile_setEnvDescription(DenkiProfile* profile, string Description) => Module1.setEnvDescription(profile, Description);
  internal static char* Profile_findDirectory(DenkiProfile* profile, string SearchFile) => Module1.findDirectory(profile, SearchFile);
  internal static bool Profile_run(DenkiProfile* profile, string CmdOption, bool Suspended, int CmdShow, string CurDir, _PROCESS_INFORMATION* pi) => Module1.run(profile, CmdOption, Suspended, CmdShow, CurDir, pi);

  internal static DenkiAccessRights* AccessRights_Create() => Module1.DefaultAccessRights((DenkiAccessRights*)Module1.@new(8uL));
  internal static void AccessRights_Release(DenkiAccessRights* rights) => Module1.delete(rights);
  internal static char* AccessRights_getOwner(DenkiAccessRights* rights) => Module1.getOwner(rights);
  internal static char* AccessRights_getOwnerDomain(DenkiAccessRights* rights) => Module1.getOwnerDomain(rights);
  internal static DenkiAccessRights.Value AccessRights_getRight(DenkiAccessRights* rights, DenkiAccessRights.Name name) => Module1.getRight(rights, name);
  internal static void AccessRights_setRight(DenkiAccessRights* rights, DenkiAccessRights.Name name, DenkiAccessRights.Value value) => Module1.setRight(rights, name, value);
  internal static bool AccessRights_isDenied(DenkiAccessRights* rights, DenkiAccessRights.Name name) => Module1.isDenied(rights, name);
  internal static bool AccessRights_isSpecified(DenkiAccessRights* rights, DenkiAccessRights.Name name) => Module1.isSpecified(rights, name);
  internal static bool AccessRights_isAllowed(DenkiAccessRights* rights, DenkiAccessRights.Name name) => Module1.isAllowed(rights, name);

  internal static DenkiPackFile* PackFile_Create(string FileName) => Module1.CreatePackFile((DenkiPackFile*)Module1.@new(8uL), FileName);
  internal static void PackFile_Release(DenkiPackFile* pack) => Module1.delete(pack);
  internal static bool Product_Package_openForUpdate(DenkiPackFile* pack, DenkiProductCore* prod) => Module1.openForUpdate(pack, prod);
  internal static void Product_Package_close(DenkiPackFile* pack) => Module1.close(pack);
}
