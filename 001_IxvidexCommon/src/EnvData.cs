/*
 * Wraps one native environment object whose pointer lives in m_pImp; the constructor allocates and
 * builds it, and Dispose releases it. Most members follow one path: read the handle through
 * UnmanagedObject, throw InvalidOperationException when it is zero, unwrap and null-check wrapper
 * arguments, then forward to a Module1 function. Each call casts the same pointer to the view that
 * function takes: product core or product at the start of the block, the profile 4 bytes in, or
 * the environment itself. Results come back as native bools, strings built from char pointers,
 * parsed Version, DateTime or SecurityIdentifier values, or freshly allocated wrappers that the
 * native call fills.
 */
using System;
using System.Runtime.InteropServices;

namespace Ixvidex.Common {

    /// <summary>
    /// Overrides StaticWrapper's UnmanagedObject as sealed to expose m_pImp. Other wrappers passed
    /// in are unwrapped through the same property, so a zero handle marks an object with nothing
    /// native behind it, whatever its type.
    /// </summary>
    public class EnvData : StaticWrapper, IMainProduct, ITargetProfile,
        IEnvironment, IDisposable {

        /// <summary>
        /// Owned pointer to the native environment. Only the constructor sets it; zero means
        /// allocation failed or Dispose(true) already ran. Every guarded member reads it before
        /// touching native code, so it must be cleared as soon as the object is released.
        /// </summary>
        private IntPtr m_pImp;

        /// <summary>
        /// An empty environment: a 24-byte native block with the environment built in place. If
        /// that construction throws, the block is freed and the exception rethrown.
        /// </summary>
        public unsafe EnvData() {
            DenkiEnvironment* pEnv;
            // The 24-byte block comes from the native allocator so that the native delete path can
            // later release it. The pointer returned by constructEnvironment, not pMem, is the one
            // stored and later handed to deleteEnvironment.
            DenkiEnvironment* pMem = (DenkiEnvironment*)Module1.@new(24uL);
            try {
                if (pMem != null) {
                    pEnv = Module1.constructEnvironment(pMem);
                } else {
                    // No memory: m_pImp stays zero and every member throws
                    // InvalidOperationException.
                    pEnv = null;
                }
            } catch (Exception) {
                Module1.delete(pMem);
                throw;
            }
            // Assigned only after construction returns, so a throwing constructor never leaves a
            // half-built pointer in the field.
            m_pImp = (IntPtr)pEnv;
        }

        /// <summary>
        /// Forwards both native environments to copyEnvFrom, this one first and FromEnv second,
        /// with ClearAll unchanged; ClearAll defaults to false. Every bool result in this class is
        /// marshalled as a single byte (U1) for callers that go through interop.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool copyEnvFrom([In]  EnvData FromEnv,
            [In, Optional, DefaultParameterValue(false),
            MarshalAs(UnmanagedType.U1)]bool ClearAll) {

            DenkiEnvironment* p;
            // Every member reads the native handle first and throws InvalidOperationException once
            // it is zero, which destroyImp leaves behind after Dispose.
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            DenkiEnvironment* pFromEnv;

            // The null reference is checked before its handle is read, because reading
            // UnmanagedObject on null would throw NullReferenceException instead.
            if (FromEnv == null) {
                throw new ArgumentNullException("FromEnv", "null EnvData");
            }

            pFromEnv = (DenkiEnvironment*)FromEnv.UnmanagedObject;

            // A FromEnv that has been disposed still exists but has a zero handle; it is reported
            // with the same ArgumentNullException as a null reference.
            if (pFromEnv == null) {
                throw new ArgumentNullException("FromEnv", "null EnvData");
            }

            bool ret = Module1.copyEnvFrom(p, pFromEnv, ClearAll);

            return ret;
        }

