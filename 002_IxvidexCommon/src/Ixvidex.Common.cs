/*
 * Wraps a native licensing layer in managed types and declares fixed-size value types that stand
 * in for native structures. LicenseManager passes a feature name and an optional minimum version
 * to NativeMethods and casts the integer results to LicenseStatus. LicenseResult carries that
 * status and a heartbeat interval and converts to bool. LicenseChecker acquires a licence when
 * constructed and gives it back through release() or Dispose, with _IsValid recording whether it
 * still holds one. ModuleUninitializer is a process-wide stack of handlers that run under a shared
 * lock when the domain unloads or the process exits; the remaining structs expose no members
 * beyond a private field and their declared sizes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using Microsoft.VisualC;

#pragma warning disable 109, 1591

namespace Ixvidex.Common
{
  /// <exclude/>
  public struct LicenseResult : ILicenseResult
  {
    /// <summary>
    /// Status from the native acquire call; the bool conversions test only whether it equals
    /// Success.
    /// </summary>
    LicenseStatus _LastStatus;
    /// <summary>
    /// Copied unchanged from the native out parameter; nothing in this struct reads or checks it.
    /// </summary>
    uint _HeartbeatInterval;

    /// <summary>
    /// Starts from default, so any field not assigned here stays zero. In this file it is the only
    /// way the private fields get set, and LicenseManager.get uses it.
    /// </summary>
    public static LicenseResult create([In] LicenseStatus Status, [In] UInt32 HeartbeatInterval)
    {
      LicenseResult result = default;
      result._LastStatus = Status;
      result._HeartbeatInterval = HeartbeatInterval;

      return result;
    }

    /// <summary>
    /// Returns true exactly when Status is Success, so a call such as if (LicenseManager.get(name))
    /// tests acquisition directly. Every other status converts to false.
    /// </summary>
    public static implicit operator bool(LicenseResult s)
    {
      uint v;

      if (s._LastStatus == LicenseStatus.Success)
        v = 1;
      else
        v = 0;

      return (v != 0) ? true : false;
    }

    /// <summary>
    /// Returns the opposite of the bool conversion for every status, so !r and (bool)r never agree.
    /// </summary>
    public static bool operator !(LicenseResult s)
    {
      uint v;

      if (s._LastStatus == LicenseStatus.Success)
        v = 0;
      else
        v = 1;

      return (v != 0) ? true : false;
    }

    public LicenseStatus Status => _LastStatus;

    public uint HeartbeatInterval => _HeartbeatInterval;
  }

  public static partial class LicenseManager
  {
    /// <summary>
    /// Acquires the feature licence from the native licensing layer. MinVersion, when given, is the
    /// lowest feature version accepted.
    /// </summary>
    public static LicenseResult get(String Feature, [Optional] Version MinVersion)
    {
      uint heartbeat;
      // A null MinVersion sends a null string to the native side. Otherwise the dotted Version
      // text is sent: new Version(2, 1) becomes "2.1". The native integer is cast straight to
      // LicenseStatus, so a code with no named member still passes through as a LicenseStatus
      // value.
      LicenseStatus status = (LicenseStatus)NativeMethods.LmAcquire(Feature, (MinVersion != null) ? MinVersion.ToString() : null, out heartbeat);

      return LicenseResult.create(status, heartbeat);
    }

    /// <summary>
    /// Releases the feature licence; the native layer reports the status of the release.
    /// </summary>
    public static LicenseStatus release(String Feature)
    {
      // Keeps no state, so callers must track whether they hold the feature themselves;
      // LicenseChecker does this with _IsValid.
      return (LicenseStatus)NativeMethods.LmRelease(Feature);
    }

    /// <summary>
    /// Returns the native error value unchanged; its meaning is set by the native layer.
    /// </summary>
    public static uint lastError()
    {
      return NativeMethods.LmGetLastError();
    }
  }

  /// <summary>
  /// Holds the licence for one feature from construction until release() or Dispose. Unlike
  /// LicenseResult, its Status changes after a release.
  /// </summary>
  class LicenseChecker : ILicenseResult, IDisposable
  {
    readonly String _Feature;
    readonly Version _Version;
    LicenseResult _Result;
    /// <summary>
    /// True only while this object believes it holds the licence. The disposal paths read it so
    /// they do not release a feature that was never acquired.
    /// </summary>
    bool _IsValid;
    LicenseStatus _LastStatus;
    uint _HeartbeatInterval;

    /// <summary>
    /// The licence is requested inside the constructor, so a failed acquisition still yields an
    /// object; callers must check IsValid or Status before relying on it.
    /// </summary>
    public LicenseChecker(String Feature, [Optional] Version MinVersion)
    {
      _Feature = Feature;
      if (MinVersion != null)
        _Version = (Version)MinVersion.Clone();
      else
        _Version = (Version)null;
      LicenseResult result = LicenseManager.get(Feature, MinVersion);
      _LastStatus = result.Status;
      _HeartbeatInterval = result.HeartbeatInterval;
      // Reads the virtual Status property, so an override in a derived class decides IsValid here.
      _IsValid = (Status == LicenseStatus.Success) ? true : false;
    }

    /// <summary>
    /// Clears the flag before calling release, so a second call does nothing even if the first
    /// release call throws.
    /// </summary>
    void CleanupManProtectedResources_Inline()
    {
      if (_IsValid)
      {
        _IsValid = false;
        LicenseManager.release(_Feature);
      }
    }

    /// <summary>
    /// Releases without clearing _IsValid. Dispose(false) uses this path, so the flag keeps its
    /// value afterwards.
    /// </summary>
    void CleanupManUnprotectedResources_Inline()
    {
      if (_IsValid)
        LicenseManager.release(_Feature);
    }

    public bool IsValid => _IsValid ? true : false;

    public String Feature => _Feature;

    public Version Version => _Version;

    public virtual LicenseStatus Status => _LastStatus;

    public virtual uint HeartbeatInterval => _HeartbeatInterval;

    /// <summary>
    /// Calls the native release whether or not the licence is held, and stores the result in
    /// _LastStatus. After this, Status reports the outcome of the release, not of the acquisition.
    /// The flag is cleared only on Success, so after a failed release IsValid stays true and
    /// Dispose will call release again.
    /// </summary>
    public LicenseStatus release()
    {
      LicenseStatus result = LicenseManager.release(_Feature);
      _LastStatus = result;
      if (result == (LicenseStatus.Success))
        _IsValid = false;

      return result;
    }

    /// <summary>
    /// On the Disposing path the flag is cleared before releasing, so repeated Dispose calls
    /// release at most once. The return keeps that path from also running the unprotected cleanup.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose(bool Disposing)
    {
      if (Disposing)
      {
        if (_IsValid)
        {
          _IsValid = false;
          LicenseManager.release(_Feature);
        }

        return;
      }
      CleanupManUnprotectedResources_Inline();
    }

    public void Dispose()
    {
      Dispose(true);
      // Called after Dispose(true) has finished, so any finalization is suppressed only once
      // cleanup is done.
      System.GC.SuppressFinalize((object)this);
    }
  }
}

namespace RuntimeSupport
{
  /// <summary>
  /// Stores EventHandler delegates in a Stack, so they are enumerated newest first. Handlers are
  /// never popped, so each unload event runs all of them.
  /// </summary>
  class ModuleUninitializer : Stack
  {
    /// <summary>
    /// One lock shared by AddHandler and the unload callback, so adding a handler and running the
    /// stack never overlap.
    /// </summary>
    static object @lock;

    /// <summary>
    /// PrepareDelegate prepares the handler when it is registered, ahead of the unload path that
    /// runs it. Because lockTaken is passed by ref, Monitor.Exit runs only if Enter actually took
    /// the lock.
    /// </summary>
    [SecuritySafeCritical]
    internal void AddHandler(System.EventHandler handler)
    {
      bool lockTaken = false;
      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
        Monitor.Enter(@lock, ref lockTaken);
        RuntimeHelpers.PrepareDelegate(handler);
        this.Push(handler);
      }
      finally
      {
        if (lockTaken)
          Monitor.Exit(@lock);
      }
    }

    internal static ModuleUninitializer _ModuleUninitializer;

    /// <summary>
    /// The lock must be created before the instance, because the instance constructor subscribes
    /// the callback that uses it.
    /// </summary>
    [SecurityCritical]
    static ModuleUninitializer()
    {
      @lock = new object();
      ModuleUninitializer._ModuleUninitializer = new ModuleUninitializer();
    }

    /// <summary>
    /// The same callback is attached to both DomainUnload and ProcessExit. Each event that is
    /// raised runs the whole stack.
    /// </summary>
    [SecuritySafeCritical]
    private ModuleUninitializer()
    {
      EventHandler handler = this.SingletonDomainUnload;
      AppDomain.CurrentDomain.DomainUnload += handler;
      AppDomain.CurrentDomain.ProcessExit += handler;
    }

    /// <summary>
    /// Runs every stored handler with the event's source and arguments while holding the lock. An
    /// exception from one handler skips the rest, but the finally blocks still dispose the
    /// enumerator and release the lock.
    /// </summary>
    [SecurityCritical]
    [PrePrepareMethod]
    private void SingletonDomainUnload(object source, EventArgs arguments)
    {
      bool lockTaken = false;
      IEnumerator enumerator;
      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
        Monitor.Enter(@lock, ref lockTaken);
        enumerator = this.GetEnumerator();
        try
        {
          // The loop body is empty; each handler runs in the increment clause after a successful
          // MoveNext. Stack enumeration starts at the top, so the last handler added runs first.
          for (; enumerator.MoveNext(); ((EventHandler)enumerator.Current)(source, arguments))
            ;
        }
        finally
        {
          // Disposes the enumerator only if it implements IDisposable.
          IDisposable disposable = enumerator as IDisposable;
          if (disposable != null)
            disposable.Dispose();
        }
      }
      finally
      {
        if (lockTaken)
          Monitor.Exit(@lock);
      }
    }
  }

  /// <summary>
  /// Provides the serialization constructor that [Serializable] exceptions need. The parameterless
  /// constructor sets no message.
  /// </summary>
  [Serializable]
  class OpenMPWithMultipleAppdomainsException : Exception
  {
    protected OpenMPWithMultipleAppdomainsException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        :
            base(info, context)
    { }

    public OpenMPWithMultipleAppdomainsException()
    {

    }
  }


}

/// <summary>
/// An opaque 8-byte value; its only field is private and no code here reads it.
/// </summary>
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
[StructLayout(LayoutKind.Sequential, Size = 8)]
struct DenkiAccessRights
{
  private long _Data;

  /// <summary>
  /// LastName has the same value as SymbolArchiveSymbolMaint (26), so a loop from 0 to LastName
  /// inclusive visits 27 names.
  /// </summary>
  internal enum Name
  {
    DefaultPolicy = 0,
    GeneralSettings = 1,
    SymbolCharacteristicsMaint = 2,
    SymbolArchiveGeneralMaint = 3,
    LayerMaint = 4,
    LayerControlMaint = 5,
    ZuwakuMaint = 6,
    ZumenTemplateMaint = 7,
    HistoryMaint = 8,
    SystemSymbolMaint = 9,
    STBMaint = 10,
    GTBMaint = 11,
    ConvMaint = 12,
    GateMaint = 13,
    SymbolCatalogMaint = 14,
    DencabiMaint = 15,
    DbConnectionMaint = 16,
    PlotScrTemplateMaint = 17,
    BomItemMaint = 18,
    BomDbMaint = 19,
    PomItemMaint = 20,
    WireInfoMaint = 21,
    BetsubanListMaint = 22,
    CircuitLockMaint = 23,
    PartsCfgMaint = 24,
    SymbolArchiveCircuitMaint = 25,
    SymbolArchiveSymbolMaint = 26,
    LastName = 26
  }

  /// <summary>
  /// IsNotSpecified is 0, which is the default of the enum, so an unassigned Value reads as not
  /// specified rather than allowed or denied.
  /// </summary>
  internal enum Value
  {
    IsDenied = -1,
    IsNotSpecified = 0,
    IsAllowed = 1
  }
}

[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
[StructLayout(LayoutKind.Sequential, Size = 8)]
struct DenkiCADProduct
{
  private long _Data;
}

[NativeCppClass]
[MiscellaneousBits(64)]
[StructLayout(LayoutKind.Sequential, Size = 8)]
[DebugInfoInPDB]
struct DenkiEnvLocator
{
  private long _Data;
}

/// <summary>
/// The declared size is 24 bytes although the only field is one long, so the extra 16 bytes have no
/// managed field name.
/// </summary>
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
[StructLayout(LayoutKind.Sequential, Size = 24)]
struct DenkiEnvironment
{
  private long _Data;
}

[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
[StructLayout(LayoutKind.Sequential, Size = 8)]
struct DenkiEnvironmentIterator
{
  private long _Data;
}

[NativeCppClass]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 8)]
struct DenkiErrorStore
{
  private long _Data;
}

[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
[StructLayout(LayoutKind.Sequential, Size = 8)]
struct DenkiFileLocator
{
  private long _Data;
}

[NativeCppClass]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 8)]
struct DenkiGlobalPreferences
{
  private long _Data;
}

[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
[StructLayout(LayoutKind.Sequential, Size = 8)]
struct DenkiIniSection
{
  private long _Data;
}

[NativeCppClass]
[MiscellaneousBits(64)]
[StructLayout(LayoutKind.Sequential, Size = 8)]
[DebugInfoInPDB]
struct DenkiLastData
{
  private long _Data;
}

[NativeCppClass]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 8)]
struct DenkiPackFile
{
  private long _Data;
}

[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
[StructLayout(LayoutKind.Sequential, Size = 8)]
struct DenkiPreferences
{
  private long _Data;
}

[NativeCppClass]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 8)]
struct DenkiProduct
{
  private long _Data;
}

[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
[StructLayout(LayoutKind.Sequential, Size = 8)]
struct DenkiProductCore
{
  private long _Data;
}

[NativeCppClass]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 8)]
struct DenkiProductIterator
{
  private long _Data;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
struct DenkiProfile
{
  private long _Data;
}

[NativeCppClass]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 8)]
struct DenkiRawLocator
{
  private long _Data;
}

[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
[StructLayout(LayoutKind.Sequential, Size = 8)]
struct DenkiStorageLocator
{
  private long _Data;
}

[MiscellaneousBits(64)]
[NativeCppClass]
[DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 8)]
struct DenkiSubProduct
{
  private long _Data;

  /// <summary>
  /// The native priority call returns one of these plus 1, so that 0 is left for "no priority".
  /// </summary>
  internal enum Priority
  {
    /// <summary>
    /// Because the native call adds 1, Important (5) arrives as 6 and Mandatory as 7, and a raw 0
    /// means no priority.
    /// </summary>
    NotApplicable = 0,
    Deprecated = 1,
    Obsoluted = 2,
    Optional = 3,
    Recomended = 4,
    Important = 5,
    Mandatory = 6
  }
}

[NativeCppClass]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 8)]
struct DenkiSubProductIterator
{
  private long _Data;
}

[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
[StructLayout(LayoutKind.Sequential, Size = 8)]
struct DenkiVersion
{
  private long _Data;
};

/// <summary>
/// Like HINSTANCE__ and HWND__, this is sized as a single 4-byte int.
/// </summary>
[NativeCppClass]
[MiscellaneousBits(65)]
[StructLayout(LayoutKind.Sequential, Size = 4)]
[DebugInfoInPDB]
struct HDC__
{
  private int _Data;
}

[NativeCppClass]
[MiscellaneousBits(65)]
[StructLayout(LayoutKind.Sequential, Size = 4)]
[DebugInfoInPDB]
struct HINSTANCE__
{
  private int _Data;
}

[NativeCppClass]
[MiscellaneousBits(65)]
[StructLayout(LayoutKind.Sequential, Size = 4)]
[DebugInfoInPDB]
struct HWND__
{
  private int _Data;
}

[NativeCppClass]
[MiscellaneousBits(65)]
[DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 8)]
struct ICLRRuntimeHost
{
  private long _Data;
}

[NativeCppClass]
[MiscellaneousBits(65)]
[DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 8)]
struct ICorRuntimeHost
{
  private long _Data;
}

[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(65)]
[StructLayout(LayoutKind.Sequential, Size = 8)]
struct IUnknown
{
  private long _Data;
}

/// <summary>
/// The A and W variants are declared at different sizes (356 and 676 bytes), so one cannot be
/// passed where the other is expected.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 356)]
[MiscellaneousBits(65)]
[DebugInfoInPDB]
[UnsafeValueType]
struct _DORMELIX_CLIENTINFOA
{
  private int _Data;
}

[DebugInfoInPDB]
[NativeCppClass]
[MiscellaneousBits(65)]
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 676)]
struct _DORMELIX_CLIENTINFOW
{
  private int _Data;
}

[NativeCppClass]
[DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 16)]
[MiscellaneousBits(65)]
struct _EXCEPTION_POINTERS
{
  private long _Data;
}

/// <summary>
/// The same 16-byte size as __s_GUID, but the two are separate types and do not convert to each
/// other.
/// </summary>
[NativeCppClass]
[MiscellaneousBits(65)]
[UnsafeValueType]
[DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 16)]
struct _GUID
{
  private int _Data;
}

[NativeCppClass]
[MiscellaneousBits(65)]
[DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 24)]
public struct _PROCESS_INFORMATION
{
  private long _Data;
}

[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(65)]
[StructLayout(LayoutKind.Sequential, Size = 24)]
struct _SECURITY_ATTRIBUTES
{
  private long _Data;
}

[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(65)]
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 12)]
struct _SID
{
  private int _Data;
}

/// <summary>
/// 16 bytes matches SYSTEMTIME's eight 2-byte fields, which is why the placeholder field is a
/// short.
/// </summary>
[NativeCppClass]
[UnsafeValueType]
[MiscellaneousBits(65)]
[StructLayout(LayoutKind.Sequential, Size = 16)]
[DebugInfoInPDB]
struct _SYSTEMTIME
{
  private short _Data;
}

[StructLayout(LayoutKind.Sequential, Size = 64)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(65)]
struct _TP_CALLBACK_ENVIRON_V1
{
  private long _Data;
}

[StructLayout(LayoutKind.Sequential, Size = 72)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(65)]
struct _TP_CALLBACK_ENVIRON_V3
{
  private long _Data;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[UnsafeValueType]
[NativeCppClass]
[MiscellaneousBits(65)]
[DebugInfoInPDB]
struct __s_GUID
{
  private int _Data;
}

/// <summary>
/// 8 bytes holds the two 4-byte values, quotient and remainder, of the C ldiv_t result; _lldiv_t
/// doubles this to 16 for two 8-byte values.
/// </summary>
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(65)]
[StructLayout(LayoutKind.Sequential, Size = 8)]
struct _ldiv_t
{
  private int _Data;
}

[DebugInfoInPDB]
[MiscellaneousBits(65)]
[NativeCppClass]
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 16)]
struct _lldiv_t
{
  private long _Data;
}

[MiscellaneousBits(65)]
[NativeCppClass]
[DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 8)]
struct UnnamedNativeType
{
  private long _Data;
}

[NativeCppClass]
[MiscellaneousBits(65)]
[StructLayout(LayoutKind.Sequential, Size = 16)]
[DebugInfoInPDB]
struct localeinfo_struct
{
  private long _Data;
}

[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(65)]
[StructLayout(LayoutKind.Sequential, Size = 48)]
struct tagMSG
{
  private long _Data;
}

/// <summary>
/// The nested explicit-layout unions have the same 24-byte size as the outer struct, so either view
/// covers the whole value.
/// </summary>
[MiscellaneousBits(65)]
[NativeCppClass]
[DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 24)]
struct tagPROPVARIANT
{
  private long _Data;

  [MiscellaneousBits(66)]
  [NativeCppClass]
  [UnsafeValueType]
  [StructLayout(LayoutKind.Explicit, Size = 24)]
  [DebugInfoInPDB]
  internal struct ValueUnion
  {
    [DebugInfoInPDB]
    [MiscellaneousBits(65)]
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct ValueStruct
    {
      private long _Data;
    }
  }

  [StructLayout(LayoutKind.Explicit, Size = 24)]
  [NativeCppClass]
  [UnsafeValueType]
  [MiscellaneousBits(66)]
  [DebugInfoInPDB]
  internal struct AlternateUnion
  {
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [DebugInfoInPDB]
    [MiscellaneousBits(65)]
    [NativeCppClass]
    internal struct AlternateStruct
    {
      private long _Data;
    }
  }
}

/// <summary>
/// 16 bytes matches a RECT of four 4-byte coordinates: left, top, right and bottom.
/// </summary>
[DebugInfoInPDB]
[UnsafeValueType]
[NativeCppClass]
[MiscellaneousBits(65)]
[StructLayout(LayoutKind.Sequential, Size = 16)]
struct tagRECT
{
  private int _Data;
}

[NativeCppClass]
[MiscellaneousBits(65)]
[DebugInfoInPDB]
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 56)]
struct tagTEXTMETRICA
{
  private int _Data;
}

[DebugInfoInPDB]
[MiscellaneousBits(65)]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 60)]
[UnsafeValueType]
struct tagTEXTMETRICW
{
  private int _Data;
}

/// <summary>
/// Each union and inner struct declares its own size, 24 bytes outside and 16 for the data union,
/// so the nesting matches the native VARIANT layout level by level.
/// </summary>
[DebugInfoInPDB]
[MiscellaneousBits(65)]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 24)]
struct tagVARIANT
{
  private long _Data;

  [DebugInfoInPDB]
  [NativeCppClass]
  [UnsafeValueType]
  [MiscellaneousBits(66)]
  [StructLayout(LayoutKind.Explicit, Size = 24)]
  internal struct ValueUnion
  {
    [DebugInfoInPDB]
    [MiscellaneousBits(65)]
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    internal struct ValueStruct
    {
      private long _Data;

      [MiscellaneousBits(66)]
      [NativeCppClass]
      [StructLayout(LayoutKind.Explicit, Size = 16)]
      [DebugInfoInPDB]
      internal struct DataUnion
      {
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        [NativeCppClass]
        [DebugInfoInPDB]
        [MiscellaneousBits(65)]
        internal struct RecordStruct
        {
          private long _Data;
        }
      }
    };
  }

  [StructLayout(LayoutKind.Explicit, Size = 24)]
  [UnsafeValueType]
  [NativeCppClass]
  [MiscellaneousBits(66)]
  [DebugInfoInPDB]
  internal struct AlternateUnion
  {
    [DebugInfoInPDB]
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    [MiscellaneousBits(65)]
    internal struct AlternateStruct
    {
      private long _Data;

      [StructLayout(LayoutKind.Explicit, Size = 16)]
      [MiscellaneousBits(66)]
      [NativeCppClass]
      [DebugInfoInPDB]
      internal struct AlternateDataUnion
      {
        [MiscellaneousBits(65)]
        [NativeCppClass]
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        [DebugInfoInPDB]
        internal struct AlternateRecordStruct
        {
          private long _Data;
        }
      }
    }
  }
}

/// <summary>
/// 36 bytes is the nine 4-byte int fields of the C struct tm.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 36)]
[NativeCppClass]
[MiscellaneousBits(65)]
[DebugInfoInPDB]
[UnsafeValueType]
struct tm
{
  private int _Data;
}
