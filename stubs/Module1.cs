// STAND-IN for the host's native environment layer: the entry points that part 002's classes and
// part 001's EnvData.cs call as Module1.*. They work on the model in Native.cs. Where two names
// mean one native function, one body serves and the other name forwards in one line.
using System;
using System.IO;
using Denki.StandIn;

static unsafe class Module1
{
  static char* Str(object owner, string s) => Heap.Str(owner, s);

  static char* CoreStr(void* p, string key)
  {
    Core core = Core.Of(p);
    return Heap.Str(core, core?.Get(key));
  }

  static char* CadStr(DenkiCADProduct* p, string key)
  {
    Cad cad = Heap.Get<Cad>(p);
    return Heap.Str(cad, cad?.Get(key));
  }

  static char* EnvStr(void* p, Func<Env, string> get)
  {
    Env env = Env.Of(p);
    return Heap.Str(env, env != null ? get(env) : null);
  }

  static char* ProfileStr(void* p, Func<Env, string> get)
  {
    Env env = Profile.Of(p);
    return Heap.Str(env, env != null ? get(env) : null);
  }

  // Memory

  internal static void* @new(ulong size) => Heap.New(size);
  internal static void delete(void* p) => Heap.Delete(p);
  internal static bool CloseHandle(void* handle) => Handles.Close(handle);

  // Products

  internal static DenkiProduct* getCurProd() => Host.Read() == null ? null : (DenkiProduct*)(Product.Current != IntPtr.Zero ? Product.Current : Product.Pointer);
  internal static bool isValid(DenkiProductCore* core) => Core.Of(core)?.Exists ?? false;
  internal static char* getProdName(DenkiProductCore* core) => Str(Core.Of(core), Core.Of(core)?.Name);
  internal static char* getDisplayString(DenkiProductCore* core) => CoreStr(core, "Display");
  internal static char* getDisplayVersion(DenkiProductCore* core) => CoreStr(core, "DisplayVersion");
  internal static char* getProductVersion(DenkiProductCore* core) => CoreStr(core, "Version");
  internal static bool getProgramLocation(DenkiProductCore* core, DenkiRawLocator* loc) => Heap.Fill(loc, Core.Of(core)?.Folder("Program"));
  internal static bool getSystemDataLocation(DenkiProductCore* core, DenkiRawLocator* loc) => Heap.Fill(loc, Core.Of(core)?.Folder("SystemData"));
  internal static bool getEnvDefaultsLocation(DenkiProductCore* core, DenkiRawLocator* loc) => Heap.Fill(loc, Core.Of(core)?.Folder("EnvDefaults"));
  internal static bool getSampleSymbolsLocation(DenkiProductCore* core, DenkiRawLocator* loc) => Heap.Fill(loc, Core.Of(core)?.Folder("SampleSymbols"));
  internal static bool getSampleDrawingsLocation(DenkiProductCore* core, DenkiRawLocator* loc) => Heap.Fill(loc, Core.Of(core)?.Folder("SampleDrawings"));

  internal static bool getSystemDataSubLocation(DenkiProductCore* core, DenkiRawLocator* loc, string SubDir)
  {
    string dir = Core.Of(core)?.Folder("SystemData");
    if (dir == null || string.IsNullOrEmpty(SubDir) || !Directory.Exists(Path.Combine(dir, SubDir)))
      return false;
    return Heap.Fill(loc, Path.Combine(dir, SubDir));
  }

  internal static bool newEnv(DenkiProduct* prod, DenkiEnvironment* env, bool CopyDefaults) => Heap.Get<Env>(env)?.New(Product.Of(prod), CopyDefaults) ?? false;
  internal static bool getLastEnv(DenkiProduct* prod, DenkiEnvironment* env) => Heap.Get<Env>(env)?.Last(Product.Of(prod)) ?? false;
  internal static bool getEnvSeed(DenkiProduct* prod, DenkiEnvironment* env) => Heap.Get<Env>(env)?.SeedOf(Product.Of(prod)) ?? false;

  internal static bool setCurProd(DenkiProduct* prod)
  {
    if (Product.Of(prod) == null)
      return false;
    Product.Current = Product.Pointer;
    return true;
  }

