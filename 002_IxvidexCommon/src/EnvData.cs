/*
 * Wraps a native Denki environment object in a managed class. The constructor allocates and builds
 * the native object, m_pImp holds its address, and most members read that address, throw
 * InvalidOperationException when it is zero, and forward to a static EnvData routine. Members that
 * return a locator or rights object first create a fresh wrapper, let the native call fill it, and
 * dispose it again when the call fails. Native character pointers are copied into managed strings,
 * and version, SID and time values are parsed or converted from native text and numbers. Dispose
 * and the finalizer both destroy and free the native object, but only Dispose clears the pointer,
 * so calls made after it fail with InvalidOperationException.
 */
using System;
using System.Runtime.InteropServices;
using VWrap = Ixvidex.Common;

namespace Ixvidex.Common
{
/// <summary>Environment data.</summary>
/// <remarks>Environment data holds all necessary solution specific parameter.
/// These parameters are valid for all products running with a single Denki environment.
/// <para><see cref="EnvData"/>implements the interface of <see cref="IMainProduct"/>,
/// since <see cref="EnvData"/>knows the current product.</para></remarks>
/// <seealso cref="AccessRights"/>
/// <seealso cref="EnvLocator"/>
/// <seealso cref="TargetProfile"/>
    public unsafe partial class EnvData : StaticWrapper, VWrap.IMainProduct, VWrap.ITargetProfile, VWrap.IEnvironment, System.IDisposable
    {
        /// <summary>C++/Cli implementation's pointer</summary>
        private IntPtr m_pImp;
        /// <summary>Return pointer to instance</summary>
        public sealed override IntPtr UnmanagedObject { get { return m_pImp; } }

        /// <summary>Constructor, an empty environment until an entry point fills it</summary>
        public EnvData()
        {   DenkiEnvironment* Cp;
            // Same allocate, construct in place and free-on-throw pattern as the other wrappers.
            DenkiEnvironment* pMem = (DenkiEnvironment*)Module1.@new(24uL);
            // construct builds the native object inside the raw block. If the allocator returns
            // null, construction is skipped and m_pImp stays zero, so each later member that
            // checks the pointer throws InvalidOperationException instead of touching memory.
            try
            {   if (pMem != null)
                    Cp = Ixvidex.Common.EnvData.construct(pMem);
                else
                    Cp = null;
            }
            catch (System.Exception)
            {   Module1.delete(pMem);
                // The raw block is returned with delete and the same exception object is rethrown.
                // destruct is never called here because the native object was never fully built.
                throw;
            }
            // The field is assigned only after construction succeeds, so a throwing constructor
            // never leaves the wrapper holding the address of a half-built object.
            m_pImp = (IntPtr)Cp;
        }

