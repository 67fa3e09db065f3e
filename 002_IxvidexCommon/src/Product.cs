using System;
using System.Runtime.InteropServices;

namespace Ixvidex.Common
{
	public partial class Product : ProductCore, IMainProduct
	{
		private IntPtr m_pImp;

		/// <summary>
		/// Returns null when the native check rejects the current product, so callers must handle
		/// there being no current product.
		/// </summary>
		public static Product getCurProd()
		{
			unsafe
			{
				DenkiProduct* product = Module1.mv();
				if (Module1.mu((DenkiProductCore*)product))
				{
					return new Product((void*)product);
				}
				return null;
			}
		}

		/// <summary>
		/// CopyDefaults is passed through to the native create call. On failure the half-built
		/// EnvData is disposed and null is returned.
		/// </summary>
		public unsafe EnvData newEnv(
			[Optional]
			[DefaultParameterValue(false)]
			[MarshalAs(UnmanagedType.U1)]
			[In]
			bool CopyDefaults)
		{
			// Unlike getEnvSeed, this method does not check m_pImp for zero before use.
			void* imp = (void*)(IntPtr)m_pImp;
			EnvData env = new EnvData();
			DenkiEnvironment* raw = (DenkiEnvironment*)(void*)(IntPtr)env.UnmanagedObject;
			if (!Module1.ms((DenkiProduct*)imp, raw, CopyDefaults))
			{
				env?.Dispose();
				return null;
			}
			return env;
		}

		public unsafe EnvData getLastEnv()
		{
			void* imp = (void*)(IntPtr)m_pImp;
			EnvData env = new EnvData();
			DenkiEnvironment* raw = (DenkiEnvironment*)(void*)(IntPtr)env.UnmanagedObject;
			if (!Module1.mq((DenkiProduct*)imp, raw))
			{
				env?.Dispose();
				return null;
			}
			return env;
		}

		public sealed override IntPtr UnmanagedObject => m_pImp;

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool setTargetProduct([In] TargetProduct Target)
		{
			unsafe
			{
				DenkiProduct* product = (DenkiProduct*)(void*)(IntPtr)m_pImp;
				if (product == null)
				{
					throw new InvalidOperationException();
				}
				// A null Target is sent to native code as a null pointer rather than rejected.
				DenkiCADProduct* target;
				if (Target != null)
				{
					target = (DenkiCADProduct*)(void*)(IntPtr)Target.UnmanagedObject;
				}
				else
				{
					target = null;
				}
				return Module1.kd(product, target);
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool setCurProd()
		{
			unsafe
			{
				return Module1.kc((DenkiProduct*)(void*)(IntPtr)m_pImp);
			}
		}

		/// <summary>
		/// Follows the same pattern as newEnv but throws first when the wrapped handle is zero.
		/// </summary>
		public virtual EnvData getEnvSeed()
		{
			EnvData env;
			unsafe
			{
				DenkiProduct* product = (DenkiProduct*)(void*)(IntPtr)m_pImp;
				if (product == null)
				{
					throw new InvalidOperationException();
				}
				env = new EnvData();
				DenkiEnvironment* raw = (DenkiEnvironment*)(void*)(IntPtr)env.UnmanagedObject;
				if (!Module1.kb(product, raw))
				{
					env?.Dispose();
					return null;
				}
			}
			return env;
		}
	}
}
