/*
 * Binds to a native sub-product looked up by name; the wrapper stores the returned pointer and
 * never frees it, so it has no Dispose. Beyond the shared ProductCore members, it reads the sample
 * data location, manages the document subfolder, appends an environment and maps the native
 * priority for a given Product. The document-folder members throw InvalidOperationException on a
 * zero handle, while the sample data, appendEnv and getPriority members pass the handle to the
 * native call as is.
 */
using System;
using System.Runtime.InteropServices;

namespace Ixvidex.Common
{
	public class SubProduct : ProductCore, ISubProduct
	{
		private IntPtr m_pImp;

		/// <summary>
		/// Binds to the installed sub-product of that name. When none is installed the handle
		/// stays zero.
		/// </summary>
		public SubProduct([In] string ProdName)
		{
			unsafe
			{
				m_pImp = (IntPtr)Module1.getSubProduct(ProdName);
			}
		}

		public sealed override IntPtr UnmanagedObject => m_pImp;

		public virtual RawLocator SampleDataLocation
		{
			get
			{
				unsafe
				{
					void* imp = (void*)m_pImp;
					// A new locator is created on each read and owned by the caller; it is
					// disposed and replaced by null when the native call fails.
					RawLocator locator = new RawLocator();
					DenkiRawLocator* raw = (DenkiRawLocator*)locator.UnmanagedObject;
					if (!Module1.getSampleDataLocation((DenkiSubProduct*)imp, raw))
					{
						locator?.Dispose();
						return null;
					}
					return locator;
				}
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool getSampleDataLocation([In] RawLocator loc)
		{
			unsafe
			{
				void* imp = (void*)m_pImp;
				DenkiRawLocator* raw = (DenkiRawLocator*)loc.UnmanagedObject;
				if (raw == null)
				{
					throw new ArgumentNullException("loc", "null RawLocator");
				}
				return Module1.getSampleDataLocation((DenkiSubProduct*)imp, raw);
			}
		}

		/// <summary>
		/// Prod's document folder joined with DocumentSubDirectory.
		/// </summary>
		public virtual string getDocumentDirectory([In] Product Prod)
		{
			unsafe
			{
				DenkiSubProduct* sub = (DenkiSubProduct*)UnmanagedObject;
				if (sub == null)
				{
					throw new InvalidOperationException();
				}
				if (Prod == null)
				{
					throw new ArgumentNullException("Prod", "null Product");
				}
				DenkiProduct* product = (DenkiProduct*)Prod.UnmanagedObject;
				return new string(Module1.getSubProductDocumentDirectory(sub, product));
			}
		}

		public virtual string DocumentSubDirectory
		{
			get
			{
				unsafe
				{
					DenkiSubProduct* sub = (DenkiSubProduct*)UnmanagedObject;
					if (sub == null)
					{
						throw new InvalidOperationException();
					}
					return new string(Module1.getDocumentSubDirectory(sub));
				}
			}
			set
			{
				unsafe
				{
					DenkiSubProduct* sub = (DenkiSubProduct*)UnmanagedObject;
					if (sub == null)
					{
						throw new InvalidOperationException();
					}
					Module1.setDocumentSubDirectory(sub, value);
				}
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool appendEnv([In] EnvData Env)
		{
			unsafe
			{
				void* imp = (void*)m_pImp;
				if (Env == null)
				{
					throw new ArgumentNullException("Env", "null EnvData");
				}
				// Env must be non-null; its native handle goes to the call as is.
				DenkiEnvironment* raw = (DenkiEnvironment*)Env.UnmanagedObject;
				return Module1.appendEnv((DenkiSubProduct*)imp, raw);
			}
		}

		public virtual ProductPriority getPriority([In] Product Prod)
		{
			unsafe
			{
				void* imp = (void*)m_pImp;
				if (Prod == null)
				{
					throw new ArgumentNullException("Prod", "null Product");
				}
				ProductPriority priority;
				DenkiProduct* product = (DenkiProduct*)Prod.UnmanagedObject;
				// The native value is shifted down by one before the switch, so native 1 maps to
				// NotApplicable and native 7 maps to Mandatory; for example, native 3 becomes case
				// 2, Obsoluted. Zero, negative values and values above 7 all fall to Error.
				switch ((int)Module1.getPriority((DenkiSubProduct*)imp, product) - 1)
				{
				case 0:
					priority = ProductPriority.NotApplicable;
					break;
				case 1:
					priority = ProductPriority.Deprecated;
					break;
				case 2:
					priority = ProductPriority.Obsoluted;
					break;
				case 3:
					priority = ProductPriority.Optional;
					break;
				case 4:
					priority = ProductPriority.Recomended;
					break;
				case 5:
					priority = ProductPriority.Important;
					break;
				case 6:
					priority = ProductPriority.Mandatory;
					break;
				default:
					priority = ProductPriority.Error;
					break;
				}
				return priority;
			}
		}
	}
}