  internal static bool setTargetProduct(DenkiProduct* prod, DenkiCADProduct* target)
  {
    Product p = Product.Of(prod);
    if (p == null || (target != null && Heap.Get<Cad>(target) == null))
      return false;
    p.Target = target;
    return true;
  }

  internal static DenkiCADProduct* openTargetProduct(DenkiProduct* prod)
  {
    Product p = Product.Of(prod);
    return p != null ? p.Target : null;
  }

  internal static char* getEnvBaseDirectory(DenkiProduct* prod) => CoreStr(prod, "EnvBase");
  internal static void setEnvBaseDirectory(DenkiProduct* prod, string Dir) => Product.Of(prod)?.Set("EnvBase", Dir);
  internal static char* getSymbolLibraryDirectory(DenkiProduct* prod) => CoreStr(prod, "SymbolLibrary");
  internal static void setSymbolLibraryDirectory(DenkiProduct* prod, string Dir) => Product.Of(prod)?.Set("SymbolLibrary", Dir);
  internal static char* getDocumentDirectory(DenkiProduct* prod) => CoreStr(prod, "Documents");
  internal static void setDocumentDirectory(DenkiProduct* prod, string Dir) => Product.Of(prod)?.Set("Documents", Dir);
  internal static int getProductCompatibility(DenkiProduct* prod, string ProdName, int Cat) => Product.Of(prod)?.Compatibility(ProdName) ?? 0;
  internal static bool isImportCompatible(DenkiProduct* prod, string ProdName) => getProductCompatibility(prod, ProdName, 0) >= 2;

  // Sub-products

  internal static DenkiSubProduct* getSubProduct(string ProdName) => SubProd.Find(ProdName);
  internal static bool getSampleDataLocation(DenkiSubProduct* sub, DenkiRawLocator* loc) => Heap.Fill(loc, Core.Of(sub)?.Folder("SampleData"));
  internal static char* getDocumentSubDirectory(DenkiSubProduct* sub) => CoreStr(sub, "Documents");
  internal static void setDocumentSubDirectory(DenkiSubProduct* sub, string Dir) => Core.Of(sub)?.Set("Documents", Dir);

  internal static char* getSubProductDocumentDirectory(DenkiSubProduct* sub, DenkiProduct* prod)
  {
    Core s = Core.Of(sub);
    string dir = Product.Of(prod)?.Folder("Documents");
    return Str(s, (s == null || dir == null) ? null : Path.Combine(dir, s.Get("Documents")));
  }

  internal static bool appendEnv(DenkiSubProduct* sub, DenkiEnvironment* env)
  {
    SubProd s = Heap.Get<SubProd>(sub);
    Env e = Env.Of(env);
    return s != null && e != null && e.AddSubProduct(s.Name);
  }

  /// <summary>The sub-product's priority plus 1 for its own product, NotApplicable for another, 0 when unknown.</summary>
  internal static int getPriority(DenkiSubProduct* sub, DenkiProduct* prod)
  {
    SubProd s = Heap.Get<SubProd>(sub);
    Product p = Product.Of(prod);
    if (s == null || p == null)
      return 0;
    if (!string.Equals(s.Get("Product"), p.Name, StringComparison.OrdinalIgnoreCase))
      return (int)DenkiSubProduct.Priority.NotApplicable + 1;
    DenkiSubProduct.Priority priority;
    return Enum.TryParse(s.Get("Priority"), true, out priority) ? (int)priority + 1 : 0;
  }

  // CAD products

  internal static int CADProduct_GetCADProductCount() => Cad.All.Length;
  internal static DenkiCADProduct* CADProduct_getCADProduct(int nIndex) => Cad.Open(nIndex);
  internal static char* productName(DenkiCADProduct* p) => CadStr(p, "Name");
  internal static char* productVersion(DenkiCADProduct* p) => CadStr(p, "DisplayVersion");
  internal static char* productDescription(DenkiCADProduct* p) => CadStr(p, "Description");
  internal static char* productPath(DenkiCADProduct* p) => CadStr(p, "Location");
  internal static char* productFileName(DenkiCADProduct* p) => CadStr(p, "FileName");
  internal static bool productAllowUTF16(DenkiCADProduct* p) => Values.ToUInt32(Heap.Get<Cad>(p)?.Get("AllowUTF16")) != 0;

