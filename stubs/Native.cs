// STAND-IN: this is not the host CAD program's native environment layer, which is not part of this
// project. It is a plain C# model of that layer that lets the wrapper classes run: products,
// environments, archives, access rights, profiles, launches and preferences, kept as plain
// [Section] / key=value files under the folder that the setting DENKI_ROOT names. Module1.cs,
// DenkiAPI.cs, NativeMethods.cs and EnvData.Native.cs hold the entry points that the two parts call.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Denki.StandIn
{
  /// <summary>
  /// Native memory: zeroed blocks, the model object behind each address, and the NUL-terminated
  /// UTF-16 strings handed out for an object, which live as long as that object.
  /// </summary>
  static unsafe class Heap
  {
    static readonly Dictionary<IntPtr, object> table = new Dictionary<IntPtr, object>();
    static readonly Dictionary<object, Dictionary<string, IntPtr>> strings = new Dictionary<object, Dictionary<string, IntPtr>>();

    internal static void* New(ulong size)
    {
      IntPtr p = Marshal.AllocHGlobal((IntPtr)(long)Math.Max(size, 8uL));
      for (ulong i = 0; i < Math.Max(size, 8uL); i++)
        ((byte*)p)[i] = 0;
      return (void*)p;
    }

    internal static void Delete(void* p)
    {
      if (p == null)
        return;
      Destroy(p);
      Marshal.FreeHGlobal((IntPtr)p);
    }

    /// <summary>Registers obj at p and returns p, as a constructor in place does.</summary>
    internal static T* Put<T>(T* p, object obj) where T : unmanaged
    {
      if (p == null)
        return null;
      lock (table)
      {
        table[(IntPtr)p] = obj;
        // An environment is also its profile, 4 bytes further on.
        if (obj is Env env)
          table[(IntPtr)((byte*)p + 4)] = new Profile { Env = env };
      }
      return p;
    }

    internal static T Get<T>(void* p) where T : class
    {
      object obj;
      lock (table)
        return (p != null && table.TryGetValue((IntPtr)p, out obj)) ? obj as T : null;
    }

    /// <summary>Runs the native destructor: the object leaves the table and its strings are freed.</summary>
    internal static void Destroy(void* p)
    {
      object obj;
      lock (table)
      {
        if (p == null || !table.TryGetValue((IntPtr)p, out obj))
          return;
        table.Remove((IntPtr)p);
        if (obj is Env)
          table.Remove((IntPtr)((byte*)p + 4));
        Dictionary<string, IntPtr> owned;
        if (strings.TryGetValue(obj, out owned))
        {
          foreach (IntPtr s in owned.Values)
            Marshal.FreeHGlobal(s);
          strings.Remove(obj);
        }
      }
    }

    internal static char* Str(object owner, string s)
    {
      if (owner == null || s == null)
        return null;
      lock (table)
      {
        Dictionary<string, IntPtr> owned;
        if (!strings.TryGetValue(owner, out owned))
          strings[owner] = owned = new Dictionary<string, IntPtr>();
        IntPtr p;
        if (!owned.TryGetValue(s, out p))
          owned[s] = p = Marshal.StringToHGlobalUni(s);
        return (char*)p;
      }
    }

    /// <summary>Fills a locator with a path; false when there is no locator or no path.</summary>
    internal static bool Fill(void* loc, string path)
    {
      Locator l = Get<Locator>(loc);
      if (l == null || string.IsNullOrEmpty(path))
        return false;
      l.Path = path;
      return true;
    }
  }

  /// <summary>Plain [Section] / key=value text: product.ini, env.ini, last data and ini sections.</summary>
  class Ini
  {
    internal class Section
    {
      internal string Name;
      internal readonly List<string[]> Entries = new List<string[]>();
    }

    internal readonly string FileName;
    internal readonly List<Section> Sections = new List<Section>();
    readonly List<string> header = new List<string>();

    Ini(string fileName)
    {
      FileName = fileName;
    }

    /// <summary>Reads the file; a missing file gives an empty one. An unreadable one (a folder, say) throws.</summary>
    internal static Ini Load(string fileName)
    {
      Ini ini = new Ini(fileName);
      if (fileName != null && (File.Exists(fileName) || Directory.Exists(fileName)))
        ini.Parse(File.ReadAllText(fileName));
      return ini;
    }

    internal static Ini FromText(string text)
    {
      Ini ini = new Ini(null);
      ini.Parse(text);
      return ini;
    }

    void Parse(string text)
    {
      Section current = null;
      foreach (string raw in text.Split('\n'))
      {
        string line = raw.Trim();
        if (line.Length > 0 && line[0] == ';' && current == null)
          header.Add(line);
        if (line.Length == 0 || line[0] == ';')
          continue;
        if (line[0] == '[' && line[line.Length - 1] == ']')
          Sections.Add(current = new Section { Name = line.Substring(1, line.Length - 2).Trim() });
        else if (current != null && line.IndexOf('=') > 0)
          current.Entries.Add(new[] { line.Substring(0, line.IndexOf('=')).Trim(), line.Substring(line.IndexOf('=') + 1).Trim() });
      }
    }

    internal Section Find(string name, bool create)
    {
      Section s = Sections.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
      if (s == null && create)
        Sections.Add(s = new Section { Name = name });
      return s;
    }

    internal string Get(string section, string key)
    {
      Section s = Find(section, false);
      string[] e = s?.Entries.FirstOrDefault(x => string.Equals(x[0], key, StringComparison.OrdinalIgnoreCase));
      return e != null ? e[1] : "";
    }

    internal void Set(string section, string key, string value)
    {
      Section s = Find(section, true);
      string[] e = s.Entries.FirstOrDefault(x => string.Equals(x[0], key, StringComparison.OrdinalIgnoreCase));
      if (e != null)
        e[1] = value ?? "";
      else
        s.Entries.Add(new[] { key, value ?? "" });
    }

    internal bool Save()
    {
      if (FileName == null)
        return false;
      StringBuilder text = new StringBuilder();
      foreach (string comment in header)
        text.Append(comment).Append('\n');
      foreach (Section s in Sections)
      {
        text.Append('[').Append(s.Name).Append("]\n");
        foreach (string[] e in s.Entries)
          text.Append(e[0]).Append('=').Append(e[1]).Append('\n');
      }
      try
      {
        Directory.CreateDirectory(Path.GetDirectoryName(FileName));
        File.WriteAllText(FileName, text.ToString());
        return true;
      }
      catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
      {
        return false;
      }
    }
  }

  /// <summary>The host installation: the folder DENKI_ROOT names, and the user running here.</summary>
  static class Host
  {
    internal static string Root
    {
      get
      {
        string root = Environment.GetEnvironmentVariable("DENKI_ROOT");
        return string.IsNullOrEmpty(root) ? null : Path.GetFullPath(root);
      }
    }

    /// <summary>product.ini, or null when there is no installation.</summary>
    internal static Ini Read()
    {
      string root = Root;
      if (root == null || !File.Exists(Path.Combine(root, "product.ini")))
        return null;
      return Ini.Load(Path.Combine(root, "product.ini"));
    }

    /// <summary>A folder of product.ini: relative ones lie in DENKI_ROOT; null when unset.</summary>
    internal static string Resolve(string dir)
    {
      return (string.IsNullOrEmpty(dir) || Root == null) ? null : Path.GetFullPath(Path.Combine(Root, dir));
    }

    internal static string User => Environment.UserName;

    internal static string Domain => Environment.UserDomainName;

    /// <summary>Unix users get the SID S-1-22-1-uid.</summary>
    internal static string Sid
    {
      get
      {
        string uid = "0";
        if (File.Exists("/proc/self/status"))
          foreach (string line in File.ReadAllLines("/proc/self/status"))
            if (line.StartsWith("Uid:"))
              uid = line.Substring(4).Trim().Split('\t', ' ')[0];
        return "S-1-22-1-" + uid;
      }
    }

    internal static void CopyTree(string from, string to, params string[] skip)
    {
      if (string.IsNullOrEmpty(from) || !Directory.Exists(from))
        return;
      Directory.CreateDirectory(to);
      foreach (string file in Directory.GetFiles(from))
        if (!skip.Contains(Path.GetFileName(file)))
          File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
      foreach (string dir in Directory.GetDirectories(from))
        if (Path.GetFullPath(dir) != Path.GetFullPath(to))
          CopyTree(dir, Path.Combine(to, Path.GetFileName(dir)));
    }

    /// <summary>Empties a folder, keeping the files named in keep.</summary>
    internal static void Clear(string dir, params string[] keep)
    {
      if (!Directory.Exists(dir))
        return;
      foreach (string file in Directory.GetFiles(dir))
        if (!keep.Contains(Path.GetFileName(file)))
          File.Delete(file);
      foreach (string sub in Directory.GetDirectories(dir))
        Directory.Delete(sub, true);
    }
  }

  /// <summary>A product described by a section of product.ini: the main product or a sub-product.</summary>
  unsafe class Core
  {
    internal readonly string Section;
    IntPtr version;

    internal Core(string section)
    {
      Section = section;
    }

    internal bool Exists => Host.Read()?.Find(Section, false) != null;

    internal string Get(string key)
    {
      Ini ini = Host.Read();
      return ini != null ? ini.Get(Section, key) : "";
    }

    internal void Set(string key, string value)
    {
      Ini ini = Host.Read();
      if (ini != null && ini.Find(Section, false) != null)
      {
        ini.Set(Section, key, value);
        ini.Save();
      }
    }

    internal virtual string Name => Get("Name");

    internal string Folder(string key) => Host.Resolve(Get(key));

    /// <summary>Its version object, which lives as long as the product.</summary>
    internal DenkiVersion* Version
    {
      get
      {
        if (version == IntPtr.Zero)
          version = (IntPtr)Heap.Put((DenkiVersion*)Heap.New(8), this);
        return (DenkiVersion*)version;
      }
    }

    internal int Compatibility(string prodName)
    {
      if (string.IsNullOrEmpty(prodName))
        return 0;
      if (string.Equals(prodName, Name, StringComparison.OrdinalIgnoreCase))
        return 3;
      return Get("Compatible").Split(',').Any(x => string.Equals(x.Trim(), prodName, StringComparison.OrdinalIgnoreCase)) ? 2 : 1;
    }

    /// <summary>The product behind a product, sub-product or environment pointer.</summary>
    internal static Core Of(void* p)
    {
      object obj = Heap.Get<object>(p);
      return obj as Core ?? (obj as Env)?.Prod;
    }
  }

  unsafe class Product : Core
  {
    /// <summary>The [Product] of product.ini; it stays at one address for the whole process.</summary>
    internal static readonly Product Main = new Product();
    internal static readonly IntPtr Pointer = (IntPtr)Heap.Put((DenkiProduct*)Heap.New(8), Main);
    internal static IntPtr Current;

    internal DenkiCADProduct* Target;

    Product() : base("Product")
    {
    }

    internal static new Product Of(void* p) => Core.Of(p) as Product;
  }

  unsafe class SubProd : Core
  {
    static readonly Dictionary<string, IntPtr> installed = new Dictionary<string, IntPtr>(StringComparer.OrdinalIgnoreCase);
    readonly string name;

    SubProd(string name) : base("SubProduct " + name)
    {
      this.name = name;
    }

    internal override string Name => name;

    /// <summary>The installed sub-product of that name, or null; each stays at one address.</summary>
    internal static DenkiSubProduct* Find(string name)
    {
      if (string.IsNullOrEmpty(name) || Host.Read()?.Find("SubProduct " + name, false) == null)
        return null;
      lock (installed)
      {
        IntPtr p;
        if (!installed.TryGetValue(name, out p))
          installed[name] = p = (IntPtr)Heap.Put((DenkiSubProduct*)Heap.New(8), new SubProd(name));
        return (DenkiSubProduct*)p;
      }
    }
  }

  /// <summary>A [CAD n] section of product.ini, by its position among them.</summary>
  unsafe class Cad
  {
    static readonly List<IntPtr> opened = new List<IntPtr>();
    int index;

    internal static Ini.Section[] All => Host.Read()?.Sections.Where(s => s.Name.StartsWith("CAD ", StringComparison.OrdinalIgnoreCase)).ToArray() ?? new Ini.Section[0];

    internal static DenkiCADProduct* Open(int index)
    {
      if (index < 0 || index >= All.Length)
        return null;
      lock (opened)
      {
        while (opened.Count <= index)
          opened.Add((IntPtr)Heap.Put((DenkiCADProduct*)Heap.New(8), new Cad { index = opened.Count }));
        return (DenkiCADProduct*)opened[index];
      }
    }

    internal string Get(string key)
    {
      Ini.Section[] all = All;
      string[] e = index < all.Length ? all[index].Entries.FirstOrDefault(x => string.Equals(x[0], key, StringComparison.OrdinalIgnoreCase)) : null;
      return e != null ? e[1] : "";
    }
  }

  class Locator
  {
    internal string Path;

    internal bool IsValid => Path != null && (File.Exists(Path) || Directory.Exists(Path));
  }

  /// <summary>A rights table: one value (-1, 0, 1) for each right, and its owner.</summary>
  class Rights
  {
    internal string Owner = Host.User;
    internal string Domain = Host.Domain;
    internal int[] Values = new int[(int)DenkiAccessRights.Name.LastName + 1];

    internal int this[DenkiAccessRights.Name name]
    {
      get { return ((int)name >= 0 && (int)name < Values.Length) ? Values[(int)name] : 0; }
      set
      {
        if ((int)name >= 0 && (int)name < Values.Length)
          Values[(int)name] = Math.Sign(value);
      }
    }

    internal bool Any => Values.Any(v => v != 0);

    internal string Text => string.Join(",", Values);

    internal void Parse(string text)
    {
      string[] parts = text.Split(',');
      for (int i = 0; i < Values.Length; i++)
        Values[i] = (i < parts.Length && int.TryParse(parts[i], out int v)) ? Math.Sign(v) : 0;
    }
  }

  /// <summary>An environment: its folder with env.ini, and what env.ini records.</summary>
  unsafe class Env
  {
    const string S = "Environment";
    internal Product Prod;
    internal string Dir;
    internal bool Seed;
    internal bool Updated;
    internal string Id, ProdName, Version, User, Domain, Sid, Description, SymbolDir, DocumentDir;
    internal DateTime CTime, UTime;
    internal List<string> SubProducts = new List<string>();
    internal Rights Effective = new Rights(), Engineers = new Rights(), Operators = new Rights();

    internal static Env Of(void* p)
    {
      Env env = Heap.Get<Env>(p);
      return (env != null && env.Prod != null) ? env : null;
    }

    /// <summary>A new environment in a new folder of the product's EnvBase; it becomes the product's last one.</summary>
    internal bool New(Product prod, bool copyDefaults)
    {
      string dir = prod?.Folder("EnvBase");
      if (dir == null)
        return false;
      Create(prod, null);
      Dir = Path.Combine(dir, Id);
      try
      {
        Directory.CreateDirectory(Dir);
        if (copyDefaults)
          Host.CopyTree(prod.Folder("EnvDefaults"), Path.Combine(Dir, "defaults"));
      }
      catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
      {
        Prod = null;
        return false;
      }
      if (!Save())
      {
        Prod = null;
        return false;
      }
      prod.Set("LastEnv", Dir);
      return true;
    }

    internal bool Last(Product prod) => prod != null && Load(prod, prod.Get("LastEnv"));

    /// <summary>The product's unsaved seed, read from its EnvDefaults folder.</summary>
    internal bool SeedOf(Product prod)
    {
      string dir = prod?.Folder("EnvDefaults");
      if (dir == null || !Directory.Exists(dir))
        return false;
      if (!Load(prod, dir))
        Create(prod, dir);
      Seed = true;
      return true;
    }

    string IniFile => Path.Combine(Dir, "env.ini");

    /// <summary>Makes this a new environment of prod in dir, owned by the current user.</summary>
    internal void Create(Product prod, string dir)
    {
      Prod = prod;
      Dir = dir;
      Id = Guid.NewGuid().ToString("N");
      ProdName = prod.Name;
      Version = prod.Get("Version");
      User = Host.User;
      Domain = Host.Domain;
      Sid = Host.Sid;
      Description = SymbolDir = DocumentDir = "";
      CTime = UTime = DateTime.Now;
      SubProducts.Clear();
      Effective = new Rights();
      Engineers = new Rights();
      Operators = new Rights();
      Seed = Updated = false;
    }

    internal bool Load(Product prod, string dir)
    {
      if (string.IsNullOrEmpty(dir) || !File.Exists(Path.Combine(dir, "env.ini")))
        return false;
      Ini ini = Ini.Load(Path.Combine(dir, "env.ini"));
      Prod = prod;
      Dir = dir;
      Id = ini.Get(S, "Id");
      ProdName = ini.Get(S, "Product");
      Version = ini.Get(S, "Version");
      User = ini.Get(S, "User");
      Domain = ini.Get(S, "Domain");
      Sid = ini.Get(S, "Sid");
      Description = ini.Get(S, "Description");
      SymbolDir = ini.Get(S, "SymbolLibrary");
      DocumentDir = ini.Get(S, "Documents");
      CTime = ParseTime(ini.Get(S, "Created"));
      UTime = ParseTime(ini.Get(S, "Updated"));
      SubProducts = ini.Get(S, "SubProducts").Split(',').Where(x => x.Length > 0).ToList();
      Effective = LoadRights(ini, "Effective");
      Engineers = LoadRights(ini, "Engineers");
      Operators = LoadRights(ini, "Operators");
      Seed = Updated = false;
      return true;
    }

    static DateTime ParseTime(string text)
    {
      DateTime t;
      return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out t) ? t.ToLocalTime() : DateTime.FromFileTime(0);
    }

    Rights LoadRights(Ini ini, string table)
    {
      Rights r = new Rights { Owner = User, Domain = Domain };
      r.Parse(ini.Get(S, table));
      return r;
    }

    internal bool Save()
    {
      if (Seed)
        return true;
      Ini ini = Ini.Load(IniFile);
      ini.Set(S, "Product", ProdName);
      ini.Set(S, "Version", Version);
      ini.Set(S, "User", User);
      ini.Set(S, "Domain", Domain);
      ini.Set(S, "Sid", Sid);
      ini.Set(S, "Created", CTime.ToUniversalTime().ToString("o"));
      ini.Set(S, "Updated", UTime.ToUniversalTime().ToString("o"));
      ini.Set(S, "Id", Id);
      ini.Set(S, "Description", Description);
      ini.Set(S, "SymbolLibrary", SymbolDir);
      ini.Set(S, "Documents", DocumentDir);
      ini.Set(S, "SubProducts", string.Join(",", SubProducts));
      ini.Set(S, "Effective", Effective.Text);
      ini.Set(S, "Engineers", Engineers.Text);
      ini.Set(S, "Operators", Operators.Text);
      return ini.Save();
    }

    /// <summary>Every change rewrites env.ini, sets UTime and the update marker.</summary>
    internal bool Changed()
    {
      UTime = DateTime.Now;
      Updated = true;
      return Save();
    }

    internal bool Rename(string text)
    {
      Description = text ?? "";
      return Changed();
    }

    internal string SymbolLibrary => SymbolDir.Length > 0 ? SymbolDir : Prod.Folder("SymbolLibrary");

    internal string Documents => DocumentDir.Length > 0 ? DocumentDir : Prod.Folder("Documents");

    internal string UserData
    {
      get
      {
        string dir = Path.Combine(Dir, "users", User);
        Directory.CreateDirectory(dir);
        return dir;
      }
    }

    internal string SubLocation(string sub, bool create)
    {
      if (string.IsNullOrEmpty(sub))
        return null;
      string dir = Path.Combine(Dir, sub);
      if (!Directory.Exists(dir))
      {
        if (!create)
          return null;
        Directory.CreateDirectory(dir);
      }
      return dir;
    }

    /// <summary>Makes and records a directory, copying the product's sample files into it when asked.</summary>
    internal bool SetDirectory(ref string field, string dir, bool copy, string samplesKey)
    {
      if (string.IsNullOrEmpty(dir))
        return false;
      try
      {
        string path = Path.GetFullPath(Path.Combine(Dir, dir));
        Directory.CreateDirectory(path);
        if (copy)
          Host.CopyTree(Prod.Folder(samplesKey), path);
        field = path;
      }
      catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
      {
        return false;
      }
      return Changed();
    }

    internal bool UnsetDirectory(ref string field, bool erase)
    {
      if (field.Length == 0)
        return false;
      if (erase && Directory.Exists(field))
        Directory.Delete(field, true);
      field = "";
      return Changed();
    }

    internal bool CopyFrom(Env from, bool clearAll)
    {
      if (from == null)
        return false;
      if (clearAll)
        Host.Clear(Dir, Profile.LockFile);
      Host.CopyTree(from.Dir, Dir, "env.ini", Profile.LockFile);
      Description = from.Description;
      SymbolDir = from.SymbolDir;
      DocumentDir = from.DocumentDir;
      SubProducts = from.SubProducts.ToList();
      Effective.Values = (int[])from.Effective.Values.Clone();
      Engineers.Values = (int[])from.Engineers.Values.Clone();
      Operators.Values = (int[])from.Operators.Values.Clone();
      return Changed();
    }

    internal bool Delete(bool erase)
    {
      if (Seed)
        return false;
      if (File.Exists(IniFile))
        File.Delete(IniFile);
      if (erase && Directory.Exists(Dir))
        Directory.Delete(Dir, true);
      return true;
    }

    internal bool GetRights(Rights table, void* target)
    {
      Rights r = Heap.Get<Rights>(target);
      if (r == null)
        return false;
      r.Values = (int[])table.Values.Clone();
      r.Owner = User;
      r.Domain = Domain;
      return true;
    }

    /// <summary>A change of rights is refused while the effective rights deny general settings.</summary>
    internal bool SetRights(Rights table, void* source)
    {
      Rights r = Heap.Get<Rights>(source);
      if (r == null || Effective[DenkiAccessRights.Name.GeneralSettings] < 0)
        return false;
      table.Values = (int[])r.Values.Clone();
      return Changed();
    }

    internal bool AddSubProduct(string name)
    {
      if (!SubProducts.Contains(name, StringComparer.OrdinalIgnoreCase))
        SubProducts.Add(name);
      return Changed();
    }

    internal bool RetireSubProduct(string name)
    {
      return SubProducts.RemoveAll(x => string.Equals(x, name, StringComparison.OrdinalIgnoreCase)) > 0 && Changed();
    }

    internal bool HasSubProduct(string name) => SubProducts.Contains(name, StringComparer.OrdinalIgnoreCase);

    internal string FindDirectory(string file)
    {
      if (string.IsNullOrEmpty(file))
        return null;
      string[] dirs = { Dir, Path.Combine(Dir, "defaults"), Prod.Folder("EnvDefaults"), Prod.Folder("SystemData") };
      return dirs.FirstOrDefault(d => d != null && File.Exists(Path.Combine(d, file)));
    }

    internal bool PackIn(Pack pack, bool clearAll)
    {
      if (pack?.Entries == null || !Save())
        return false;
      if (clearAll)
        pack.Entries.Clear();
      foreach (string file in Directory.GetFiles(Dir, "*", SearchOption.AllDirectories))
        if (Path.GetFileName(file) != Profile.LockFile)
          pack.Entries[file.Substring(Dir.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/')] = File.ReadAllBytes(file);
      return true;
    }

    /// <summary>Writes the archive's files into the folder (after emptying it when replace) and reads env.ini again.</summary>
    internal bool PackOut(Pack pack, bool replace)
    {
      if (pack?.Entries == null || !pack.Entries.ContainsKey("env.ini"))
        return false;
      if (replace)
        Host.Clear(Dir, Profile.LockFile);
      foreach (KeyValuePair<string, byte[]> e in pack.Entries)
      {
        string file = Path.Combine(Dir, e.Key.Replace('/', Path.DirectorySeparatorChar));
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllBytes(file, e.Value);
      }
      return Load(Prod, Dir);
    }

    /// <summary>Starts a program with the environment's handle in DENKI_ENV; handles go into pi.</summary>
    internal bool Start(string file, string args, string curDir, _PROCESS_INFORMATION* pi)
    {
      if (string.IsNullOrEmpty(file) || pi == null)
        return false;
      ProcessStartInfo info = new ProcessStartInfo(file, args ?? "") { UseShellExecute = false, WorkingDirectory = string.IsNullOrEmpty(curDir) ? Dir : curDir };
      info.EnvironmentVariables["DENKI_ENV"] = Id;
      Process process;
      try
      {
        process = Process.Start(info);
      }
      catch (Exception e) when (e is System.ComponentModel.Win32Exception || e is IOException || e is InvalidOperationException)
      {
        return false;
      }
      if (process == null)
        return false;
      // The declared layout: two pointer-sized handles, then the two ids.
      IntPtr* h = (IntPtr*)pi;
      h[0] = (IntPtr)Handles.Open(process);
      h[1] = (IntPtr)Handles.Open(process);
      int* p = (int*)(h + 2);
      // On this host the primary thread of a process has the process's id.
      p[0] = p[1] = process.Id;
      return true;
    }
  }

  /// <summary>Process and thread handles: entries of a table until CloseHandle.</summary>
  static unsafe class Handles
  {
    static readonly Dictionary<int, Process> table = new Dictionary<int, Process>();
    static int next = 0x100;

    internal static int Open(Process process)
    {
      lock (table)
      {
        next += 4;
        table[next] = process;
        return next;
      }
    }

    internal static bool Close(void* handle)
    {
      Process process;
      lock (table)
      {
        if (!table.TryGetValue((int)(long)handle, out process))
          return false;
        table.Remove((int)(long)handle);
        if (table.ContainsValue(process))
          return true;
      }
      process.Dispose();
      return true;
    }
  }

  /// <summary>A profile: the environment it describes, and the lock file in that environment's folder.</summary>
  unsafe class Profile
  {
    internal const string LockFile = ".lock";
    static readonly HashSet<string> held = new HashSet<string>();
    internal Env Env;

    static Profile()
    {
      // Locks held by this process are released when it ends, as the native globals' clean-up does.
      RuntimeSupport.ModuleUninitializer._ModuleUninitializer.AddHandler((s, e) =>
      {
        lock (held)
          foreach (string f in held)
            File.Delete(f);
      });
    }

    internal static Env Of(void* p)
    {
      Env env = Heap.Get<Profile>(p)?.Env;
      return (env != null && env.Prod != null) ? env : null;
    }

    internal static bool Lock(Env env, uint msec)
    {
      if (env == null)
        return false;
      string file = Path.Combine(env.Dir, LockFile);
      Stopwatch watch = Stopwatch.StartNew();
      while (true)
      {
        lock (held)
        {
          try
          {
            using (new FileStream(file, FileMode.CreateNew, FileAccess.Write, FileShare.None))
            {
            }
            held.Add(file);
            return true;
          }
          catch (IOException)
          {
          }
        }
        if (msec != uint.MaxValue && watch.ElapsedMilliseconds >= msec)
          return false;
        Thread.Sleep(20);
      }
    }

    internal static bool Unlock(Env env)
    {
      if (env == null)
        return false;
      string file = Path.Combine(env.Dir, LockFile);
      lock (held)
      {
        if (!held.Remove(file))
          return false;
        File.Delete(file);
        return true;
      }
    }
  }

  /// <summary>An archive of environments: a zip file read into memory while open for update.</summary>
  class Pack
  {
    internal string FileName;
    internal Dictionary<string, byte[]> Entries;

    /// <summary>Opens or creates it; refused when its environment comes from a product that prod can't import.</summary>
    internal bool Open(Core prod)
    {
      if (prod == null || string.IsNullOrEmpty(FileName))
        return false;
      Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>();
      if (File.Exists(FileName))
        using (ZipArchive zip = new ZipArchive(File.OpenRead(FileName), ZipArchiveMode.Read))
          foreach (ZipArchiveEntry e in zip.Entries)
            using (Stream s = e.Open())
            using (MemoryStream m = new MemoryStream())
            {
              s.CopyTo(m);
              entries[e.FullName] = m.ToArray();
            }
      byte[] envIni;
      if (entries.TryGetValue("env.ini", out envIni) && prod.Compatibility(Ini.FromText(Encoding.UTF8.GetString(envIni)).Get("Environment", "Product")) < 2)
        return false;
      Entries = entries;
      return true;
    }

    internal void Close()
    {
      if (Entries == null)
        return;
      Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FileName)));
      using (ZipArchive zip = new ZipArchive(File.Create(FileName), ZipArchiveMode.Create))
        foreach (KeyValuePair<string, byte[]> e in Entries)
          using (Stream s = zip.CreateEntry(e.Key).Open())
            s.Write(e.Value, 0, e.Value.Length);
      Entries = null;
    }
  }

  /// <summary>Named values in one section of a file: last data, and ini sections by position.</summary>
  class Values
  {
    internal string FileName;
    internal string Key;

    internal string Get(string name) => Ini.Load(FileName).Get(Key, name);

    internal void Set(string name, string value)
    {
      Ini ini = Ini.Load(FileName);
      ini.Set(Key, name, value);
      ini.Save();
    }

    internal static uint ToUInt32(string text)
    {
      uint u;
      int i;
      return uint.TryParse(text, out u) ? u : int.TryParse(text, out i) ? (uint)i : 0u;
    }

    internal static double ToDouble(string text)
    {
      double d;
      return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0.0;
    }

    internal static string Text(double value) => value.ToString("R", CultureInfo.InvariantCulture);

    /// <summary>The product's last data, or the machine-wide one, in DENKI_ROOT/lastdata.</summary>
    internal static Values LastData(Product prod)
    {
      string root = Host.Root;
      return new Values { Prod = prod, FileName = root == null ? null : Path.Combine(root, "lastdata", (prod != null ? prod.Name : "machine") + ".ini"), Key = "LastData" };
    }

    internal Product Prod;

    /// <summary>Opens a section of an ini file, creating it when missing.</summary>
    internal static Values Section(string fileName, string section)
    {
      Values v = new Values { FileName = fileName, Key = section };
      try
      {
        Ini ini = Ini.Load(fileName);
        if (ini.Find(section, false) == null)
        {
          ini.Find(section, true);
          ini.Save();
        }
      }
      catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
      {
      }
      return v;
    }

    /// <summary>Entry count; -1 when the file can't be read.</summary>
    internal int Count
    {
      get
      {
        try
        {
          return Ini.Load(FileName).Find(Key, true).Entries.Count;
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
        {
          return -1;
        }
      }
    }

    /// <summary>Reads entry i: 0 its name, 1 its value; null past the last one.</summary>
    internal string At(int i, int part)
    {
      List<string[]> entries = Ini.Load(FileName).Find(Key, true).Entries;
      return (i >= 0 && i < entries.Count) ? entries[i][part] : null;
    }

    /// <summary>Writes entry i and the file; a name at the position after the last appends an entry.</summary>
    internal bool SetAt(int i, int part, string text)
    {
      try
      {
        Ini ini = Ini.Load(FileName);
        List<string[]> entries = ini.Find(Key, true).Entries;
        if (part == 0 && i == entries.Count)
          entries.Add(new[] { text ?? "", "" });
        else if (i >= 0 && i < entries.Count)
          entries[i][part] = text ?? "";
        else
          return false;
        return ini.Save();
      }
      catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
      {
        return false;
      }
    }
  }

  /// <summary>The licensing layer, standing in for a licence server that always refuses.</summary>
  static class Licence
  {
    /// <summary>The server can't be reached: no licence is ever granted here.</summary>
    internal const uint ServerRefused = 0x2EFD;
    internal static uint LastError;

    internal static int Acquire(string feature)
    {
      LastError = ServerRefused;
      return string.IsNullOrEmpty(feature) ? 2 : 1;
    }

    internal static int Release(string feature)
    {
      LastError = ServerRefused;
      return 1;
    }
  }
}
