// STAND-IN for the host's native layer: the static entry points that part 002's EnvData.cs calls
// on EnvData itself. Each forwards in one line to the Module1 body that serves the same native
// function (see Native.cs). Part 001 does not compile this file.
namespace Ixvidex.Common
{
  public unsafe partial class EnvData
  {
    internal static DenkiEnvironment* construct(DenkiEnvironment* mem) => Module1.constructEnvironment(mem);
    internal static void destruct(DenkiEnvironment* env) => Module1.dp(env, 0u);
    internal static void free(DenkiEnvironment* env) => Module1.delete(env);
    internal static bool copyEnvFrom(DenkiEnvironment* env, DenkiEnvironment* from, bool ClearAll) => Module1.el(env, from, ClearAll);
    internal static bool deleteEnv(DenkiEnvironment* env, bool EraseAllFiles) => Module1.ho(env, EraseAllFiles);
    internal static bool updateEnv(DenkiEnvironment* env, DenkiPackFile* pack) => Module1.hn(env, pack);
    internal static bool reloadEnv(DenkiEnvironment* env, int reserved) => Module1.hm(env, reserved);
    internal static bool packin(DenkiEnvironment* env, DenkiPackFile* pack, bool ClearAll) => Module1.hl(env, pack, ClearAll);
    internal static bool packout(DenkiEnvironment* env, DenkiPackFile* pack) => Module1.hk(env, pack);
    internal static char* getprodname(DenkiEnvironment* env) => Module1.la((DenkiProductCore*)env);
    internal static char* getdisplay(DenkiEnvironment* env) => Module1.kz((DenkiProductCore*)env);
    internal static char* getProductVersion(DenkiEnvironment* env) => Module1.getProductVersion((DenkiProductCore*)env);
    internal static bool getProgramLocation(DenkiEnvironment* env, DenkiRawLocator* loc) => Module1.kt((DenkiProductCore*)env, loc);
    internal static bool getSystemDataLocation(DenkiEnvironment* env, DenkiRawLocator* loc) => Module1.ks((DenkiProductCore*)env, loc);
    internal static bool getEnvDefaultsLocation(DenkiEnvironment* env, DenkiRawLocator* loc) => Module1.kr((DenkiProductCore*)env, loc);
    internal static bool getSampleSymbolsLocation(DenkiEnvironment* env, DenkiRawLocator* loc) => Module1.kq((DenkiProductCore*)env, loc);
    internal static bool getSampleDrawingsLocation(DenkiEnvironment* env, DenkiRawLocator* loc) => Module1.kp((DenkiProductCore*)env, loc);
    internal static bool getSystemDataSubLocation(DenkiEnvironment* env, DenkiRawLocator* loc, string SubDir) => Module1.getSystemDataSubLocation((DenkiProductCore*)env, loc, SubDir);
    internal static bool setTargetProduct(DenkiProduct* prod, DenkiCADProduct* target) => Module1.kd(prod, target);
    internal static bool setCurProd(DenkiProduct* prod) => Module1.kc(prod);
    internal static bool getEnvSeed(DenkiProduct* prod, DenkiEnvironment* env) => Module1.kb(prod, env);
    internal static char* getEnvBaseDirectory(DenkiEnvironment* env) => Module1.getEnvBaseDirectory((DenkiProduct*)env);
    internal static void setEnvBaseDirectory(DenkiEnvironment* env, string Dir) => Module1.setEnvBaseDirectory((DenkiProduct*)env, Dir);
    internal static char* getSymbolLibraryDirectory(DenkiEnvironment* env) => Module1.getSymbolLibraryDirectory((DenkiProduct*)env);
    internal static void setSymbolLibraryDirectory(DenkiEnvironment* env, string Dir) => Module1.setSymbolLibraryDirectory((DenkiProduct*)env, Dir);
    internal static char* getDocumentDirectory(DenkiEnvironment* env) => Module1.getDocumentDirectory((DenkiProduct*)env);
    internal static void setDocumentDirectory(DenkiEnvironment* env, string Dir) => Module1.setDocumentDirectory((DenkiProduct*)env, Dir);
    internal static DenkiCADProduct* openTargetProduct(DenkiEnvironment* env) => Module1.openTargetProduct((DenkiProduct*)env);
    internal static int getProductCompatibility(DenkiEnvironment* env, string ProdName, int Cat) => Module1.getProductCompatibility((DenkiProduct*)env, ProdName, Cat);
    internal static bool isImportCompatible(DenkiEnvironment* env, string ProdName) => Module1.isImportCompatible((DenkiProduct*)env, ProdName);
    internal static char* getProductKey(DenkiEnvironment* env) => Module1.jx((DenkiProfile*)((byte*)env + 4));
    internal static char* getProfileName(DenkiEnvironment* env) => Module1.jw((DenkiProfile*)((byte*)env + 4));
    internal static DenkiVersion* getVersion(DenkiEnvironment* env) => Module1.gh((DenkiProfile*)((byte*)env + 4));
    internal static char* getExternalVersion(DenkiVersion* version) => Module1.gg(version);
    internal static char* getDisplayVersion(DenkiVersion* version) => Module1.gf(version);
    internal static bool lockProfile(DenkiEnvironment* env, uint msec) => Module1.jp((DenkiProfile*)((byte*)env + 4), msec);
    internal static bool unlockProfile(DenkiEnvironment* env) => Module1.jo((DenkiProfile*)((byte*)env + 4));
    internal static uint getWaitToRunTimeout(DenkiEnvironment* env) => Module1.jn((DenkiProfile*)((byte*)env + 4));
    internal static char* getEnvDescription(DenkiEnvironment* env) => Module1.getEnvDescription((DenkiProfile*)((byte*)env + 4));
    internal static void setEnvDescription(DenkiEnvironment* env, string Description) => Module1.setEnvDescription((DenkiProfile*)((byte*)env + 4), Description);
    internal static char* findDirectory(DenkiEnvironment* env, string SearchFile) => Module1.findDirectory((DenkiProfile*)((byte*)env + 4), SearchFile);
    internal static bool run(DenkiEnvironment* env, string CmdOption, bool Suspended, int CmdShow, string CurDir, _PROCESS_INFORMATION* pi) => Module1.run((DenkiProfile*)((byte*)env + 4), CmdOption, Suspended, CmdShow, CurDir, pi);
    internal static bool isProductOf(DenkiEnvironment* env, DenkiProduct* prod) => Module1.fv(env, prod);
    internal static bool hasSubProduct(DenkiEnvironment* env, DenkiSubProduct* sub) => Module1.fu(env, sub);
    internal static bool retireSubProduct(DenkiEnvironment* env, DenkiSubProduct* sub) => Module1.fs(env, sub);
    internal static bool hasSubProduct(DenkiEnvironment* env, string SubProdName) => Module1.hasSubProduct(env, SubProdName);
    internal static bool retireSubProduct(DenkiEnvironment* env, string SubProdName) => Module1.retireSubProduct(env, SubProdName);
    internal static bool hasInstalledSubProduct(DenkiEnvironment* env, string SubProdName) => Module1.hasInstalledSubProduct(env, SubProdName);
    internal static char* getEnvVersion(DenkiEnvironment* env) => Module1.getEnvVersion(env);
    internal static bool getUserDataLocation(DenkiEnvironment* env, DenkiEnvLocator* loc) => Module1.fp(env, loc);
    internal static bool getEnvLocation(DenkiEnvironment* env, DenkiRawLocator* loc) => Module1.fo(env, loc);
    internal static bool getUserDefaultsLocation(DenkiEnvironment* env, DenkiRawLocator* loc) => Module1.fm(env, loc);
    internal static bool getSymbolLibraryLocation(DenkiEnvironment* env, DenkiRawLocator* loc) => Module1.fl(env, loc);
    internal static bool getDocumentLocation(DenkiEnvironment* env, DenkiRawLocator* loc) => Module1.fk(env, loc);
    internal static bool getEnvSubLocation(DenkiEnvironment* env, DenkiRawLocator* loc, string SubDir, bool CreateIfNotExist) => Module1.getEnvSubLocation(env, loc, SubDir, CreateIfNotExist);
    internal static char* getEnvSymbolLibraryDirectory(DenkiEnvironment* env) => Module1.getEnvSymbolLibraryDirectory(env);
    internal static bool setEnvSymbolLibraryDirectory(DenkiEnvironment* env, string Dir, bool CopyFromProduct) => Module1.setEnvSymbolLibraryDirectory(env, Dir, CopyFromProduct);
    internal static bool unsetEnvSymbolLibraryDirectory(DenkiEnvironment* env, bool EraseAllFiles) => Module1.fh(env, EraseAllFiles);
    internal static char* getEnvDocumentDirectory(DenkiEnvironment* env) => Module1.getEnvDocumentDirectory(env);
    internal static bool setEnvDocumentDirectory(DenkiEnvironment* env, string Dir, bool CopyFromProduct) => Module1.setEnvDocumentDirectory(env, Dir, CopyFromProduct);
    internal static bool unsetEnvDocumentDirectory(DenkiEnvironment* env, bool EraseAllFiles) => Module1.fe(env, EraseAllFiles);
    internal static char* getcuser(DenkiEnvironment* env) => Module1.fd(env);
    internal static char* getcdomain(DenkiEnvironment* env) => Module1.fc(env);
    internal static char* getCUserSid(DenkiEnvironment* env) => Module1.getCUserSid(env);
    internal static long getCTime(DenkiEnvironment* env) => Module1.getCTime(env);
    internal static long getUTime(DenkiEnvironment* env) => Module1.getUTime(env);
    internal static bool getupdated(DenkiEnvironment* env) => Module1.ey(env);
    internal static void resetupdate(DenkiEnvironment* env) => Module1.ex(env);
    internal static bool rebuildProfile(DenkiEnvironment* env) => Module1.ew(env);
    internal static bool getEffectiveAccessRights(DenkiEnvironment* env, DenkiAccessRights* rights) => Module1.eu(env, rights);
    internal static bool setEffectiveAccessRights(DenkiEnvironment* env, DenkiAccessRights* rights) => Module1.et(env, rights);
    internal static bool getAccessControlled(DenkiEnvironment* env) => Module1.es(env);
    internal static bool getEngineersAccessRights(DenkiEnvironment* env, DenkiAccessRights* rights) => Module1.er(env, rights);
    internal static bool setEngineersAccessRights(DenkiEnvironment* env, DenkiAccessRights* rights) => Module1.eq(env, rights);
    internal static bool getOperatorsAccessRights(DenkiEnvironment* env, DenkiAccessRights* rights) => Module1.ep(env, rights);
    internal static bool setOperatorsAccessRights(DenkiEnvironment* env, DenkiAccessRights* rights) => Module1.eo(env, rights);
    internal static char* getUniqueEnvId(DenkiEnvironment* env) => Module1.en(env);
    internal static bool isEnvHandle(DenkiEnvironment* env, string Str) => Module1.isEnvHandle(env, Str);
    internal static bool call(DenkiEnvironment* env, DenkiProductCore* prod, string Application, string CmdOption, bool Suspended, int CmdShow, string CurDir, _PROCESS_INFORMATION* pi) => Module1.call(env, prod, Application, CmdOption, Suspended, CmdShow, CurDir, pi);
    internal static bool call32(DenkiEnvironment* env, DenkiProductCore* prod, string Application, string CmdOption, bool Suspended, int CmdShow, string CurDir, _PROCESS_INFORMATION* pi) => Module1.call32(env, prod, Application, CmdOption, Suspended, CmdShow, CurDir, pi);
  }
}