  // Environments

  internal static DenkiEnvironment* constructEnvironment(DenkiEnvironment* mem) => Heap.Put(mem, new Env());

  /// <summary>Destroys the environment; flag bit 1 also frees its memory.</summary>
  internal static void deleteEnvironment(DenkiEnvironment* env, uint flag)
  {
    if ((flag & 1u) != 0)
      Heap.Delete(env);
    else
      Heap.Destroy(env);
  }

  internal static bool copyEnvFrom(DenkiEnvironment* env, DenkiEnvironment* from, bool ClearAll) => Env.Of(env)?.CopyFrom(Env.Of(from), ClearAll) ?? false;
  internal static bool deleteEnv(DenkiEnvironment* env, bool EraseAllFiles) => Env.Of(env)?.Delete(EraseAllFiles) ?? false;
  internal static bool updateEnv(DenkiEnvironment* env, DenkiPackFile* pack) => Env.Of(env)?.PackOut(Heap.Get<Pack>(pack), false) ?? false;
  internal static bool reloadEnv(DenkiEnvironment* env, int reserved) => Env.Of(env)?.Load(Env.Of(env).Prod, Env.Of(env).Dir) ?? false;
  internal static bool packin(DenkiEnvironment* env, DenkiPackFile* pack, bool ClearAll) => Env.Of(env)?.PackIn(Heap.Get<Pack>(pack), ClearAll) ?? false;
  internal static bool packout(DenkiEnvironment* env, DenkiPackFile* pack) => Env.Of(env)?.PackOut(Heap.Get<Pack>(pack), true) ?? false;

  internal static bool isProductOf(DenkiEnvironment* env, DenkiProduct* prod)
  {
    Env e = Env.Of(env);
    Product p = Product.Of(prod);
    return e != null && p != null && string.Equals(e.ProdName, p.Name, StringComparison.OrdinalIgnoreCase);
  }

  internal static bool hasSubProduct(DenkiEnvironment* env, DenkiSubProduct* sub) => Heap.Get<SubProd>(sub) != null && (Env.Of(env)?.HasSubProduct(Heap.Get<SubProd>(sub).Name) ?? false);
  internal static bool retireSubProduct(DenkiEnvironment* env, DenkiSubProduct* sub) => Heap.Get<SubProd>(sub) != null && (Env.Of(env)?.RetireSubProduct(Heap.Get<SubProd>(sub).Name) ?? false);
  internal static bool hasSubProduct(DenkiEnvironment* env, string SubProdName) => Env.Of(env)?.HasSubProduct(SubProdName) ?? false;
  internal static bool retireSubProduct(DenkiEnvironment* env, string SubProdName) => Env.Of(env)?.RetireSubProduct(SubProdName) ?? false;
  internal static bool hasInstalledSubProduct(DenkiEnvironment* env, string SubProdName) => Env.Of(env) != null && SubProd.Find(SubProdName) != null;
  internal static bool getUserDataLocation(DenkiEnvironment* env, DenkiEnvLocator* loc) => Heap.Fill(loc, Env.Of(env)?.UserData);
  internal static bool getEnvLocation(DenkiEnvironment* env, DenkiRawLocator* loc) => Heap.Fill(loc, Env.Of(env)?.Dir);
  internal static bool getUserDefaultsLocation(DenkiEnvironment* env, DenkiRawLocator* loc) => Heap.Fill(loc, Env.Of(env) != null ? Path.Combine(Env.Of(env).Dir, "defaults") : null);
  internal static bool getSymbolLibraryLocation(DenkiEnvironment* env, DenkiRawLocator* loc) => Heap.Fill(loc, Env.Of(env)?.SymbolLibrary);
  internal static bool getDocumentLocation(DenkiEnvironment* env, DenkiRawLocator* loc) => Heap.Fill(loc, Env.Of(env)?.Documents);
  internal static bool getEnvSubLocation(DenkiEnvironment* env, DenkiRawLocator* loc, string SubDir, bool CreateIfNotExist) => Heap.Fill(loc, Env.Of(env)?.SubLocation(SubDir, CreateIfNotExist));
  internal static char* getEnvSymbolLibraryDirectory(DenkiEnvironment* env) => EnvStr(env, e => e.SymbolDir);
  internal static char* getEnvDocumentDirectory(DenkiEnvironment* env) => EnvStr(env, e => e.DocumentDir);

