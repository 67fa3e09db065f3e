/*
 * Wraps native preference stores, file locators, installed-product entries and process handles in
 * managed classes that each hold one unmanaged pointer and pass it to NativeMethods. StaticWrapper
 * gives all of them equality by that pointer; each concrete class fills in UnmanagedObject from
 * its own m_pImp field. LastData and IniSection sit on the preference interfaces:
 * PortablePreferences supplies checked default members, and GlobalPreferences adds positional
 * access that turns a native failure into a specific exception. Owning wrappers free their pointer
 * through Dispose or the finalizer, and once disposed their members throw
 * InvalidOperationException or return a blank result.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ixvidex.Common
{
	/// <summary>
	/// Base for every wrapper here; a subclass only has to expose its native pointer through
	/// UnmanagedObject.
	/// </summary>
	public unsafe abstract class StaticWrapper : System.MarshalByRefObject
	{
		[return : MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			// Equality is by native identity: two wrappers are equal when they hold the same
			// pointer, even if they are different managed objects.
			if (obj == null) return false;
			Type me = System.Type.GetType("Ixvidex.Common.StaticWrapper");
			Type you = obj.GetType();
			// IsSubclassOf is false for the base type itself, so only derived wrappers can match;
			// objects of any other type are never equal.
			if (!you.IsSubclassOf(me)) return false;

			StaticWrapper that = (StaticWrapper)obj;
			IntPtr rs = that.UnmanagedObject;
			// Two wrappers that both hold a zero pointer, for example two disposed ones, compare
			// equal here.
			return this.UnmanagedObject == rs;
		}
		/// <summary>
		/// Hashes the same pointer that Equals compares, so equal wrappers always hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			IntPtr p = this.UnmanagedObject;
			return p.GetHashCode();
		}
		public abstract IntPtr UnmanagedObject { get; }
	}

	/// <summary>
	/// Preference store reached through LastData_Create, either on its own or bound to a Product;
	/// it owns its native object and releases it on Dispose or finalization.
	/// </summary>
	public unsafe class LastData : StaticWrapper, IPreferences, System.IDisposable
	{
		/// <summary>
		/// Zero until a constructor stores the native result, and set back to zero by an explicit
		/// Dispose.
		/// </summary>
		IntPtr m_pImp = IntPtr.Zero;
		public LastData([In] Product prod)
		{
			if (prod == null) throw new ArgumentNullException("prod", "null product");
			// The product's pointer is read once; LastData keeps its own native object created
			// from it, not the Product wrapper.
			DenkiProduct* p = (DenkiProduct*)prod.UnmanagedObject;
			// A disposed product has a zero handle and is refused the same way.
			if (p == null) throw new ArgumentNullException("prod", "null product");
			m_pImp = (IntPtr)NativeMethods.LastData_Create(p);
		}
		/// <summary>
		/// Last data not tied to any product.
		/// </summary>
		public LastData()
		{
			// The native result is stored as is, with no check for a zero pointer.
			m_pImp = (IntPtr)NativeMethods.LastData_Create();
		}
		/// <summary>
		/// Gets or replaces the profile of the native last-data object; both accessors require a
		/// live handle.
		/// </summary>
		public TargetProfile Profile
		{
			get
			{
				DenkiLastData* ld = (DenkiLastData*)m_pImp;
				if (ld == null) throw new InvalidOperationException();
				DenkiProfile* f = NativeMethods.LastData_GetProfile(ld);
				// No last environment means no profile, which is an error rather than null.
				if (f == null) throw new InvalidOperationException();
				// Each read builds a fresh TargetProfile over the pointer the native call
				// returned.
				return new TargetProfile((void*)f);
			}
			[param : In]
			set
			{
				DenkiLastData* ld = (DenkiLastData*)m_pImp;
				if (ld == null) throw new InvalidOperationException();
				DenkiProfile* p = (DenkiProfile*)value.UnmanagedObject;
				// A false return from the native setter is reported as an ArgumentException naming
				// Profile.
				if (!NativeMethods.LastData_SetProfile(ld, p))
					throw new ArgumentException("profile key not accessible", "Profile");
			}
		}

		#region abstract MarshalByRefObject methods

		/// <summary>
		/// Explicit-dispose path: removes the native object, then zeroes the handle so a later
		/// Dispose or member call sees it as released.
		/// </summary>
		private void Release()
		{
			if ((void*)m_pImp != null)
			{
				DenkiLastData* ld = (DenkiLastData*)m_pImp;
				if (ld != null)
					NativeMethods.Preferences_MemberTable_Remove(ld, 1);
				m_pImp = IntPtr.Zero;
			}
		}
		/// <summary>
		/// Finalizer path: removes the native object but leaves the field alone, since the object
		/// is being collected.
		/// </summary>
		private void AutoDispose()
		{
			if ((void*)m_pImp != null)
			{
				DenkiLastData* ld = (DenkiLastData*)m_pImp;
				if (ld != null)
					NativeMethods.Preferences_MemberTable_Remove(ld, 1);
			}
		}
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
			if (bDisposing)
				Release();
			else
				AutoDispose();
		}
		/// <summary>
		/// Dispose(true) followed by SuppressFinalize keeps the finalizer from running AutoDispose
		/// on a pointer Release already removed.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
		~LastData()
		{
			Dispose(false);
		}
		#endregion
		/// <summary>
		/// Sealed so every caller of Equals, GetHashCode and the preference members sees this
		/// class's own handle.
		/// </summary>
		public sealed override IntPtr UnmanagedObject { get { return m_pImp; } }

		#region IPreferences メンバ

		/// <summary>
		/// Each setting has an overload keyed by a numeric id and one keyed by a string name; both
		/// forward the same handle to NativeMethods.
		/// </summary>
		[SpecialName]
		public virtual void set_Int32([In] UInt32 Name, [In] Int32 Data)
		{
			DenkiPreferences* ld = (DenkiPreferences*)m_pImp;
			// Signed values go into the unsigned store bit for bit: -1 is written as 4294967295,
			// and get_Int32 turns it back into -1.
			NativeMethods.Preferences_SetUInt32(ld, Name, (uint)Data);
		}
		[SpecialName]
		public virtual void set_Int32([In] string Name, [In] Int32 Data)
		{
			DenkiPreferences* ld = (DenkiPreferences*)m_pImp;
			NativeMethods.Preferences_SetUInt32(ld, Name, (uint)Data);
		}

		[SpecialName]
		public virtual void set_UInt32([In] UInt32 Name, [In] UInt32 Data)
		{
			DenkiPreferences* ld = (DenkiPreferences*)m_pImp;
			NativeMethods.Preferences_SetUInt32(ld, Name, Data);
		}
		[SpecialName]
		public virtual void set_UInt32([In] string Name, [In] UInt32 Data)
		{
			DenkiPreferences* ld = (DenkiPreferences*)m_pImp;
			NativeMethods.Preferences_SetUInt32(ld, Name, Data);
		}

		/// <summary>
		/// Unlike Profile, the preference members pass m_pImp straight to the native calls without
		/// first checking it for zero.
		/// </summary>
		public virtual string Key
		{
			get
			{
				DenkiPreferences* ld = (DenkiPreferences*)m_pImp;
				// Key names the section the values are kept in.
				return new string(NativeMethods.Preferences_GetKey(ld));
			}
			[param : In]
			set
			{
				DenkiPreferences* ld = (DenkiPreferences*)m_pImp;
				NativeMethods.Preferences_SetKey(ld, value);
			}
		}

		[SpecialName]
		public virtual string get_String([In] UInt32 Name)
		{
			DenkiPreferences* ld = (DenkiPreferences*)m_pImp;
			// A value never set reads as an empty string.
			return new string(NativeMethods.Preferences_GetString(ld, Name));
		}
		[SpecialName]
		public virtual string get_String([In] string Name)
		{
			DenkiPreferences* ld = (DenkiPreferences*)m_pImp;
			return new string(NativeMethods.Preferences_GetString(ld, Name));
		}

		[SpecialName]
		public virtual void set_String([In] UInt32 Name, [In] string Data)
		{
			DenkiPreferences* ld = (DenkiPreferences*)m_pImp;
			NativeMethods.Preferences_SetString(ld, Name, Data);
		}
		[SpecialName]
		public virtual void set_String([In] string Name, [In] string Data)
		{
			DenkiPreferences* ld = (DenkiPreferences*)m_pImp;
			NativeMethods.Preferences_SetString(ld, Name, Data);
		}

		[SpecialName]
		public virtual Int32 get_Int32([In] UInt32 Name)
		{
			DenkiPreferences* ld = (DenkiPreferences*)m_pImp;
			// Int32 and UInt32 share one store; the cast gives the stored bits back as signed.
			return (int)NativeMethods.Preferences_GetUInt32(ld, Name);
		}
		[SpecialName]
		public virtual Int32 get_Int32([In] string Name)
		{
			DenkiPreferences* ld = (DenkiPreferences*)m_pImp;
			return (int)NativeMethods.Preferences_GetUInt32(ld, Name);
		}

		[SpecialName]
		public virtual UInt32 get_UInt32([In] UInt32 Name)
		{
			DenkiPreferences* ld = (DenkiPreferences*)m_pImp;
			return NativeMethods.Preferences_GetUInt32(ld, Name);
		}
		[SpecialName]
		public virtual UInt32 get_UInt32([In] string Name)
		{
			DenkiPreferences* ld = (DenkiPreferences*)m_pImp;
			return NativeMethods.Preferences_GetUInt32(ld, Name);
		}

		/// <summary>
		/// IndexerName makes this indexer, and the string-keyed one below it, appear under the name
		/// Double to other languages.
		/// </summary>
		[IndexerName("Double")]
		public virtual double this[[In] UInt32 Name]
		{
			get
			{
				DenkiPreferences* ld = (DenkiPreferences*)m_pImp;
				return NativeMethods.Preferences_GetDouble(ld, Name);
			}
			[param : In]
			set
			{
				DenkiPreferences* ld = (DenkiPreferences*)m_pImp;
				NativeMethods.Preferences_SetDouble(ld, Name, value);
			}
		}

		[IndexerName("Double")]
		public virtual double this[[In] string Name]
		{
			get
			{
				DenkiPreferences* ld = (DenkiPreferences*)m_pImp;
				return NativeMethods.Preferences_GetDouble(ld, Name);
			}
			[param : In]
			set
			{
				DenkiPreferences* ld = (DenkiPreferences*)m_pImp;
				NativeMethods.Preferences_SetDouble(ld, Name, value);
			}
		}
		#endregion
	};

	/// <summary>
	/// Base implementation of the buffered-preferences interface: each member first requires a
	/// nonzero UnmanagedObject and throws InvalidOperationException otherwise.
	/// </summary>
	public unsafe abstract class PortablePreferences : StaticWrapper, IBufferedPreferences
	{
		#region IBufferedPreferences メンバ

		public virtual string Key
		{
			get
			{
				// The handle check runs even though the value is not used, so a disposed wrapper
				// fails rather than returning a default.
				DenkiPreferences* pImp = (DenkiPreferences*)UnmanagedObject;
				if (pImp == null) throw new InvalidOperationException();

				// Defaults only; subclasses override them to do real work.
				return string.Empty;
			}
			[param : In]
			set
			{
				DenkiPreferences* pImp = (DenkiPreferences*)UnmanagedObject;
				if (pImp == null) throw new InvalidOperationException();

			}
		}

		[SpecialName]
		public virtual string get_String([In] UInt32 Name)
		{
			DenkiPreferences* pImp = (DenkiPreferences*)UnmanagedObject;
			if (pImp == null) throw new InvalidOperationException();

			return "";
		}
		[SpecialName]
		public virtual string get_String([In] string Name)
		{
			DenkiPreferences* pImp = (DenkiPreferences*)UnmanagedObject;
			if (pImp == null) throw new InvalidOperationException();

			return "";
		}

		[SpecialName]
		public virtual void set_String([In] UInt32 Name, [In] string Data)
		{
			DenkiPreferences* pImp = (DenkiPreferences*)UnmanagedObject;
			if (pImp == null) throw new InvalidOperationException();
		}
		[SpecialName]
		public virtual void set_String([In] string Name, [In] string Data)
		{
			DenkiPreferences* pImp = (DenkiPreferences*)UnmanagedObject;
			if (pImp == null) throw new InvalidOperationException();

		}

		[SpecialName]
		public virtual int get_Int32([In] UInt32 Name)
		{
			DenkiPreferences* pImp = (DenkiPreferences*)UnmanagedObject;
			if (pImp == null) throw new InvalidOperationException();

			return 0;
		}
		[SpecialName]
		public virtual int get_Int32([In] string Name)
		{
			DenkiPreferences* pImp = (DenkiPreferences*)UnmanagedObject;
			if (pImp == null) throw new InvalidOperationException();

			return 0;
		}

		[SpecialName]
		public virtual void set_Int32([In] UInt32 Name, [In] int Data)
		{
			DenkiPreferences* pImp = (DenkiPreferences*)UnmanagedObject;
			if (pImp == null) throw new InvalidOperationException();
		}
		[SpecialName]
		public virtual void set_Int32([In] string Name, [In] int Data)
		{
			DenkiPreferences* pImp = (DenkiPreferences*)UnmanagedObject;
			if (pImp == null) throw new InvalidOperationException();

		}

		[SpecialName]
		public virtual UInt32 get_UInt32([In] UInt32 Name)
		{
			DenkiPreferences* pImp = (DenkiPreferences*)UnmanagedObject;
			if (pImp == null) throw new InvalidOperationException();

			return 0;
		}
		[SpecialName]
		public virtual UInt32 get_UInt32([In] string Name)
		{
			DenkiPreferences* pImp = (DenkiPreferences*)UnmanagedObject;
			if (pImp == null) throw new InvalidOperationException();

			return 0;
		}

		[SpecialName]
		public virtual void set_UInt32([In] UInt32 Name, [In] UInt32 Data)
		{
			DenkiPreferences* pImp = (DenkiPreferences*)UnmanagedObject;
			if (pImp == null) throw new InvalidOperationException();

		}
		[SpecialName]
		public virtual void set_UInt32([In] string Name, [In] UInt32 Data)
		{
			DenkiPreferences* pImp = (DenkiPreferences*)UnmanagedObject;
			if (pImp == null) throw new InvalidOperationException();

		}

		[IndexerName("Double")]
		public virtual double this[[In] UInt32 Name]
		{
			get
			{
				DenkiPreferences* pImp = (DenkiPreferences*)UnmanagedObject;
				if (pImp == null) throw new InvalidOperationException();

				return 0.0;
			}
			[param : In]
			set
			{
				DenkiPreferences* pImp = (DenkiPreferences*)UnmanagedObject;
				if (pImp == null) throw new InvalidOperationException();

			}
		}

		[IndexerName("Double")]
		public virtual double this[[In] string Name]
		{
			get
			{
				DenkiPreferences* pImp = (DenkiPreferences*)UnmanagedObject;
				if (pImp == null) throw new InvalidOperationException();

				return 0.0;
			}
			[param : In]
			set
			{
				DenkiPreferences* pImp = (DenkiPreferences*)UnmanagedObject;
				if (pImp == null) throw new InvalidOperationException();

			}
		}

		#endregion
		#region IBufferedPreferences メンバ

		/// <summary>
		/// Reports success without saving anything unless a subclass overrides it.
		/// </summary>
		[return : MarshalAs(UnmanagedType.U1)]
		public virtual bool savePreferences()
		{
			DenkiPreferences* pImp = (DenkiPreferences*)UnmanagedObject;
			if (pImp == null) throw new InvalidOperationException();

			return true;
		}

		public virtual void closePreferences()
		{
			DenkiPreferences* pImp = (DenkiPreferences*)UnmanagedObject;
			if (pImp == null) throw new InvalidOperationException();

		}

		public virtual void clearPreferences()
		{
			DenkiPreferences* pImp = (DenkiPreferences*)UnmanagedObject;
			if (pImp == null) throw new InvalidOperationException();

		}

		#endregion
		#region IPreferences メンバ

		/// <summary>
		/// Feature and OpenMode return 0 here; GlobalPreferences tests bits of OpenMode to choose
		/// between its exceptions.
		/// </summary>
		public virtual uint Feature
		{
			get
			{
				uint feature;
				DenkiPreferences* pImp = (DenkiPreferences*)UnmanagedObject;
				if (pImp == null) throw new InvalidOperationException();

				feature = 0;
				return feature;
			}
		}

		public virtual uint OpenMode
		{
			get
			{
				uint mode;
				DenkiPreferences* pImp = (DenkiPreferences*)UnmanagedObject;
				if (pImp == null) throw new InvalidOperationException();

				mode = 0;
				return mode;
			}
		}
		#endregion
	}

	/// <summary>
	/// Adds positional access: entries are read and written by index from 0 to ValueCount - 1, with
	/// index ValueCount appending. Every accessor gets a bool or null result from the native call
	/// and only asks ValueCount after a failure, to choose which exception to throw.
	/// </summary>
	public unsafe abstract class GlobalPreferences : PortablePreferences, IVectoredPreferences
	{
		#region IVectoredPreferences メンバ

		/// <summary>
		/// A negative native count marks a failed read; with the inherited OpenMode, which is 0,
		/// bit 0x10 is always clear and the failure is always an UnauthorizedAccessException.
		/// </summary>
		public virtual uint ValueCount
		{
			get
			{
				int c;
				uint count = 0;
				DenkiGlobalPreferences* pImp = (DenkiGlobalPreferences*)UnmanagedObject;
				if (pImp == null) throw new InvalidOperationException();

				count = 0;
				c = NativeMethods.GlobalPreferences_GetValueCount(pImp);
				if (c < 0)
				{
					if ((this.OpenMode & 0x10u) == 0)
						throw new UnauthorizedAccessException("read not permitted.");
					else
						throw new InvalidOperationException();
				}

				// Only reached with c of zero or more, so the cast to uint keeps the value
				// unchanged.
				count = (uint)c;
				return count;
			}
		}

		/// <summary>
		/// Reading index 3 when ValueCount is 3 fails natively and is reported as
		/// IndexOutOfRangeException; a failure at index 1 becomes InvalidOperationException.
		/// </summary>
		[SpecialName]
		public virtual string get_NameAt([In] UInt32 Index)
		{
			DenkiGlobalPreferences* pImp = (DenkiGlobalPreferences*)UnmanagedObject;
			if (pImp == null) throw new InvalidOperationException();

			// The index is cast to int for the native call, so 2147483648 is passed as
			// -2147483648; if that fails, the range test on the uint value reports it as out of
			// range.
			char* ps = NativeMethods.GlobalPreferences_GetNameAt(pImp, (int)Index);
			// A null name means the read failed.
			if (ps == null)
			{
				// Past the last entry is out of range; any other failure is an invalid state.
				if (Index >= ValueCount) throw new IndexOutOfRangeException();
				// ValueCount is itself evaluated on this error path, so if it also fails, its
				// exception comes out instead of either one here.
				throw new InvalidOperationException();
			}
			return new string(ps);
		}
		[SpecialName]
		public virtual void set_NameAt([In] UInt32 Index, [In] string Name)
		{
			DenkiGlobalPreferences* pImp = (DenkiGlobalPreferences*)UnmanagedObject;
			if (pImp == null) throw new InvalidOperationException();

			// Index ValueCount appends a new entry; the failure checks are those of set_Int32At.
			if (!NativeMethods.GlobalPreferences_SetNameAt(pImp, (int)Index, Name))
			{
				// Only an index beyond ValueCount counts as out of range: with ValueCount 3, a
				// failed write at 4 throws IndexOutOfRangeException, while a failed write at 3
				// goes on to the OpenMode test.
				if (Index > ValueCount) throw new IndexOutOfRangeException();
				// Bit 0x1000 of OpenMode picks the exception: clear gives
				// UnauthorizedAccessException, set gives OutOfMemoryException. With the inherited
				// OpenMode of 0 it is always the former.
				if ((this.OpenMode & 0x1000u) == 0)
					throw new UnauthorizedAccessException("write not permitted.");
				else
					throw new OutOfMemoryException();
			}
		}

		/// <summary>
		/// Here the parameter named Name is a position, handled exactly as the Index of get_NameAt.
		/// </summary>
		[SpecialName]
		public virtual string get_StringAt([In] UInt32 Name)
		{
			DenkiGlobalPreferences* pImp = (DenkiGlobalPreferences*)UnmanagedObject;
			if (pImp == null) throw new InvalidOperationException();

			char* ps = NativeMethods.GlobalPreferences_GetStringAt(pImp, (int)Name);
			if (ps == null)
			{
				if (Name >= ValueCount) throw new IndexOutOfRangeException();
				throw new InvalidOperationException();
			}
			return new string(ps);
		}
		[SpecialName]
		public virtual void set_StringAt([In] UInt32 Name, [In] string Data)
		{
			DenkiGlobalPreferences* pImp = (DenkiGlobalPreferences*)UnmanagedObject;
			if (pImp == null) throw new InvalidOperationException();

			if (!NativeMethods.GlobalPreferences_SetStringAt(pImp, (int)Name, Data))
			{
				if (Name > ValueCount) throw new IndexOutOfRangeException();
				if ((this.OpenMode & 0x1000u) == 0)
					throw new UnauthorizedAccessException("write not permitted.");
				else
					throw new OutOfMemoryException();
			}
		}

		/// <summary>
		/// Returns the stored bits as signed, so a stored 4294967295 comes back as -1.
		/// </summary>
		[SpecialName]
		public virtual Int32 get_Int32At([In] UInt32 Name)
		{
			DenkiGlobalPreferences* pImp = (DenkiGlobalPreferences*)UnmanagedObject;
			if (pImp == null) throw new InvalidOperationException();

			uint data;
			// One UInt32 store serves both; the cast gives the bits back as signed.
			if (!NativeMethods.GlobalPreferences_GetUInt32At(pImp, (int)Name, &data))
			{
				if (Name >= ValueCount) throw new IndexOutOfRangeException();
				throw new InvalidOperationException();
			}
			return (int)data;
		}

		/// <summary>
		/// Writes through the same UInt32 entry point as set_UInt32At, after a bitwise cast of Data
		/// to uint.
		/// </summary>
		[SpecialName]
		public virtual void set_Int32At([In] UInt32 Name, [In] Int32 Data)
		{
			DenkiGlobalPreferences* pImp = (DenkiGlobalPreferences*)UnmanagedObject;
			if (pImp == null) throw new InvalidOperationException();

			if (!NativeMethods.GlobalPreferences_SetUInt32At(pImp, (int)Name, (uint)Data))
			{
				if (Name > ValueCount) throw new IndexOutOfRangeException();
				if ((this.OpenMode & 0x1000u) == 0)
					throw new UnauthorizedAccessException("write not permitted.");
				else
					throw new OutOfMemoryException();
			}
		}
		[SpecialName]
		public virtual void set_UInt32At([In] UInt32 Name, [In] UInt32 Data)
		{
			DenkiGlobalPreferences* pImp = (DenkiGlobalPreferences*)UnmanagedObject;
			if (pImp == null) throw new InvalidOperationException();

			if (!NativeMethods.GlobalPreferences_SetUInt32At(pImp, (int)Name, Data))
			{
				if (Name > ValueCount) throw new IndexOutOfRangeException();
				if ((this.OpenMode & 0x1000u) == 0)
					throw new UnauthorizedAccessException("write not permitted.");
				else
					throw new OutOfMemoryException();
			}
		}
		/// <summary>
		/// Failures are decided the same way as in get_Int32At; only the result type differs.
		/// </summary>
		[SpecialName]
		public virtual UInt32 get_UInt32At([In] UInt32 Name)
		{
			DenkiGlobalPreferences* pImp = (DenkiGlobalPreferences*)UnmanagedObject;
			if (pImp == null) throw new InvalidOperationException();

			uint data;
			if (!NativeMethods.GlobalPreferences_GetUInt32At(pImp, (int)Name, &data))
			{
				if (Name >= ValueCount) throw new IndexOutOfRangeException();
				throw new InvalidOperationException();
			}
			return data;
		}

		/// <summary>
		/// Hides the inherited Double[uint]: here the uint is a position, not a value id.
		/// </summary>
		[IndexerName("DoubleAt")]
		public new virtual double this[[In] UInt32 Name]
		{
			// Reads and writes follow the same failure rules as the string and integer accessors:
			// read failures at Name >= ValueCount and write failures at Name > ValueCount are out
			// of range.
			get
			{
				DenkiGlobalPreferences* pImp = (DenkiGlobalPreferences*)UnmanagedObject;
				if (pImp == null) throw new InvalidOperationException();

				double data;
				if (!NativeMethods.GlobalPreferences_GetDoubleAt(pImp, (int)Name, &data))
				{
					if (Name >= ValueCount) throw new IndexOutOfRangeException();
					throw new InvalidOperationException();
				}
				return data;
			}
			[param : In]
			set
			{
				DenkiGlobalPreferences* pImp = (DenkiGlobalPreferences*)UnmanagedObject;
				if (pImp == null) throw new InvalidOperationException();

				if (!NativeMethods.GlobalPreferences_SetDoubleAt(pImp, (int)Name, value))
				{
					if (Name > ValueCount) throw new IndexOutOfRangeException();
					if ((this.OpenMode & 0x1000u) == 0)
						throw new UnauthorizedAccessException("write not permitted.");
					else
						throw new OutOfMemoryException();
				}
			}
		}

		#endregion
	}

	/// <summary>
	/// Preference store over one section of an ini file, with positional access from
	/// GlobalPreferences; it overrides none of the defaults of PortablePreferences, so Key and the
	/// keyed accessors keep that base behaviour.
	/// </summary>
	public unsafe class IniSection : GlobalPreferences, System.IDisposable
	{
		IntPtr m_pImp = IntPtr.Zero;
		/// <summary>
		/// Opens the section of the ini file, creating it when missing.
		/// </summary>
		public IniSection([In] string FileName, [In] string Section)
		{
			// FileName and Section are handed to the native call as given, and its result is
			// stored without a check for zero.
			m_pImp = (IntPtr)NativeMethods.IniSection_Create(FileName, Section);
		}

		#region abstract MarshalByRefObject methods

		/// <summary>
		/// Same release pattern as LastData: explicit Dispose removes the native object and zeroes
		/// the handle, while the finalizer removes it without clearing the field.
		/// </summary>
		private void Release()
		{
			if ((void*)m_pImp != null)
			{
				DenkiIniSection* pImp = (DenkiIniSection*)m_pImp;
				if (pImp != null)
					NativeMethods.Preferences_MemberTable_Remove(pImp, 1);
				m_pImp = IntPtr.Zero;
			}
		}
		private void AutoDispose()
		{
			if ((void*)m_pImp != null)
			{
				DenkiIniSection* pImp = (DenkiIniSection*)m_pImp;
				if (pImp != null)
					NativeMethods.Preferences_MemberTable_Remove(pImp, 1);
			}
		}
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
			if (bDisposing)
				Release();
			else
				AutoDispose();
		}
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
		~IniSection()
		{
			Dispose(false);
		}
		#endregion
		public sealed override IntPtr UnmanagedObject { get { return m_pImp; } }
	}

	public partial class ProcessInformation
	{
		/// <summary>
		/// Copies ids and handles out of a native process-information structure into two
		/// IdAndHandle objects; later changes to the structure do not reach them.
		/// </summary>
		public unsafe ProcessInformation(_PROCESS_INFORMATION *pi)
		{
			// The structure holds the process and thread handles, pointer-sized, and then their
			// ids as two ints. Only the low 32 bits of a handle are significant.
			IntPtr* h = (IntPtr*)pi;
			// h + 2 skips the two handles: 16 bytes in a 64-bit process, 8 bytes in a 32-bit one.
			int* p = (int*)(h + 2);
			// Process gets the first id with the first handle, and PrimaryThread gets the second
			// id with the second handle.
			Process = new IdAndHandle(p[0], (int)(long)h[0]);
			PrimaryThread = new IdAndHandle(p[1], (int)(long)h[1]);
		}
		public partial class IdAndHandle : System.IDisposable
		{
			/// <summary>
			/// Closing is opt-in: with AutoClose left false, neither Dispose nor the finalizer
			/// closes the handle.
			/// </summary>
			public bool AutoClose = false;
			int		Id_ = 0;
			IntPtr	Handle_ = IntPtr.Zero;
			public IdAndHandle(int Id, int Handle)
			{
				Id_ = Id;
				// The int handle is widened back to IntPtr; only the low 32 bits kept by the
				// constructor above remain.
				Handle_ = (IntPtr)Handle;
			}

			public int Id{ get { return Id_;} }
			/// <summary>
			/// Returns the IntPtr boxed as ValueType, so callers must unbox it to use it as a
			/// handle.
			/// </summary>
			public ValueType Handle{ get { return Handle_;} }
			/// <summary>
			/// Zeroes Handle_ before closing, so a second Dispose finds a zero handle and closes
			/// nothing.
			/// </summary>
			unsafe private void Release()
			{
				void ** h = (void**)Handle_;
				if (AutoClose && h!=null)
				{
					Handle_ = IntPtr.Zero;
					NativeMethods.CloseHandle((void*)h);
				}
			}
			/// <summary>
			/// Finalizer path: closes the handle without clearing the field.
			/// </summary>
			unsafe private void AutoDispose()
			{
				void ** h = (void**)Handle_;
				if (AutoClose && h!=null)
				{
					NativeMethods.CloseHandle((void*)h);
				}
			}
			protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
			{
				if (bDisposing)
					Release();
				else
					AutoDispose();
			}
			public void Dispose()
			{
				Dispose(true);
				System.GC.SuppressFinalize(this);
			}
			~IdAndHandle()
			{
				Dispose(false);
			}
		}
		/// <summary>
		/// Filled only by the constructor above; they stay null otherwise.
		/// </summary>
		public IdAndHandle	Process = null;
		public IdAndHandle	PrimaryThread = null;
	};

	/// <summary>
	/// Base for locators: treats a zero native pointer as blank and not valid, and sends everything
	/// else to the platform checks.
	/// </summary>
	public unsafe abstract class FileLocator : StaticWrapper
	{
		[return : MarshalAs(UnmanagedType.U1)]
		public bool isNull(){ 
			 DenkiFileLocator *pFL = (DenkiFileLocator*)UnmanagedObject;
			bool bBlank = (pFL == null);
			if (bBlank == false)
				bBlank = NativeMethods.FileLocator_IsBlank_platform(pFL);
			return bBlank;
		}
		/// <summary>
		/// Unlike isNull and isValid, resetting requires a live native object and throws otherwise.
		/// </summary>
		public void setNull(){
			DenkiFileLocator *pFL = (DenkiFileLocator*)UnmanagedObject;
			if (pFL == null) throw new InvalidOperationException();
			NativeMethods.FileLocator_Reset(pFL);
		}
		[return : MarshalAs(UnmanagedType.U1)]
		public bool isValid() {
			DenkiFileLocator *pFL = (DenkiFileLocator*)UnmanagedObject;
			if (pFL == null) return false;
			return NativeMethods.FileLocator_IsValid_platform(pFL);
		}
	}

	/// <summary>
	/// Locator that owns a natively created object, frees it through Platform_Heap_Free and can
	/// copy another RawLocator's contents.
	/// </summary>
	public unsafe class RawLocator : FileLocator, System.IDisposable
	{
		IntPtr m_pImp = IntPtr.Zero;
		public RawLocator()
		{
			m_pImp = (IntPtr)NativeMethods.RawLocator_Create();
		}
		#region abstract MarshalByRefObject methods

		/// <summary>
		/// Explicit release frees the native object and zeroes the handle; AutoDispose frees it on
		/// finalization without clearing the field.
		/// </summary>
		private void Release()
		{
			if ((void*)m_pImp != null)
			{
				DenkiRawLocator* pImp = (DenkiRawLocator*)m_pImp;
				if (pImp != null)
					NativeMethods.Platform_Heap_Free(pImp, 1);
				m_pImp = IntPtr.Zero;
			}
		}
		private void AutoDispose()
		{
			if ((void*)m_pImp != null)
			{
				DenkiRawLocator* pImp = (DenkiRawLocator*)m_pImp;
				if (pImp != null)
					NativeMethods.Platform_Heap_Free(pImp, 1);
			}
		}
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
			if (bDisposing)
				Release();
			else
				AutoDispose();
		}
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
		~RawLocator()
		{
			Dispose(false);
		}
		#endregion
		public sealed override IntPtr UnmanagedObject { get { return m_pImp; } }

		/// <summary>
		/// Copies src's native contents into this object's existing native object; neither wrapper
		/// changes which pointer it holds.
		/// </summary>
		[SpecialName]
		public RawLocator op_Assign([In] RawLocator src)
		{
			DenkiRawLocator *dst;
			DenkiRawLocator *src_;

			dst = (DenkiRawLocator*)m_pImp;
			if (dst == null) throw new InvalidOperationException();

			// A disposed source has a zero handle and is refused like a null argument.
			src_ = (DenkiRawLocator*)src.m_pImp;
			if (src_ == null) throw new ArgumentNullException("src", "null right value");
			NativeMethods.RawLocator_Copy_platform(dst, src_);

			// Returning this lets assignments be chained.
			return this;
		}
	}

	/// <summary>
	/// Locator built by EnvLocator_Create; it owns that object and frees it the same way RawLocator
	/// does.
	/// </summary>
	public unsafe class EnvLocator : FileLocator, System.IDisposable
	{
		IntPtr m_pImp = IntPtr.Zero;
		public EnvLocator()
		{
			m_pImp = (IntPtr)NativeMethods.EnvLocator_Create();
		}
		#region abstract MarshalByRefObject methods

		private void Release()
		{
			DenkiEnvLocator* pEL = (DenkiEnvLocator*)m_pImp;
			if (pEL != null)
			{
				// The handle is cleared before the free, so a repeated Dispose finds zero and
				// frees nothing.
				m_pImp = IntPtr.Zero;
				{
					if (pEL != null)
						NativeMethods.Platform_Heap_Free(pEL, 1);
				}
			}
		}
		private void AutoDispose()
		{
			DenkiEnvLocator* pEL = (DenkiEnvLocator*)m_pImp;
			if (pEL != null)
			{
				{
					if (pEL != null)
						NativeMethods.Platform_Heap_Free(pEL, 1);
				}
			}
		}
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
			if (bDisposing)
				Release();
			else
				AutoDispose();
		}
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
		~EnvLocator()
		{
			Dispose(false);
		}
		#endregion
		public sealed override IntPtr UnmanagedObject { get { return m_pImp; } }
	}

	/// <summary>
	/// Read-only view of one entry in the native installed-product set; instances come only from
	/// open or _open, since the constructor is private.
	/// </summary>
	public unsafe class TargetProduct : StaticWrapper, System.IDisposable
	{
		IntPtr m_pImp;
		TargetProduct(IntPtr Imp) { m_pImp = Imp; }
		#region abstract MarshalByRefObject methods

		/// <summary>
		/// Disposing only drops the pointer; no native call frees the product, and afterwards every
		/// property throws InvalidOperationException.
		/// </summary>
		private void Release()
		{
			m_pImp = IntPtr.Zero;
		}
		private void AutoDispose()
		{
		}
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
			if (bDisposing)
				Release();
			else
				AutoDispose();
		}
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
		~TargetProduct()
		{
			Dispose(false);
		}
		#endregion

		public sealed override IntPtr UnmanagedObject { get { return m_pImp; } }

		/// <summary>
		/// The count is taken straight from the native set, so valid indices for open are
		/// presumably 0 to count() - 1; the bounds are not checked here.
		/// </summary>
		public static int count()
		{
			int numberOf = NativeMethods.CAD_InstalledProductSet_GetCount();
			return numberOf;
		}

		/// <summary>
		/// Whatever the native lookup returns goes to _open, so a null product pointer yields null
		/// rather than an exception.
		/// </summary>
		public static TargetProduct open(int nIndex)
		{
			TargetProduct p;
			DenkiCADProduct *pImp = NativeMethods.CAD_InstalledProductSet_GetProduct(nIndex);
			p = _open(pImp);
			return p;
		}
		/// <summary>
		/// Wraps any non-null pointer without checking its type; the new wrapper holds that pointer
		/// and calls no native code on it when disposed.
		/// </summary>
		public static TargetProduct _open(void *pImp)
		{
			TargetProduct p;
			if (pImp==null) p = null;
			else p = new TargetProduct((IntPtr)pImp);
			return p;
		}
		/// <summary>
		/// Disposes the product and sets the caller's variable to null in one call; a null variable
		/// is left unchanged.
		/// </summary>
		static public void close([In][Out]ref TargetProduct Target)
		{
			if (Target!=null)
			{
				IDisposable p = Target;
				if (p!=null) p.Dispose();
				Target = null;
			}
		}

		/// <summary>
		/// Each read asks the native product again; a null name pointer becomes an empty string,
		/// since new string(char*) returns String.Empty for a null pointer.
		/// </summary>
		public string Name{ 
			get
			{
				DenkiCADProduct *p = (DenkiCADProduct*)m_pImp;
				if (p == null) throw new InvalidOperationException();
				char *ps = NativeMethods.CAD_Product_GetName(p);
				string name = new string(ps);
				return name;
			}
		}
		public string DisplayVersion{ 
			get
			{
				DenkiCADProduct *p = (DenkiCADProduct*)m_pImp;
				if (p == null) throw new InvalidOperationException();
				char *ps = NativeMethods.CAD_Product_GetDisplayVersion(p);
				string version = new string(ps);
				return version;
			}
		}
		public string Description{ 
			get
			{
				DenkiCADProduct *p = (DenkiCADProduct*)m_pImp;
				if (p == null) throw new InvalidOperationException();
				char *ps = NativeMethods.CAD_Product_GetDescription(p);
				string description = new string(ps);
				return description;
			}
		}
		public string Location{ 
			get
			{
				DenkiCADProduct *p = (DenkiCADProduct*)m_pImp;
				if (p == null) throw new InvalidOperationException();
				char *ps = NativeMethods.CAD_Product_GetLocation(p);
				string location = new string(ps);
				return location;
			}
		}
		public string FileName{ 
			get
			{
				DenkiCADProduct *p = (DenkiCADProduct*)m_pImp;
				if (p == null) throw new InvalidOperationException();
				char *ps = NativeMethods.CAD_Product_GetFileName(p);
				string file = new string(ps);
				return file;
			}
		}
		/// <summary>
		/// Needs a live pointer like the string properties, and returns the native bool unchanged.
		/// </summary>
		public bool AllowUTF16{
			[return : MarshalAs(UnmanagedType.U1)]
			get
			{
				DenkiCADProduct *p = (DenkiCADProduct*)m_pImp;
				if (p == null) throw new InvalidOperationException();
				bool allow = NativeMethods.CAD_Product_GetAllowUTF16(p);
				return allow;
			}
		}
	};
}
