/*
 * Wraps a native pack archive that this object owns. The constructor allocates and initializes it
 * for a file name, openForUpdate opens it against a product, close closes it, and Dispose or the
 * finalizer frees it. After Dispose the handle is zero, and openForUpdate and close then throw
 * InvalidOperationException.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Ixvidex.Common
{
	public class PackFile : StaticWrapper, IDisposable
	{
		private IntPtr m_pImp;

		/// <summary>
		/// Binds to the archive FileName; openForUpdate opens it. The native block is freed if
		/// construction throws.
		/// </summary>
		public unsafe PackFile([In] string FileName)
		{
			DenkiPackFile* pack;
			// Eight bytes are allocated and CreatePackFile initializes them in place with
			// FileName; a null allocation leaves the handle zero.
			DenkiPackFile* mem = (DenkiPackFile*)Module1.@new(8uL);
			try
			{
				if (mem != null)
				{
					pack = Module1.CreatePackFile(mem, FileName);
				}
				else
				{
					pack = null;
				}
			}
			catch (Exception)
			{
				Module1.delete(mem);
				throw;
			}
			m_pImp = (IntPtr)pack;
		}

		/// <summary>
		/// Zeroes the handle before freeing, so a second Dispose is a no-op.
		/// </summary>
		private unsafe void destroyImp()
		{
			DenkiPackFile* pack = (DenkiPackFile*)m_pImp;
			if (pack != null)
			{
				m_pImp = IntPtr.Zero;
				Module1.destroyPackFile(pack);
				Module1.delete(pack);
			}
		}

		private unsafe void finalizeImp()
		{
			DenkiPackFile* pack = (DenkiPackFile*)m_pImp;
			if (pack != null)
			{
				Module1.destroyPackFile(pack);
				Module1.delete(pack);
			}
		}

		public sealed override IntPtr UnmanagedObject => m_pImp;

		[return: MarshalAs(UnmanagedType.U1)]
		public bool openForUpdate([In] ProductCore Prod)
		{
			unsafe
			{
				DenkiPackFile* pack = (DenkiPackFile*)m_pImp;
				if (pack == null)
				{
					throw new InvalidOperationException();
				}
				// A null Prod and a Prod whose native handle is zero are both rejected with the
				// same ArgumentNullException.
				if (Prod == null)
				{
					throw new ArgumentNullException("Prod", "null ProductCore");
				}
				DenkiProductCore* core = (DenkiProductCore*)Prod.UnmanagedObject;
				if (core == null)
				{
					throw new ArgumentNullException("Prod", "null ProductCore");
				}
				return Module1.openForUpdate(pack, core);
			}
		}

		public void close()
		{
			unsafe
			{
				DenkiPackFile* pack = (DenkiPackFile*)m_pImp;
				if (pack == null)
				{
					throw new InvalidOperationException();
				}
				Module1.close(pack);
			}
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

		~PackFile()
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