  internal static bool setEnvSymbolLibraryDirectory(DenkiEnvironment* env, string Dir, bool CopyFromProduct)
  {
    Env e = Env.Of(env);
    return e != null && e.SetDirectory(ref e.SymbolDir, Dir, CopyFromProduct, "SampleSymbols");
  }

  internal static bool setEnvDocumentDirectory(DenkiEnvironment* env, string Dir, bool CopyFromProduct)
  {
    Env e = Env.Of(env);
    return e != null && e.SetDirectory(ref e.DocumentDir, Dir, CopyFromProduct, "SampleDrawings");
  }

  internal static bool unsetEnvSymbolLibraryDirectory(DenkiEnvironment* env, bool EraseAllFiles)
  {
    Env e = Env.Of(env);
    return e != null && e.UnsetDirectory(ref e.SymbolDir, EraseAllFiles);
  }

  internal static bool unsetEnvDocumentDirectory(DenkiEnvironment* env, bool EraseAllFiles)
  {
    Env e = Env.Of(env);
    return e != null && e.UnsetDirectory(ref e.DocumentDir, EraseAllFiles);
  }

  internal static char* getCUser(DenkiEnvironment* env) => EnvStr(env, e => e.User);
  internal static char* getCDomain(DenkiEnvironment* env) => EnvStr(env, e => e.Domain);
  internal static char* getCUserSid(DenkiEnvironment* env) => EnvStr(env, e => e.Sid);
  internal static char* getEnvVersion(DenkiEnvironment* env) => EnvStr(env, e => e.Version);
  internal static char* getUniqueEnvId(DenkiEnvironment* env) => EnvStr(env, e => e.Id);
  internal static bool isEnvHandle(DenkiEnvironment* env, string Str) => Env.Of(env) != null && Env.Of(env).Id == Str;
  internal static long getCTime(DenkiEnvironment* env) => Env.Of(env)?.CTime.ToFileTime() ?? 0;
  internal static long getUTime(DenkiEnvironment* env) => Env.Of(env)?.UTime.ToFileTime() ?? 0;
  internal static bool getEnvUpdated(DenkiEnvironment* env) => Env.Of(env)?.Updated ?? false;

  internal static void resetUpdateMarker(DenkiEnvironment* env)
  {
    Env e = Env.Of(env);
    if (e != null)
      e.Updated = false;
  }

  internal static bool rebuildProfile(DenkiEnvironment* env) => Env.Of(env)?.Save() ?? false;
  internal static bool getEffectiveAccessRights(DenkiEnvironment* env, DenkiAccessRights* rights) => Env.Of(env)?.GetRights(Env.Of(env).Effective, rights) ?? false;
  internal static bool setEffectiveAccessRights(DenkiEnvironment* env, DenkiAccessRights* rights) => Env.Of(env)?.SetRights(Env.Of(env).Effective, rights) ?? false;
  internal static bool getAccessControlled(DenkiEnvironment* env) => Env.Of(env) != null && (Env.Of(env).Engineers.Any || Env.Of(env).Operators.Any);
  internal static bool getEngineersAccessRights(DenkiEnvironment* env, DenkiAccessRights* rights) => Env.Of(env)?.GetRights(Env.Of(env).Engineers, rights) ?? false;
  internal static bool setEngineersAccessRights(DenkiEnvironment* env, DenkiAccessRights* rights) => Env.Of(env)?.SetRights(Env.Of(env).Engineers, rights) ?? false;
  internal static bool getOperatorsAccessRights(DenkiEnvironment* env, DenkiAccessRights* rights) => Env.Of(env)?.GetRights(Env.Of(env).Operators, rights) ?? false;
  internal static bool setOperatorsAccessRights(DenkiEnvironment* env, DenkiAccessRights* rights) => Env.Of(env)?.SetRights(Env.Of(env).Operators, rights) ?? false;

