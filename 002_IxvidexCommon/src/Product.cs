/*
 * Wraps a native product record that the host owns. This class stores the pointer it is given and
 * never frees it, so it has no Dispose. getCurProd returns the host's current product. The other
 * members forward to native calls for its environments, folders, target product and compatibility.
 * Each environment getter creates a new EnvData and lets the native call fill it; the caller then
 * owns the result, or on failure the EnvData is disposed and null is returned. Most members throw
 * InvalidOperationException on a zero handle, while newEnv, getLastEnv and setCurProd pass the
 * handle to the native call as is.
 */
using System;
using System.Runtime.InteropServices;

namespace Ixvidex.Common
{
	public partial class Product : ProductCore, IMainProduct
	{
		private IntPtr m_pImp;

		/// <summary>
		/// Wraps a native product the host owns; the pointer is stored as is.
		/// </summary>
		public unsafe Product(void* p)
		{
			m_pImp = (IntPtr)p;
		}

		public static Product getCurProd()
		{
			unsafe
			{
				// The wrapper is built only when isValid accepts the native product; otherwise the
				// caller gets null.
				DenkiProduct* product = Module1.getCurProd();
				if (Module1.isValid((DenkiProductCore*)product))
				{
					return new Product((void*)product);
				}
				return null;
			}
		}

		public unsafe EnvData newEnv(
			[Optional]
			[DefaultParameterValue(false)]
			[MarshalAs(UnmanagedType.U1)]
			[In]
			bool CopyDefaults)
		{
			void* imp = (void*)m_pImp;
			// The new EnvData supplies the native environment block that newEnv fills;
			// CopyDefaults is passed through and defaults to false.
			EnvData env = new EnvData();
			DenkiEnvironment* raw = (DenkiEnvironment*)env.UnmanagedObject;
			if (!Module1.newEnv((DenkiProduct*)imp, raw, CopyDefaults))
			{
				// On failure the EnvData is disposed here, so callers only receive an EnvData that
				// the native call reported as filled.
				env?.Dispose();
				return null;
			}
			return env;
		}

		public unsafe EnvData getLastEnv()
		{
			void* imp = (void*)m_pImp;
			EnvData env = new EnvData();
			DenkiEnvironment* raw = (DenkiEnvironment*)env.UnmanagedObject;
			if (!Module1.getLastEnv((DenkiProduct*)imp, raw))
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
				DenkiProduct* product = (DenkiProduct*)m_pImp;
				if (product == null)
				{
					throw new InvalidOperationException();
				}
				DenkiCADProduct* target;
				// A null Target is passed on as a null pointer rather than rejected.
				if (Target != null)
				{
					target = (DenkiCADProduct*)Target.UnmanagedObject;
				}
				else
				{
					target = null;
				}
				return Module1.setTargetProduct(product, target);
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool setCurProd()
		{
			unsafe
			{
				// The handle goes to the native call as is, so a zero handle raises no exception
				// in this layer.
				return Module1.setCurProd((DenkiProduct*)m_pImp);
			}
		}

		public virtual EnvData getEnvSeed()
		{
			EnvData env;
			unsafe
			{
				DenkiProduct* product = (DenkiProduct*)m_pImp;
				if (product == null)
				{
					throw new InvalidOperationException();
				}
				env = new EnvData();
				DenkiEnvironment* raw = (DenkiEnvironment*)env.UnmanagedObject;
				if (!Module1.getEnvSeed(product, raw))
				{
					env?.Dispose();
					return null;
				}
			}
			return env;
		}

		public virtual string EnvBaseDirectory
		{
			get
			{
				unsafe
				{
					DenkiProduct* product = (DenkiProduct*)m_pImp;
					if (product == null)
					{
						throw new InvalidOperationException();
					}
					return new string(Module1.getEnvBaseDirectory(product));
				}
			}
			set
			{
				unsafe
				{
					DenkiProduct* product = (DenkiProduct*)m_pImp;
					if (product == null)
					{
						throw new InvalidOperationException();
					}
					Module1.setEnvBaseDirectory(product, value);
				}
			}
		}

		public virtual string SymbolLibraryDirectory
		{
			get
			{
				unsafe
				{
					DenkiProduct* product = (DenkiProduct*)m_pImp;
					if (product == null)
					{
						throw new InvalidOperationException();
					}
					return new string(Module1.getSymbolLibraryDirectory(product));
				}
			}
			set
			{
				unsafe
				{
					DenkiProduct* product = (DenkiProduct*)m_pImp;
					if (product == null)
					{
						throw new InvalidOperationException();
					}
					Module1.setSymbolLibraryDirectory(product, value);
				}
			}
		}

		public virtual string DocumentDirectory
		{
			get
			{
				unsafe
				{
					DenkiProduct* product = (DenkiProduct*)m_pImp;
					if (product == null)
					{
						throw new InvalidOperationException();
					}
					return new string(Module1.getDocumentDirectory(product));
				}
			}
			set
			{
				unsafe
				{
					DenkiProduct* product = (DenkiProduct*)m_pImp;
					if (product == null)
					{
						throw new InvalidOperationException();
					}
					Module1.setDocumentDirectory(product, value);
				}
			}
		}

		/// <summary>
		/// Target receives the CAD product last set by setTargetProduct, or null when there is none.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool openTargetProduct([Out] out TargetProduct Target)
		{
			unsafe
			{
				DenkiProduct* product = (DenkiProduct*)m_pImp;
				if (product == null)
				{
					throw new InvalidOperationException();
				}
				DenkiCADProduct* target = Module1.openTargetProduct(product);
				Target = TargetProduct._open((void*)target);
				// True exactly when _open returned an object.
				return Target != null;
			}
		}

		/// <summary>
		/// No native call: the target is closed as TargetProduct.close does and Target is cleared.
		/// </summary>
		public virtual void closeTargetProduct(ref TargetProduct Target)
		{
			unsafe
			{
				DenkiProduct* product = (DenkiProduct*)m_pImp;
				if (product == null)
				{
					throw new InvalidOperationException();
				}
				// Only the product handle is checked here; the product itself takes no part in
				// closing the target.
				TargetProduct.close(ref Target);
			}
		}

		public virtual CompatibilityStatus getProductCompatibility(
			[In]
			string ProdName,
			[Optional]
			[DefaultParameterValue(CompatibilityCategory.ImportCompatibility)]
			[In]
			CompatibilityCategory Cat)
		{
			unsafe
			{
				DenkiProduct* product = (DenkiProduct*)m_pImp;
				if (product == null)
				{
					throw new InvalidOperationException();
				}
				// Cat travels as its integer value, and the native result is cast straight to
				// CompatibilityStatus, so both enumerations must keep the native numbering; Cat
				// defaults to ImportCompatibility.
				return (CompatibilityStatus)Module1.getProductCompatibility(product, ProdName, (int)Cat);
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool isImportCompatible([In] string ProdName)
		{
			unsafe
			{
				DenkiProduct* product = (DenkiProduct*)m_pImp;
				if (product == null)
				{
					throw new InvalidOperationException();
				}
				return Module1.isImportCompatible(product, ProdName);
			}
		}
	}
}
