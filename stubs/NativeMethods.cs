// STAND-IN for the host's native layer: the entry points called as NativeMethods.* (the licensing
// calls of Ixvidex.Common.cs, and those of part 001's StaticWrapper.cs). Each forwards in one line
// to the Module1 body that serves the same native function, or holds it when none does. The
// licensing calls stand in for a licence server that always refuses (see Native.cs).
using Denki.StandIn;

static unsafe class NativeMethods
{
  internal static uint LmGetLastError() => Licence.LastError;
  internal static int LmAcquire(string Feature, string MinVersion, out uint HeartbeatInterval)
  {
    HeartbeatInterval = 0;
    return Licence.Acquire(Feature);
  }
  internal static int LmRelease(string Feature) => Licence.Release(Feature);

  internal static bool CloseHandle(void* handle) => Module1.CloseHandle(handle);

  internal static void* Platform_Heap_Free(void* p, int flag)
  {
    Module1.delete(p);
    return p;
  }

  internal static void* Preferences_MemberTable_Remove(void* p, int flag) => Platform_Heap_Free(p, flag);

  internal static DenkiRawLocator* RawLocator_Create() => Module1.DefaultRawLocator((DenkiRawLocator*)Module1.@new(8uL));
  internal static DenkiEnvLocator* EnvLocator_Create() => Module1.DefaultEnvLocator((DenkiEnvLocator*)Module1.@new(8uL));
  internal static void RawLocator_Copy_platform(DenkiRawLocator* dst, DenkiRawLocator* src) => Module1.op_MoveAssign(dst, src);
  internal static bool FileLocator_IsBlank_platform(DenkiFileLocator* loc) => Module1.isNULL(loc);
  internal static void FileLocator_Reset(DenkiFileLocator* loc) => Module1.setNULL(loc);
  internal static bool FileLocator_IsValid_platform(DenkiFileLocator* loc) => Module1.isValid(loc);

  internal static int CAD_InstalledProductSet_GetCount() => Module1.CADProduct_GetCADProductCount();
  internal static DenkiCADProduct* CAD_InstalledProductSet_GetProduct(int nIndex) => Module1.CADProduct_getCADProduct(nIndex);
  internal static char* CAD_Product_GetName(DenkiCADProduct* p) => Module1.productName(p);
  internal static char* CAD_Product_GetDisplayVersion(DenkiCADProduct* p) => Module1.productVersion(p);
  internal static char* CAD_Product_GetDescription(DenkiCADProduct* p) => Module1.productDescription(p);
  internal static char* CAD_Product_GetLocation(DenkiCADProduct* p) => Module1.productPath(p);
  internal static char* CAD_Product_GetFileName(DenkiCADProduct* p) => Module1.productFileName(p);
  internal static bool CAD_Product_GetAllowUTF16(DenkiCADProduct* p) => Module1.productAllowUTF16(p);

  internal static DenkiLastData* LastData_Create(DenkiProduct* prod) => Module1.CreateLastDataFromProduct((DenkiLastData*)Module1.@new(8uL), prod);
  internal static DenkiLastData* LastData_Create() => Module1.CreateLastData((DenkiLastData*)Module1.@new(8uL));
  internal static bool LastData_SetProfile(DenkiLastData* last, DenkiProfile* profile) => Module1.setOwnerProfile(last, profile);

  /// <summary>A new profile of the product's last environment, or null when there is none.</summary>
  internal static DenkiProfile* LastData_GetProfile(DenkiLastData* last)
  {
    DenkiProfile* profile = Module1.OwnerProfile_NotNull((DenkiProfile*)Module1.@new(8uL));
    if (Module1.refOwnerProfile(last, profile))
      return profile;
    Module1.delete(profile);
    return null;
  }

  internal static char* Preferences_GetKey(DenkiPreferences* prefs) => Module1.getKey(prefs);
  internal static void Preferences_SetKey(DenkiPreferences* prefs, string Key) => Module1.setKey(prefs, Key);
  internal static char* Preferences_GetString(DenkiPreferences* prefs, uint Name) => Module1.getString(prefs, Name);
  internal static char* Preferences_GetString(DenkiPreferences* prefs, string Name) => Module1.getString(prefs, Name);
  internal static void Preferences_SetString(DenkiPreferences* prefs, uint Name, string Data) => Module1.setString(prefs, Name, Data);
  internal static void Preferences_SetString(DenkiPreferences* prefs, string Name, string Data) => Module1.setString(prefs, Name, Data);
  internal static uint Preferences_GetUInt32(DenkiPreferences* prefs, uint Name) => Module1.getInt32(prefs, Name);
  internal static uint Preferences_GetUInt32(DenkiPreferences* prefs, string Name) => Module1.getInt32(prefs, Name);
  internal static void Preferences_SetUInt32(DenkiPreferences* prefs, uint Name, uint Data) => Module1.setInt32(prefs, Name, Data);
  internal static void Preferences_SetUInt32(DenkiPreferences* prefs, string Name, uint Data) => Module1.setInt32(prefs, Name, Data);
  internal static double Preferences_GetDouble(DenkiPreferences* prefs, uint Name) => Module1.getDouble(prefs, Name);
  internal static double Preferences_GetDouble(DenkiPreferences* prefs, string Name) => Module1.getDouble(prefs, Name);
  internal static void Preferences_SetDouble(DenkiPreferences* prefs, uint Name, double Data) => Module1.setDouble(prefs, Name, Data);
  internal static void Preferences_SetDouble(DenkiPreferences* prefs, string Name, double Data) => Module1.setDouble(prefs, Name, Data);

  internal static DenkiIniSection* IniSection_Create(string FileName, string Section) => Module1.CreateIniSection((DenkiIniSection*)Module1.@new(8uL), FileName, Section);
  internal static int GlobalPreferences_GetValueCount(DenkiGlobalPreferences* prefs) => Module1.GetValueCount(prefs);
  internal static char* GlobalPreferences_GetNameAt(DenkiGlobalPreferences* prefs, int Index) => Module1.getNameAt(prefs, Index);
  internal static bool GlobalPreferences_SetNameAt(DenkiGlobalPreferences* prefs, int Index, string Name) => Module1.setNameAt(prefs, Index, Name);
  internal static char* GlobalPreferences_GetStringAt(DenkiGlobalPreferences* prefs, int Index) => Module1.getStringAt(prefs, Index);
  internal static bool GlobalPreferences_SetStringAt(DenkiGlobalPreferences* prefs, int Index, string Data) => Module1.setStringAt(prefs, Index, Data);
  internal static bool GlobalPreferences_GetUInt32At(DenkiGlobalPreferences* prefs, int Index, uint* Data) => Module1.getInt32At(prefs, Index, Data);
  internal static bool GlobalPreferences_SetUInt32At(DenkiGlobalPreferences* prefs, int Index, uint Data) => Module1.setInt32At(prefs, Index, Data);
  internal static bool GlobalPreferences_GetDoubleAt(DenkiGlobalPreferences* prefs, int Index, double* Data) => Module1.getDoubleAt(prefs, Index, Data);
  internal static bool GlobalPreferences_SetDoubleAt(DenkiGlobalPreferences* prefs, int Index, double Data) => Module1.setDoubleAt(prefs, Index, Data);
}