  /// <summary>Starts Application (relative names from the product's Program folder) in the environment.</summary>
  internal static bool call(DenkiEnvironment* env, DenkiProductCore* prod, string Application, string CmdOption, bool Suspended, int CmdShow, string CurDir, _PROCESS_INFORMATION* pi)
  {
    Env e = Env.Of(env);
    Core core = prod != null ? Core.Of(prod) : e?.Prod;
    if (e == null || core == null || string.IsNullOrEmpty(Application))
      return false;
    return e.Start(Path.Combine(core.Folder("Program") ?? "", Application), CmdOption, CurDir, pi);
  }

  internal static bool call32(DenkiEnvironment* env, DenkiProductCore* prod, string Application, string CmdOption, bool Suspended, int CmdShow, string CurDir, _PROCESS_INFORMATION* pi) => call(env, prod, Application, CmdOption, Suspended, CmdShow, CurDir, pi);

  // Profiles

  internal static DenkiProfile* OwnerProfile_NotNull(DenkiProfile* mem) => Heap.Put(mem, new Profile());
  internal static void destroyProfile(DenkiProfile* profile) => Heap.Destroy(profile);
  internal static char* getProductKey(DenkiProfile* profile) => ProfileStr(profile, e => e.Prod.Name);
  internal static char* getProfileName(DenkiProfile* profile) => ProfileStr(profile, e => e.Prod.Get("Display") + " " + e.Prod.Get("DisplayVersion"));
  internal static bool lockProfile(DenkiProfile* profile, uint msec) => Profile.Lock(Profile.Of(profile), msec);
  internal static bool unlockProfile(DenkiProfile* profile) => Profile.Unlock(Profile.Of(profile));
  internal static uint getWaitToRunTimeout(DenkiProfile* profile) => Profile.Of(profile) != null ? Values.ToUInt32(Profile.Of(profile).Prod.Get("WaitToRun")) : 0u;
  internal static DenkiVersion* getVersion(DenkiProfile* profile) => Profile.Of(profile) != null ? Profile.Of(profile).Prod.Version : null;
  internal static char* getExternalVersion(DenkiVersion* version) => Str(Heap.Get<Core>(version), Heap.Get<Core>(version)?.Get("Version"));
  internal static char* getDisplayVersion(DenkiVersion* version) => Str(Heap.Get<Core>(version), Heap.Get<Core>(version)?.Get("DisplayVersion"));
  internal static char* getEnvDescription(DenkiProfile* profile) => ProfileStr(profile, e => e.Description);
  internal static void setEnvDescription(DenkiProfile* profile, string Description) => Profile.Of(profile)?.Rename(Description);
  internal static char* findDirectory(DenkiProfile* profile, string SearchFile) => ProfileStr(profile, e => e.FindDirectory(SearchFile));

  /// <summary>Starts the product's Executable in the profile's environment.</summary>
  internal static bool run(DenkiProfile* profile, string CmdOption, bool Suspended, int CmdShow, string CurDir, _PROCESS_INFORMATION* pi)
  {
    Env e = Profile.Of(profile);
    if (e == null || e.Prod.Get("Executable").Length == 0)
      return false;
    return e.Start(Path.Combine(e.Prod.Folder("Program") ?? "", e.Prod.Get("Executable")), CmdOption, CurDir, pi);
  }

  // Access rights

  internal static DenkiAccessRights* DefaultAccessRights(DenkiAccessRights* mem) => Heap.Put(mem, new Rights());
  internal static void destroyAccessRights(DenkiAccessRights* rights) => Heap.Destroy(rights);
  internal static char* getOwner(DenkiAccessRights* rights) => Str(Heap.Get<Rights>(rights), Heap.Get<Rights>(rights)?.Owner);
  internal static char* getOwnerDomain(DenkiAccessRights* rights) => Str(Heap.Get<Rights>(rights), Heap.Get<Rights>(rights)?.Domain);
  internal static DenkiAccessRights.Value getRight(DenkiAccessRights* rights, DenkiAccessRights.Name name) => (DenkiAccessRights.Value)(Heap.Get<Rights>(rights)?[name] ?? 0);

