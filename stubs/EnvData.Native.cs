// STAND-IN for the host's native layer: the static entry points that part 002's EnvData.cs calls
// on EnvData itself. Each forwards in one line to the Module1 body that serves the same native
// function (see Native.cs). Part 001 does not compile this file.
namespace Ixvidex.Common
{
  public unsafe partial class EnvData
  {
    internal static DenkiEnvironment* construct(DenkiEnvironment* mem) => Module1.constructEnvironment(mem);
    internal static void destruct(DenkiEnvironment* env) => Module1.deleteEnvironment(env, 0u);
    internal static void free(DenkiEnvironment* env) => Module1.delete(env);
    internal static bool copyEnvFrom(DenkiEnvironment* env, DenkiEnvironment* from, bool ClearAll) => Module1.copyEnvFrom(env, from, ClearAll);
    internal static bool deleteEnv(DenkiEnvironment* env, bool EraseAllFiles) => Module1.deleteEnv(env, EraseAllFiles);
    internal static bool updateEnv(DenkiEnvironment* env, DenkiPackFile* pack) => Module1.updateEnv(env, pack);
    internal static bool reloadEnv(DenkiEnvironment* env, int reserved) => Module1.reloadEnv(env, reserved);
    internal static bool packin(DenkiEnvironment* env, DenkiPackFile* pack, bool ClearAll) => Module1.packin(env, pack, ClearAll);
    internal static bool packout(DenkiEnvironment* env, DenkiPackFile* pack) => Module1.packout(env, pack);
    internal static char* getprodname(DenkiEnvironment* env) => Module1.getProdName((DenkiProductCore*)env);
    internal static char* getdisplay(DenkiEnvironment* env) => Module1.getDisplayString((DenkiProductCore*)env);
    internal static char* getProductVersion(DenkiEnvironment* env) => Module1.getProductVersion((DenkiProductCore*)env);
    internal static bool getProgramLocation(DenkiEnvironment* env, DenkiRawLocator* loc) => Module1.getProgramLocation((DenkiProductCore*)env, loc);
    internal static bool getSystemDataLocation(DenkiEnvironment* env, DenkiRawLocator* loc) => Module1.getSystemDataLocation((DenkiProductCore*)env, loc);
    internal static bool getEnvDefaultsLocation(DenkiEnvironment* env, DenkiRawLocator* loc) => Module1.getEnvDefaultsLocation((DenkiProductCore*)env, loc);
    internal static bool getSampleSymbolsLocation(DenkiEnvironment* env, DenkiRawLocator* loc) => Module1.getSampleSymbolsLocation((DenkiProductCore*)env, loc);
    internal static bool getSampleDrawingsLocation(DenkiEnvironment* env, DenkiRawLocator* loc) => Module1.getSampleDrawingsLocation((DenkiProductCore*)env, loc);
    internal static bool getSystemDataSubLocation(DenkiEnvironment* env, DenkiRawLocator* loc, string SubDir) => Module1.getSystemDataSubLocation((DenkiProductCore*)env, loc, SubDir);
    internal static bool setTargetProduct(DenkiProduct* prod, DenkiCADProduct* target) => Module1.setTargetProduct(prod, target);
    internal static bool setCurProd(DenkiProduct* prod) => Module1.setCurProd(prod);
    internal static bool getEnvSeed(DenkiProduct* prod, DenkiEnvironment* env) => Module1.getEnvSeed(prod, env);
    internal static char* getEnvBaseDirectory(DenkiEnvironment* env) => Module1.getEnvBaseDirectory((DenkiProduct*)env);
    internal static void setEnvBaseDirectory(DenkiEnvironment* env, string Dir) => Module1.setEnvBaseDirectory((DenkiProduct*)env, Dir);
    internal static char* getSymbolLibraryDirectory(DenkiEnvironment* env) => Module1.getSymbolLibraryDirectory((DenkiProduct*)env);
    internal static void setSymbolLibraryDirectory(DenkiEnvironment* env, string Dir) => Module1.setSymbolLibraryDirectory((DenkiProduct*)env, Dir);
    internal static char* getDocumentDirectory(DenkiEnvironment* env) => Module1.getDocumentDirectory((DenkiProduct*)env);
    internal static void setDocumentDirectory(DenkiEnvironment* env, string Dir) => Module1.setDocumentDirectory((DenkiProduct*)env, Dir);
    internal static DenkiCADProduct* openTargetProduct(DenkiEnvironment* env) => Module1.openTargetProduct((DenkiProduct*)env);
    internal static int getProductCompatibility(DenkiEnvironment* env, string ProdName, int Cat) => Module1.getProductCompatibility((DenkiProduct*)env, ProdName, Cat);
    internal static bool isImportCompatible(DenkiEnvironment* env, string ProdName) => Module1.isImportCompatible((DenkiProduct*)env, ProdName);
    internal static char* getProductKey(DenkiEnvironment* env) => Module1.getProductKey((DenkiProfile*)((byte*)env + 4));
    internal static char* getProfileName(DenkiEnvironment* env) => Module1.getProfileName((DenkiProfile*)((byte*)env + 4));
    internal static DenkiVersion* getVersion(DenkiEnvironment* env) => Module1.getVersion((DenkiProfile*)((byte*)env + 4));
    internal static char* getExternalVersion(DenkiVersion* version) => Module1.getExternalVersion(version);
    internal static char* getDisplayVersion(DenkiVersion* version) => Module1.getDisplayVersion(version);
    internal static bool lockProfile(DenkiEnvironment* env, uint msec) => Module1.lockProfile((DenkiProfile*)((byte*)env + 4), msec);
    internal static bool unlockProfile(DenkiEnvironment* env) => Module1.unlockProfile((DenkiProfile*)((byte*)env + 4));
    internal static uint getWaitToRunTimeout(DenkiEnvironment* env) => Module1.getWaitToRunTimeout((DenkiProfile*)((byte*)env + 4));
    internal static char* getEnvDescription(DenkiEnvironment* env) => Module1.getEnvDescription((DenkiProfile*)((byte*)env + 4));
    internal static void setEnvDescription(DenkiEnvironment* env, string Description) => Module1.setEnvDescription((DenkiProfile*)((byte*)env + 4), Description);
    internal static char* findDirectory(DenkiEnvironment* env, string SearchFile) => Module1.findDirectory((DenkiProfile*)((byte*)env + 4), SearchFile);
    internal static bool run(DenkiEnvironment* env, string CmdOption, bool Suspended, int CmdShow, string CurDir, _PROCESS_INFORMATION* pi) => Module1.run((DenkiProfile*)((byte*)env + 4), CmdOption, Suspended, CmdShow, CurDir, pi);
    internal static bool isProductOf(DenkiEnvironment* env, DenkiProduct* prod) => Module1.isProductOf(env, prod);
    internal static bool hasSubProduct(DenkiEnvironment* env, DenkiSubProduct* sub) => Module1.hasSubProduct(env, sub);
    internal static bool retireSubProduct(DenkiEnvironment* env, DenkiSubProduct* sub) => Module1.retireSubProduct(env, sub);
    internal static bool hasSubProduct(DenkiEnvironment* env, string SubProdName) => Module1.hasSubProduct(env, SubProdName);
    internal static bool retireSubProduct(DenkiEnvironment* env, string SubProdName) => Module1.retireSubProduct(env, SubProdName);
    internal static bool hasInstalledSubProduct(DenkiEnvironment* env, string SubProdName) => Module1.hasInstalledSubProduct(env, SubProdName);
    internal static char* getEnvVersion(DenkiEnvironment* env) => Module1.getEnvVersion(env);
    internal static bool getUserDataLocation(DenkiEnvironment* env, DenkiEnvLocator* loc) => Module1.getUserDataLocation(env, loc);
    internal static bool getEnvLocation(DenkiEnvironment* env, DenkiRawLocator* loc) => Module1.getEnvLocation(env, loc);
    internal static bool getUserDefaultsLocation(DenkiEnvironment* env, DenkiRawLocator* loc) => Module1.getUserDefaultsLocation(env, loc);
    internal static bool getSymbolLibraryLocation(DenkiEnvironment* env, DenkiRawLocator* loc) => Module1.getSymbolLibraryLocation(env, loc);
    internal static bool getDocumentLocation(DenkiEnvironment* env, DenkiRawLocator* loc) => Module1.getDocumentLocation(env, loc);
    internal static bool getEnvSubLocation(DenkiEnvironment* env, DenkiRawLocator* loc, string SubDir, bool CreateIfNotExist) => Module1.getEnvSubLocation(env, loc, SubDir, CreateIfNotExist);
    internal static char* getEnvSymbolLibraryDirectory(DenkiEnvironment* env) => Module1.getEnvSymbolLibraryDirectory(env);
    internal static bool setEnvSymbolLibraryDirectory(DenkiEnvironment* env, string Dir, bool CopyFromProduct) => Module1.setEnvSymbolLibraryDirectory(env, Dir, CopyFromProduct);
    internal static bool unsetEnvSymbolLibraryDirectory(DenkiEnvironment* env, bool EraseAllFiles) => Module1.unsetEnvSymbolLibraryDirectory(env, EraseAllFiles);
    internal static char* getEnvDocumentDirectory(DenkiEnvironment* env) => Module1.getEnvDocumentDirectory(env);
    internal static bool setEnvDocumentDirectory(DenkiEnvironment* env, string Dir, bool CopyFromProduct) => Module1.setEnvDocumentDirectory(env, Dir, CopyFromProduct);
    internal static bool unsetEnvDocumentDirectory(DenkiEnvironment* env, bool EraseAllFiles) => Module1.unsetEnvDocumentDirectory(env, EraseAllFiles);
    internal static char* getcuser(DenkiEnvironment* env) => Module1.getCUser(env);
    internal static char* getcdomain(DenkiEnvironment* env) => Module1.getCDomain(env);
    internal static char* getCUserSid(DenkiEnvironment* env) => Module1.getCUserSid(env);
    internal static long getCTime(DenkiEnvironment* env) => Module1.getCTime(env);
    internal static long getUTime(DenkiEnvironment* env) => Module1.getUTime(env);
    internal static bool getupdated(DenkiEnvironment* env) => Module1.getEnvUpdated(env);
    internal static void resetupdate(DenkiEnvironment* env) => Module1.resetUpdateMarker(env);
    internal static bool rebuildProfile(DenkiEnvironment* env) => Module1.rebuildProfile(env);
    internal static bool getEffectiveAccessRights(DenkiEnvironment* env, DenkiAccessRights* rights) => Module1.getEffectiveAccessRights(env, rights);
    internal static bool setEffectiveAccessRights(DenkiEnvironment* env, DenkiAccessRights* rights) => Module1.setEffectiveAccessRights(env, rights);
    internal static bool getAccessControlled(DenkiEnvironment* env) => Module1.getAccessControlled(env);
    internal static bool getEngineersAccessRights(DenkiEnvironment* env, DenkiAccessRights* rights) => Module1.getEngineersAccessRights(env, rights);
    internal static bool setEngineersAccessRights(DenkiEnvironment* env, DenkiAccessRights* rights) => Module1.setEngineersAccessRights(env, rights);
    internal static bool getOperatorsAccessRights(DenkiEnvironment* env, DenkiAccessRights* rights) => Module1.getOperatorsAccessRights(env, rights);
    internal static bool setOperatorsAccessRights(DenkiEnvironment* env, DenkiAccessRights* rights) => Module1.setOperatorsAccessRights(env, rights);
    internal static char* getUniqueEnvId(DenkiEnvironment* env) => Module1.getUniqueEnvId(env);
    internal static bool isEnvHandle(DenkiEnvironment* env, string Str) => Module1.isEnvHandle(env, Str);
    internal static bool call(DenkiEnvironment* env, DenkiProductCore* prod, string Application, string CmdOption, bool Suspended, int CmdShow, string CurDir, _PROCESS_INFORMATION* pi) => Module1.call(env, prod, Application, CmdOption, Suspended, CmdShow, CurDir, pi);
    internal static bool call32(DenkiEnvironment* env, DenkiProductCore* prod, string Application, string CmdOption, bool Suspended, int CmdShow, string CurDir, _PROCESS_INFORMATION* pi) => Module1.call32(env, prod, Application, CmdOption, Suspended, CmdShow, CurDir, pi);
  }
}
