/*
 * Wraps native objects in managed classes, each holding one native pointer, covering preference
 * stores, file locators, process handles and host CAD products. StaticWrapper makes that pointer
 * the identity: equality and hashing compare UnmanagedObject, which each concrete wrapper here
 * overrides to return its private m_pImp. The owning classes reserve an 8-byte block through
 * Module1.@new, build the native object inside it, and keep the result in m_pImp. On Dispose they
 * run the matching native destroy call before Module1.delete. Preference access is layered:
 * PortablePreferences guards the pointer and returns fixed values, GlobalPreferences adds
 * positional native access with exception mapping, and IniSection supplies the pointer, while
 * TargetProduct only borrows its pointer and forgets it when disposed.
 */
namespace Ixvidex.Common
{
    /// <summary>
    /// Base for every native wrapper here: subclasses expose their native address through
    /// UnmanagedObject and inherit address-based equality and hashing. Deriving from
    /// MarshalByRefObject means that, across application domain boundaries, instances are reached
    /// through proxies instead of being copied.
    /// </summary>
    public abstract class StaticWrapper : System.MarshalByRefObject
    {
        /// <summary>
        /// Returns the native address the wrapper stands for. It is zero when a constructor's
        /// allocation came back null or after Dispose(true) has released or dropped the object, and
        /// most members below test for that zero before touching native code.
        /// </summary>
        public abstract System.IntPtr UnmanagedObject 
        {
            get;
        }

        /// <summary>
        /// Two wrappers are equal when they hold the same native address, whatever their concrete
        /// types. Two wrappers that were both disposed hold zero and therefore also compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if(obj == null)
            {
                return false;
            }
            System.IntPtr pOther;
            System.Type wrapperType = typeof(StaticWrapper);
            // StaticWrapper is abstract, so the runtime type of every wrapper instance is a
            // subclass and passes this test. Any other object fails it and is unequal, including a
            // bare IntPtr holding the same address.
            if(obj.GetType().IsSubclassOf(wrapperType) == false)
            {
                return false;
            }
            var other = (StaticWrapper)(obj);
            pOther = other.UnmanagedObject;
            // Only the addresses are compared; the native objects themselves are never consulted.
            return ((UnmanagedObject) == (pOther));
        }