  internal static void setRight(DenkiAccessRights* rights, DenkiAccessRights.Name name, DenkiAccessRights.Value value)
  {
    Rights r = Heap.Get<Rights>(rights);
    if (r != null)
      r[name] = (int)value;
  }

  internal static bool isDenied(DenkiAccessRights* rights, DenkiAccessRights.Name name) => getRight(rights, name) == DenkiAccessRights.Value.IsDenied;
  internal static bool isSpecified(DenkiAccessRights* rights, DenkiAccessRights.Name name) => getRight(rights, name) != DenkiAccessRights.Value.IsNotSpecified;
  internal static bool isAllowed(DenkiAccessRights* rights, DenkiAccessRights.Name name) => getRight(rights, name) == DenkiAccessRights.Value.IsAllowed;

  // Archives

  internal static DenkiPackFile* CreatePackFile(DenkiPackFile* mem, string FileName) => Heap.Put(mem, new Pack { FileName = FileName });
  internal static void destroyPackFile(DenkiPackFile* pack) => Heap.Destroy(pack);
  internal static bool openForUpdate(DenkiPackFile* pack, DenkiProductCore* prod) => Heap.Get<Pack>(pack)?.Open(Core.Of(prod)) ?? false;
  internal static void close(DenkiPackFile* pack) => Heap.Get<Pack>(pack)?.Close();

  // Last data

  internal static DenkiLastData* CreateLastDataFromProduct(DenkiLastData* mem, DenkiProduct* prod) => Heap.Put(mem, Values.LastData(Product.Of(prod)));
  internal static DenkiLastData* CreateLastData(DenkiLastData* mem) => Heap.Put(mem, Values.LastData(null));
  internal static void DestroyLastData(DenkiLastData* last) => Heap.Destroy(last);

  /// <summary>Fills profile with the profile of the product's last environment; false when there is none.</summary>
  internal static bool refOwnerProfile(DenkiLastData* last, DenkiProfile* profile)
  {
    Values v = Heap.Get<Values>(last);
    Profile f = Heap.Get<Profile>(profile);
    Env env = new Env();
    if (v?.Prod == null || f == null || !env.Last(v.Prod))
      return false;
    f.Env = env;
    return true;
  }

  /// <summary>Makes the profile's environment the product's last one; refused for another product's profile.</summary>
  internal static bool setOwnerProfile(DenkiLastData* last, DenkiProfile* profile)
  {
    Values v = Heap.Get<Values>(last);
    Env env = Profile.Of(profile);
    if (v?.Prod == null || env == null || !string.Equals(env.ProdName, v.Prod.Name, StringComparison.OrdinalIgnoreCase))
      return false;
    v.Prod.Set("LastEnv", env.Dir);
    return true;
  }

  internal static char* getKey(DenkiPreferences* prefs) => Str(Heap.Get<Values>(prefs), Heap.Get<Values>(prefs)?.Key);

  internal static void setKey(DenkiPreferences* prefs, string Key)
  {
    Values v = Heap.Get<Values>(prefs);
    if (v != null)
      v.Key = Key ?? "";
  }

  internal static char* getString(DenkiPreferences* prefs, string Name) => Str(Heap.Get<Values>(prefs), Heap.Get<Values>(prefs)?.Get(Name));
  internal static char* getString(DenkiPreferences* prefs, uint Name) => getString(prefs, Name.ToString());
  internal static void setString(DenkiPreferences* prefs, string Name, string Data) => Heap.Get<Values>(prefs)?.Set(Name, Data);
  internal static void setString(DenkiPreferences* prefs, uint Name, string Data) => setString(prefs, Name.ToString(), Data);
  internal static uint getInt32(DenkiPreferences* prefs, string Name) => Values.ToUInt32(Heap.Get<Values>(prefs)?.Get(Name));
  internal static uint getInt32(DenkiPreferences* prefs, uint Name) => getInt32(prefs, Name.ToString());
  internal static void setInt32(DenkiPreferences* prefs, string Name, uint Data) => Heap.Get<Values>(prefs)?.Set(Name, Data.ToString());
  internal static void setInt32(DenkiPreferences* prefs, uint Name, uint Data) => setInt32(prefs, Name.ToString(), Data);
  internal static double getDouble(DenkiPreferences* prefs, string Name) => Values.ToDouble(Heap.Get<Values>(prefs)?.Get(Name));
  internal static double getDouble(DenkiPreferences* prefs, uint Name) => getDouble(prefs, Name.ToString());
  internal static void setDouble(DenkiPreferences* prefs, string Name, double Data) => Heap.Get<Values>(prefs)?.Set(Name, Values.Text(Data));
  internal static void setDouble(DenkiPreferences* prefs, uint Name, double Data) => setDouble(prefs, Name.ToString(), Data);

