/*
 * Wraps a native product profile that this object owns and frees on Dispose or finalization. Its
 * members read the key, name and environment description, search the profile's folders for a file,
 * start the program, and lock or unlock the profile with a timeout. Dispose zeroes the handle
 * before freeing. After that, every member that reaches the native profile throws
 * InvalidOperationException. The finalizer frees without clearing the handle, since the object is
 * already unreachable.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Ixvidex.Common
{
	public class TargetProfile : StaticWrapper, ITargetProfile, IDisposable
	{
		/// <summary>
		/// Owned handle received from the creator; zero after Dispose.
		/// </summary>
		private IntPtr m_pImp;

		/// <summary>
		/// Takes ownership of a native profile; Dispose or the finalizer frees it.
		/// </summary>
		public unsafe TargetProfile(void* p)
		{
			m_pImp = (IntPtr)p;
		}

		private unsafe void destroyImp()
		{
			DenkiProfile* profile = (DenkiProfile*)m_pImp;
			if (profile != null)
			{
				m_pImp = IntPtr.Zero;
				Module1.destroyProfile(profile);
				Module1.delete(profile);
			}
		}

		private unsafe void finalizeImp()
		{
			DenkiProfile* profile = (DenkiProfile*)m_pImp;
			if (profile != null)
			{
				Module1.destroyProfile(profile);
				Module1.delete(profile);
			}
		}

		public sealed override IntPtr UnmanagedObject => m_pImp;

		public virtual string ProductKey
		{
			get
			{
				unsafe
				{
					DenkiProfile* profile = (DenkiProfile*)UnmanagedObject;
					if (profile == null)
					{
						throw new InvalidOperationException();
					}
					return new string(Module1.getProductKey(profile));
				}
			}
		}

		public virtual string ProfileName
		{
			get
			{
				unsafe
				{
					DenkiProfile* profile = (DenkiProfile*)UnmanagedObject;
					if (profile == null)
					{
						throw new InvalidOperationException();
					}
					return new string(Module1.getProfileName(profile));
				}
			}
		}

		public virtual string EnvDescription
		{
			get
			{
				unsafe
				{
					DenkiProfile* profile = (DenkiProfile*)UnmanagedObject;
					if (profile == null)
					{
						throw new InvalidOperationException();
					}
					return new string(Module1.getEnvDescription(profile));
				}
			}
			set
			{
				unsafe
				{
					DenkiProfile* profile = (DenkiProfile*)UnmanagedObject;
					if (profile == null)
					{
						throw new InvalidOperationException();
					}
					Module1.setEnvDescription(profile, value);
				}
			}
		}

		/// <summary>
		/// Returns the first folder of the profile that holds SearchFile, or null when none does.
		/// </summary>
		public virtual string findDirectory([In] string SearchFile)
		{
			unsafe
			{
				DenkiProfile* profile = (DenkiProfile*)UnmanagedObject;
				if (profile == null)
				{
					throw new InvalidOperationException();
				}
				// The null check keeps the no-match case as null, since new string(char*) alone
				// would turn a null pointer into an empty string.
				char* dir = Module1.findDirectory(profile, SearchFile);
				if (dir == null)
				{
					return null;
				}
				return new string(dir);
			}
		}

		/// <summary>
		/// Starts the product's program. Returns null when it cannot be started.
		/// </summary>
		public virtual ProcessInformation run(
			[Optional] string CmdOption,
			[Optional][MarshalAs(UnmanagedType.U1)][DefaultParameterValue(false)] bool Suspended,
			[Optional][DefaultParameterValue(System.Diagnostics.ProcessWindowStyle.Normal)] System.Diagnostics.ProcessWindowStyle CmdShow,
			[Optional] string CurDir)
		{
			unsafe
			{
				DenkiProfile* profile = (DenkiProfile*)UnmanagedObject;
				if (profile == null)
				{
					throw new InvalidOperationException();
				}
				// pi is a local on this stack frame; the native call fills it through its address,
				// and the ProcessInformation is built from it before the method returns.
				_PROCESS_INFORMATION pi;
				// CmdShow travels as the integer value of ProcessWindowStyle, for example Normal
				// as 0 and Hidden as 1; CmdOption and CurDir are null when omitted.
				if (!Module1.run(profile, CmdOption, Suspended, (int)CmdShow, CurDir, &pi))
				{
					return null;
				}
				return new ProcessInformation(&pi);
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool @lock(uint timeoutSeconds)
		{
			unsafe
			{
				DenkiProfile* profile = (DenkiProfile*)UnmanagedObject;
				if (profile == null)
				{
					throw new InvalidOperationException();
				}
				// timeoutSeconds is passed through unchanged, and the result is the native success
				// flag.
				return Module1.lockProfile(profile, timeoutSeconds);
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool @lock()
		{
			unsafe
			{
				DenkiProfile* profile = (DenkiProfile*)UnmanagedObject;
				if (profile == null)
				{
					throw new InvalidOperationException();
				}
				// The parameterless overload passes 0xFFFFFFFF, the largest uint, as the timeout
				// in seconds.
				return Module1.lockProfile(profile, 0xFFFFFFFFu);
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool unlock()
		{
			unsafe
			{
				DenkiProfile* profile = (DenkiProfile*)UnmanagedObject;
				if (profile == null)
				{
					throw new InvalidOperationException();
				}
				return Module1.unlockProfile(profile);
			}
		}

		public virtual uint getWaitToRunTimeout()
		{
			unsafe
			{
				DenkiProfile* profile = (DenkiProfile*)UnmanagedObject;
				if (profile == null)
				{
					throw new InvalidOperationException();
				}
				// Returns the native wait-to-run timeout as is; no unit conversion happens here.
				return Module1.getWaitToRunTimeout(profile);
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

		/// <summary>
		/// Frees the native profile only when Dispose was never called, since Dispose suppresses
		/// finalization.
		/// </summary>
		~TargetProfile()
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