        /// <summary>
        /// EraseAllFiles defaults to false and is passed through unchanged. m_pImp is not cleared
        /// afterwards, so this wrapper still owns its native object and still needs Dispose.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool deleteEnv([In, Optional, DefaultParameterValue(false),
            MarshalAs(UnmanagedType.U1)]bool EraseAllFiles) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }
            bool ret = Module1.deleteEnv(p, EraseAllFiles);
            return ret;
        }

        /// <summary>
        /// Pak must be non-null and hold a live native pack file; both failures raise
        /// ArgumentNullException named Pak. The result is the native call's.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool updateEnv([In]  PackFile Pak) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            DenkiPackFile* pPak;

            if (Pak == null) {
                throw new ArgumentNullException("Pak", "null PackFile");
            }

            pPak = (DenkiPackFile*)Pak.UnmanagedObject;

            if (pPak == null) {
                throw new ArgumentNullException("Pak", "null PackFile");
            }

            bool ret = Module1.updateEnv(p, pPak);

            return ret;
        }

        /// <summary>
        /// The second native argument is fixed at 0 here, so callers of this wrapper cannot choose
        /// it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool reloadEnv() {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }
            bool ret = Module1.reloadEnv(p, 0);
            return ret;
        }

        /// <summary>
        /// Same argument checks as updateEnv. ClearAll defaults to false and is passed through
        /// unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool packin([In]  PackFile Pak,
            [In, Optional, DefaultParameterValue(false),
            MarshalAs(UnmanagedType.U1)]bool ClearAll) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            DenkiPackFile* pPak;

            if (Pak == null) {
                throw new ArgumentNullException("Pak", "null PackFile");
            }

            pPak = (DenkiPackFile*)Pak.UnmanagedObject;

            if (pPak == null) {
                throw new ArgumentNullException("Pak", "null PackFile");
            }

            bool ret = Module1.packin(p, pPak, ClearAll);

            return ret;
        }

        /// <summary>
        /// Same Pak checks as packin, but with no ClearAll flag. The result is the native call's.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool packout([In]  PackFile Pak) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            DenkiPackFile* pPak;

            if (Pak == null) {
                throw new ArgumentNullException("Pak", "null PackFile");
            }

            pPak = (DenkiPackFile*)Pak.UnmanagedObject;

            if (pPak == null) {
                throw new ArgumentNullException("Pak", "null PackFile");
            }

            bool ret = Module1.packout(p, pPak);

            return ret;
        }

        /// <summary>
        /// Returns the raw field. Each guarded member casts this value and compares it to null, so
        /// IntPtr.Zero from destroyImp is what makes them throw.
        /// </summary>
        public sealed override IntPtr UnmanagedObject {
            get {
                return m_pImp;
            }
        }

        /// <summary>
        /// Reads through the product-core view, which starts at the same address as the
        /// environment. new string(char*) reads up to the first NUL, and a null native pointer
        /// gives an empty string here, not null.
        /// </summary>
        public virtual unsafe string ProdName {
            get {
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }
                return new string(Module1.getProdName((DenkiProductCore*)p));
            }
        }

        /// <summary>
        /// Same path as ProdName: product-core view, then a string copied from the native text up
        /// to its NUL.
        /// </summary>
        public virtual unsafe string DisplayString {
            get {
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }
                return new string(Module1.getDisplayString((DenkiProductCore*)p));
            }
        }

        public virtual unsafe Version ProductVersion {
            get {
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }
                // The native text is "a.b.c.d"; System.Version parses it.
                return new Version(new string(Module1.getProductVersion((DenkiProductCore*)p)));
            }
        }

        /// <summary>
        /// Allocating form. It creates an empty RawLocator, lets the native call fill that
        /// locator's native object, and on a false result disposes it and returns null. Each read
        /// gives a new locator owned by the caller.
        /// </summary>
        public virtual unsafe RawLocator ProgramLocation {
            get {
                RawLocator locator = null;

                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }

                {
                    // A fresh locator on each read, so two reads give two independent objects and
                    // disposing one leaves the other untouched.
                    locator = new RawLocator();
                    if (Module1.getProgramLocation((DenkiProductCore*)p,
                    (DenkiRawLocator*)locator.UnmanagedObject) == false) {

                    locator.Dispose();
                    
                        return null;
                    }
                }
                return locator;
            }
        }

        /// <summary>
        /// Same fill-or-null pattern as ProgramLocation, filled by getSystemDataLocation through
        /// the product-core view.
        /// </summary>
        public virtual unsafe RawLocator SystemDataLocation {
            get {
                RawLocator location = null;

                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }

                {
                    location = new RawLocator();
                    if (Module1.getSystemDataLocation((DenkiProductCore*)p,
                    (DenkiRawLocator*)location.UnmanagedObject) == false) {

                    location.Dispose();
                    
                        return null;
                    }
                }
                return location;
            }
        }

        /// <summary>
        /// Same fill-or-null pattern, filled by getEnvDefaultsLocation. A false native result
        /// surfaces only as null, with no exception.
        /// </summary>
        public virtual unsafe RawLocator EnvDefaultsLocation {
            get {
                RawLocator location = null;

                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }

                {
                    location = new RawLocator();
                    if (Module1.getEnvDefaultsLocation((DenkiProductCore*)p,
                    (DenkiRawLocator*)location.UnmanagedObject) == false) {

                    location.Dispose();
                    
                        return null;
                    }
                }
                return location;
            }
        }

        /// <summary>
        /// Same fill-or-null pattern, filled by getSampleSymbolsLocation.
        /// </summary>
        public virtual unsafe RawLocator SampleSymbolsLocation {
            get {
                RawLocator location = null;

                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }

                {
                    location = new RawLocator();
                    if (Module1.getSampleSymbolsLocation((DenkiProductCore*)p,
                    (DenkiRawLocator*)location.UnmanagedObject) == false) {

                    location.Dispose();
                    
                        return null;
                    }
                }
                return location;
            }
        }

        /// <summary>
        /// Same fill-or-null pattern, filled by getSampleDrawingsLocation. Its counterpart
        /// getSampleDrawingsLocation(loc) fills a caller's locator instead.
        /// </summary>
        public virtual unsafe RawLocator SampleDrawingsLocation {
            get {
                RawLocator location = null;

                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }

                {
                    location = new RawLocator();
                    if (Module1.getSampleDrawingsLocation((DenkiProductCore*)p,
                    (DenkiRawLocator*)location.UnmanagedObject) == false) {

                    location.Dispose();
                    
                        return null;
                    }
                }
                return location;
            }
        }

        /// <summary>
        /// Non-allocating form of ProgramLocation: the caller supplies loc and keeps ownership. A
        /// loc with a zero handle raises ArgumentNullException. The bool is the native result,
        /// which ProgramLocation turns into null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool getProgramLocation([In]  RawLocator loc) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            DenkiRawLocator* pLoc;

            pLoc = (DenkiRawLocator*)loc.UnmanagedObject;

            if (pLoc == null) {
                throw new ArgumentNullException("loc", "null RawLocator");
            }

            bool ret = Module1.getProgramLocation((DenkiProductCore*)p, pLoc);

            return ret;
        }

        /// <summary>
        /// Caller-supplied form of SystemDataLocation, with the same loc handle check and the
        /// native result returned as is.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool getSystemDataLocation([In]  RawLocator loc) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            DenkiRawLocator* pLoc;

            pLoc = (DenkiRawLocator*)loc.UnmanagedObject;

            if (pLoc == null) {
                throw new ArgumentNullException("loc", "null RawLocator");
            }

            bool ret = Module1.getSystemDataLocation((DenkiProductCore*)p, pLoc);

            return ret;
        }

        /// <summary>
        /// Caller-supplied form of EnvDefaultsLocation. The loc handle must be non-zero.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool getEnvDefaultsLocation([In]  RawLocator loc) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            DenkiRawLocator* pLoc;

            pLoc = (DenkiRawLocator*)loc.UnmanagedObject;

            if (pLoc == null) {
                throw new ArgumentNullException("loc", "null RawLocator");
            }

            bool ret = Module1.getEnvDefaultsLocation((DenkiProductCore*)p, pLoc);

            return ret;
        }

        /// <summary>
        /// Caller-supplied form of SampleSymbolsLocation. The loc handle must be non-zero.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool getSampleSymbolsLocation([In]  RawLocator loc) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            DenkiRawLocator* pLoc;

            pLoc = (DenkiRawLocator*)loc.UnmanagedObject;

            if (pLoc == null) {
                throw new ArgumentNullException("loc", "null RawLocator");
            }

            bool ret = Module1.getSampleSymbolsLocation((DenkiProductCore*)p, pLoc);

            return ret;
        }

        /// <summary>
        /// Caller-supplied form of SampleDrawingsLocation. The loc handle must be non-zero.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool getSampleDrawingsLocation([In]  RawLocator loc) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            DenkiRawLocator* pLoc;

            pLoc = (DenkiRawLocator*)loc.UnmanagedObject;

            if (pLoc == null) {
                throw new ArgumentNullException("loc", "null RawLocator");
            }

            bool ret = Module1.getSampleDrawingsLocation((DenkiProductCore*)p, pLoc);

            return ret;
        }

        /// <summary>
        /// Only loc is checked here; SubDir goes to the native call as given, including null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool getSystemDataSubLocation([In]  RawLocator loc, [In]  string SubDir) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            DenkiRawLocator* pLoc;

            pLoc = (DenkiRawLocator*)loc.UnmanagedObject;

            if (pLoc == null) {
                throw new ArgumentNullException("loc", "null RawLocator");
            }

            // Fills loc with SubDir inside the system data folder.
            bool ret = Module1.getSystemDataSubLocation((DenkiProductCore*)p, pLoc, SubDir);

            return ret;
        }

        /// <summary>
        /// Uses the product view, not the product-core view that the location members use; both
        /// casts take the same address.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool setTargetProduct([In]  TargetProduct Target) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            DenkiCADProduct* pTarget;

            // A null Target is passed on as a null product, which forgets the target product.
            if (Target != null) {
                // A Target whose handle has been cleared also gives a null pointer here, so it
                // acts like a null Target rather than throwing.
                pTarget = (DenkiCADProduct*)Target.UnmanagedObject;
            } else {
                pTarget = null;
            }

            bool ret = Module1.setTargetProduct((DenkiProduct*)p, pTarget);

            return ret;
        }

        /// <summary>
        /// Product-level folder read through the product view. The environment-level folders are
        /// reached through getEnvSymbolLibraryDirectory and getEnvDocumentDirectory.
        /// </summary>
        public virtual unsafe string EnvBaseDirectory {
            get {
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }
                // The product's folder for new environments; the setter writes it back.
                return new string(Module1.getEnvBaseDirectory((DenkiProduct*)p));
            }

            [param: In]
            set {
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }

                // value goes to the native setter as given; this wrapper does not check it for
                // null or empty.
                Module1.setEnvBaseDirectory((DenkiProduct*)p, value);
            }
        }

        /// <summary>
        /// Product-level counterpart of getEnvSymbolLibraryDirectory. This one casts to the product
        /// view; that one passes the environment pointer.
        /// </summary>
        public virtual unsafe string SymbolLibraryDirectory {
            get {
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }
                return new string(Module1.getSymbolLibraryDirectory((DenkiProduct*)p));
            }

            [param: In]
            set {
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }

                // value is handed over unchecked, as in the EnvBaseDirectory setter.
                Module1.setSymbolLibraryDirectory((DenkiProduct*)p, value);
            }
        }

        /// <summary>
        /// Product-level counterpart of getEnvDocumentDirectory, with a getter and setter built the
        /// same way as SymbolLibraryDirectory.
        /// </summary>
        public virtual unsafe string DocumentDirectory {
            get {
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }
                return new string(Module1.getDocumentDirectory((DenkiProduct*)p));
            }

            [param: In]
            set {
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }

                Module1.setDocumentDirectory((DenkiProduct*)p, value);
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool openTargetProduct([Out] out TargetProduct Target) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            // No target product gives a null Target and false.
            DenkiCADProduct* t = Module1.openTargetProduct((DenkiProduct*)p);
            // _open builds a managed wrapper around the native pointer, or returns null when there
            // is none.
            Target = TargetProduct._open((void*)t);
            // The result comes from Target, not from a native bool, so it is true exactly when
            // _open produced a wrapper. closeTargetProduct is the matching call that disposes it.
            return Target != null;
        }

        /// <summary>
        /// The handle is checked even though p is not used, so calling this after Dispose throws
        /// before the target is touched.
        /// </summary>
        public virtual unsafe void closeTargetProduct([In, Out] ref TargetProduct Target) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            // No native call: the target is disposed and the caller's reference set to null.
            TargetProduct.close(ref Target);
        }

        /// <summary>
        /// Reads m_pImp directly rather than through UnmanagedObject and casts it to the product
        /// view. The result is the native call's.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool setCurProd() {
            DenkiEnvironment* p = (DenkiEnvironment*)m_pImp;
            bool ret = Module1.setCurProd((DenkiProduct*)p);
            return ret;
        }

        /// <summary>
        /// Reads m_pImp directly, as setCurProd does, but keeps the zero check.
        /// </summary>
        public virtual unsafe EnvData getEnvSeed() {
            EnvData seed = null;

            DenkiEnvironment* p;
            p = (DenkiEnvironment*)m_pImp;
            if (p == null) {
                throw new InvalidOperationException();
            }

            {
                // The seed is a full EnvData with its own 24-byte native block, built by the
                // constructor and then filled in place by getEnvSeed.
                seed = new EnvData();
                if (Module1.getEnvSeed((DenkiProduct*)p,
                    (DenkiEnvironment*)seed.UnmanagedObject) == false) {

                // Dispose(true) clears the seed's handle and releases its native object, so a
                // failed fill leaks nothing and returns null. On success the caller owns the seed
                // and must Dispose it.
                seed.Dispose();

                    return null;
                }
            }
            return seed;
        }

        /// <summary>
        /// Cat defaults to ImportCompatibility and crosses as its integer value. ProdName is passed
        /// unchecked.
        /// </summary>
        public virtual unsafe CompatibilityStatus getProductCompatibility([In]  string ProdName,
            [In, Optional, DefaultParameterValue(CompatibilityCategory.ImportCompatibility)]CompatibilityCategory Cat) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            // The native status number is cast straight to CompatibilityStatus.
            int ret = Module1.getProductCompatibility((DenkiProduct*)p, ProdName, (int)Cat);
            return (CompatibilityStatus)ret;
        }

        /// <summary>
        /// Returns the native bool directly, while getProductCompatibility returns the status as an
        /// enum.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool isImportCompatible([In]  string ProdName) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            bool ret = Module1.isImportCompatible((DenkiProduct*)p, ProdName);
            return ret;
        }

        /// <summary>
        /// Profile members address the profile part 4 bytes into the native environment object. For
        /// example, an environment at 0x1000 gives a profile at 0x1004, so the offset must match
        /// the native layout or every profile call reads the wrong data.
        /// </summary>
        public virtual unsafe string ProductKey {
            get {
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }
                return new string(Module1.getProductKey((DenkiProfile*)((byte*)p + 4)));
            }
        }

        /// <summary>
        /// Same profile view as ProductKey; a null native string gives an empty string.
        /// </summary>
        public virtual unsafe string ProfileName {
            get {
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }
                return new string(Module1.getProfileName((DenkiProfile*)((byte*)p + 4)));
            }
        }

        /// <summary>
        /// Two native steps: getVersion returns a version object, then getExternalVersion gives its
        /// text.
        /// </summary>
        public virtual unsafe Version Version {
            get {
                DenkiVersion* version;
                DenkiEnvironment* p;
                
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }

                {
                        version = Module1.getVersion((DenkiProfile*)((byte*)p + 4));
                    // A missing version object throws rather than giving an empty or default
                    // Version. Version would also throw when parsing empty text.
                    if (version == null) {
                        throw new InvalidOperationException();
                    }


                        {
                            return new Version(new string(Module1.getExternalVersion(version)));
                        }
                }
            }
        }

        /// <summary>
        /// Shares the profile version object with Version but returns getDisplayVersion's text
        /// unparsed, so its format is not checked here.
        /// </summary>
        public virtual unsafe string DisplayVersion {
            get {
                DenkiVersion* version;
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }

                    version = Module1.getVersion((DenkiProfile*)((byte*)p + 4));
                if (version == null) {
                    throw new InvalidOperationException();
                }

                {
                        return new string(Module1.getDisplayVersion(version));
                }
            }
        }

        /// <summary>
        /// Named with @ because lock is a C# keyword. timeoutMSec is passed unchanged, and the bool
        /// is the native result of lockProfile.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool @lock(uint timeoutMSec) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            bool ret = Module1.lockProfile((DenkiProfile*)((byte*)p + 4), timeoutMSec);
            return ret;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool @lock() {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            bool ret = Module1.lockProfile((DenkiProfile*)((byte*)p + 4), uint.MaxValue);
            return ret;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool unlock() {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            bool ret = Module1.unlockProfile((DenkiProfile*)((byte*)p + 4));
            return ret;
        }

        /// <summary>
        /// The native uint is returned unchanged, with no conversion to TimeSpan.
        /// </summary>
        public virtual unsafe uint getWaitToRunTimeout() {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            uint ret = Module1.getWaitToRunTimeout((DenkiProfile*)((byte*)p + 4));
            return ret;
        }

        /// <summary>
        /// The getter reads text up to its NUL through the profile view.
        /// </summary>
        public virtual unsafe string EnvDescription {
            get {
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }
                // Read and written through the profile pointer at offset 4.
                return new string(Module1.getEnvDescription((DenkiProfile*)((byte*)p + 4)));
            }

            [param: In]
            set {
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }

                // value goes to the native setter unchecked.
                Module1.setEnvDescription((DenkiProfile*)((byte*)p + 4), value);
            }
        }

        /// <summary>
        /// SearchFile is passed unchecked.
        /// </summary>
        public virtual unsafe string findDirectory([In]  string SearchFile) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            // Unlike the other string members, a null native string means not found and gives
            // null.
            char* ret = Module1.findDirectory((DenkiProfile*)((byte*)p + 4), SearchFile);
            if (ret == null) {
                return null;
            }

            return new string(ret);
        }

        /// <summary>
        /// CmdOption and CurDir default to null, Suspended to false, and CmdShow to Normal. CmdShow
        /// crosses as the enum's integer value, for example Normal as 0 and Maximized as 3.
        /// </summary>
        public virtual unsafe ProcessInformation run([In, Optional]  string CmdOption,
            [In, Optional, DefaultParameterValue(false),
            MarshalAs(UnmanagedType.U1)]bool Suspended,
            [In, Optional, DefaultParameterValue(System.Diagnostics.ProcessWindowStyle.Normal)]
            System.Diagnostics.ProcessWindowStyle CmdShow,
            [In, Optional]  string CurDir) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            // pi lives on this method's stack and is passed by address; it is read only when run
            // returns true.
            _PROCESS_INFORMATION pi;

            // Starts the product's program through the profile pointer; null when it can't start.
            if (Module1.run((DenkiProfile*)((byte*)p + 4), CmdOption,
                Suspended, (int)CmdShow, CurDir, &pi) == false) {
                return null;
            }

            // Built from pi's address while pi is still in scope.
            return new ProcessInformation(&pi);
        }

        /// <summary>
        /// Only the product's handle is checked; the native call receives the environment pointer
        /// itself, not one of its views.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool isProductOf([In]  Product prod) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            DenkiProduct* pProd;

            pProd = (DenkiProduct*)prod.UnmanagedObject;

            if (pProd == null) {
                throw new ArgumentNullException("prod", "null product");
            }

            bool ret = Module1.isProductOf(p, pProd);

            return ret;
        }

        /// <summary>
        /// Same two-step check as the other wrapper arguments: a null SubProd and a SubProd with a
        /// zero handle both raise ArgumentNullException.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool hasSubProduct([In]  SubProduct SubProd) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            DenkiSubProduct* pSubProd;

            // Null is checked first so that the handle read below cannot fail with
            // NullReferenceException.
            if (SubProd == null) {
                throw new ArgumentNullException("SubProd", "null sub product");
            }

            pSubProd = (DenkiSubProduct*)SubProd.UnmanagedObject;

            if (pSubProd == null) {
                throw new ArgumentNullException("SubProd", "null sub product");
            }

            bool ret = Module1.hasSubProduct(p, pSubProd);

            return ret;
        }

        /// <summary>
        /// SubProdName goes to the native call unchecked.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool hasSubProduct([In]  string SubProdName) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }
            // Looks the sub-product up by name.
            bool ret = Module1.hasSubProduct(p, SubProdName);
            return ret;
        }

        /// <summary>
        /// SubProdName is passed as given.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool hasInstalledSubProduct([In]  string SubProdName) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }
            // True when the sub-product is installed, whether or not this environment holds it.
            bool ret = Module1.hasInstalledSubProduct(p, SubProdName);
            return ret;
        }

        /// <summary>
        /// Same SubProd checks as hasSubProduct(SubProduct). The result is the native call's.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool retireSubProduct([In]  SubProduct SubProd) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            DenkiSubProduct* pSubProd;

            if (SubProd == null) {
                throw new ArgumentNullException("SubProd", "null sub product");
            }

            pSubProd = (DenkiSubProduct*)SubProd.UnmanagedObject;

            if (pSubProd == null) {
                throw new ArgumentNullException("SubProd", "null sub product");
            }

            bool ret = Module1.retireSubProduct(p, pSubProd);

            return ret;
        }

        /// <summary>
        /// String overload with no argument check, the same as hasSubProduct(string).
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool retireSubProduct([In]  string SubProdName) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }
            // Retires the sub-product by name.
            bool ret = Module1.retireSubProduct(p, SubProdName);
            return ret;
        }

        /// <summary>
        /// Uses the environment pointer directly, not the profile view that Version reads.
        /// Unparseable text throws from the Version constructor.
        /// </summary>
        public virtual unsafe Version EnvVersion {
            get {
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }
                // The version the environment was created with, parsed like Version.
                return new Version(new string(Module1.getEnvVersion(p)));
            }
        }

        /// <summary>
        /// The only location getter that returns an EnvLocator; otherwise it follows the RawLocator
        /// getters' fill-or-null pattern.
        /// </summary>
        public virtual unsafe EnvLocator UserDataLocation {
            get {
                EnvLocator location = null;

                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }

                {
                    location = new EnvLocator();
                    if (Module1.getUserDataLocation(p,
                    (DenkiEnvLocator*)location.UnmanagedObject) == false) {

                    location.Dispose();
                    
                        return null;
                    }
                }
                return location;
            }
        }

        /// <summary>
        /// Allocating form of getEnvLocation(loc), reading through the environment pointer.
        /// </summary>
        public virtual unsafe RawLocator EnvLocation {
            get {
                RawLocator location = null;

                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }

                {
                    location = new RawLocator();
                    if (Module1.getEnvLocation(p,
                    (DenkiRawLocator*)location.UnmanagedObject) == false) {

                    location.Dispose();
                    
                        return null;
                    }
                }
                return location;
            }
        }

        /// <summary>
        /// IndexerName gives the indexer the metadata name EnvSubLocation instead of Item, so
        /// languages without C# indexer syntax see a property under that name.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("EnvSubLocation")]
        public virtual unsafe RawLocator this[[In]  string SubDir] {
            get {
                // Same as getEnvSubLocation(SubDir, false): a missing folder gives null.
                return getEnvSubLocation(SubDir, false);
            }
        }

        /// <summary>
        /// Same fill-or-null pattern, filled by getUserDefaultsLocation.
        /// </summary>
        public virtual unsafe RawLocator UserDefaultsLocation {
            get {
                RawLocator location = null;

                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }

                {
                    location = new RawLocator();
                    if (Module1.getUserDefaultsLocation(p,
                    (DenkiRawLocator*)location.UnmanagedObject) == false) {

                    location.Dispose();
                    
                        return null;
                    }
                }
                return location;
            }
        }

        /// <summary>
        /// Environment-level location, read through the environment pointer, unlike the
        /// product-level SymbolLibraryDirectory string.
        /// </summary>
        public virtual unsafe RawLocator SymbolLibraryLocation {
            get {
                RawLocator location = null;

                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }

                {
                    location = new RawLocator();
                    if (Module1.getSymbolLibraryLocation(p,
                    (DenkiRawLocator*)location.UnmanagedObject) == false) {

                    location.Dispose();
                    
                        return null;
                    }
                }
                return location;
            }
        }

        /// <summary>
        /// Same fill-or-null pattern, filled by getDocumentLocation.
        /// </summary>
        public virtual unsafe RawLocator DocumentLocation {
            get {
                RawLocator location = null;

                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }

                {
                    location = new RawLocator();
                    if (Module1.getDocumentLocation(p,
                    (DenkiRawLocator*)location.UnmanagedObject) == false) {

                    location.Dispose();
                    
                        return null;
                    }
                }
                return location;
            }
        }

        /// <summary>
        /// Caller-supplied form of UserDataLocation; loc must be an EnvLocator with a live handle.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool getUserDataLocation([In]  EnvLocator loc) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            DenkiEnvLocator* pLoc;

            pLoc = (DenkiEnvLocator*)loc.UnmanagedObject;

            if (pLoc == null) {
                throw new ArgumentNullException("loc", "null EnvLocator");
            }

            bool ret = Module1.getUserDataLocation(p, pLoc);

            return ret;
        }

        /// <summary>
        /// Caller-supplied form of EnvLocation, with the same loc handle check.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool getEnvLocation([In]  RawLocator loc) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            DenkiRawLocator* pLoc;

            pLoc = (DenkiRawLocator*)loc.UnmanagedObject;

            if (pLoc == null) {
                throw new ArgumentNullException("loc", "null RawLocator");
            }

            bool ret = Module1.getEnvLocation(p, pLoc);

            return ret;
        }

        /// <summary>
        /// Fills the caller's loc. With CreateIfNotExist true the native call may create the
        /// folder, so the false default never does.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool getEnvSubLocation([In]  RawLocator loc, [In]  string SubDir,
            [In, Optional, DefaultParameterValue(false),
            MarshalAs(UnmanagedType.U1)]bool CreateIfNotExist) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            DenkiRawLocator* pLoc;

            pLoc = (DenkiRawLocator*)loc.UnmanagedObject;

            if (pLoc == null) {
                throw new ArgumentNullException("loc", "null RawLocator");
            }

            // CreateIfNotExist defaults to false, so a missing folder is not made.
            bool ret = Module1.getEnvSubLocation(p, pLoc, SubDir, CreateIfNotExist);

            return ret;
        }

        /// <summary>
        /// Allocating form of the overload above, and the one the EnvSubLocation indexer calls.
        /// </summary>
        public virtual unsafe RawLocator getEnvSubLocation([In]  string SubDir,
            [In, Optional, DefaultParameterValue(false),
            MarshalAs(UnmanagedType.U1)]bool CreateIfNotExist) {
            RawLocator location = null;

            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            {
                location = new RawLocator();
                // Same fill-or-null pattern as EnvLocation.
                if (Module1.getEnvSubLocation(p,
                (DenkiRawLocator*)location.UnmanagedObject, SubDir, CreateIfNotExist) == false) {

                location.Dispose();
                
                    return null;
                }
            }
            return location;
        }

        /// <summary>
        /// Caller-supplied form of UserDefaultsLocation.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool getUserDefaultsLocation([In]  RawLocator loc) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            DenkiRawLocator* pLoc;

            pLoc = (DenkiRawLocator*)loc.UnmanagedObject;

            if (pLoc == null) {
                throw new ArgumentNullException("loc", "null RawLocator");
            }

            bool ret = Module1.getUserDefaultsLocation(p, pLoc);

            return ret;
        }

        /// <summary>
        /// Caller-supplied form of SymbolLibraryLocation.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool getSymbolLibraryLocation([In]  RawLocator loc) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            DenkiRawLocator* pLoc;

            pLoc = (DenkiRawLocator*)loc.UnmanagedObject;

            if (pLoc == null) {
                throw new ArgumentNullException("loc", "null RawLocator");
            }

            bool ret = Module1.getSymbolLibraryLocation(p, pLoc);

            return ret;
        }

        /// <summary>
        /// Returns the native text up to its NUL; a null native pointer would also give an empty
        /// string.
        /// </summary>
        public virtual unsafe string getEnvSymbolLibraryDirectory() {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }
            // The environment's own folder as recorded; empty when none is set.
            return new string(Module1.getEnvSymbolLibraryDirectory(p));
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool setEnvSymbolLibraryDirectory([In]  string Dir,
            [In, Optional, DefaultParameterValue(false),
            MarshalAs(UnmanagedType.U1)]bool CopyFromProduct) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }
            // CopyFromProduct defaults to false, so the product's sample symbols are copied only
            // when asked.
            bool ret = Module1.setEnvSymbolLibraryDirectory(p, Dir, CopyFromProduct);
            return ret;
        }

        /// <summary>
        /// EraseAllFiles defaults to false. The result is the native call's.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool unsetEnvSymbolLibraryDirectory([In, Optional, DefaultParameterValue(false),
            MarshalAs(UnmanagedType.U1)]bool EraseAllFiles) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }
            bool ret = Module1.unsetEnvSymbolLibraryDirectory(p, EraseAllFiles);
            return ret;
        }

        /// <summary>
        /// Caller-supplied form of DocumentLocation.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool getDocumentLocation([In]  RawLocator loc) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            DenkiRawLocator* pLoc;

            pLoc = (DenkiRawLocator*)loc.UnmanagedObject;

            if (pLoc == null) {
                throw new ArgumentNullException("loc", "null RawLocator");
            }

            bool ret = Module1.getDocumentLocation(p, pLoc);

            return ret;
        }

        /// <summary>
        /// Environment-level folder read through the environment pointer, in contrast to the
        /// product-level DocumentDirectory.
        /// </summary>
        public virtual unsafe string getEnvDocumentDirectory() {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }
            return new string(Module1.getEnvDocumentDirectory(p));
        }

        /// <summary>
        /// Dir is passed unchecked.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool setEnvDocumentDirectory([In]  string Dir,
            [In, Optional, DefaultParameterValue(false),
            MarshalAs(UnmanagedType.U1)]bool CopyFromProduct) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }
            // CopyFromProduct defaults to false, as in setEnvSymbolLibraryDirectory.
            bool ret = Module1.setEnvDocumentDirectory(p, Dir, CopyFromProduct);
            return ret;
        }

        /// <summary>
        /// Counterpart of setEnvDocumentDirectory. EraseAllFiles defaults to false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool unsetEnvDocumentDirectory([In, Optional, DefaultParameterValue(false),
            MarshalAs(UnmanagedType.U1)]bool EraseAllFiles) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }
            bool ret = Module1.unsetEnvDocumentDirectory(p, EraseAllFiles);
            return ret;
        }

        /// <summary>
        /// Native text copied up to its NUL.
        /// </summary>
        public virtual unsafe string CUser {
            get {
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }
                return new string(Module1.getCUser(p));
            }
        }

        /// <summary>
        /// Same conversion as CUser.
        /// </summary>
        public virtual unsafe string CDomain {
            get {
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }
                return new string(Module1.getCDomain(p));
            }
        }

        /// <summary>
        /// SecurityIdentifier(string) throws ArgumentException on text that is not a valid SID
        /// string.
        /// </summary>
        public virtual unsafe System.Security.Principal.SecurityIdentifier CUserSid {
            get {
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }
                // The native side gives the owner's SID as SDDL text.
                return new System.Security.Principal.SecurityIdentifier(new string(Module1.getCUserSid(p)));
            }
        }

        /// <summary>
        /// FromFileTime counts 100-nanosecond ticks from the FILETIME epoch and converts the result
        /// to local time. For example, 10,000,000 is one second after the epoch, and a negative
        /// value throws ArgumentOutOfRangeException.
        /// </summary>
        public virtual unsafe DateTime CTime {
            get {
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }
                // The native times are FILETIME values.
                long ret = Module1.getCTime(p);
                return DateTime.FromFileTime(ret);
            }
        }

        /// <summary>
        /// Same FILETIME-to-local conversion as CTime.
        /// </summary>
        public virtual unsafe DateTime UTime {
            get {
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }
                long ret = Module1.getUTime(p);
                return DateTime.FromFileTime(ret);
            }
        }

        /// <summary>
        /// Returns the native flag. resetUpdateMarker is the only other member here that works on
        /// this marker.
        /// </summary>
        public virtual unsafe bool EnvUpdated {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }

                bool ret = Module1.getEnvUpdated(p);
                return ret;
            }
        }

        /// <summary>
        /// Returns nothing, so success or failure of the native reset cannot be seen from this
        /// wrapper.
        /// </summary>
        public virtual unsafe void resetUpdateMarker() {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            Module1.resetUpdateMarker(p);
        }

        /// <summary>
        /// Goes through the environment pointer, not the profile view, despite its name.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool rebuildProfile() {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            bool ret = Module1.rebuildProfile(p);
            return ret;
        }

        /// <summary>
        /// Prod must be non-null with a live handle. The optional arguments default as in run, and
        /// the outcome is a ProcessInformation or null.
        /// </summary>
        public virtual unsafe ProcessInformation call([In]  ProductCore Prod,
            [In]  string Application,
            [In, Optional]  string CmdOption,
            [In, Optional, DefaultParameterValue(false),
            MarshalAs(UnmanagedType.U1)]bool Suspended,
            [In, Optional, DefaultParameterValue(System.Diagnostics.ProcessWindowStyle.Normal)]
            System.Diagnostics.ProcessWindowStyle CmdShow,
            [In, Optional]  string CurDir) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            DenkiProductCore* pProd;

            if (Prod == null) {
                throw new ArgumentNullException("Prod", "null ProductCore");
            }

            pProd = (DenkiProductCore*)Prod.UnmanagedObject;

            if (pProd == null) {
                throw new ArgumentNullException("Prod", "null ProductCore");
            }

            _PROCESS_INFORMATION pi;

            // Application is looked up in Prod's program folder; null when it can't start.
            if (Module1.call(p, pProd, Application, CmdOption,
                Suspended, (int)CmdShow, CurDir, &pi) == false) {
                return null;
            }

            return new ProcessInformation(&pi);
        }

        /// <summary>
        /// Same as the overload above without the Prod check.
        /// </summary>
        public virtual unsafe ProcessInformation call([In]  string Application,
            [In, Optional]  string CmdOption,
            [In, Optional, DefaultParameterValue(false),
            MarshalAs(UnmanagedType.U1)]bool Suspended,
            [In, Optional, DefaultParameterValue(System.Diagnostics.ProcessWindowStyle.Normal)]
            System.Diagnostics.ProcessWindowStyle CmdShow,
            [In, Optional]  string CurDir) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            _PROCESS_INFORMATION pi;

            // A null product tells the native side to use the environment's own product.
            if (Module1.call(p, null, Application, CmdOption,
                Suspended, (int)CmdShow, CurDir, &pi) == false) {
                return null;
            }

            return new ProcessInformation(&pi);
        }

        /// <summary>
        /// Takes the same arguments and checks as call; only the native function differs.
        /// </summary>
        public virtual unsafe ProcessInformation call32([In]  ProductCore Prod,
            [In]  string Application,
            [In, Optional]  string CmdOption,
            [In, Optional, DefaultParameterValue(false),
            MarshalAs(UnmanagedType.U1)]bool Suspended,
            [In, Optional, DefaultParameterValue(System.Diagnostics.ProcessWindowStyle.Normal)]
            System.Diagnostics.ProcessWindowStyle CmdShow,
            [In, Optional]  string CurDir) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            DenkiProductCore* pProd;

            if (Prod == null) {
                throw new ArgumentNullException("Prod", "null ProductCore");
            }

            pProd = (DenkiProductCore*)Prod.UnmanagedObject;

            if (pProd == null) {
                throw new ArgumentNullException("Prod", "null ProductCore");
            }

            _PROCESS_INFORMATION pi;

            // Application is looked up in Prod's program folder; null when it can't start.
            if (Module1.call32(p, pProd, Application, CmdOption,
                Suspended, (int)CmdShow, CurDir, &pi) == false) {
                return null;
            }

            return new ProcessInformation(&pi);
        }

        /// <summary>
        /// Null-product form of call32, matching the product-less call overload.
        /// </summary>
        public virtual unsafe ProcessInformation call32([In]  string Application,
            [In, Optional]  string CmdOption,
            [In, Optional, DefaultParameterValue(false),
            MarshalAs(UnmanagedType.U1)]bool Suspended,
            [In, Optional, DefaultParameterValue(System.Diagnostics.ProcessWindowStyle.Normal)]
            System.Diagnostics.ProcessWindowStyle CmdShow,
            [In, Optional]  string CurDir) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            _PROCESS_INFORMATION pi;

            // A null product tells the native side to use the environment's own product.
            if (Module1.call32(p, null, Application, CmdOption,
                Suspended, (int)CmdShow, CurDir, &pi) == false) {
                return null;
            }

            return new ProcessInformation(&pi);
        }

        /// <summary>
        /// Unlike the location getters, a failed fill throws InvalidOperationException instead of
        /// returning null, so a returned value always came from a successful native call. Each read
        /// allocates a new AccessRights owned by the caller.
        /// </summary>
        public virtual unsafe AccessRights EffectiveAccessRights {
            get {

                AccessRights rights = null;

                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }

                {
                    rights = new AccessRights();
                    if (Module1.getEffectiveAccessRights(p,
                        (DenkiAccessRights*)rights.UnmanagedObject) == false) {

                    // The rights object is released before the throw, so nothing is left behind on
                    // failure.
                    rights.Dispose();
                    
                        throw new InvalidOperationException();
                    }
                }
                return rights;
            }

            [param: In]
            set {
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }

                DenkiAccessRights* pRights;

                pRights = (DenkiAccessRights*)value.UnmanagedObject;

                // A value with a zero handle is reported as ArgumentNullException under the name
                // Rights.
                if (pRights == null) {
                    throw new ArgumentNullException("Rights", "null AccessRights");
                }

                // A false native result is raised as UnauthorizedAccessException rather than
                // returned, because a property setter cannot return a status.
                if (Module1.setEffectiveAccessRights(p, pRights) == false) {
                    value.Dispose();
                    throw new UnauthorizedAccessException("change access rights not permitted.");
                }
            }


        }

        /// <summary>
        /// Returns the native flag directly.
        /// </summary>
        public virtual unsafe bool AccessControlled {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }

                bool ret = Module1.getAccessControlled(p);
                return ret;
            }
        }

        /// <summary>
        /// Same getter and setter pattern as EffectiveAccessRights, using the engineers native
        /// pair.
        /// </summary>
        public virtual unsafe AccessRights EngineersAccessRights {
            get {

                AccessRights rights = null;

                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }

                {
                    rights = new AccessRights();
                    if (Module1.getEngineersAccessRights(p,
                        (DenkiAccessRights*)rights.UnmanagedObject) == false) {

                    rights.Dispose();
                    
                        throw new InvalidOperationException();
                    }
                }
                return rights;
            }

            [param: In]
            set {
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }

                DenkiAccessRights* pRights;

                pRights = (DenkiAccessRights*)value.UnmanagedObject;

                if (pRights == null) {
                    throw new ArgumentNullException("Rights", "null AccessRights");
                }

                if (Module1.setEngineersAccessRights(p, pRights) == false) {
                    value.Dispose();
                    throw new UnauthorizedAccessException("change access rights not permitted.");
                }
            }


        }

        /// <summary>
        /// Same getter and setter pattern as EffectiveAccessRights, using the operators native
        /// pair.
        /// </summary>
        public virtual unsafe AccessRights OperatorsAccessRights {
            get {

                AccessRights rights = null;

                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }

                {
                    rights = new AccessRights();
                    if (Module1.getOperatorsAccessRights(p,
                        (DenkiAccessRights*)rights.UnmanagedObject) == false) {

                    rights.Dispose();
                    
                        throw new InvalidOperationException();
                    }
                }
                return rights;
            }

            [param: In]
            set {
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }

                DenkiAccessRights* pRights;

                pRights = (DenkiAccessRights*)value.UnmanagedObject;

                if (pRights == null) {
                    throw new ArgumentNullException("Rights", "null AccessRights");
                }

                if (Module1.setOperatorsAccessRights(p, pRights) == false) {
                    value.Dispose();
                    throw new UnauthorizedAccessException("change access rights not permitted.");
                }
            }


        }

        /// <summary>
        /// A null native id throws instead of becoming an empty string, so a returned handle is
        /// never empty because of a missing id.
        /// </summary>
        public virtual unsafe string EnvHandle {
            get {
                DenkiEnvironment* p;
                p = (DenkiEnvironment*)UnmanagedObject;
                if (p == null) {
                    throw new InvalidOperationException();
                }

                char* ret = Module1.getUniqueEnvId(p);
                if (ret == null) {
                    throw new InvalidOperationException();
                }

                return new string(ret);
            }
        }

        /// <summary>
        /// Counterpart of EnvHandle. Str is passed unchecked.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool isEnvHandle([In]  string Str) {
            DenkiEnvironment* p;
            p = (DenkiEnvironment*)UnmanagedObject;
            if (p == null) {
                throw new InvalidOperationException();
            }

            // True when Str is this environment's handle.
            bool ret = Module1.isEnvHandle(p, Str);
            return ret;
        }

        /// <summary>
        /// A true argument routes through destroyImp, which clears the handle first; false routes through
        /// finalizeImp. Both release the native object with the same call and flag 1.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing) {
            if (disposing) //can be called only from Dispose
            {
                destroyImp();
            } else {
                finalizeImp();
            }
        }

        /// <summary>
        /// Runs only from Dispose(true).
        /// </summary>
        private unsafe void destroyImp() {
            DenkiEnvironment* p = (DenkiEnvironment*)m_pImp;
            if (p != null) {
                // The field is cleared before the native release, so later members throw
                // InvalidOperationException. A second Dispose also finds zero and does nothing,
                // even if deleteEnvironment throws.
                m_pImp = IntPtr.Zero;
                Module1.deleteEnvironment(p, 1u);
            }
        }
        /// <summary>
        /// Runs only from Dispose(false).
        /// </summary>
        private unsafe void finalizeImp() {
            DenkiEnvironment* p = (DenkiEnvironment*)m_pImp;
            if (p != null) {
                // Unlike destroyImp, this path leaves m_pImp as it is; the field keeps the released
                // address after the native call.
                Module1.deleteEnvironment(p, 1u);
            }
        }

        /// <summary>
        /// Safe to call more than once, because the first call leaves m_pImp at zero and destroyImp
        /// skips a zero pointer.
        /// </summary>
        public void Dispose() {
            Dispose(true); //safe to dispose
            GC.SuppressFinalize(this); // no need to call the finalizer
        }
    }
}