  // Ini sections

  internal static DenkiIniSection* CreateIniSection(DenkiIniSection* mem, string FileName, string Section) => Heap.Put(mem, Values.Section(FileName, Section));
  internal static void destroyIniSection(DenkiIniSection* section) => Heap.Destroy(section);
  internal static int GetValueCount(DenkiGlobalPreferences* prefs) => Heap.Get<Values>(prefs)?.Count ?? -1;
  internal static char* getNameAt(DenkiGlobalPreferences* prefs, int Index) => Str(Heap.Get<Values>(prefs), Heap.Get<Values>(prefs)?.At(Index, 0));
  internal static bool setNameAt(DenkiGlobalPreferences* prefs, int Index, string Name) => Heap.Get<Values>(prefs)?.SetAt(Index, 0, Name) ?? false;
  internal static char* getStringAt(DenkiGlobalPreferences* prefs, int Index) => Str(Heap.Get<Values>(prefs), Heap.Get<Values>(prefs)?.At(Index, 1));
  internal static bool setStringAt(DenkiGlobalPreferences* prefs, int Index, string Data) => Heap.Get<Values>(prefs)?.SetAt(Index, 1, Data) ?? false;
  internal static bool setInt32At(DenkiGlobalPreferences* prefs, int Index, uint Data) => setStringAt(prefs, Index, Data.ToString());
  internal static bool setDoubleAt(DenkiGlobalPreferences* prefs, int Index, double Data) => setStringAt(prefs, Index, Values.Text(Data));

  internal static bool getInt32At(DenkiGlobalPreferences* prefs, int Index, uint* Data)
  {
    string text = Heap.Get<Values>(prefs)?.At(Index, 1);
    if (text == null)
      return false;
    *Data = Values.ToUInt32(text);
    return true;
  }

  internal static bool getDoubleAt(DenkiGlobalPreferences* prefs, int Index, double* Data)
  {
    string text = Heap.Get<Values>(prefs)?.At(Index, 1);
    if (text == null)
      return false;
    *Data = Values.ToDouble(text);
    return true;
  }

  // Locators

  internal static DenkiRawLocator* DefaultRawLocator(DenkiRawLocator* mem) => Heap.Put(mem, new Locator());
  internal static DenkiRawLocator* copyRawLocator(DenkiRawLocator* mem, DenkiRawLocator* src) => Heap.Put(mem, new Locator { Path = Heap.Get<Locator>(src)?.Path });
  internal static DenkiEnvLocator* DefaultEnvLocator(DenkiEnvLocator* mem) => Heap.Put(mem, new Locator());
  internal static void FinalizeRawLocator(DenkiRawLocator* loc) => Heap.Destroy(loc);
  internal static void destroyEnvLocator(DenkiEnvLocator* loc) => Heap.Destroy(loc);

  internal static void op_MoveAssign(DenkiRawLocator* dst, DenkiRawLocator* src)
  {
    Locator d = Heap.Get<Locator>(dst);
    if (d != null)
      d.Path = Heap.Get<Locator>(src)?.Path;
  }

  internal static bool isNULL(DenkiFileLocator* loc) => Heap.Get<Locator>(loc)?.Path == null;

  internal static void setNULL(DenkiFileLocator* loc)
  {
    Locator l = Heap.Get<Locator>(loc);
    if (l != null)
      l.Path = null;
  }

  internal static bool isValid(DenkiFileLocator* loc) => Heap.Get<Locator>(loc)?.IsValid ?? false;
}
