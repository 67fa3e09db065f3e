/*
 * Supplies the product properties shared by Product and SubProduct, reading the native record
 * through the UnmanagedObject that each subclass overrides. Every member first checks that handle
 * and throws InvalidOperationException when it is zero, so a SubProduct bound to an uninstalled
 * name fails here. Each location comes in two forms. A property creates a new RawLocator, has the
 * native call fill it and hands it to the caller, or disposes it and returns null on failure. A
 * method fills a locator the caller supplies and returns the native success flag.
 */
using System;
using System.Runtime.InteropServices;

namespace Ixvidex.Common
{
	/// <summary>
	/// Holds no handle itself; every member goes through the abstract UnmanagedObject, so the
	/// subclass decides which native record is read.
	/// </summary>
	public abstract class ProductCore : StaticWrapper, IProductCore
	{
		public virtual string ProdName
		{
			get
			{
				unsafe
				{
					DenkiProductCore* core = (DenkiProductCore*)UnmanagedObject;
					if (core == null)
					{
						throw new InvalidOperationException();
					}
					// The native text is copied into a managed string; a null pointer gives an
					// empty string.
					return new string(Module1.getProdName(core));
				}
			}
		}

		public virtual string DisplayString
		{
			get
			{
				unsafe
				{
					DenkiProductCore* core = (DenkiProductCore*)UnmanagedObject;
					if (core == null)
					{
						throw new InvalidOperationException();
					}
					// DisplayString and DisplayVersion are returned as the native text; unlike
					// ProductVersion they are not parsed, so any form is accepted.
					return new string(Module1.getDisplayString(core));
				}
			}
		}

		public virtual string DisplayVersion
		{
			get
			{
				unsafe
				{
					DenkiProductCore* core = (DenkiProductCore*)UnmanagedObject;
					if (core == null)
					{
						throw new InvalidOperationException();
					}
					return new string(Module1.getDisplayVersion(core));
				}
			}
		}

		/// <summary>
		/// The native text "a.b.c.d" is parsed by System.Version, so malformed text throws here.
		/// </summary>
		public virtual Version ProductVersion
		{
			get
			{
				unsafe
				{
					DenkiProductCore* core = (DenkiProductCore*)UnmanagedObject;
					if (core == null)
					{
						throw new InvalidOperationException();
					}
					return new Version(new string(Module1.getProductVersion(core)));
				}
			}
		}

		public virtual RawLocator ProgramLocation
		{
			get
			{
				RawLocator locator;
				unsafe
				{
					DenkiProductCore* core = (DenkiProductCore*)UnmanagedObject;
					if (core == null)
					{
						throw new InvalidOperationException();
					}
					// A new locator is created on each read, so repeated reads return separate
					// objects that the caller owns.
					locator = new RawLocator();
					DenkiRawLocator* raw = (DenkiRawLocator*)locator.UnmanagedObject;
					if (!Module1.getProgramLocation(core, raw))
					{
						// Disposing on failure frees the unfilled locator, so a caller never
						// receives one the native call reported as failed.
						locator?.Dispose();
						return null;
					}
				}
				return locator;
			}
		}

		public virtual RawLocator SystemDataLocation
		{
			get
			{
				RawLocator locator;
				unsafe
				{
					DenkiProductCore* core = (DenkiProductCore*)UnmanagedObject;
					if (core == null)
					{
						throw new InvalidOperationException();
					}
					locator = new RawLocator();
					DenkiRawLocator* raw = (DenkiRawLocator*)locator.UnmanagedObject;
					// Same pattern as ProgramLocation: a fresh locator per read, disposed and
					// replaced by null when the native call fails.
					if (!Module1.getSystemDataLocation(core, raw))
					{
						locator?.Dispose();
						return null;
					}
				}
				return locator;
			}
		}

		public virtual RawLocator EnvDefaultsLocation
		{
			get
			{
				RawLocator locator;
				unsafe
				{
					DenkiProductCore* core = (DenkiProductCore*)UnmanagedObject;
					if (core == null)
					{
						throw new InvalidOperationException();
					}
					locator = new RawLocator();
					DenkiRawLocator* raw = (DenkiRawLocator*)locator.UnmanagedObject;
					if (!Module1.getEnvDefaultsLocation(core, raw))
					{
						locator?.Dispose();
						return null;
					}
				}
				return locator;
			}
		}