        /// <summary>
        /// Hashes the native address, so wrappers that are equal under Equals get equal hash codes.
        /// Dispose(true) sets the address to zero in every wrapper class here, which changes the
        /// hash, so a wrapper should leave any hashed collection before it is disposed.
        /// </summary>
        public override int GetHashCode()
        {
            System.IntPtr pSelf = UnmanagedObject;
            return pSelf.GetHashCode();
        }
    }


    /// <summary>
    /// Owns one native DenkiLastData object and exposes it through IPreferences. Every typed getter
    /// and setter forwards m_pImp, cast to a DenkiPreferences pointer, to a Module1 call together
    /// with a numeric id or a textual name. The object is created either bound to a product or
    /// unbound, and it must be disposed to release the native object.
    /// </summary>
    public class LastData : StaticWrapper, IPreferences, System.IDisposable
    {
        /// <summary>
        /// Native DenkiLastData address, set once by a constructor and zeroed by Dispose(true). The
        /// same address is used as a DenkiPreferences pointer by the preference calls and as a
        /// DenkiLastData pointer by Profile.
        /// </summary>
        private System.IntPtr m_pImp;

        //!
        //! Create a wrapper of the last data which belongs to the given product.
        //!
        public unsafe LastData([System.Runtime.InteropServices.InAttribute()] Product prod)
        {
            if(prod == null)
            {
                throw new System.ArgumentNullException("prod", "null product");
            }
            var pProduct = (DenkiProduct*)prod.UnmanagedObject;
            // The check is repeated on the native pointer, so a Product object whose
            // UnmanagedObject is zero gets the same exception as a null reference.
            if(pProduct == null)
            {
                throw new System.ArgumentNullException("prod", "null product");
            }
            DenkiLastData* pLast;
            // Reserves the block for the native object. If Module1.@new returns null, the
            // constructor does not throw; m_pImp stays zero, and a later Profile read or write
            // then throws InvalidOperationException.
            var pMem = (DenkiLastData*)Module1.@new(8uL);
            try
            {
                if(pMem != null)
                {
                    // Builds the native object inside pMem from the product. The pointer this call
                    // returns, not pMem itself, is what gets stored in m_pImp.
                    pLast = Module1.CreateLastDataFromProduct(pMem, pProduct);
                }
                else
                {
                    pLast = null;
                }
            }
            catch(System.Exception)
            {
                // If the native constructor throws, the block is passed back to Module1.delete
                // before the exception is rethrown. The block is therefore not lost, and no
                // wrapper results.
                Module1.delete(pMem);
                throw;
            }
            m_pImp = (System.IntPtr)pLast;
        }
        /// <summary>
        /// Creates a last-data object not tied to any product, using the same allocate, construct
        /// and free-on-throw sequence as the product constructor.
        /// </summary>
        public unsafe LastData()
        {
            DenkiLastData* pLast;
            var pMem = (DenkiLastData*)Module1.@new(8uL);
            try
            {
                if(pMem != null)
                {
                    pLast = Module1.CreateLastData(pMem);
                }
                else
                {
                    pLast = null;
                }
            }
            catch(System.Exception)
            {
                Module1.delete(pMem);
                throw;
            }
            m_pImp = (System.IntPtr)pLast;
        }

        /// <summary>
        /// Explicit-dispose path. It runs DestroyLastData on the live object before Module1.delete
        /// frees the block, because the destroy call works on memory that must still be in place.
        /// It then zeroes m_pImp, so a repeated Dispose finds zero and does nothing.
        /// </summary>
        private unsafe void __Dispose()
        {
            if((void*)m_pImp != null)
            {
                var pLast = (DenkiLastData*)m_pImp;
                if(pLast != null)
                {
                    // Release unmanaged resources.
                    Module1.DestroyLastData(pLast);
                    Module1.delete(pLast);
                }
                m_pImp = System.IntPtr.Zero;
            }
        }

        /// <summary>
        /// Release path taken by Dispose(false): the same destroy-then-delete sequence as
        /// __Dispose, but m_pImp is not cleared afterwards.
        /// </summary>
        private unsafe void __FinalDispose()
        {
            if((void*)m_pImp != null)
            {
                var pLast = (DenkiLastData*)m_pImp;
                if(pLast != null)
                {
                    // Release unmanaged resources.
                    Module1.DestroyLastData(pLast);
                    Module1.delete(pLast);
                }
            }
        }

        //! 
        //! Find a profile which belongs to a @link denki::product denki::product @endlink 
        //! to refer from it.
        //!
        public unsafe TargetProfile Profile
        {
            // Each read builds a fresh native profile and a new TargetProfile wrapper, so two
            // reads return distinct objects, and a zero m_pImp throws before anything is
            // allocated.
            get
            {
                DenkiProfile* pProf;
                var pLast = (DenkiLastData*)m_pImp;
                if(pLast == null)
                {
                    throw new System.InvalidOperationException();
                }
                // The profile object is reserved and constructed before the owner lookup, because
                // refOwnerProfile takes an existing profile object as an argument and reports
                // success only as a bool.
                var pMem = (DenkiProfile*)Module1.@new(8uL);
                try
                {
                    if(pMem != null)
                    {
                        // OwnerProfile_NotNull constructs the profile inside pMem and returns the
                        // pointer that the lookup fills.
                        pProf = Module1.OwnerProfile_NotNull(pMem);
                    }
                    else
                    {
                        pProf = null;
                    }
                }
                catch(System.Exception)
                {
                    Module1.delete(pMem);
                    throw;
                }
                // When the lookup fails, the constructed profile is destroyed and its block freed
                // before throwing, so the block moves on only after a successful lookup.
                if(Module1.refOwnerProfile(pLast, pProf) == false)
                {
                    if(pProf != null)
                    {
                        Module1.destroyProfile(pProf);
                        Module1.delete(pProf);
                    }
                    throw new System.InvalidOperationException();
                }
                // The TargetProfile constructor receives the raw profile address; the getter keeps
                // no other reference to it.
                return new TargetProfile((void*)(pProf));
            }
            [param: System.Runtime.InteropServices.InAttribute()]
            set
            {
                var pLast = (DenkiLastData*)m_pImp;
                if(pLast == null)
                {
                    throw new System.InvalidOperationException();
                }
                // Only the native address of the given profile is handed over. A false result from
                // setOwnerProfile is reported as an ArgumentException that names the Profile
                // property.
                var pProf = (DenkiProfile*)value.UnmanagedObject;
                if(Module1.setOwnerProfile(pLast, pProf) == false)
                {
                    throw new System.ArgumentException("profile key not accessible", "Profile");
                }
            }
        }

        //!
        //! Is the very IntPtr of this.
        //!
        public override sealed System.IntPtr UnmanagedObject
        {
            // Sealed, so further subclasses cannot redirect the address that equality, hashing and
            // every preference call depend on.
            get
            {
                return m_pImp;
            }
        }

        /// <summary>
        /// The signed value goes through a uint cast into the same setInt32 call that set_UInt32
        /// uses. Storing -1 therefore keeps the bit pattern 0xFFFFFFFF, which get_UInt32 later
        /// reads back as 4294967295.
        /// </summary>
        public virtual unsafe void set_Int32([System.Runtime.InteropServices.InAttribute()] uint Name, [System.Runtime.InteropServices.InAttribute()] int Data)
        {
            Module1.setInt32((DenkiPreferences*)m_pImp, Name, (uint)(Data));
        }
        /// <summary>
        /// Unsigned counterpart: the value reaches setInt32 unchanged, so 3000000000u stored here
        /// reads back through get_Int32 as -1294967296.
        /// </summary>
        public virtual unsafe void set_UInt32([System.Runtime.InteropServices.InAttribute()] uint Name, [System.Runtime.InteropServices.InAttribute()] uint Data)
        {
            Module1.setInt32((DenkiPreferences*)m_pImp, Name, Data);
        }

        //!
        //! Section name of the last data.
        //!
        public virtual unsafe string Key
        {
            // Copies the native characters up to the first null character into a new managed
            // string, so later native changes do not alter a string already returned.
            get
            {
                return new string(Module1.getKey((DenkiPreferences*)m_pImp));
            }
            [param: System.Runtime.InteropServices.InAttribute()]
            set
            {
                Module1.setKey((DenkiPreferences*)m_pImp, value);
            }
        }

        //!
        //! Get Item(native uint); a value never set reads as empty.
        //!
        public virtual unsafe string get_String([System.Runtime.InteropServices.InAttribute()] uint Name)
        {
            // Looks up by numeric id; the overload below looks up by textual name. Both copy the
            // native characters into a new managed string.
            return new string(Module1.getString((DenkiPreferences*)m_pImp, Name));
        }
        public virtual unsafe string get_String([System.Runtime.InteropServices.InAttribute()] string Name)
        {
            return new string(Module1.getString((DenkiPreferences*)m_pImp, Name));
        }
        public virtual unsafe void set_String([System.Runtime.InteropServices.InAttribute()] uint Name, [System.Runtime.InteropServices.InAttribute()] string Data)
        {
            // The set overloads mirror the getters, one keyed by numeric id and one by name, and
            // each forwards the managed string directly to setString.
            Module1.setString((DenkiPreferences*)m_pImp, Name, Data);
        }
        public virtual unsafe void set_String([System.Runtime.InteropServices.InAttribute()] string Name, [System.Runtime.InteropServices.InAttribute()] string Data)
        {
            Module1.setString((DenkiPreferences*)m_pImp, Name, Data);
        }

        //!
        //! Int32 and UInt32 share one native store, so the bits are kept either way.
        //!
        public virtual unsafe int get_Int32([System.Runtime.InteropServices.InAttribute()] uint Name)
        {
            // Reads the shared 32-bit slot and reinterprets it as signed, so a stored 0x80000000
            // comes back as -2147483648.
            return (int)(Module1.getInt32((DenkiPreferences*)m_pImp, Name));
        }
        public virtual unsafe int get_Int32([System.Runtime.InteropServices.InAttribute()] string Name)
        {
            return (int)(Module1.getInt32((DenkiPreferences*)m_pImp, Name));
        }
        public virtual unsafe void set_Int32([System.Runtime.InteropServices.InAttribute()] string Name, [System.Runtime.InteropServices.InAttribute()] int Data)
        {
            Module1.setInt32((DenkiPreferences*)m_pImp, Name, (uint)(Data));
        }
        /// <summary>
        /// Returns the slot unchanged, so a value written as -2 through set_Int32 reads here as
        /// 4294967294.
        /// </summary>
        public virtual unsafe uint get_UInt32([System.Runtime.InteropServices.InAttribute()] uint Name)
        {
            return Module1.getInt32((DenkiPreferences*)m_pImp, Name);
        }
        public virtual unsafe uint get_UInt32([System.Runtime.InteropServices.InAttribute()] string Name)
        {
            return Module1.getInt32((DenkiPreferences*)m_pImp, Name);
        }
        public virtual unsafe void set_UInt32([System.Runtime.InteropServices.InAttribute()] string Name, [System.Runtime.InteropServices.InAttribute()] uint Data)
        {
            Module1.setInt32((DenkiPreferences*)m_pImp, Name, Data);
        }

        //!
        //! Item(native uint)
        //!
        [System.Runtime.CompilerServices.IndexerName("Double")]
        public virtual unsafe double this[[System.Runtime.InteropServices.InAttribute()] uint Name]
        {
            // Item keyed by numeric id. IndexerName makes it appear to other .NET languages as a
            // property called Double, shared with the name-keyed overload.
            get
            {
                return Module1.getDouble((DenkiPreferences*)m_pImp, Name);
            }
            [param: System.Runtime.InteropServices.InAttribute()]
            set
            {
                Module1.setDouble((DenkiPreferences*)m_pImp, Name, value);
            }
        }

        //!
        //! Item(System.String)
        //!
        [System.Runtime.CompilerServices.IndexerName("Double")]
        public virtual unsafe double this[[System.Runtime.InteropServices.InAttribute()] string Name]
        {
            // Name-keyed double item, forwarding to the getDouble and setDouble overloads that
            // take a string.
            get
            {
                return Module1.getDouble((DenkiPreferences*)m_pImp, Name);
            }
            [param: System.Runtime.InteropServices.InAttribute()]
            set
            {
                Module1.setDouble((DenkiPreferences*)m_pImp, Name, value);
            }
        }

        //!
        //! IDisposable.Dispose.
        //!
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // An explicit Dispose goes to __Dispose, which clears m_pImp afterwards; a false flag
            // goes to __FinalDispose, which releases without clearing it.
            if(disposing == true)
            {
                // Dispose managed resources.
                __Dispose();
            }
            else
            {
                __FinalDispose();
            }
        }

        //!
        //! IDisposable::Dispose implementation.
        //!
        public void Dispose()
        {
            // Dispose-management boilerplate code for IDisposable interface.
            Dispose(true);
            // This object will be cleaned up by the Dispose method. Therefore, you should call GC.SupressFinalize to take this object off the finalization queue and prevent finalization code for this object from executing a second time. 
            System.GC.SuppressFinalize(this);
        }
    }


    /// <summary>
    /// Implements IBufferedPreferences at a level where each member first requires a non-zero
    /// native pointer from the derived class's UnmanagedObject. After that guard, getters return
    /// fixed values (empty string, 0, 0.0, true) and setters, close and clear make no further call.
    /// Every member is virtual, so a derived class changes the results by overriding.
    /// GlobalPreferences keeps Feature and OpenMode from here and adds its own positional members.
    /// </summary>
    public abstract class PortablePreferences : StaticWrapper, IBufferedPreferences
    {
        //!
        //! Set Item(native uint)
        //!
        public virtual unsafe void set_String([System.Runtime.InteropServices.InAttribute()] uint Name, [System.Runtime.InteropServices.InAttribute()] string Data)
        {
            // A zero pointer means no native object is attached, so the call fails with
            // InvalidOperationException. The same guard opens every member of this class.
            if((void*)UnmanagedObject == null)
            {
                throw new System.InvalidOperationException();
            }
        }

        //!
        //! Key
        //!
        public virtual unsafe string Key
        {
            get
            {
                if((void*)UnmanagedObject == null)
                {
                    throw new System.InvalidOperationException();
                }
                // With a live pointer the key reads as an empty string at this level.
                return string.Empty;
            }
            [param: System.Runtime.InteropServices.InAttribute()]
            set
            {
                if((void*)UnmanagedObject == null)
                {
                    throw new System.InvalidOperationException();
                }
            }
        }

        //!
        //! Get Item(native uint)
        //!
        public virtual unsafe string get_String([System.Runtime.InteropServices.InAttribute()] uint Name)
        {
            if((void*)UnmanagedObject == null)
            {
                throw new System.InvalidOperationException();
            }
            // Any id reads as an empty string at this level.
            return "";
        }

        //!
        //! Get Item(System.String)
        //!
        public virtual unsafe string get_String([System.Runtime.InteropServices.InAttribute()] string Name)
        {
            if((void*)UnmanagedObject == null)
            {
                throw new System.InvalidOperationException();
            }
            // Any name likewise reads as an empty string.
            return "";
        }

        //!
        //! Set Item(System.String)
        //!
        public virtual unsafe void set_String([System.Runtime.InteropServices.InAttribute()] string Name, [System.Runtime.InteropServices.InAttribute()] string Data)
        {
            if((void*)UnmanagedObject == null)
            {
                throw new System.InvalidOperationException();
            }
        }

        //!
        //! Set Item(native uint)
        //!
        public virtual unsafe void set_Int32([System.Runtime.InteropServices.InAttribute()] uint Name, [System.Runtime.InteropServices.InAttribute()] int Data)
        {
            if((void*)UnmanagedObject == null)
            {
                throw new System.InvalidOperationException();
            }
        }

        //!
        //! Set Item(System.String)
        //!
        public virtual unsafe void set_Int32([System.Runtime.InteropServices.InAttribute()] string Name, [System.Runtime.InteropServices.InAttribute()] int Data)
        {
            if((void*)UnmanagedObject == null)
            {
                throw new System.InvalidOperationException();
            }
        }

        //!
        //! Get Item(native uint)
        //!
        public virtual unsafe int get_Int32([System.Runtime.InteropServices.InAttribute()] uint Name)
        {
            if((void*)UnmanagedObject == null)
            {
                throw new System.InvalidOperationException();
            }
            // Any id reads as 0 at this level; the name overload below does the same.
            return 0;
        }

        //!
        //! Get Item(System.String)
        //!
        public virtual unsafe int get_Int32([System.Runtime.InteropServices.InAttribute()] string Name)
        {
            if((void*)UnmanagedObject == null)
            {
                throw new System.InvalidOperationException();
            }
            return 0;
        }

        //!
        //! Set Item(native uint)
        //!
        public virtual unsafe void set_UInt32([System.Runtime.InteropServices.InAttribute()] uint Name, [System.Runtime.InteropServices.InAttribute()] uint Data)
        {
            if((void*)UnmanagedObject == null)
            {
                throw new System.InvalidOperationException();
            }
        }

        //!
        //! Set Item(System.String)
        //!
        public virtual unsafe void set_UInt32([System.Runtime.InteropServices.InAttribute()] string Name, [System.Runtime.InteropServices.InAttribute()] uint Data)
        {
            if((void*)UnmanagedObject == null)
            {
                throw new System.InvalidOperationException();
            }
        }

        //!
        //! Get Item(native uint)
        //!
        public virtual unsafe uint get_UInt32([System.Runtime.InteropServices.InAttribute()] uint Name)
        {
            if((void*)UnmanagedObject == null)
            {
                throw new System.InvalidOperationException();
            }
            // Unsigned reads also give 0 for any id or name.
            return 0u;
        }

        //!
        //! Get Item(System.String)
        //!
        public virtual unsafe uint get_UInt32([System.Runtime.InteropServices.InAttribute()] string Name)
        {
            if((void*)UnmanagedObject == null)
            {
                throw new System.InvalidOperationException();
            }
            return 0u;
        }

        //!
        //! Set Item(native uint)
        //!
        [System.Runtime.CompilerServices.IndexerName("Double")]
        public virtual unsafe double this[[System.Runtime.InteropServices.InAttribute()] uint Name]
        {
            get
            {
                if((void*)UnmanagedObject == null)
                {
                    throw new System.InvalidOperationException();
                }
                // This uint-keyed Double item is hidden in GlobalPreferences by an indexer of the
                // same signature, so the static type of the reference decides which one runs.
                // Through a PortablePreferences reference this getter is reached and returns 0.0
                // even on a GlobalPreferences object.
                return 0.0;
            }
            [param: System.Runtime.InteropServices.InAttribute()]
            set
            {
                if((void*)UnmanagedObject == null)
                {
                    throw new System.InvalidOperationException();
                }
            }
        }

        //!
        //! Set Item(System.String)
        //!
        [System.Runtime.CompilerServices.IndexerName("Double")]
        public virtual unsafe double this[[System.Runtime.InteropServices.InAttribute()] string Name]
        {
            get
            {
                if((void*)UnmanagedObject == null)
                {
                    throw new System.InvalidOperationException();
                }
                return 0.0;
            }
            [param: System.Runtime.InteropServices.InAttribute()]
            set
            {
                if((void*)UnmanagedObject == null)
                {
                    throw new System.InvalidOperationException();
                }
            }
        }

        // Save the contents of preferences to device.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual unsafe bool savePreferences()
        {
            if((void*)UnmanagedObject == null)
            {
                throw new System.InvalidOperationException();
            }
            // Reports success whenever the pointer is non-zero.
            return true;
        }

        // Close file.
        public virtual unsafe void closePreferences()
        {
            if((void*)UnmanagedObject == null)
            {
                throw new System.InvalidOperationException();
            }
        }

        // Clear all contents
        public virtual unsafe void clearPreferences()
        {
            if((void*)UnmanagedObject == null)
            {
                throw new System.InvalidOperationException();
            }
        }

        public virtual unsafe uint Feature
        {
            get
            {
                if((void*)UnmanagedObject == null)
                {
                    throw new System.InvalidOperationException();
                }
                // Feature reads as 0 at this level.
                return 0u;
            }
        }

        public virtual unsafe uint OpenMode
        {
            get
            {
                if((void*)UnmanagedObject == null)
                {
                    throw new System.InvalidOperationException();
                }
                // OpenMode is 0 here, and GlobalPreferences tests it with the 16 and 4096 masks to
                // tell permission failures from other failures. With this value, both masks test
                // clear.
                return 0u;
            }
        }
    }


    /// <summary>
    /// Adds position-based access to the same native store, viewed as DenkiGlobalPreferences. Each
    /// accessor calls a native function ending in At with the position converted to int. Only when
    /// that call reports failure does it consult ValueCount and OpenMode to choose the exception.
    /// Reads treat a position at or beyond ValueCount as out of range, while writes accept a
    /// position equal to ValueCount, so a failed write there is blamed on permissions or memory.
    /// </summary>
    public abstract class GlobalPreferences : PortablePreferences, IVectoredPreferences
    {
        /// <summary>
        /// A count of 0 is returned normally, while a negative native count is treated as an error.
        /// When the 16 mask of OpenMode is clear, that error becomes UnauthorizedAccessException;
        /// otherwise it becomes InvalidOperationException.
        /// </summary>
        public virtual unsafe uint ValueCount
        {
            get
            {
                int count;
                var pPrefs = (DenkiGlobalPreferences*)UnmanagedObject;
                if(pPrefs == null)
                {
                    throw new System.InvalidOperationException();
                }
                count = Module1.GetValueCount(pPrefs);
                if(count < 0)
                {
                    // With the inherited OpenMode of 0, a count of -1 gives the read-not-permitted
                    // exception.
                    if(((OpenMode & 16u) == 0u))
                    {
                        throw new System.UnauthorizedAccessException("read not permitted.");
                    }
                    throw new System.InvalidOperationException();
                }
                return (uint)(count);
            }
        }

        /// <summary>
        /// A null native name means failure: IndexOutOfRangeException past the last entry, else
        /// InvalidOperationException.
        /// </summary>
        public virtual unsafe string get_NameAt([System.Runtime.InteropServices.InAttribute()] uint Index)
        {
            var pPrefs = (DenkiGlobalPreferences*)UnmanagedObject;
            if(pPrefs == null)
            {
                throw new System.InvalidOperationException();
            }
            // The cast to int reinterprets large positions, so 2147483648u reaches the native call
            // as -2147483648.
            char* pName = Module1.getNameAt(pPrefs, (int)Index);
            if(pName == null)
            {
                // ValueCount is consulted only after a failure, and it can throw on its own, in
                // which case its exception replaces the index error. With 3 entries, a failure at
                // Index 3 gives IndexOutOfRangeException, while a failure at Index 1 gives
                // InvalidOperationException.
                if(Index >= ValueCount)
                {
                    throw new System.IndexOutOfRangeException();
                }
                throw new System.InvalidOperationException();
            }
            return new string(pName);
        }
        /// <summary>
        /// Index equal to ValueCount appends an entry. Failures are worked out as in set_Int32At.
        /// </summary>
        public virtual unsafe void set_NameAt([System.Runtime.InteropServices.InAttribute()] uint Index, [System.Runtime.InteropServices.InAttribute()] string Name)
        {
            var pPrefs = (DenkiGlobalPreferences*)UnmanagedObject;
            if(pPrefs == null)
            {
                throw new System.InvalidOperationException();
            }
            if(Module1.setNameAt(pPrefs, (int)Index, Name) == false)
            {
                // The test is strictly greater because ValueCount itself is a valid append
                // position. With 3 entries, a failed write at 4 is out of range, while a failed
                // write at 3 falls through to the permission test.
                if(Index > ValueCount)
                {
                    throw new System.IndexOutOfRangeException();
                }
                // A clear 4096 mask in OpenMode is read as missing write permission; with the mask
                // set, the code reports lack of memory.
                if(((OpenMode & 4096u) == 0u))
                {
                    throw new System.UnauthorizedAccessException("write not permitted.");
                }
                throw new System.OutOfMemoryException();
            }
        }
        /// <summary>
        /// Name is used as a position here: it is cast to int for getStringAt and compared with
        /// ValueCount after a null result, as in get_NameAt.
        /// </summary>
        public virtual unsafe string get_StringAt([System.Runtime.InteropServices.InAttribute()] uint Name)
        {
            var pPrefs = (DenkiGlobalPreferences*)UnmanagedObject;
            if(pPrefs == null)
            {
                throw new System.InvalidOperationException();
            }
            char* pData = Module1.getStringAt(pPrefs, (int)Name);
            if(pData == null)
            {
                if(Name >= ValueCount)
                {
                    throw new System.IndexOutOfRangeException();
                }
                throw new System.InvalidOperationException();
            }
            return new string(pData);
        }
        /// <summary>
        /// Writes a string at a position. On failure, the same append-aware bounds test, permission
        /// test and out-of-memory fallback as set_NameAt decide the exception.
        /// </summary>
        public virtual unsafe void set_StringAt([System.Runtime.InteropServices.InAttribute()] uint Name, [System.Runtime.InteropServices.InAttribute()] string Data)
        {
            var pPrefs = (DenkiGlobalPreferences*)UnmanagedObject;
            if(pPrefs == null)
            {
                throw new System.InvalidOperationException();
            }
            if(Module1.setStringAt(pPrefs, (int)Name, Data) == false)
            {
                if(Name > ValueCount)
                {
                    throw new System.IndexOutOfRangeException();
                }
                if(((OpenMode & 4096u) == 0u))
                {
                    throw new System.UnauthorizedAccessException("write not permitted.");
                }
                throw new System.OutOfMemoryException();
            }
        }
        public virtual unsafe int get_Int32At([System.Runtime.InteropServices.InAttribute()] uint Name)
        {
            var pPrefs = (DenkiGlobalPreferences*)UnmanagedObject;
            if(pPrefs == null)
            {
                throw new System.InvalidOperationException();
            }
            // The native call reports success as a bool and writes the value through &data, so
            // data is read only after a true result.
            uint data;
            // Int32 and UInt32 read the same native value; only the cast differs.
            if(Module1.getInt32At(pPrefs, (int)Name, &data) == false)
            {
                if(Name >= ValueCount)
                {
                    throw new System.IndexOutOfRangeException();
                }
                throw new System.InvalidOperationException();
            }
            return (int)data;
        }

        public virtual unsafe void set_Int32At([System.Runtime.InteropServices.InAttribute()] uint Name, [System.Runtime.InteropServices.InAttribute()] int Data)
        {
            var pPrefs = (DenkiGlobalPreferences*)UnmanagedObject;
            if(pPrefs == null)
            {
                throw new System.InvalidOperationException();
            }
            // A value of -5 is passed as 4294967291u into the same slot that set_UInt32At writes,
            // so get_UInt32At later returns 4294967291.
            if(Module1.setInt32At(pPrefs, (int)Name, (uint)Data) == false)
            {
                if(Name > ValueCount)
                {
                    throw new System.IndexOutOfRangeException();
                }
                if(((OpenMode & 4096u) == 0u))
                {
                    throw new System.UnauthorizedAccessException("write not permitted.");
                }
                throw new System.OutOfMemoryException();
            }
        }
        /// <summary>
        /// Unsigned read of the slot shared with get_Int32At; its bounds test and failure mapping
        /// match that method.
        /// </summary>
        public virtual unsafe uint get_UInt32At([System.Runtime.InteropServices.InAttribute()] uint Name)
        {
            var pPrefs = (DenkiGlobalPreferences*)UnmanagedObject;
            if(pPrefs == null)
            {
                throw new System.InvalidOperationException();
            }
            uint data;
            if(Module1.getInt32At(pPrefs, (int)Name, &data) == false)
            {
                if(Name >= ValueCount)
                {
                    throw new System.IndexOutOfRangeException();
                }
                throw new System.InvalidOperationException();
            }
            return data;
        }
        /// <summary>
        /// Writes the value unchanged; its failure mapping matches set_Int32At.
        /// </summary>
        public virtual unsafe void set_UInt32At([System.Runtime.InteropServices.InAttribute()] uint Name, [System.Runtime.InteropServices.InAttribute()] uint Data)
        {
            var pPrefs = (DenkiGlobalPreferences*)UnmanagedObject;
            if(pPrefs == null)
            {
                throw new System.InvalidOperationException();
            }
            if(Module1.setInt32At(pPrefs, (int)Name, Data) == false)
            {
                if(Name > ValueCount)
                {
                    throw new System.IndexOutOfRangeException();
                }
                if(((OpenMode & 4096u) == 0u))
                {
                    throw new System.UnauthorizedAccessException("write not permitted.");
                }
                throw new System.OutOfMemoryException();
            }
        }

        //!
        //! Item at position. Hides the inherited Double indexer of the same signature.
        //!
        [System.Runtime.CompilerServices.IndexerName("DoubleAt")]
        public new virtual unsafe double this[[System.Runtime.InteropServices.InAttribute()] uint Name]
        {
            // Reads through getDoubleAt with an out pointer, as get_Int32At does, and shares its
            // bounds and failure mapping. Other .NET languages see this indexer as DoubleAt, so it
            // does not clash with the inherited Double.
            get
            {
                var pPrefs = (DenkiGlobalPreferences*)UnmanagedObject;
                if(pPrefs == null)
                {
                    throw new System.InvalidOperationException();
                }
                double data;
                if(Module1.getDoubleAt(pPrefs, (int)Name, &data) == false)
                {
                    if(Name >= ValueCount)
                    {
                        throw new System.IndexOutOfRangeException();
                    }
                    throw new System.InvalidOperationException();
                }
                return data;
            }
            [param: System.Runtime.InteropServices.InAttribute()]
            set
            {
                // Setting at position ValueCount appends, so the bounds test is strictly greater,
                // as with the other positional setters.
                var pPrefs = (DenkiGlobalPreferences*)UnmanagedObject;
                if(pPrefs == null)
                {
                    throw new System.InvalidOperationException();
                }
                if(Module1.setDoubleAt(pPrefs, (int)Name, value) == false)
                {
                    if(Name > ValueCount)
                    {
                        throw new System.IndexOutOfRangeException();
                    }
                    if(((OpenMode & 4096u) == 0u))
                    {
                        throw new System.UnauthorizedAccessException("write not permitted.");
                    }
                    throw new System.OutOfMemoryException();
                }
            }
        }
    }


    /// <summary>
    /// Concrete GlobalPreferences over one section of a file. The constructor builds a native
    /// DenkiIniSection and stores it in this class's own m_pImp, which UnmanagedObject returns, so
    /// every inherited accessor works on that section. Disposing destroys the native section and
    /// frees its block.
    /// </summary>
    public class IniSection : GlobalPreferences,System.IDisposable
    {
        private System.IntPtr m_pImp;

        /// <summary>
        /// Opens the section of FileName, creating it when missing.
        /// </summary>
        public unsafe IniSection([System.Runtime.InteropServices.InAttribute()] string FileName, [System.Runtime.InteropServices.InAttribute()] string Section)
        {
            DenkiIniSection* pSection;
            // A null block leaves m_pImp zero, which makes every inherited accessor throw
            // InvalidOperationException.
            var pMem = (DenkiIniSection*)Module1.@new(8uL);
            try
            {
                if(pMem != null)
                {
                    pSection = Module1.CreateIniSection(pMem, FileName, Section);
                }
                else
                {
                    pSection = null;
                }
            }
            catch(System.Exception)
            {
                // If the native constructor throws, the block is returned to Module1.delete before
                // the exception propagates.
                Module1.delete(pMem);
                throw;
            }
            m_pImp = (System.IntPtr)pSection;
        }

        /// <summary>
        /// Destroys the section before freeing its block, then clears m_pImp so a second Dispose
        /// does nothing.
        /// </summary>
        private unsafe void __Dispose()
        {
            if((void*)m_pImp != null)
            {
                var pSection = (DenkiIniSection*)m_pImp;
                if(pSection != null)
                {
                    // Release unmanaged resources.
                    Module1.destroyIniSection(pSection);
                    Module1.delete(pSection);
                }
                m_pImp = System.IntPtr.Zero;
            }
        }

        /// <summary>
        /// Same release as __Dispose, without clearing m_pImp.
        /// </summary>
        private unsafe void __FinalDispose()
        {
            if((void*)m_pImp != null)
            {
                var pSection = (DenkiIniSection*)m_pImp;
                if(pSection != null)
                {
                    // Release unmanaged resources.
                    Module1.destroyIniSection(pSection);
                    Module1.delete(pSection);
                }
            }
        }

        //! 
        //! Implement the very IntPtr of this.
        //!
        public override sealed System.IntPtr UnmanagedObject
        {
            // Sealed, because the inherited GlobalPreferences and PortablePreferences code reaches
            // the native section only through this getter.
            get
            {
                return m_pImp;
            }
        }

        //!
        //! IDisposable implementation.
        //!
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if(disposing == true)
            {
                // Dispose managed resources.
                __Dispose();
            }
            else
            {
                __FinalDispose();
            }
        }

        //!
        //! IDisposable::Dispose implementation.
        //!
        public void Dispose()
        {
            // Dispose-management boilerplate code for IDisposable interface.
            Dispose(true);
            // This object will be cleaned up by the Dispose method. Therefore, you should call GC.SupressFinalize to take this object off the finalization queue and prevent finalization code for this object from executing a second time. 
            System.GC.SuppressFinalize(this);
        }
    }


    /// <summary>
    /// Copies the handle and id pairs out of a native process-information structure into two
    /// managed IdAndHandle objects, one for the process and one for its primary thread. The
    /// constructor reads the structure once and keeps no pointer to it.
    /// </summary>
    public class ProcessInformation
    {
        /// <summary>
        /// Process handle and id; its own Dispose closes the handle only when AutoClose has been
        /// set.
        /// </summary>
        public ProcessInformation.IdAndHandle Process;

        /// <summary>
        /// Primary thread handle and id, built from the second handle and the second int of the
        /// structure.
        /// </summary>
        public ProcessInformation.IdAndHandle PrimaryThread;

        public unsafe ProcessInformation(_PROCESS_INFORMATION *pi)
        {
            // The structure holds the process and thread handles, pointer-sized, and then their
            // ids as two ints. Only the low 32 bits of a handle are significant.
            System.IntPtr* h = (System.IntPtr*)pi;
            // Pointer arithmetic on IntPtr* steps by the pointer size, so p starts 16 bytes in on
            // a 64-bit process and 8 bytes in on a 32-bit one.
            int* p = (int*)(h + 2);
            // Casting through long and then int keeps the low 32 bits, so a handle of
            // 0x00000001000001A4 becomes 0x1A4, which is 420.
            Process = new IdAndHandle(p[0], (int)(long)h[0]);
            PrimaryThread = new IdAndHandle(p[1], (int)(long)h[1]);
        }


        /// <summary>
        /// Holds an id and a handle. Dispose closes the handle through Module1.CloseHandle only
        /// when AutoClose is true, and AutoClose starts false as a default field value.
        /// </summary>
        public class IdAndHandle : System.IDisposable
        {
            //! Indicates whether CloseHandle is automatically  called when the object is finalized.
            public bool AutoClose;

            /// <summary>
            /// Fixed at construction; there is no setter.
            /// </summary>
            private int Id_;

            /// <summary>
            /// Widened from the int given to the constructor, and set to zero by an explicit close.
            /// </summary>
            private System.IntPtr Handle_;

            public IdAndHandle(int Id, int Handle)
            {
                Id_ = Id;
                // Widening sign-extends on a 64-bit process, so -1 becomes an IntPtr of -1, not
                // 0xFFFFFFFF.
                Handle_ = (System.IntPtr)Handle;
            }


            private unsafe void __Dispose()
            {
                // The handle is viewed as a pointer only for the null test. A zero handle, or
                // AutoClose false, skips the close.
                var pHandle = (void**)Handle_;
                if(AutoClose == true && pHandle != null)
                {
                    // Zeroing before the close means a second Dispose sees zero and does not close
                    // the same handle twice.
                    Handle_ = System.IntPtr.Zero;
                    Module1.CloseHandle((void*)pHandle);
                }
            }

            /// <summary>
            /// Release path for Dispose(false): closes under the same conditions but leaves Handle_
            /// set.
            /// </summary>
            private unsafe void __FinalDispose()
            {
                var pHandle = (void**)Handle_;
                if(AutoClose == true && pHandle != null)
                {
                    Module1.CloseHandle((void*)pHandle);
                }
            }

            //! The process id from ::GetProcessId.
            public int Id
            {
                get
                {
                    // Returns the id given to the constructor; for PrimaryThread, that is the
                    // second int of the structure.
                    return Id_;
                }
            }

            //! The handle to the thread.
            public System.ValueType Handle
            {
                get
                {
                    // Returns the IntPtr boxed, so callers unbox it with a cast to System.IntPtr.
                    // After an explicit close, it reads as IntPtr.Zero.
                    return Handle_;
                }
            }


            //!
            //! IDisposable implementation.
            //!
            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                if(disposing == true)
                {
                    // Dispose managed resources.
                    __Dispose();
                }
                else
                {
                    __FinalDispose();
                }
            }

            //!
            //! IDisposable::Dispose implementation.
            //!
            public void Dispose()
            {
                // Dispose-management boilerplate code for IDisposable interface.
                Dispose(true);
                // This object will be cleaned up by the Dispose method. Therefore, you should call GC.SupressFinalize to take this object off the finalization queue and prevent finalization code for this object from executing a second time. 
                System.GC.SuppressFinalize(this);
            }
        }
    }


    /// <summary>
    /// Shared null and validity checks for locator wrappers. Each check looks at the native pointer
    /// first, so a wrapper without a native object answers without calling Module1.
    /// </summary>
    public abstract class FileLocator : StaticWrapper
    {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool isNull()
        {
            var pLocator = (DenkiFileLocator*)UnmanagedObject;
            if(pLocator == null)
            {
                // A wrapper without a native object counts as null, so isNull is true both after
                // Dispose and when the native locator reports null.
                return true;
            }
            return Module1.isNULL(pLocator);
        }
        
        public unsafe void setNull()
        {
            var pLocator = (DenkiFileLocator*)UnmanagedObject;
            if(pLocator == null)
            {
                // Unlike the two queries, setNull needs a live object and throws when there is
                // none.
                throw new System.InvalidOperationException();
            }
            Module1.setNULL(pLocator);
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool isValid()
        {
            var pLocator = (DenkiFileLocator*)UnmanagedObject;
            if(pLocator == null)
            {
                // No native object means not valid; the native isValid is asked only otherwise.
                return false;
            }
            return Module1.isValid(pLocator);
        }
    }


    /// <summary>
    /// Owns a native DenkiRawLocator, created empty or copied from another RawLocator, and released
    /// on Dispose by FinalizeRawLocator and then Module1.delete.
    /// </summary>
    public class RawLocator : FileLocator , System.IDisposable
    {
        private System.IntPtr m_pImp;


        //
        // Functions
        //

        /// <summary>
        /// Creates an empty locator.
        /// </summary>
        public unsafe RawLocator()
        {
            DenkiRawLocator* pDefault;
            // Same allocate, construct and free-on-throw sequence as the other wrappers. A null
            // block leaves m_pImp zero, so isNull reports true and isValid false.
            var pMem = (DenkiRawLocator*)Module1.@new(8uL);
            try
            {
                if(pMem != null)
                {
                    pDefault = Module1.DefaultRawLocator(pMem);
                }
                else
                {
                    pDefault = null;
                }
            }
            catch(System.Exception)
            {
                Module1.delete(pMem);
                throw;
            }
            m_pImp = (System.IntPtr)pDefault;
        }

        public unsafe RawLocator([System.Runtime.InteropServices.InAttribute()] RawLocator src)
        {
            // Reads the source's private field directly. A source without a native object yields
            // an empty locator rather than an error. A live source is copied by copyRawLocator
            // into a newly reserved block.
            var pSource = (DenkiRawLocator*)src.m_pImp;
            if(pSource != null)
            {
                DenkiRawLocator* pCopy;
                var pMem = (DenkiRawLocator*)Module1.@new(8uL);
                try
                {
                    if(pMem != null)
                    {
                        pCopy = Module1.copyRawLocator(pMem, pSource);
                    }
                    else
                    {
                        pCopy = null;
                    }
                }
                catch(System.Exception)
                {
                    Module1.delete(pMem);
                    throw;
                }
                m_pImp = (System.IntPtr)pCopy;
            }
            else
            {
                DenkiRawLocator* pDefault;
                var pMem = (DenkiRawLocator*)Module1.@new(8uL);
                try
                {
                    if(pMem != null)
                    {
                        pDefault = Module1.DefaultRawLocator(pMem);
                    }
                    else
                    {
                        pDefault = null;
                    }
                }
                catch(System.Exception)
                {
                    Module1.delete(pMem);
                    throw;
                }
                m_pImp = (System.IntPtr)pDefault;
            }
        }
        
        /// <summary>
        /// Finalizes the native locator before freeing its block, and clears m_pImp so repeated
        /// disposal does nothing.
        /// </summary>
        private unsafe void __Dispose()
        {
            if((void*)m_pImp != null)
            {
                var pLocator = (DenkiRawLocator*)m_pImp;
                if(pLocator != null)
                {
                    // Release unmanaged resources.
                    Module1.FinalizeRawLocator(pLocator);
                    Module1.delete(pLocator);
                }
                m_pImp = System.IntPtr.Zero;
            }
        }

        /// <summary>
        /// Same release as __Dispose, without clearing m_pImp.
        /// </summary>
        private unsafe void __FinalDispose()
        {
            if((void*)m_pImp != null)
            {
                var pLocator = (DenkiRawLocator*)m_pImp;
                if(pLocator != null)
                {
                    // Release unmanaged resources.
                    Module1.FinalizeRawLocator(pLocator);
                    Module1.delete(pLocator);
                }
            }
        }

        //!
        //! Deep copy
        //!
        [System.Runtime.CompilerServices.SpecialName]
        public unsafe RawLocator op_Assign([System.Runtime.InteropServices.InAttribute()] RawLocator src)
        {
            // Both sides need native objects: a zero target gives InvalidOperationException, and a
            // zero source gives ArgumentNullException.
            var pTarget = (DenkiRawLocator*)m_pImp;
            if(pTarget == null)
            {
                throw new System.InvalidOperationException();
            }
            var pSource = (DenkiRawLocator*)src.m_pImp;
            if(pSource == null)
            {
                throw new System.ArgumentNullException("src", "null right value");
            }
            // Both pointers go to the native op_MoveAssign, and each wrapper keeps its own
            // address. Returning this lets assignments be chained.
            Module1.op_MoveAssign(pTarget, pSource);
            return this;
        }

        //!
        //! Get the very IntPtr of this.
        //!
        public override sealed System.IntPtr UnmanagedObject
        {
            get
            {
                return m_pImp;
            }
        }

        //!
        //! IDisposable implementation.
        //!
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if(disposing == true)
            {
                // Dispose managed resources.
                __Dispose();
            }
            else
            {
                __FinalDispose();
            }
        }

        //!
        //! IDisposable::Dispose implementation.
        //!
        public void Dispose()
        {
            // Dispose-management boilerplate code for IDisposable interface.
            Dispose(true);
            // This object will be cleaned up by the Dispose method. Therefore, you should call GC.SupressFinalize to take this object off the finalization queue and prevent finalization code for this object from executing a second time. 
            System.GC.SuppressFinalize(this);
        }

    }


    /// <summary>
    /// Owns a native DenkiEnvLocator created empty. It is queried or nulled only through the
    /// inherited FileLocator members, and Dispose destroys and frees it.
    /// </summary>
    public class EnvLocator : FileLocator,System.IDisposable
    {
        private System.IntPtr m_pImp;

        /// <summary>
        /// Creates an empty environment locator.
        /// </summary>
        public unsafe EnvLocator()
        {
            DenkiEnvLocator* pDefault;
            var pMem = (DenkiEnvLocator*)Module1.@new(8uL);
            try
            {
                if(pMem != null)
                {
                    pDefault = Module1.DefaultEnvLocator(pMem);
                }
                else
                {
                    pDefault = null;
                }
            }
            catch(System.Exception)
            {
                Module1.delete(pMem);
                throw;
            }
            m_pImp = (System.IntPtr)pDefault;
        }

        private unsafe void __Dispose()
        {
            var pLocator = (DenkiEnvLocator*)m_pImp;
            if(pLocator != null)
            {
                // Clearing the field first means a repeated Dispose finds zero and does nothing,
                // even after a throwing destroy call.
                m_pImp = System.IntPtr.Zero;
                // Release unmanaged resources.
                Module1.destroyEnvLocator(pLocator);
                Module1.delete(pLocator);
            }
        }

        private unsafe void __FinalDispose()
        {
            // Same release as __Dispose, leaving m_pImp unchanged.
            var pLocator = (DenkiEnvLocator*)m_pImp;
            if(pLocator != null)
            {
                // Release unmanaged resources.
                Module1.destroyEnvLocator(pLocator);
                Module1.delete(pLocator);
            }
        }

        //!
        //! Implement the very IntPtr of this.
        //!
        public override sealed System.IntPtr UnmanagedObject
        {
            get
            {
                return m_pImp;
            }
        }

        //!
        //! IDisposable implementation.
        //!
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if(disposing == true)
            {
                // Dispose managed resources.
                __Dispose();
            }
            else
            {
                __FinalDispose();
            }
        }

        //!
        //! IDisposable::Dispose implementation.
        //!
        public void Dispose()
        {
            // Dispose-management boilerplate code for IDisposable interface.
            Dispose(true);
            // This object will be cleaned up by the Dispose method. Therefore, you should call GC.SupressFinalize to take this object off the finalization queue and prevent finalization code for this object from executing a second time. 
            System.GC.SuppressFinalize(this);
        }
    }



    /// <summary>
    /// Borrows a pointer to a CAD product held by the host. Instances come only from open or _open,
    /// the properties copy strings out of the native product, and Dispose or close just forgets the
    /// pointer. Because equality compares pointers, two wrappers opened on the same product pointer
    /// are equal even though they are separate objects.
    /// </summary>
    public class TargetProduct : StaticWrapper,System.IDisposable
    {
        private System.IntPtr m_pImp;

        //! 
        //! Special constructor for internal use.
        //!
        private TargetProduct(System.IntPtr pImp)
        {
            // Stores the pointer as given; _open has already turned a null pointer into a null
            // result.
            m_pImp = pImp;
        }

        private void __Dispose()
        {
            // The product is owned by the host; only drop the reference.
            m_pImp = System.IntPtr.Zero;
        }

        /// <summary>
        /// The false path makes no native call, because the wrapper holds no native object of its
        /// own.
        /// </summary>
        private void __FinalDispose()
        {
        }

        //!
        //! Obtain pointer to internally held DLL class; i.e. this refers to same object.
        //!
        public override sealed System.IntPtr UnmanagedObject
        {
            get
            {
                return m_pImp;
            }
        }

        //!
        //! Return the number of CAD products which are currently loaded 
        //! on Denkinshu itself.
        //!
        public static int count()
        {
            // Asks the native side on each call, so the result reflects the products loaded at
            // that moment.
            return Module1.CADProduct_GetCADProductCount();
        }

        //!
        //! Get CAD product with the specified index.
        //!
        //! Index must be greater or equal to zero and less than value in Count property.
        //! 
        //! @return
        //! New target product object or null if the product is not available.
        //!
        public static unsafe TargetProduct open(int nIndex)
        {
            // The index is not range-checked here; it goes to the native lookup as is. A null
            // pointer from that lookup becomes a null return through _open, not an exception.
            return TargetProduct._open((void*)Module1.CADProduct_getCADProduct(nIndex));
        }

        //!
        //! Special factory method for internal use.
        //!
        public static unsafe TargetProduct _open(void* pImp)
        {
            if(pImp == null)
            {
                return null;
            }
            return new TargetProduct((System.IntPtr)pImp);
        }

        //!
        //! Close specified target product.
        //!
        public static void close([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.OutAttribute()] ref TargetProduct Target)
        {
            // Copies the reference, disposes that object and then nulls the caller's variable; a
            // null variable is left alone. Other references to the same wrapper see it disposed,
            // and their property reads throw InvalidOperationException.
            TargetProduct target = Target;
            if(target != null)
            {
                ((System.IDisposable)(target)).Dispose();
                Target = (TargetProduct)(null);
            }
        }

        //!
        //! Implementation
        //!
        public unsafe string Name
        {
            get
            {
                // After Dispose or close, m_pImp is zero and each property here throws
                // InvalidOperationException. Otherwise the native string is copied into a new
                // managed string.
                var pProduct = (DenkiCADProduct*)m_pImp;
                if(pProduct == null)
                {
                    throw new System.InvalidOperationException();
                }
                return new string(Module1.productName(pProduct));
            }
        }
        public unsafe string DisplayVersion
        {
            get
            {
                var pProduct = (DenkiCADProduct*)m_pImp;
                if(pProduct == null)
                {
                    throw new System.InvalidOperationException();
                }
                // Same guard and copy pattern, with the text taken from productVersion.
                return new string(Module1.productVersion(pProduct));
            }
        }
        public unsafe string Description
        {
            get
            {
                var pProduct = (DenkiCADProduct*)m_pImp;
                if(pProduct == null)
                {
                    throw new System.InvalidOperationException();
                }
                return new string(Module1.productDescription(pProduct));
            }
        }
        public unsafe string Location
        {
            get
            {
                var pProduct = (DenkiCADProduct*)m_pImp;
                if(pProduct == null)
                {
                    throw new System.InvalidOperationException();
                }
                // The text here comes from productPath; FileName below uses productFileName.
                return new string(Module1.productPath(pProduct));
            }
        }
        public unsafe string FileName
        {
            get
            {
                var pProduct = (DenkiCADProduct*)m_pImp;
                if(pProduct == null)
                {
                    throw new System.InvalidOperationException();
                }
                return new string(Module1.productFileName(pProduct));
            }
        }
        public unsafe bool AllowUTF16
        {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                var pProduct = (DenkiCADProduct*)m_pImp;
                if(pProduct == null)
                {
                    throw new System.InvalidOperationException();
                }
                // Returns the native flag directly, behind the same zero-pointer guard.
                return Module1.productAllowUTF16(pProduct);
            }
        }
  
        //!
        //! IDisposable.Dispose.
        //!
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // Either flag value affects only this wrapper: true clears the pointer, false does
            // nothing, and the native product is never touched.
            if(disposing == true)
            {
                // Dispose managed resources.
                __Dispose();
            }
            else
            {
                __FinalDispose();
            }
        }

        //!
        //! IDisposable::Dispose
        //!
        public void Dispose()
        {
            // Dispose-management boilerplate code for IDisposable interface.
            Dispose(true);
            // This object will be cleaned up by the Dispose method. Therefore, you should call GC.SuppressFinalize to take this object off the finalization queue and prevent finalization code for this object from executing a second time. 
            System.GC.SuppressFinalize(this);
        }
    }

}