        /// <summary>Release the implementation and clear the pointer</summary>
        private void calldestructor()
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)m_pImp;
            // A zero pointer means the object was never built or has already been released, so a
            // second Dispose call does nothing past this test.
            if (Cp != null)
            {   m_pImp = IntPtr.Zero;
                // destruct must come before free: the native destructor works on the memory that
                // free then hands back to the allocator.
                Ixvidex.Common.EnvData.destruct(Cp);
                Ixvidex.Common.EnvData.free(Cp);
            }
        }

        /// <summary>Release the implementation from the finalizer</summary>
        private void instance_delete()
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)m_pImp;
            // Unlike calldestructor, this path leaves m_pImp unchanged. It is reached only from
            // the finalizer, through Dispose(false), after which the wrapper is not used again.
            if (Cp != null)
            {   Ixvidex.Common.EnvData.destruct(Cp);
                Ixvidex.Common.EnvData.free(Cp);
            }
        }

        /// <summary>Destructor</summary>
        public void Dispose()
        { Dispose(true);
          // Finalization is suppressed once the native object is gone, so the finalizer never runs
          // instance_delete on it a second time. Because calldestructor has already zeroed the
          // pointer, even a finalizer that ran would find nothing to release.
          GC.SuppressFinalize(this); }

        /// <summary>Finalizer</summary>
        ~EnvData()
        { Dispose(false); }

        /// <summary>Dispose - special version calls the destructor now.</summary>
        ///<param name="disposing"><b>true</b> if called from Dispose else from finalizer</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {   if (disposing)
                calldestructor();
            else
                instance_delete();
        }

        /// <summary>compatibility function</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool copyEnvFrom([In] EnvData FromEnv, [In, Optional, DefaultParameterValue(false), MarshalAs(UnmanagedType.U1)] bool ClearAll)
        {
            // All later steps need this environment's native object, so a disposed wrapper is
            // rejected before the source is looked at.
            DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();
            // A null source reference and a source whose native object has been released are
            // reported the same way, as ArgumentNullException naming FromEnv.
            if (FromEnv == null) throw new System.ArgumentNullException("FromEnv", "null EnvData");
            DenkiEnvironment* Fr = (DenkiEnvironment*)FromEnv.UnmanagedObject;
            if (Fr == null) throw new System.ArgumentNullException("FromEnv", "null EnvData");

            // ClearAll, which defaults to false, is forwarded unchanged. The boolean comes
            // straight from the native copy, and a false result is not turned into an exception.
            return Ixvidex.Common.EnvData.copyEnvFrom(Cp, Fr, ClearAll);
        }

        /// <summary>compatibility function</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool deleteEnv([In, Optional, DefaultParameterValue(false), MarshalAs(UnmanagedType.U1)] bool EraseAllFiles)
        {
            DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            // Only this environment's pointer is checked. EraseAllFiles defaults to false and goes
            // to the native routine as given.
            if (Cp == null) throw new System.InvalidOperationException();

            // The native result is returned as is, so a false result reports failure without
            // throwing.
            return Ixvidex.Common.EnvData.deleteEnv(Cp, EraseAllFiles);
        }

        /// <summary>compatibility function</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool updateEnv([In] PackFile Pak)
        {
            DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();
            // The two PackFile checks separate a missing argument from a PackFile whose native
            // object is gone, but both raise ArgumentNullException under the name Pak.
            if (Pak == null) throw new System.ArgumentNullException("Pak", "null PackFile");
            DenkiPackFile*    Pf = (DenkiPackFile*)Pak.UnmanagedObject;
            if (Pf == null) throw new System.ArgumentNullException("Pak", "null PackFile");

            // Pak's native pack file and this environment go to the native update together, and
            // its boolean is returned without further checks.
            return Ixvidex.Common.EnvData.updateEnv(Cp, Pf);
        }

        /// <summary>compatibility function</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool reloadEnv()
        {
            DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            // The reload works on this instance's native object in place. A disposed wrapper fails
            // here rather than reloading.
            if (Cp == null) throw new System.InvalidOperationException();

            // The second native argument is fixed at 0, so this wrapper offers no way to vary it.
            return Ixvidex.Common.EnvData.reloadEnv(Cp, 0);
        }

        /// <summary>Store environment into archive</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool packin([In] PackFile Pak, [In, Optional, DefaultParameterValue(false), MarshalAs(UnmanagedType.U1)] bool ClearAll)
        {
            DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();
            // packin needs both a live environment and a live pack file. A null or disposed
            // PackFile raises ArgumentNullException before any native work starts.
            if (Pak == null) throw new System.ArgumentNullException("Pak", "null PackFile");
            DenkiPackFile*    Pf = (DenkiPackFile*)Pak.UnmanagedObject;
            if (Pf == null) throw new System.ArgumentNullException("Pak", "null PackFile");

            // ClearAll defaults to false and is forwarded unchanged along with both native
            // pointers.
            return Ixvidex.Common.EnvData.packin(Cp, Pf, ClearAll);
        }

        /// <summary>Retrieve environment from archive</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool packout([In] PackFile Pak)
        {
            DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();
            // packout checks its arguments the same way packin does: this environment first, then
            // the PackFile reference, then its native object.
            if (Pak == null) throw new System.ArgumentNullException("Pak", "null PackFile");
            DenkiPackFile*    Pf = (DenkiPackFile*)Pak.UnmanagedObject;
            if (Pf == null) throw new System.ArgumentNullException("Pak", "null PackFile");

            // The environment is filled from the archive through its native pointer, so the
            // managed wrapper and its address stay the same afterwards.
            return Ixvidex.Common.EnvData.packout(Cp, Pf);
        }

        /// <summary>Name</summary>
        public virtual string ProdName
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();

                // new String(char*) copies characters up to the first null terminator, so the
                // returned string no longer depends on the native buffer. A null native pointer
                // gives an empty string, not null.
                return new String(Ixvidex.Common.EnvData.getprodname(Cp));
            } }

        /// <summary>Display name, suitable for UI</summary>
        public virtual string DisplayString
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();

                // The display text is copied the same way as ProdName. An empty native text and a
                // null pointer both come back as an empty string.
                return new String(Ixvidex.Common.EnvData.getdisplay(Cp));
            } }

        /// <summary>Display version of the profile's product</summary>
        public virtual string DisplayVersion
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();
                // The profile's version block; a missing one is an error, not an empty string.
                DenkiVersion* Vp = Ixvidex.Common.EnvData.getVersion(Cp);
                // A null version block raises InvalidOperationException, the same exception type
                // as a disposed wrapper, so callers cannot tell the two cases apart by type.
                if (Vp == null) throw new System.InvalidOperationException();

                // The display version text is taken from the version block, not from the
                // environment directly, and is copied into a managed string before return.
                return new String(Ixvidex.Common.EnvData.getDisplayVersion(Vp));
            } }

        /// <summary>Product version, parsed from the native "a.b.c.d" text</summary>
        public virtual System.Version ProductVersion
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();

                return new System.Version(new String(Ixvidex.Common.EnvData.getProductVersion(Cp)));
            } }

        /// <summary>Get locator describing path to running program that has created this environment instance</summary>
        public virtual RawLocator ProgramLocation
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();
                // A fresh locator is created first so the native routine has an object to write
                // into. Its native address is read before the call.
                RawLocator retval = new Ixvidex.Common.RawLocator();
                DenkiRawLocator* Rp = (DenkiRawLocator*)retval.UnmanagedObject;

                // On failure the newly made locator is disposed at once, so its native object is
                // released now and not left to the finalizer. The caller sees null, not an
                // exception.
                if (!Ixvidex.Common.EnvData.getProgramLocation(Cp, Rp))
                    { retval.Dispose();
                      return null; }

                // On success the caller owns the returned locator and should dispose it.
                return retval;
            } }

        /// <summary>Get locator of product system data folder</summary>
        public virtual RawLocator SystemDataLocation
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();
                // SystemDataLocation follows the same fill-or-dispose pattern as ProgramLocation:
                // create a locator, pass its native object, keep it only when the native call
                // reports success.
                RawLocator retval = new Ixvidex.Common.RawLocator();
                DenkiRawLocator* Rp = (DenkiRawLocator*)retval.UnmanagedObject;

                // A false native result means no locator is returned. The disposed wrapper is
                // dropped, and null tells the caller the folder could not be resolved.
                if (!Ixvidex.Common.EnvData.getSystemDataLocation(Cp, Rp))
                    { retval.Dispose();
                      return null; }

                return retval;
            } }

        /// <summary>Get locator of environment default data folder</summary>
        public virtual RawLocator EnvDefaultsLocation
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();
                // The defaults locator is filled by the native routine. The wrapper itself only
                // manages ownership of the freshly created object.
                RawLocator retval = new Ixvidex.Common.RawLocator();
                DenkiRawLocator* Rp = (DenkiRawLocator*)retval.UnmanagedObject;

                // Failure is reported as null after the locator is released, matching the other
                // locator properties of this class.
                if (!Ixvidex.Common.EnvData.getEnvDefaultsLocation(Cp, Rp))
                    { retval.Dispose();
                      return null; }

                return retval;
            } }

        /// <summary>Get locator of product sample symbol library</summary>
        public virtual RawLocator SampleSymbolsLocation
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();
                // The sample symbols locator is allocated before the native call and is the only
                // object this property creates.
                RawLocator retval = new Ixvidex.Common.RawLocator();
                DenkiRawLocator* Rp = (DenkiRawLocator*)retval.UnmanagedObject;

                // If the native routine cannot fill the locator, it is disposed and null is
                // returned. Callers must check for null before using the result.
                if (!Ixvidex.Common.EnvData.getSampleSymbolsLocation(Cp, Rp))
                    { retval.Dispose();
                      return null; }

                return retval;
            } }

        /// <summary>Get locator of product sample document folder</summary>
        public virtual RawLocator SampleDrawingsLocation
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();
                // The sample drawings locator is created, then filled through its native pointer
                // by the routine below.
                RawLocator retval = new Ixvidex.Common.RawLocator();
                DenkiRawLocator* Rp = (DenkiRawLocator*)retval.UnmanagedObject;

                // A false result disposes the new locator and yields null, so no native locator
                // outlives a failed query.
                if (!Ixvidex.Common.EnvData.getSampleDrawingsLocation(Cp, Rp))
                    { retval.Dispose();
                      return null; }

                return retval;
            } }

        /// <summary>Fill path of running program into locator</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool getProgramLocation([In] RawLocator loc)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();
            // The caller's locator supplies the native object to fill. A locator whose native
            // object has been released reports zero and raises ArgumentNullException naming loc.
            DenkiRawLocator*  Rl = (DenkiRawLocator*)loc.UnmanagedObject;
            if (Rl == null) throw new System.ArgumentNullException("loc", "null RawLocator");

            // Unlike the ProgramLocation property, a false result here leaves the caller's locator
            // alive and still owned by the caller. Only the boolean signals failure.
            return Ixvidex.Common.EnvData.getProgramLocation(Cp, Rl);
        }

        /// <summary>Fill path of product system data folder into locator</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool getSystemDataLocation([In] RawLocator loc)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();
            // This overload fills an existing locator, so a disposed one is caught here before the
            // native call could write into freed memory.
            DenkiRawLocator*  Rl = (DenkiRawLocator*)loc.UnmanagedObject;
            if (Rl == null) throw new System.ArgumentNullException("loc", "null RawLocator");

            // The result is the native routine's own boolean, and the locator is not disposed on
            // failure.
            return Ixvidex.Common.EnvData.getSystemDataLocation(Cp, Rl);
        }

        /// <summary>Fill path of environment default data folder into locator</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool getEnvDefaultsLocation([In] RawLocator loc)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();
            // A locator with no native object is rejected as ArgumentNullException, even though
            // the argument reference itself was not null.
            DenkiRawLocator*  Rl = (DenkiRawLocator*)loc.UnmanagedObject;
            if (Rl == null) throw new System.ArgumentNullException("loc", "null RawLocator");

            // The caller keeps ownership of loc whatever the result.
            return Ixvidex.Common.EnvData.getEnvDefaultsLocation(Cp, Rl);
        }

        /// <summary>Fill path of product sample symbol library into locator</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool getSampleSymbolsLocation([In] RawLocator loc)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();
            // The sample symbols path goes into the caller's locator, and this method creates
            // nothing new.
            DenkiRawLocator*  Rl = (DenkiRawLocator*)loc.UnmanagedObject;
            if (Rl == null) throw new System.ArgumentNullException("loc", "null RawLocator");

            // A false result is returned without throwing, and loc may then hold whatever the
            // native routine left in it.
            return Ixvidex.Common.EnvData.getSampleSymbolsLocation(Cp, Rl);
        }

        /// <summary>Fill path of product sample document folder into locator</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool getSampleDrawingsLocation([In] RawLocator loc)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();
            // The sample drawings path is written into the caller's locator after the same zero
            // check.
            DenkiRawLocator*  Rl = (DenkiRawLocator*)loc.UnmanagedObject;
            if (Rl == null) throw new System.ArgumentNullException("loc", "null RawLocator");

            // The boolean is forwarded unchanged.
            return Ixvidex.Common.EnvData.getSampleDrawingsLocation(Cp, Rl);
        }

        /// <summary>Fill path of sub folder of product system data folder into locator</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool getSystemDataSubLocation([In] RawLocator loc, [In] string SubDir)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();
            // Only the locator's native object is checked. SubDir is not inspected here.
            DenkiRawLocator*  Rl = (DenkiRawLocator*)loc.UnmanagedObject;
            if (Rl == null) throw new System.ArgumentNullException("loc", "null RawLocator");

            // SubDir is passed as a managed string, so null or empty handling is left to the
            // native routine. The result tells whether the locator was filled.
            return Ixvidex.Common.EnvData.getSystemDataSubLocation(Cp, Rl, SubDir);
        }

        /// <summary>Base folder of new environments</summary>
        public virtual string EnvBaseDirectory
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();

                // The base directory text is copied into a new managed string, so a null native
                // pointer gives an empty string.
                return new String(Ixvidex.Common.EnvData.getEnvBaseDirectory(Cp));
            }
            [param: In]
            set { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();

                // The setter forwards value unchanged, null included, and returns nothing, so the
                // property shows no sign of whether the native store succeeded.
                Ixvidex.Common.EnvData.setEnvBaseDirectory(Cp, value);
            } }

        /// <summary>Product's symbol library folder</summary>
        public virtual string SymbolLibraryDirectory
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();

                // The getter copies the native folder text, and an unset folder shows up as an
                // empty string.
                return new String(Ixvidex.Common.EnvData.getSymbolLibraryDirectory(Cp));
            }
            [param: In]
            set { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();

                // The new folder is handed straight to the native routine without validation in
                // the wrapper.
                Ixvidex.Common.EnvData.setSymbolLibraryDirectory(Cp, value);
            } }

        /// <summary>Product's document folder</summary>
        public virtual string DocumentDirectory
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();

                // The document folder text is copied before return, so later native changes do not
                // alter a string already handed out.
                return new String(Ixvidex.Common.EnvData.getDocumentDirectory(Cp));
            }
            [param: In]
            set { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();

                // The assignment has no return value and no exception path of its own beyond the
                // disposed-wrapper check.
                Ixvidex.Common.EnvData.setDocumentDirectory(Cp, value);
            } }

        /// <summary>Open the CAD product set by setTargetProduct</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool openTargetProduct([Out] out TargetProduct Target)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            // A disposed environment is rejected before the target is opened.
            if (Cp == null) throw new System.InvalidOperationException();

            // Target is null when no CAD product is set.
            DenkiCADProduct* Tp = Ixvidex.Common.EnvData.openTargetProduct(Cp);
            // TargetProduct._open wraps the native pointer returned by openTargetProduct. The
            // method returns true exactly when that produced a non-null wrapper, so Target and the
            // result always agree.
            Target = TargetProduct._open((void*)Tp);
            return Target != null;
        }

        /// <summary>Close a CAD product opened by openTargetProduct</summary>
        public virtual void closeTargetProduct(ref TargetProduct Target)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            // The environment pointer is only checked here and is not used afterwards, so a
            // disposed environment refuses the close with InvalidOperationException.
            if (Cp == null) throw new System.InvalidOperationException();

            // No native call: the target is closed and cleared as TargetProduct.close does.
            TargetProduct.close(ref Target);
        }

        /// <summary>Set current product according to running program</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool setTargetProduct([In] TargetProduct Target)
        {   DenkiProduct* Pp = (DenkiProduct*)m_pImp;
            // m_pImp is read directly as a DenkiProduct pointer for this call, not through
            // UnmanagedObject, and a zero value is still rejected.
            if (Pp == null) throw new System.InvalidOperationException();
            DenkiCADProduct* Cp = null;
            // A null Target is allowed and forwarded as a null native pointer instead of raising
            // ArgumentNullException.
            if (Target != null)
                Cp = (DenkiCADProduct*)Target.UnmanagedObject;

            // The native routine receives the product pointer and the optional CAD product, and
            // its boolean is returned unchanged.
            return Ixvidex.Common.EnvData.setTargetProduct(Pp, Cp);
        }

        /// <summary>
        /// Passes m_pImp, read as a DenkiProduct pointer, to the native setCurProd and returns its
        /// boolean result.
        /// </summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool setCurProd()
        {   DenkiProduct* Pp = (DenkiProduct*)m_pImp;

            return Ixvidex.Common.EnvData.setCurProd(Pp);
        }

        /// <summary>Get top level product's environment seed of a subproduct product</summary>
        public virtual EnvData getEnvSeed()
        {   DenkiProduct* Pp = (DenkiProduct*)m_pImp;
            // The seed is read through this instance's native object, so a disposed wrapper is
            // rejected before any new EnvData is made.
            if (Pp == null) throw new System.InvalidOperationException();
            // A new, empty EnvData is constructed so the native routine has an environment object
            // to fill with the seed.
            EnvData retval = new Ixvidex.Common.EnvData();
            DenkiEnvironment* Cp = (DenkiEnvironment*)retval.UnmanagedObject;

            // When the seed cannot be read, the new EnvData is disposed at once and null is
            // returned, so its native object is not left to the finalizer.
            if (!Ixvidex.Common.EnvData.getEnvSeed(Pp, Cp))
                { retval.Dispose();
                  return null; }

            // On success the caller owns the returned EnvData and should dispose it like any other
            // instance.
            return retval;
        }

        /// <summary>Compatibility of the named product with this product</summary>
        public virtual CompatibilityStatus getProductCompatibility([In] string ProdName, [In, Optional, DefaultParameterValue(CompatibilityCategory.ImportCompatibility)] CompatibilityCategory Cat)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();

            // Cat is passed as its underlying int, and the native int is cast back to
            // CompatibilityStatus without a range check. A native code outside the enum's names
            // therefore comes back as an unnamed enum value.
            return (CompatibilityStatus)Ixvidex.Common.EnvData.getProductCompatibility(Cp, ProdName, (int)Cat);
        }

        /// <summary>Test if data of the named product can be imported</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool isImportCompatible([In] string ProdName)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();

            // ProdName is forwarded as given, and the native result is returned without any
            // mapping.
            return Ixvidex.Common.EnvData.isImportCompatible(Cp, ProdName);
        }

        /// <summary>Product key of the profile</summary>
        public virtual string ProductKey
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();

                // The key text is copied into a managed string, so a null native pointer gives an
                // empty string.
                return new String(Ixvidex.Common.EnvData.getProductKey(Cp));
            } }

        /// <summary>Profile name, suitable for UI</summary>
        public virtual string ProfileName
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();

                // The profile name is copied into a managed string in the same way as the key.
                return new String(Ixvidex.Common.EnvData.getProfileName(Cp));
            } }

        /// <summary>Version of the profile's product</summary>
        public virtual System.Version Version
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();
                // Unlike ProductVersion, this property reads the external version text from the
                // profile's version block, so the two properties draw on different native sources.
                DenkiVersion* Vp = Ixvidex.Common.EnvData.getVersion(Cp);
                // A missing version block throws before any parsing is tried.
                if (Vp == null) throw new System.InvalidOperationException();

                // System.Version parses the native text, so malformed text throws here.
                return new System.Version(new String(Ixvidex.Common.EnvData.getExternalVersion(Vp)));
            } }

        /// <summary>Lock the profile, waiting up to timeoutMSec milliseconds</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool @lock(uint timeoutMSec)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();

            // timeoutMSec is forwarded unchanged. A false result is returned rather than raised,
            // so a failed lock must be detected by the caller.
            return Ixvidex.Common.EnvData.lockProfile(Cp, timeoutMSec);
        }

        /// <summary>Lock the profile, waiting without limit</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool @lock()
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();

            // uint.MaxValue, 4294967295, is passed as the timeout. Calling the other overload with
            // that value sends the same arguments.
            return Ixvidex.Common.EnvData.lockProfile(Cp, uint.MaxValue);
        }

        /// <summary>Release the profile lock</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool unlock()
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();

            // Either lock overload is released through this one native routine, and its boolean
            // result is returned unchanged.
            return Ixvidex.Common.EnvData.unlockProfile(Cp);
        }

        /// <summary>Timeout used while waiting for the lock before running</summary>
        public virtual uint getWaitToRunTimeout()
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();

            // The timeout is returned as the raw unsigned native value, with no conversion to a
            // TimeSpan.
            return Ixvidex.Common.EnvData.getWaitToRunTimeout(Cp);
        }

        /// <summary>Environment description</summary>
        public virtual string EnvDescription
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();

                // The description text is copied, so a null native text appears as an empty
                // string.
                return new String(Ixvidex.Common.EnvData.getEnvDescription(Cp));
            }
            [param: In]
            set { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();

                // The new description goes to the native routine unchanged, null included.
                Ixvidex.Common.EnvData.setEnvDescription(Cp, value);
            } }

        /// <summary>Find the first profile folder holding SearchFile</summary>
        public virtual string findDirectory([In] string SearchFile)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();

            // SearchFile is passed as given to the native search.
            char* dir = Ixvidex.Common.EnvData.findDirectory(Cp, SearchFile);
            // No folder holds the file.
            if (dir == null) return null;

            // Only a non-null pointer reaches this copy. Unlike most string getters here, a miss
            // therefore gives null, not an empty string.
            return new String(dir);
        }

        /// <summary>Run the product's program; null when it cannot start</summary>
        public virtual ProcessInformation run([In, Optional] string CmdOption, [In, Optional, DefaultParameterValue(false), MarshalAs(UnmanagedType.U1)] bool Suspended, [In, Optional, DefaultParameterValue(System.Diagnostics.ProcessWindowStyle.Normal)] System.Diagnostics.ProcessWindowStyle CmdShow, [In, Optional] string CurDir)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();

            // pi is a stack buffer that the native routine fills. It lives only in this frame, so
            // the returned object is built from it before the method returns.
            _PROCESS_INFORMATION pi;
            // CmdShow is passed as its integer value. CmdOption and CurDir may be null and, like
            // Suspended, are forwarded unchanged.
            if (!Ixvidex.Common.EnvData.run(Cp, CmdOption, Suspended, (int)CmdShow, CurDir, &pi))
                return null;

            // ProcessInformation is built from the filled buffer only after the native start
            // reports success.
            return new ProcessInformation(&pi);
        }

        /// <summary>Test if this product is e.g. a component of the other larger product</summary> 
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool isProductOf([In] Product prod)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();
            // The other product's native object must exist. A released Product raises
            // ArgumentNullException naming prod.
            DenkiProduct* Pp = (DenkiProduct*)prod.UnmanagedObject;
            if (Pp == null) throw new System.ArgumentNullException("prod", "null product");

            // Both native pointers go to the native test, and its boolean is the answer.
            return Ixvidex.Common.EnvData.isProductOf(Cp, Pp);
        }

        /// <summary>Test for availabilty of subproduct on this running product</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool hasSubProduct([In] SubProduct SubProd)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();
            // A null SubProduct reference is rejected first, then one whose native object is gone,
            // both as ArgumentNullException.
            if (SubProd == null) throw new System.ArgumentNullException("SubProd", "null sub product");
            DenkiSubProduct*    Sp = (DenkiSubProduct*)SubProd.UnmanagedObject;
            if (Sp == null) throw new System.ArgumentNullException("SubProd", "null sub product");

            // This overload passes the native subproduct object; the string overload below passes
            // only a name.
            return Ixvidex.Common.EnvData.hasSubProduct(Cp, Sp);
        }

        /// <summary>Test for availabilty of named subproduct on this running product</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool hasSubProduct([In] string SubProdName)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();

            // The name goes to the native routine as given, and no null check is made in the
            // wrapper.
            return Ixvidex.Common.EnvData.hasSubProduct(Cp, SubProdName);
        }

        /// <summary>Test if named subproduct is installed</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool hasInstalledSubProduct([In] string SubProdName)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();

            // hasInstalledSubProduct is a separate native query from hasSubProduct, and its result
            // is returned unchanged.
            return Ixvidex.Common.EnvData.hasInstalledSubProduct(Cp, SubProdName);
        }

        /// <summary>Remove subproduct from this running product</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool retireSubProduct([In] SubProduct SubProd)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();
            // A null or released SubProduct is refused before anything is removed.
            if (SubProd == null) throw new System.ArgumentNullException("SubProd", "null sub product");
            DenkiSubProduct*    Sp = (DenkiSubProduct*)SubProd.UnmanagedObject;
            if (Sp == null) throw new System.ArgumentNullException("SubProd", "null sub product");

            // The native routine receives the subproduct object, and its boolean tells whether the
            // removal happened.
            return Ixvidex.Common.EnvData.retireSubProduct(Cp, Sp);
        }

        /// <summary>Remove named subproduct from this running product</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool retireSubProduct([In] string SubProdName)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();

            // The name-based removal forwards SubProdName unchanged and returns the native
            // boolean.
            return Ixvidex.Common.EnvData.retireSubProduct(Cp, SubProdName);
        }

        /// <summary>Version of the product that created this environment</summary>
        public virtual System.Version EnvVersion
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();

                // The environment's version text is parsed like ProductVersion, so text that is
                // not two to four dot-separated numbers throws from System.Version.
                return new System.Version(new String(Ixvidex.Common.EnvData.getEnvVersion(Cp)));
            } }

        /// <summary>Get environment's user specific locator</summary>
        public virtual EnvLocator UserDataLocation
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();
                // This property creates an EnvLocator, not a RawLocator, because the native
                // routine fills an environment locator.
                EnvLocator retval = new Ixvidex.Common.EnvLocator();
                DenkiEnvLocator* Lp = (DenkiEnvLocator*)retval.UnmanagedObject;

                // A failed fill disposes the new EnvLocator and gives null, the same ownership
                // rule as the RawLocator properties.
                if (!Ixvidex.Common.EnvData.getUserDataLocation(Cp, Lp))
                    { retval.Dispose();
                      return null; }

                return retval;
            } }

        /// <summary>Get locator instance describing path to Denki environment directory</summary>
        public virtual RawLocator EnvLocation
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();
                // The environment folder locator is created, then filled by the native routine.
                RawLocator retval = new Ixvidex.Common.RawLocator();
                DenkiRawLocator* Rp = (DenkiRawLocator*)retval.UnmanagedObject;

                // A false result releases the new locator and returns null, so the caller owns the
                // locator only when it is returned.
                if (!Ixvidex.Common.EnvData.getEnvLocation(Cp, Rp))
                    { retval.Dispose();
                      return null; }

                return retval;
            } }

        /// <summary>Get locator of existing environment sub folder, null when missing</summary>
        [System.Runtime.CompilerServices.IndexerName("EnvSubLocation")]
        public virtual RawLocator this[[In] string SubDir]
        {   get { return getEnvSubLocation(SubDir, false); } }

        /// <summary>Get user default data locator</summary>
        public virtual RawLocator UserDefaultsLocation
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();
                // The user defaults locator follows the same create, fill, dispose-on-failure
                // steps.
                RawLocator retval = new Ixvidex.Common.RawLocator();
                DenkiRawLocator* Rp = (DenkiRawLocator*)retval.UnmanagedObject;

                // Null is the only failure signal, and no exception is raised for an unresolved
                // folder.
                if (!Ixvidex.Common.EnvData.getUserDefaultsLocation(Cp, Rp))
                    { retval.Dispose();
                      return null; }

                return retval;
            } }

        /// <summary>Get location of user temporary symbol library</summary>
        public virtual RawLocator SymbolLibraryLocation
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();
                // A fresh locator receives the user symbol library path from the native routine.
                RawLocator retval = new Ixvidex.Common.RawLocator();
                DenkiRawLocator* Rp = (DenkiRawLocator*)retval.UnmanagedObject;

                // On failure the locator is disposed before null is returned, so no native locator
                // is left behind.
                if (!Ixvidex.Common.EnvData.getSymbolLibraryLocation(Cp, Rp))
                    { retval.Dispose();
                      return null; }

                return retval;
            } }

        /// <summary>Get locator of document path</summary>
        public virtual RawLocator DocumentLocation
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();
                // The document locator is created and filled in the same way as the other locator
                // properties.
                RawLocator retval = new Ixvidex.Common.RawLocator();
                DenkiRawLocator* Rp = (DenkiRawLocator*)retval.UnmanagedObject;

                // A false native result releases the locator and returns null.
                if (!Ixvidex.Common.EnvData.getDocumentLocation(Cp, Rp))
                    { retval.Dispose();
                      return null; }

                return retval;
            } }

        /// <summary>Fill path of environment user data folder into locator</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool getUserDataLocation([In] EnvLocator loc)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();
            // This overload takes an EnvLocator, and a released one raises ArgumentNullException
            // naming loc.
            DenkiEnvLocator*  El = (DenkiEnvLocator*)loc.UnmanagedObject;
            if (El == null) throw new System.ArgumentNullException("loc", "null EnvLocator");

            // The caller's EnvLocator is filled in place and stays owned by the caller whatever
            // the result.
            return Ixvidex.Common.EnvData.getUserDataLocation(Cp, El);
        }

        /// <summary>Fill path of environment main folder into locator</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool getEnvLocation([In] RawLocator loc)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();
            // The caller's locator must hold a native object before the environment folder is
            // written into it.
            DenkiRawLocator*  Rl = (DenkiRawLocator*)loc.UnmanagedObject;
            if (Rl == null) throw new System.ArgumentNullException("loc", "null RawLocator");

            // The native boolean is returned, and loc is not disposed on failure.
            return Ixvidex.Common.EnvData.getEnvLocation(Cp, Rl);
        }

        /// <summary>Fill path of environment sub folder into locator</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool getEnvSubLocation([In] RawLocator loc, [In] string SubDir, [In, Optional, DefaultParameterValue(false), MarshalAs(UnmanagedType.U1)] bool CreateIfNotExist)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();
            // A released locator is rejected before SubDir or CreateIfNotExist reach native code.
            DenkiRawLocator*  Rl = (DenkiRawLocator*)loc.UnmanagedObject;
            if (Rl == null) throw new System.ArgumentNullException("loc", "null RawLocator");

            // CreateIfNotExist defaults to false, so a missing folder is not made unless asked.
            return Ixvidex.Common.EnvData.getEnvSubLocation(Cp, Rl, SubDir, CreateIfNotExist);
        }

        /// <summary>Get locator of environment sub folder</summary>
        public virtual RawLocator getEnvSubLocation([In] string SubDir, [In, Optional, DefaultParameterValue(false), MarshalAs(UnmanagedType.U1)] bool CreateIfNotExist)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();
            // The indexer calls this overload with CreateIfNotExist false, so reading an entry
            // through the indexer never creates a folder, and a missing folder comes back as null.
            RawLocator retval = new Ixvidex.Common.RawLocator();
            DenkiRawLocator* Rp = (DenkiRawLocator*)retval.UnmanagedObject;

            // Both SubDir and CreateIfNotExist are forwarded. A false result disposes the new
            // locator so only successful lookups hand ownership to the caller.
            if (!Ixvidex.Common.EnvData.getEnvSubLocation(Cp, Rp, SubDir, CreateIfNotExist))
                { retval.Dispose();
                  return null; }

            return retval;
        }

        /// <summary>Fill path of environment user default data folder into locator</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool getUserDefaultsLocation([In] RawLocator loc)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();
            // The user defaults path is written into the caller's locator after its native object
            // is checked.
            DenkiRawLocator*  Rl = (DenkiRawLocator*)loc.UnmanagedObject;
            if (Rl == null) throw new System.ArgumentNullException("loc", "null RawLocator");

            // The native boolean is returned, and loc remains the caller's to dispose.
            return Ixvidex.Common.EnvData.getUserDefaultsLocation(Cp, Rl);
        }

        /// <summary>Fill path of environment user symbol library into locator</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool getSymbolLibraryLocation([In] RawLocator loc)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();
            // Only a locator with a live native object is filled.
            DenkiRawLocator*  Rl = (DenkiRawLocator*)loc.UnmanagedObject;
            if (Rl == null) throw new System.ArgumentNullException("loc", "null RawLocator");

            // A false result is not raised, so callers must check the return value.
            return Ixvidex.Common.EnvData.getSymbolLibraryLocation(Cp, Rl);
        }

        /// <summary>Environment's own symbol library folder, empty when unset</summary>
        public virtual string getEnvSymbolLibraryDirectory()
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();

            // new String on a null native pointer gives an empty string, which is why an unset
            // folder reads as empty rather than null.
            return new String(Ixvidex.Common.EnvData.getEnvSymbolLibraryDirectory(Cp));
        }

        /// <summary>Set up symbol folder</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool setEnvSymbolLibraryDirectory([In] string Dir, [In, Optional, DefaultParameterValue(false), MarshalAs(UnmanagedType.U1)] bool CopyFromProduct)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            // Dir is forwarded without a check, so an empty or null folder is passed on to the
            // native routine.
            if (Cp == null) throw new System.InvalidOperationException();

            // CopyFromProduct defaults to false, so the product's sample symbols are copied
            // only when asked.
            return Ixvidex.Common.EnvData.setEnvSymbolLibraryDirectory(Cp, Dir, CopyFromProduct);
        }

        /// <summary>Clean up symbol folder</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool unsetEnvSymbolLibraryDirectory([In, Optional, DefaultParameterValue(false), MarshalAs(UnmanagedType.U1)] bool EraseAllFiles)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();

            // EraseAllFiles defaults to false and is passed through; the boolean reports the
            // native outcome.
            return Ixvidex.Common.EnvData.unsetEnvSymbolLibraryDirectory(Cp, EraseAllFiles);
        }

        /// <summary>Fill path of document folder into locator</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool getDocumentLocation([In] RawLocator loc)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();
            // A released locator raises ArgumentNullException before the document path is
            // requested.
            DenkiRawLocator*  Rl = (DenkiRawLocator*)loc.UnmanagedObject;
            if (Rl == null) throw new System.ArgumentNullException("loc", "null RawLocator");

            // The document path fills the caller's locator, and the result is the native boolean.
            return Ixvidex.Common.EnvData.getDocumentLocation(Cp, Rl);
        }

        /// <summary>Environment's own document folder, empty when unset</summary>
        public virtual string getEnvDocumentDirectory()
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();

            // As with the symbol folder getter, a null native text is returned as an empty string.
            return new String(Ixvidex.Common.EnvData.getEnvDocumentDirectory(Cp));
        }

        /// <summary>Set up document folder</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool setEnvDocumentDirectory([In] string Dir, [In, Optional, DefaultParameterValue(false), MarshalAs(UnmanagedType.U1)] bool CopyFromProduct)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            // Dir and CopyFromProduct go to the native routine unchanged once the environment is
            // known to be live.
            if (Cp == null) throw new System.InvalidOperationException();

            // CopyFromProduct defaults to false, so the product's sample drawings are copied
            // only when asked.
            return Ixvidex.Common.EnvData.setEnvDocumentDirectory(Cp, Dir, CopyFromProduct);
        }

        /// <summary>Clean up document folder</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool unsetEnvDocumentDirectory([In, Optional, DefaultParameterValue(false), MarshalAs(UnmanagedType.U1)] bool EraseAllFiles)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();

            // The native unset result is returned, with EraseAllFiles defaulting to false.
            return Ixvidex.Common.EnvData.unsetEnvDocumentDirectory(Cp, EraseAllFiles);
        }

        /// <summary>Operating user name</summary>
        public virtual string CUser
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();

                // The user name is copied from native text into a managed string.
                return new String(Ixvidex.Common.EnvData.getcuser(Cp));
            } }

        /// <summary>Operating system attributed domain for CUser</summary>
        public virtual string CDomain
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();

                // The domain text is copied in the same way, and an absent value gives an empty
                // string.
                return new String(Ixvidex.Common.EnvData.getcdomain(Cp));
            } }

        /// <summary>Security identifier of CUser</summary>
        public virtual System.Security.Principal.SecurityIdentifier CUserSid
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();

                // SecurityIdentifier parses the native text in its string form. Text that is not a
                // valid SID, including empty text from a null pointer, makes the constructor throw
                // ArgumentException.
                return new System.Security.Principal.SecurityIdentifier(new String(Ixvidex.Common.EnvData.getCUserSid(Cp)));
            } }

        /// <summary>Creation time of environment</summary>
        public virtual System.DateTime CTime
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();

                // The native value is a Windows file time, counted in 100-nanosecond intervals,
                // and FromFileTime converts it to local time. A negative count makes it throw
                // ArgumentOutOfRangeException.
                return System.DateTime.FromFileTime(Ixvidex.Common.EnvData.getCTime(Cp));
            } }

        /// <summary>Last update time of environment</summary>
        public virtual System.DateTime UTime
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();

                // The update time is converted the same way as CTime, so both properties are local
                // times and can be compared directly.
                return System.DateTime.FromFileTime(Ixvidex.Common.EnvData.getUTime(Cp));
            } }

        /// <summary>Ask whether environment data has been modified</summary>
        public virtual bool EnvUpdated
        {   [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();

                // The native flag is returned as a one-byte boolean, as the return MarshalAs
                // attribute states.
                return Ixvidex.Common.EnvData.getupdated(Cp);
            } }

        /// <summary>Clear environment update marker</summary>
        public virtual void resetUpdateMarker()
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();

            // Clears the native marker that EnvUpdated reads.
            Ixvidex.Common.EnvData.resetupdate(Cp);
        }

        /// <summary>Rebuild user profile</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool rebuildProfile()
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();

            // The rebuild runs on this environment's native object, and a false result is returned
            // without an exception.
            return Ixvidex.Common.EnvData.rebuildProfile(Cp);
        }

        /// <summary>Start application of Prod's program folder; null when it cannot start</summary>
        public virtual ProcessInformation call([In] ProductCore Prod, [In] string Application, [In, Optional] string CmdOption, [In, Optional, DefaultParameterValue(false), MarshalAs(UnmanagedType.U1)] bool Suspended, [In, Optional, DefaultParameterValue(System.Diagnostics.ProcessWindowStyle.Normal)] System.Diagnostics.ProcessWindowStyle CmdShow, [In, Optional] string CurDir)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();

            // The native product starts as null, so passing no Prod reaches the native routine as
            // a null product pointer.
            DenkiProductCore* Pc = null;
            // A null Prod is forwarded as a null native product: the environment's product is used.
            if (Prod != null)
                Pc = (DenkiProductCore*)Prod.UnmanagedObject;
            _PROCESS_INFORMATION pi;
            // Application, the optional strings, Suspended and CmdShow as an int are forwarded,
            // and the native routine fills pi only for the result it reports.
            if (!Ixvidex.Common.EnvData.call(Cp, Pc, Application, CmdOption, Suspended, (int)CmdShow, CurDir, &pi))
                return null;

            // A ProcessInformation is built from the stack buffer before return, as in run.
            return new ProcessInformation(&pi);
        }

        /// <summary>Start application of the environment's product; null when it cannot start</summary>
        public virtual ProcessInformation call([In] string Application, [In, Optional] string CmdOption, [In, Optional, DefaultParameterValue(false), MarshalAs(UnmanagedType.U1)] bool Suspended, [In, Optional, DefaultParameterValue(System.Diagnostics.ProcessWindowStyle.Normal)] System.Diagnostics.ProcessWindowStyle CmdShow, [In, Optional] string CurDir)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();

            _PROCESS_INFORMATION pi;
            // The same native call as the overload above with Prod null. It is written out
            // directly, not by calling that overload.
            if (!Ixvidex.Common.EnvData.call(Cp, null, Application, CmdOption, Suspended, (int)CmdShow, CurDir, &pi))
                return null;

            // On success the returned ProcessInformation is built from this frame's buffer.
            return new ProcessInformation(&pi);
        }

        /// <summary>Start application of Prod's program folder as 32-bit program; null when it cannot start</summary>
        public virtual ProcessInformation call32([In] ProductCore Prod, [In] string Application, [In, Optional] string CmdOption, [In, Optional, DefaultParameterValue(false), MarshalAs(UnmanagedType.U1)] bool Suspended, [In, Optional, DefaultParameterValue(System.Diagnostics.ProcessWindowStyle.Normal)] System.Diagnostics.ProcessWindowStyle CmdShow, [In, Optional] string CurDir)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();

            // The product pointer starts as null and is set only when a Prod is given.
            DenkiProductCore* Pc = null;
            // A null Prod is forwarded as a null native product: the environment's product is used.
            if (Prod != null)
                Pc = (DenkiProductCore*)Prod.UnmanagedObject;
            _PROCESS_INFORMATION pi;
            // call32 differs from call only in the native routine invoked, and the arguments are
            // forwarded in the same order.
            if (!Ixvidex.Common.EnvData.call32(Cp, Pc, Application, CmdOption, Suspended, (int)CmdShow, CurDir, &pi))
                return null;

            // ProcessInformation is built from the filled buffer only after a successful start.
            return new ProcessInformation(&pi);
        }

        /// <summary>Start application of the environment's product as 32-bit program; null when it cannot start</summary>
        public virtual ProcessInformation call32([In] string Application, [In, Optional] string CmdOption, [In, Optional, DefaultParameterValue(false), MarshalAs(UnmanagedType.U1)] bool Suspended, [In, Optional, DefaultParameterValue(System.Diagnostics.ProcessWindowStyle.Normal)] System.Diagnostics.ProcessWindowStyle CmdShow, [In, Optional] string CurDir)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();

            _PROCESS_INFORMATION pi;
            // A null product pointer is passed directly, as in the call overload without Prod.
            if (!Ixvidex.Common.EnvData.call32(Cp, null, Application, CmdOption, Suspended, (int)CmdShow, CurDir, &pi))
                return null;

            // The result is null on a failed start, never an exception from this method.
            return new ProcessInformation(&pi);
        }

        /// <summary>Access rights at startup of running product</summary>
        public virtual AccessRights EffectiveAccessRights
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();
                // A fresh AccessRights wrapper receives a copy of the effective rights from the
                // native routine.
                AccessRights retval = new Ixvidex.Common.AccessRights();
                DenkiAccessRights* Ap = (DenkiAccessRights*)retval.UnmanagedObject;

                // Unlike the locator properties, a failed read throws InvalidOperationException
                // after disposing the new wrapper, so this getter never returns null.
                if (!Ixvidex.Common.EnvData.getEffectiveAccessRights(Cp, Ap))
                    { retval.Dispose();
                      throw new System.InvalidOperationException(); }

                return retval;
            }
            [param: In]
            set { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();
                // This check catches an AccessRights whose native object has already been
                // released. The exception names the parameter Rights.
                DenkiAccessRights*    Ar = (DenkiAccessRights*)value.UnmanagedObject;
                if (Ar == null) throw new System.ArgumentNullException("Rights", "null AccessRights");

                // When the native routine refuses the change, the passed object is disposed before
                // UnauthorizedAccessException is raised, so the caller's AccessRights is unusable
                // after a failed assignment.
                if (!Ixvidex.Common.EnvData.setEffectiveAccessRights(Cp, Ar))
                    { value.Dispose();
                      throw new System.UnauthorizedAccessException("change access rights not permitted.");
                    }
            } }

        /// <summary>Test for access rights installation, read only property</summary>
        public virtual bool AccessControlled
        {   [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();

                // The flag comes straight from native code and has no setter in this class.
                return Ixvidex.Common.EnvData.getAccessControlled(Cp);
            } }

        /// <summary>(Working copy of) access Rights limiting the engineers rights</summary>
        public virtual AccessRights EngineersAccessRights
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();
                // A fresh wrapper is filled with the engineers' rights. The caller receives that
                // object and owns it.
                AccessRights retval = new Ixvidex.Common.AccessRights();
                DenkiAccessRights* Ap = (DenkiAccessRights*)retval.UnmanagedObject;

                // A failed read disposes the wrapper and throws, matching EffectiveAccessRights.
                if (!Ixvidex.Common.EnvData.getEngineersAccessRights(Cp, Ap))
                    { retval.Dispose();
                      throw new System.InvalidOperationException(); }

                return retval;
            }
            [param: In]
            set { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();
                // A released AccessRights is rejected before the native setter is called.
                DenkiAccessRights*    Ar = (DenkiAccessRights*)value.UnmanagedObject;
                if (Ar == null) throw new System.ArgumentNullException("Rights", "null AccessRights");

                // On refusal the passed rights object is disposed, then
                // UnauthorizedAccessException is thrown.
                if (!Ixvidex.Common.EnvData.setEngineersAccessRights(Cp, Ar))
                    { value.Dispose();
                      throw new System.UnauthorizedAccessException("change access rights not permitted.");
                    }
            } }

        /// <summary>(Working copy of) access Rights limiting the operators rights</summary>
        public virtual AccessRights OperatorsAccessRights
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();
                // The operators' rights are read into a new wrapper in the same way as the
                // engineers' rights.
                AccessRights retval = new Ixvidex.Common.AccessRights();
                DenkiAccessRights* Ap = (DenkiAccessRights*)retval.UnmanagedObject;

                // Failure disposes the new wrapper and throws InvalidOperationException rather
                // than returning null.
                if (!Ixvidex.Common.EnvData.getOperatorsAccessRights(Cp, Ap))
                    { retval.Dispose();
                      throw new System.InvalidOperationException(); }

                return retval;
            }
            [param: In]
            set { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();
                // The value's native object must exist, or ArgumentNullException naming Rights is
                // raised.
                DenkiAccessRights*    Ar = (DenkiAccessRights*)value.UnmanagedObject;
                if (Ar == null) throw new System.ArgumentNullException("Rights", "null AccessRights");

                // If the native setter refuses, value is disposed and UnauthorizedAccessException
                // follows, so callers should not reuse value after a failed assignment.
                if (!Ixvidex.Common.EnvData.setOperatorsAccessRights(Cp, Ar))
                    { value.Dispose();
                      throw new System.UnauthorizedAccessException("change access rights not permitted.");
                    }
            } }

        /// <summary>Creates a id string relating to the current EnvData instance</summary>
        public virtual string EnvHandle
        {   get { DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
                if (Cp == null) throw new System.InvalidOperationException();

                // The id text comes from the native routine as a character pointer.
                char* handle = Ixvidex.Common.EnvData.getUniqueEnvId(Cp);
                // A null id is treated as an error here, where the other string getters would
                // return an empty string.
                if (handle == null) throw new System.InvalidOperationException();

                return new String(handle);
            } }

        /// <summary>Test if Str is the id string of this instance</summary>
        [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool isEnvHandle([In] string Str)
        {   DenkiEnvironment* Cp = (DenkiEnvironment*)UnmanagedObject;
            if (Cp == null) throw new System.InvalidOperationException();

            // Str is forwarded unchanged for the native routine to compare against this instance's
            // id, and its boolean is returned.
            return Ixvidex.Common.EnvData.isEnvHandle(Cp, Str);
        }

    }
}