		public virtual RawLocator SampleSymbolsLocation
		{
			get
			{
				RawLocator locator;
				unsafe
				{
					DenkiProductCore* core = (DenkiProductCore*)UnmanagedObject;
					if (core == null)
					{
						throw new InvalidOperationException();
					}
					locator = new RawLocator();
					DenkiRawLocator* raw = (DenkiRawLocator*)locator.UnmanagedObject;
					if (!Module1.getSampleSymbolsLocation(core, raw))
					{
						locator?.Dispose();
						return null;
					}
				}
				return locator;
			}
		}

		public virtual RawLocator SampleDrawingsLocation
		{
			get
			{
				RawLocator locator;
				unsafe
				{
					DenkiProductCore* core = (DenkiProductCore*)UnmanagedObject;
					if (core == null)
					{
						throw new InvalidOperationException();
					}
					locator = new RawLocator();
					DenkiRawLocator* raw = (DenkiRawLocator*)locator.UnmanagedObject;
					if (!Module1.getSampleDrawingsLocation(core, raw))
					{
						locator?.Dispose();
						return null;
					}
				}
				return locator;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool getProgramLocation([In] RawLocator loc)
		{
			unsafe
			{
				DenkiProductCore* core = (DenkiProductCore*)UnmanagedObject;
				if (core == null)
				{
					throw new InvalidOperationException();
				}
				// loc itself must be non-null, because its handle is read before any check; only a
				// zero handle gets the ArgumentNullException.
				DenkiRawLocator* raw = (DenkiRawLocator*)loc.UnmanagedObject;
				if (raw == null)
				{
					throw new ArgumentNullException("loc", "null RawLocator");
				}
				return Module1.getProgramLocation(core, raw);
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool getSystemDataLocation([In] RawLocator loc)
		{
			unsafe
			{
				DenkiProductCore* core = (DenkiProductCore*)UnmanagedObject;
				if (core == null)
				{
					throw new InvalidOperationException();
				}
				DenkiRawLocator* raw = (DenkiRawLocator*)loc.UnmanagedObject;
				if (raw == null)
				{
					throw new ArgumentNullException("loc", "null RawLocator");
				}
				return Module1.getSystemDataLocation(core, raw);
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool getEnvDefaultsLocation([In] RawLocator loc)
		{
			unsafe
			{
				DenkiProductCore* core = (DenkiProductCore*)UnmanagedObject;
				if (core == null)
				{
					throw new InvalidOperationException();
				}
				DenkiRawLocator* raw = (DenkiRawLocator*)loc.UnmanagedObject;
				if (raw == null)
				{
					throw new ArgumentNullException("loc", "null RawLocator");
				}
				return Module1.getEnvDefaultsLocation(core, raw);
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool getSampleSymbolsLocation([In] RawLocator loc)
		{
			unsafe
			{
				DenkiProductCore* core = (DenkiProductCore*)UnmanagedObject;
				if (core == null)
				{
					throw new InvalidOperationException();
				}
				DenkiRawLocator* raw = (DenkiRawLocator*)loc.UnmanagedObject;
				if (raw == null)
				{
					throw new ArgumentNullException("loc", "null RawLocator");
				}
				return Module1.getSampleSymbolsLocation(core, raw);
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool getSampleDrawingsLocation([In] RawLocator loc)
		{
			unsafe
			{
				DenkiProductCore* core = (DenkiProductCore*)UnmanagedObject;
				if (core == null)
				{
					throw new InvalidOperationException();
				}
				DenkiRawLocator* raw = (DenkiRawLocator*)loc.UnmanagedObject;
				if (raw == null)
				{
					throw new ArgumentNullException("loc", "null RawLocator");
				}
				return Module1.getSampleDrawingsLocation(core, raw);
			}
		}

		/// <summary>
		/// Fills the caller's locator with SubDir inside the system data folder. False when that
		/// folder is missing.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool getSystemDataSubLocation([In] RawLocator loc, [In] string SubDir)
		{
			unsafe
			{
				DenkiProductCore* core = (DenkiProductCore*)UnmanagedObject;
				if (core == null)
				{
					throw new InvalidOperationException();
				}
				// Same locator rules as the other fill methods: a null loc fails on the handle
				// read, and a zero handle gets ArgumentNullException.
				DenkiRawLocator* raw = (DenkiRawLocator*)loc.UnmanagedObject;
				if (raw == null)
				{
					throw new ArgumentNullException("loc", "null RawLocator");
				}
				return Module1.getSystemDataSubLocation(core, raw, SubDir);
			}
		}
	}
}
