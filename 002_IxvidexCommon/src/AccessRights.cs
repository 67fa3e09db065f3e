/*
 * Wraps a native access-rights table that maps each Name to an allowed, denied or unspecified
 * Value, and owns the table's memory. The constructor allocates and initializes the native block.
 * The owner getters, the indexer and the is* queries pass the handle and the numeric Name straight
 * to native calls. Dispose clears the handle before freeing, so a second call frees nothing, and
 * it suppresses finalization so the finalizer cannot free the block again.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Ixvidex.Common
{
	public class AccessRights : StaticWrapper, IDisposable
	{
		/// <summary>
		/// Names are cast numerically to the native enumeration, so these values must stay in step
		/// with it; LastName and SymbolArchiveSymbolMaint both hold 26 and reach the native side as
		/// the same name.
		/// </summary>
		public enum Name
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
			LastName = 26,
			SymbolArchiveSymbolMaint = 26
		}

		public enum Value
		{
			IsAllowed = 1,
			IsNotSpecified = 0,
			IsDenied = -1
		}

		/// <summary>
		/// Native table handle; zero when allocation returned null or after Dispose.
		/// </summary>
		private IntPtr m_pImp;

		/// <summary>
		/// Creates an empty table owned by the current user. The native block is freed if
		/// construction throws.
		/// </summary>
		public unsafe AccessRights()
		{
			DenkiAccessRights* rights;
			// Eight bytes are allocated, then DefaultAccessRights initializes that block in place;
			// a null allocation leaves the handle zero.
			DenkiAccessRights* mem = (DenkiAccessRights*)Module1.@new(8uL);
			try
			{
				if (mem != null)
				{
					rights = Module1.DefaultAccessRights(mem);
				}
				else
				{
					rights = null;
				}
			}
			catch (Exception)
			{
				Module1.delete(mem);
				throw;
			}
			m_pImp = (IntPtr)rights;
		}

		/// <summary>
		/// Dispose path: the handle is zeroed before the native destroy and delete, so a later
		/// Dispose finds zero and does nothing.
		/// </summary>
		private unsafe void destroyImp()
		{
			DenkiAccessRights* rights = (DenkiAccessRights*)m_pImp;
			if (rights != null)
			{
				m_pImp = IntPtr.Zero;
				Module1.destroyAccessRights(rights);
				Module1.delete(rights);
			}
		}

		/// <summary>
		/// Finalizer path; the handle is not cleared because the object is already being collected.
		/// </summary>
		private unsafe void finalizeImp()
		{
			DenkiAccessRights* rights = (DenkiAccessRights*)m_pImp;
			if (rights != null)
			{
				Module1.destroyAccessRights(rights);
				Module1.delete(rights);
			}
		}

		public sealed override IntPtr UnmanagedObject => m_pImp;

		public unsafe string Owner
		{
			get
			{
				// new string(char*) copies up to the terminating null character and gives an empty
				// string for a null pointer.
				return new string(Module1.getOwner((DenkiAccessRights*)m_pImp));
			}
		}

		public unsafe string OwnerDomain
		{
			get
			{
				return new string(Module1.getOwnerDomain((DenkiAccessRights*)m_pImp));
			}
		}

		[IndexerName("Rights")]
		public unsafe Value this[Name name]
		{
			get
			{
				Value result;
				// Only IsDenied and IsAllowed are mapped explicitly. Every other native value reads as
				// IsNotSpecified.
				switch (Module1.getRight((DenkiAccessRights*)m_pImp, (DenkiAccessRights.Name)name))
				{
				case DenkiAccessRights.Value.IsDenied:
					result = Value.IsDenied;
					break;
				case DenkiAccessRights.Value.IsAllowed:
					result = Value.IsAllowed;
					break;
				default:
					result = Value.IsNotSpecified;
					break;
				}
				return result;
			}
			set
			{
				// The managed Value is cast numerically, so IsAllowed goes through as 1,
				// IsNotSpecified as 0 and IsDenied as -1.
				Module1.setRight((DenkiAccessRights*)m_pImp, (DenkiAccessRights.Name)name, (DenkiAccessRights.Value)value);
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool isDenied(Name name)
		{
			return Module1.isDenied((DenkiAccessRights*)m_pImp, (DenkiAccessRights.Name)name);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool isSpecified(Name name)
		{
			return Module1.isSpecified((DenkiAccessRights*)m_pImp, (DenkiAccessRights.Name)name);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool isAllowed(Name name)
		{
			return Module1.isAllowed((DenkiAccessRights*)m_pImp, (DenkiAccessRights.Name)name);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				destroyImp();
				return;
			}
			finalizeImp();
		}

		~AccessRights()
		{
			Dispose(disposing: false);
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}
	}
}
