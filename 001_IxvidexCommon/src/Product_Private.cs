using System;
using System.Runtime.InteropServices;
using Ixvidex.Common;
using MarshalType = System.Runtime.InteropServices.MarshalAsAttribute;
using Unmanaged = System.Runtime.InteropServices.UnmanagedType;

namespace Ixvidex.Common
{
	/// <summary>
	/// product core data.
	/// </summary>
	public abstract class ProductCore : StaticWrapper, IProductCore
	{

		/// <summary>
		/// Gets the platform-independent product name string.
		/// </summary>
		public virtual string ProdName
		{
			get
			{
				unsafe {
					// Each getter reads UnmanagedObject from the concrete class, so a product
					// without a native object throws InvalidOperationException rather than passing
					// null to the engine.
					var source = (DenkiProductCore*)UnmanagedObject;
					if(source == null) {
						throw new InvalidOperationException();
					}
					// The native call returns a character pointer; its text is copied into a
					// managed string before the property returns.
					return new string(DenkiAPI.ProductCore_getProdName(source));
				}
			}
		}

		/// <summary>
		/// Gets the displayable string describing the product.
		/// </summary>
		public virtual string DisplayString
		{
			get
			{
				unsafe {
					var source = (DenkiProductCore*)UnmanagedObject;
					if(source == null) {
						throw new InvalidOperationException();
					}
					return new string(DenkiAPI.ProductCore_getDisplayString(source));
				}
			}
		}

		/// <summary>
		/// Gets the displayable version string of the product.
		/// </summary>
		public virtual string DisplayVersion
		{
			get
			{
				unsafe {
					var source = (DenkiProductCore*)UnmanagedObject;
					if(source == null) {
						throw new InvalidOperationException();
					}
					return new string(DenkiAPI.ProductCore_getDisplayVersion(source));
				}
			}
		}

		/// <summary>
		/// Gets the version of the product.
		/// </summary>
		public virtual System.Version ProductVersion
		{
			get
			{
				unsafe {
					var source = (DenkiProductCore*)UnmanagedObject;
					if(source == null) {
						throw new InvalidOperationException();
					}
					// The native text is "a.b.c.d"; System.Version throws if it is not in that
					// form.
					return new System.Version(new string(DenkiAPI.ProductCore_getProductVersion(source)));
				}
			}
		}

		/// <summary>
		/// Gets information about the product's main resource location.
		/// </summary>
		public virtual RawLocator ProgramLocation
		{
			get
			{
				unsafe {
					var source = (DenkiProductCore*)UnmanagedObject;
					if(source == null) {
						throw new InvalidOperationException();
					}
					RawLocator loc = new RawLocator();
					// When the native call fails, the freshly created locator is disposed and null
					// is returned, so callers must check for null rather than expect a partly
					// filled object.
					if(!DenkiAPI.ProductCore_getProgramLocation(source, (DenkiRawLocator*)loc.UnmanagedObject)) {
						loc.Dispose();
						return null;
					}
					return loc;
				}
			}
		}

		/// <summary>
		/// Gets information about the product's system data location.
		/// </summary>
		public virtual RawLocator SystemDataLocation
		{
			get
			{
				unsafe {
					var source = (DenkiProductCore*)UnmanagedObject;
					if(source == null) {
						throw new InvalidOperationException();
					}
					RawLocator loc = new RawLocator();
					if(!DenkiAPI.ProductCore_getSystemDataLocation(source, (DenkiRawLocator*)loc.UnmanagedObject)) {
						loc.Dispose();
						return null;
					}
					return loc;
				}
			}
		}

		/// <summary>
		/// Gets information about the product's profile-default enviromnent locator.
		/// </summary>
		public virtual RawLocator EnvDefaultsLocation
		{
			get
			{
				unsafe {
					var source = (DenkiProductCore*)UnmanagedObject;
					if(source == null) {
						throw new InvalidOperationException();
					}
					RawLocator loc = new RawLocator();
					if(!DenkiAPI.ProductCore_getEnvDefaultsLocation(source, (DenkiRawLocator*)loc.UnmanagedObject)) {
						loc.Dispose();
						return null;
					}
					return loc;
				}
			}
		}

		/// <summary>
		/// Gets information about the product's sample symbol data resource locator.
		/// </summary>
		public virtual RawLocator SampleSymbolsLocation
		{
			get
			{
				unsafe {
					var source = (DenkiProductCore*)UnmanagedObject;
					if(source == null) {
						throw new InvalidOperationException();
					}
					RawLocator loc = new RawLocator();
					if(!DenkiAPI.ProductCore_getSampleSymbolsLocation(source, (DenkiRawLocator*)loc.UnmanagedObject)) {
						loc.Dispose();
						return null;
					}
					return loc;
				}
			}
		}

		/// <summary>
		/// Gets information about the product's sample drawing data resource locator.
		/// </summary>
		public virtual RawLocator SampleDrawingsLocation
		{
			get
			{
				unsafe {
					var source = (DenkiProductCore*)UnmanagedObject;
					if(source == null) {
						throw new InvalidOperationException();
					}
					RawLocator loc = new RawLocator();
					if(!DenkiAPI.ProductCore_getSampleDrawingsLocation(source, (DenkiRawLocator*)loc.UnmanagedObject)) {
						loc.Dispose();
						return null;
					}
					return loc;
				}
			}
		}
		/// <summary>
		/// Retrieves information about the product's main resource location.
		/// </summary>
		/// <param name="loc">
		/// A resource locator object.
		/// A location data includes such information as a path text and a file system type.
		/// </param>
		/// <returns>
		/// false, if unable to acquire the information about the program data location for some reason.
		/// otherwise, true.
		/// </returns>
		[return: MarshalAs(Unmanaged.U1)]
		public virtual bool getProgramLocation([In] RawLocator loc)
		{
			unsafe {
				var source = (DenkiProductCore*)UnmanagedObject;
				if(source == null) {
					throw new InvalidOperationException();
				}
				// A locator whose unmanaged object is zero is rejected like a null one, because
				// the native call writes through that pointer.
				if(loc == null || loc.UnmanagedObject == IntPtr.Zero) {
					throw new ArgumentNullException("loc", "null RawLocator");
				}
				return DenkiAPI.ProductCore_getProgramLocation(source, (DenkiRawLocator*)loc.UnmanagedObject);
			}
		}

		/// <summary>
		/// Retrieves information about the product's system data location.
		/// </summary>
		/// <param name="loc">
		/// A resource locator object.
		/// A location data includes such information as a path text and a file system type.
		/// </param>
		/// <returns>
		/// false, if unable to acquire the information about the system data location for some reason.
		/// otherwise, true.
		/// </returns>
		[return: MarshalAs(Unmanaged.U1)]
		public virtual bool getSystemDataLocation([In] RawLocator loc)
		{
			unsafe {
				var source = (DenkiProductCore*)UnmanagedObject;
				if(source == null) {
					throw new InvalidOperationException();
				}
				if(loc == null || loc.UnmanagedObject == IntPtr.Zero) {
					throw new ArgumentNullException("loc", "null RawLocator");
				}
				return DenkiAPI.ProductCore_getSystemDataLocation(source, (DenkiRawLocator*)loc.UnmanagedObject);
			}
		}

		/// <summary>
		/// Retrieves information about the product's profile-defalt enviromnent locator.
		/// </summary>
		/// <param name="loc">
		/// A resource locator object.
		/// A location data includes such information as a path text and a file system type.
		/// </param>
		/// <returns>
		/// false, if unable to acquire the information about the location for some reason.
		/// otherwise, true.
		/// </returns>
		[return: MarshalAs(Unmanaged.U1)]
		public virtual bool getEnvDefaultsLocation([In] RawLocator loc)
		{
			unsafe {
				var source = (DenkiProductCore*)UnmanagedObject;
				if(source == null) {
					throw new InvalidOperationException();
				}
				if(loc == null || loc.UnmanagedObject == IntPtr.Zero) {
					throw new ArgumentNullException("loc", "null RawLocator");
				}
				return DenkiAPI.ProductCore_getEnvDefaultsLocation(source, (DenkiRawLocator*)loc.UnmanagedObject);
			}
		}

		/// <summary>
		/// Retrieves information about the product's sample symbol resource location.
		/// </summary>
		/// <param name="loc">
		/// A resource locator object.
		/// A location data includes such information as a path text and a file system type.
		/// </param>
		/// <returns>
		/// false, if unable to acquire the information about the location for some reason.
		/// otherwise, true.
		/// </returns>
		[return: MarshalAs(Unmanaged.U1)]
		public virtual bool getSampleSymbolsLocation([In] RawLocator loc)
		{
			unsafe {
				var source = (DenkiProductCore*)UnmanagedObject;
				if(source == null) {
					throw new InvalidOperationException();
				}
				if(loc == null || loc.UnmanagedObject == IntPtr.Zero) {
					throw new ArgumentNullException("loc", "null RawLocator");
				}
				return DenkiAPI.ProductCore_getSampleSymbolsLocation(source, (DenkiRawLocator*)loc.UnmanagedObject);
			}
		}

		/// <summary>
		/// Retrieves information about the product's sample drawing resource location.
		/// </summary>
		/// <param name="loc">
		/// A resource locator object.
		/// A location data includes such information as a path text and a file system type.
		/// </param>
		/// <returns>
		/// false, if unable to acquire the information about the location for some reason.
		/// otherwise, true.
		/// </returns>
		[return: MarshalAs(Unmanaged.U1)]
		public virtual bool getSampleDrawingsLocation([In] RawLocator loc)
		{
			unsafe {
				var source = (DenkiProductCore*)UnmanagedObject;
				if(source == null) {
					throw new InvalidOperationException();
				}
				if(loc == null || loc.UnmanagedObject == IntPtr.Zero) {
					throw new ArgumentNullException("loc", "null RawLocator");
				}
				return DenkiAPI.ProductCore_getSampleDrawingsLocation(source, (DenkiRawLocator*)loc.UnmanagedObject);
			}
		}

		/// <summary>
		/// Retrieves information about a sub folder of the product's system data location.
		/// </summary>
		/// <param name="loc">
		/// A resource locator object.
		/// A location data includes such information as a path text and a file system type.
		/// </param>
		/// <param name="SubDir">
		/// The sub folder name inside the system data location.
		/// </param>
		/// <returns>
		/// false, if the sub folder does not exist or its location is unavailable.
		/// otherwise, true.
		/// </returns>
		[return: MarshalAs(Unmanaged.U1)]
		public virtual bool getSystemDataSubLocation([In] RawLocator loc, [In] string SubDir)
		{
			unsafe {
				var source = (DenkiProductCore*)UnmanagedObject;
				if(source == null) {
					throw new InvalidOperationException();
				}
				if(loc == null || loc.UnmanagedObject == IntPtr.Zero) {
					throw new ArgumentNullException("loc", "null RawLocator");
				}
				return DenkiAPI.ProductCore_getSystemDataSubLocation(source, (DenkiRawLocator*)loc.UnmanagedObject, SubDir);
			}
		}
	}

	/// <summary>
	/// Main product data.
	/// </summary>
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

		// *** Public properties *** //

		/// <summary>
		/// Gets the currently selected product.
		/// </summary>
		static public Product getCurProd()
		{
			unsafe {
				DenkiProduct* prod;

				prod = DenkiAPI.Product_getCurProd();
				// The native pointer is checked with the engine's own validity test rather than a
				// plain null test, and null is returned when no valid current product exists.
				if(DenkiAPI.ProductCore_isValid((DenkiProductCore*)prod)) {
					return new Product((void*)prod);
				} else {
					return null;
				}
			}
		}

		public EnvData newEnv([In, Optional, DefaultParameterValue(false), MarshalAs(Unmanaged.U1)] bool CopyDefaults)
		{
			unsafe {
				var source = (DenkiProduct*)m_pImp;
				EnvData env = new EnvData();
				DenkiEnvironment* Env = (DenkiEnvironment*)env.UnmanagedObject;

				// When the environment cannot be created, the new EnvData is disposed and null is
				// returned; CopyDefaults is passed through to the engine unchanged.
				if(!DenkiAPI.Product_newEnv(source, Env, CopyDefaults)) {
					env.Dispose();

					return null;
				}
				return env;
			}
		}

		public EnvData getLastEnv()
		{
			unsafe {
				var source = (DenkiProduct*)m_pImp;

				EnvData env = new EnvData();
				DenkiEnvironment* Env = (DenkiEnvironment*)env.UnmanagedObject;

				// The EnvData is disposed on failure so no half-initialised environment leaks out;
				// callers get null instead.
				if(!DenkiAPI.Product_getLastEnv(source, Env)) {
					env.Dispose();

					return null;
				}
				return env;
			}
		}

		public sealed override IntPtr UnmanagedObject
		{
			get
			{
				unsafe {
					return m_pImp;
				}
			}
		}

		[return: MarshalAs(Unmanaged.U1)]
		public virtual bool setCurProd()
		{
			unsafe {
				var source = (DenkiProduct*)m_pImp;

				return DenkiAPI.Product_setCurProd(source);
			}
		}

		public virtual EnvData getEnvSeed()
		{
			unsafe {
				var source = (DenkiProduct*)m_pImp;

				// Unlike newEnv and getLastEnv, this method refuses to run on a product without an
				// unmanaged object.
				if(source == null) {
					throw new InvalidOperationException();
				}
				var env = new EnvData();

				var Env = (DenkiEnvironment*)env.UnmanagedObject;

				if(!DenkiAPI.Product_getEnvSeed(source, Env)) {
					env.Dispose();

					return null;
				}
				return env;
			}
		}

		/// <summary>
		/// Sets the CAD product this product runs against; null forgets it.
		/// </summary>
		[return: MarshalAs(Unmanaged.U1)]
		public virtual bool setTargetProduct([In] TargetProduct Target)
		{
			unsafe {
				var source = (DenkiProduct*)UnmanagedObject;
				if(source == null) {
					throw new InvalidOperationException();
				}
				// A null Target is passed on as a null product rather than rejected.
				DenkiCADProduct* target = null;
				if(Target != null) {
					target = (DenkiCADProduct*)Target.UnmanagedObject;
				}
				return DenkiAPI.Product_setTargetProduct(source, target);
			}
		}

		/// <summary>
		/// Gets or sets the folder in which new environments are made.
		/// </summary>
		public virtual string EnvBaseDirectory
		{
			get
			{
				unsafe {
					var source = (DenkiProduct*)UnmanagedObject;
					if(source == null) {
						throw new InvalidOperationException();
					}
					return new string(DenkiAPI.Product_getEnvBaseDirectory(source));
				}
			}
			set
			{
				unsafe {
					var source = (DenkiProduct*)UnmanagedObject;
					if(source == null) {
						throw new InvalidOperationException();
					}
					DenkiAPI.Product_setEnvBaseDirectory(source, value);
				}
			}
		}

		/// <summary>
		/// Gets or sets the product's symbol library folder.
		/// </summary>
		public virtual string SymbolLibraryDirectory
		{
			get
			{
				unsafe {
					var source = (DenkiProduct*)UnmanagedObject;
					if(source == null) {
						throw new InvalidOperationException();
					}
					return new string(DenkiAPI.Product_getSymbolLibraryDirectory(source));
				}
			}
			set
			{
				unsafe {
					var source = (DenkiProduct*)UnmanagedObject;
					if(source == null) {
						throw new InvalidOperationException();
					}
					DenkiAPI.Product_setSymbolLibraryDirectory(source, value);
				}
			}
		}

		/// <summary>
		/// Gets or sets the product's document folder.
		/// </summary>
		public virtual string DocumentDirectory
		{
			get
			{
				unsafe {
					var source = (DenkiProduct*)UnmanagedObject;
					if(source == null) {
						throw new InvalidOperationException();
					}
					return new string(DenkiAPI.Product_getDocumentDirectory(source));
				}
			}
			set
			{
				unsafe {
					var source = (DenkiProduct*)UnmanagedObject;
					if(source == null) {
						throw new InvalidOperationException();
					}
					DenkiAPI.Product_setDocumentDirectory(source, value);
				}
			}
		}

		/// <summary>
		/// Opens the CAD product set by setTargetProduct.
		/// </summary>
		/// <param name="Target">
		/// The opened target product, or null when none is set.
		/// </param>
		/// <returns>
		/// false, if no target product is set.
		/// otherwise, true.
		/// </returns>
		[return: MarshalAs(Unmanaged.U1)]
		public virtual bool openTargetProduct([Out] out TargetProduct Target)
		{
			unsafe {
				var source = (DenkiProduct*)UnmanagedObject;
				if(source == null) {
					throw new InvalidOperationException();
				}
				DenkiCADProduct* target = DenkiAPI.Product_openTargetProduct(source);
				Target = TargetProduct._open((void*)target);
				return Target != null;
			}
		}

		/// <summary>
		/// Closes a target product opened by openTargetProduct and sets Target to null.
		/// </summary>
		public virtual void closeTargetProduct([In, Out] ref TargetProduct Target)
		{
			unsafe {
				var source = (DenkiProduct*)UnmanagedObject;
				if(source == null) {
					throw new InvalidOperationException();
				}
				// There is no native call; the target is closed as TargetProduct.close does.
				TargetProduct.close(ref Target);
			}
		}

		/// <summary>
		/// Tells how far data of the named product can be used by this product.
		/// </summary>
		public virtual CompatibilityStatus getProductCompatibility([In] string ProdName,
			[In, Optional, DefaultParameterValue(CompatibilityCategory.ImportCompatibility)] CompatibilityCategory Cat)
		{
			unsafe {
				var source = (DenkiProduct*)UnmanagedObject;
				if(source == null) {
					throw new InvalidOperationException();
				}
				// The native status number is cast straight to CompatibilityStatus.
				return (CompatibilityStatus)DenkiAPI.Product_getProductCompatibility(source, ProdName, (int)Cat);
			}
		}

		/// <summary>
		/// Tells whether data of the named product can be imported by this product.
		/// </summary>
		[return: MarshalAs(Unmanaged.U1)]
		public virtual bool isImportCompatible([In] string ProdName)
		{
			unsafe {
				var source = (DenkiProduct*)UnmanagedObject;
				if(source == null) {
					throw new InvalidOperationException();
				}
				return DenkiAPI.Product_isImportCompatible(source, ProdName);
			}
		}
	}

	/// <summary>
	/// Each product module has to be associated with product data.
	/// </summary>
	public class SubProduct : ProductCore, ISubProduct
	{
		private IntPtr m_pImp;

		/// <summary>
		/// Binds to the installed sub product of the given name; none leaves a zero handle.
		/// </summary>
		public SubProduct([In] string ProdName)
		{
			unsafe {
				m_pImp = (IntPtr)DenkiAPI.SubProduct_getSubProduct(ProdName);
			}
		}

		public sealed override IntPtr UnmanagedObject
		{
			get
			{
				unsafe {
					return m_pImp;
				}
			}
		}

		/// <summary>
		/// Gets the resource locator to support a main product module.
		/// </summary>
		public virtual RawLocator SampleDataLocation
		{
			get
			{
				unsafe {
					var source = (DenkiSubProduct*)m_pImp;

					var loc = new RawLocator();
					var target = (DenkiRawLocator*)loc.UnmanagedObject;

					// On failure the locator is disposed and null is returned, matching the
					// location properties of ProductCore.
					if(!DenkiAPI.SubProduct_getSampleDataLocation(source, target)) {
						loc.Dispose();

						return null;
					}
					return loc;
				}
			}
		}

		[return: MarshalAs(Unmanaged.U1)]
		public virtual bool getSampleDataLocation([In] RawLocator loc)
		{
			unsafe {
				var source = (DenkiSubProduct*)m_pImp;
				if(loc == null || loc.UnmanagedObject == IntPtr.Zero) {
					throw new ArgumentNullException("loc", "null RawLocator");
				}
				var target = (DenkiRawLocator*)loc.UnmanagedObject;

				return DenkiAPI.SubProduct_getSampleDataLocation(source, target);
			}
		}

		[return: MarshalAs(Unmanaged.U1)]
		public virtual bool appendEnv([In] EnvData Env)
		{
			unsafe {
				var source = (DenkiSubProduct*)m_pImp;
				if(Env == null) {
					throw new ArgumentNullException("Env", "null EnvData");
				}
				// The environment's unmanaged pointer is handed to the engine as is; only a null
				// EnvData is rejected here.
				var env = (DenkiEnvironment*)Env.UnmanagedObject;

				return DenkiAPI.SubProduct_appendEnv(source, env);
			}
		}

		public virtual ProductPriority getPriority([In] Product Prod)
		{
			unsafe {
				var source = (DenkiSubProduct*)m_pImp;
				if(Prod == null) {
					throw new ArgumentNullException("Prod", "null Product");
				}
				var target = (DenkiProduct*)Prod.UnmanagedObject;
				var tmp = DenkiAPI.SubProduct_getPriority(source, target);

				// The native priority value is shifted down by one before it is matched, so a
				// native value of 1 maps to the first DenkiSubProduct.Priority member; any value
				// that matches no case, including 0, yields ProductPriority.Error rather than
				// throwing.
				switch((DenkiSubProduct.Priority)((int)tmp - 1)) {
					case DenkiSubProduct.Priority.NotApplicable:
						return ProductPriority.NotApplicable;
					case DenkiSubProduct.Priority.Deprecated:
						return ProductPriority.Deprecated;
					case DenkiSubProduct.Priority.Obsoluted:
						return ProductPriority.Obsoluted;
					case DenkiSubProduct.Priority.Optional:
						return ProductPriority.Optional;
					case DenkiSubProduct.Priority.Recomended:
						return ProductPriority.Recomended;
					case DenkiSubProduct.Priority.Important:
						return ProductPriority.Important;
					case DenkiSubProduct.Priority.Mandatory:
						return ProductPriority.Mandatory;
					default:
						return ProductPriority.Error;
				}
			}
		}

		/// <summary>
		/// Gets the sub product's document folder inside the given product's document folder.
		/// </summary>
		public virtual string getDocumentDirectory([In] Product Prod)
		{
			unsafe {
				var source = (DenkiSubProduct*)UnmanagedObject;
				if(source == null) {
					throw new InvalidOperationException();
				}
				if(Prod == null) {
					throw new ArgumentNullException("Prod", "null Product");
				}
				var target = (DenkiProduct*)Prod.UnmanagedObject;

				return new string(DenkiAPI.SubProduct_getDocumentDirectory(source, target));
			}
		}

		/// <summary>
		/// Gets or sets the sub folder name used inside a product's document folder.
		/// </summary>
		public virtual string DocumentSubDirectory
		{
			get
			{
				unsafe {
					var source = (DenkiSubProduct*)UnmanagedObject;
					if(source == null) {
						throw new InvalidOperationException();
					}
					return new string(DenkiAPI.SubProduct_getDocumentSubDirectory(source));
				}
			}
			set
			{
				unsafe {
					var source = (DenkiSubProduct*)UnmanagedObject;
					if(source == null) {
						throw new InvalidOperationException();
					}
					DenkiAPI.SubProduct_setDocumentSubDirectory(source, value);
				}
			}
		}
	}

	/// <summary>
	/// This object is a wrapper class of product profile. Profile data contains information
	/// for database structures and object parameters.
	/// </summary>
	public class TargetProfile : StaticWrapper, ITargetProfile, IDisposable
	{

		/// <summary>
		/// a pointer to The D3 Environment API object.
		/// </summary>
		private IntPtr m_pImp = IntPtr.Zero;

		/// <summary>
		/// Wraps a native profile; this object releases it on Dispose.
		/// </summary>
		public unsafe TargetProfile(void* p)
		{
			m_pImp = (IntPtr)p;
		}

		/// <summary>
		/// implements the IDisposable interface.
		/// perform explicit object tear down
		/// </summary>
		private unsafe void explicitlyDispose()
		{
			var source = (DenkiProfile*)m_pImp;
			// The handle is cleared before release, so a second explicit dispose finds zero and
			// does not release the profile twice.
			if(source != null) {
				m_pImp = IntPtr.Zero;
				DenkiAPI.Profile_Release(source);
			}
		}

		/// <summary>
		/// implements the IDisposable interface.
		/// perform implicit object tear down
		/// </summary>
		private unsafe void implicitlyDispose()
		{
			var source = (DenkiProfile*)m_pImp;
			// Finalizer path: the profile is released but the field is left as it is, since the
			// object is not used again after finalization.
			if(source != null) {
				DenkiAPI.Profile_Release(source);
			}
		}

		public sealed override IntPtr UnmanagedObject
		{
			get
			{
				unsafe {
					return m_pImp;
				}
			}
		}

		/// <summary>
		/// Gets the platform-independent string that describes the product profile.
		/// </summary>
		public virtual string ProductKey
		{
			get
			{
				unsafe {
					var source = (DenkiProfile*)UnmanagedObject;
					if(source == null) {
						throw new InvalidOperationException();
					}
					return new string(DenkiAPI.Profile_getProductKey(source));
				}
			}
		}


		/// <summary>
		/// Gets the displayable string that desctibes the product profile and the version.
		/// </summary>
		public virtual string ProfileName
		{
			get
			{
				unsafe {
					var source = (DenkiProfile*)UnmanagedObject;
					if(source == null) {
						throw new InvalidOperationException();
					}
					return new string(DenkiAPI.Profile_getProfileName(source));
				}
			}
		}

		public virtual System.Version Version
		{
			get
			{
				unsafe {
					DenkiVersion* ver;
					string version = null;

					var source = (DenkiProfile*)UnmanagedObject;
					if(source == null) {
						throw new InvalidOperationException();
					}
					// A profile that reports no version object is treated as an invalid state
					// rather than returning a null version.
					ver = DenkiAPI.Profile_getVersion(source);
					if(ver == null) {
						throw new InvalidOperationException();
					}
					version = new string(DenkiAPI.Version_getExternalVersion(ver));
					// System.Version parses the external version text and throws if it is not in
					// major.minor[.build[.revision]] form, for example "2.1.0" gives Major 2,
					// Minor 1, Build 0.
					return new System.Version(version);
				}
			}
		}

		public virtual string DisplayVersion
		{
			get
			{
				unsafe {
					DenkiVersion* ver;

					var source = (DenkiProfile*)UnmanagedObject;
					if(source == null) {
						throw new InvalidOperationException();
					}
					ver = DenkiAPI.Profile_getVersion(source);
					if(ver == null) {
						throw new InvalidOperationException();
					}
					return new string(DenkiAPI.Version_getDisplayVersion(ver));
				}
			}
		}

		[return: MarshalAs(Unmanaged.U1)]
		public virtual bool @lock(uint msec)
		{
			unsafe {
				var source = (DenkiProfile*)UnmanagedObject;
				if(source == null) {
					throw new InvalidOperationException();
				}
				return DenkiAPI.Profile_lock(source, msec);
			}
		}

		[return: MarshalAs(Unmanaged.U1)]
		public virtual bool @lock()
		{
			unsafe {
				var source = (DenkiProfile*)UnmanagedObject;
				if(source == null) {
					throw new InvalidOperationException();
				}
				// uint.MaxValue is passed as the timeout, so this overload waits as long as the
				// native lock allows instead of giving up after a fixed number of milliseconds.
				return DenkiAPI.Profile_lock(source, uint.MaxValue);
			}
		}

		[return: MarshalAs(Unmanaged.U1)]
		public virtual bool unlock()
		{
			unsafe {
				var source = (DenkiProfile*)UnmanagedObject;
				if(source == null) {
					throw new InvalidOperationException();
				}
				return DenkiAPI.Profile_unlock(source);
			}
		}

		public virtual uint getWaitToRunTimeout()
		{
			unsafe {
				var source = (DenkiProfile*)UnmanagedObject;
				if(source == null) {
					throw new InvalidOperationException();
				}
				uint tmp = DenkiAPI.Profile_getWaitToRunTimeout(source);
				return tmp;
			}
		}

		/// <summary>
		/// Gets or sets the description of the profile's environment.
		/// </summary>
		public virtual string EnvDescription
		{
			get
			{
				unsafe {
					var source = (DenkiProfile*)UnmanagedObject;
					if(source == null) {
						throw new InvalidOperationException();
					}
					return new string(DenkiAPI.Profile_getEnvDescription(source));
				}
			}
			set
			{
				unsafe {
					var source = (DenkiProfile*)UnmanagedObject;
					if(source == null) {
						throw new InvalidOperationException();
					}
					DenkiAPI.Profile_setEnvDescription(source, value);
				}
			}
		}

		/// <summary>
		/// Finds the first folder of the profile that holds the given file.
		/// </summary>
		/// <param name="SearchFile">
		/// The file name to look for.
		/// </param>
		/// <returns>
		/// The folder path, or null if no folder holds the file.
		/// </returns>
		public virtual string findDirectory([In] string SearchFile)
		{
			unsafe {
				var source = (DenkiProfile*)UnmanagedObject;
				if(source == null) {
					throw new InvalidOperationException();
				}
				// A null native string means not found and is returned as null.
				char* dir = DenkiAPI.Profile_findDirectory(source, SearchFile);
				if(dir == null) {
					return null;
				}
				return new string(dir);
			}
		}

		/// <summary>
		/// Starts the product's program with this profile.
		/// </summary>
		/// <returns>
		/// The started process and thread, or null if the program could not start.
		/// </returns>
		public virtual ProcessInformation run([In, Optional] string CmdOption,
			[In, Optional, DefaultParameterValue(false), MarshalAs(Unmanaged.U1)] bool Suspended,
			[In, Optional, DefaultParameterValue(System.Diagnostics.ProcessWindowStyle.Normal)]
			System.Diagnostics.ProcessWindowStyle CmdShow,
			[In, Optional] string CurDir)
		{
			unsafe {
				var source = (DenkiProfile*)UnmanagedObject;
				if(source == null) {
					throw new InvalidOperationException();
				}
				_PROCESS_INFORMATION pi;
				if(!DenkiAPI.Profile_run(source, CmdOption, Suspended, (int)CmdShow, CurDir, &pi)) {
					return null;
				}
				return new ProcessInformation(&pi);
			}
		}

		/// <summary>
		/// Implements the IDisposable interface.
		/// </summary>
		protected virtual void Dispose([MarshalAs(Unmanaged.U1)] bool bDisposing)
		{
			if(bDisposing) {
				// dispose all managed resources.
				explicitlyDispose();
			} else {
				// The release runs in a finally block so a thread abort cannot interrupt it
				// between entering and finishing the cleanup.
				try {
				} finally {
					implicitlyDispose();
				}
			}
		}
		/// <summary>
		/// Implements the IDisposable interface.
		/// </summary>
		public void Dispose()
		{
			// Initiate dispose pattern. Execute explicit dispose
			Dispose(true);
			// take this object off the finalization queue so that no further cleanup happens
			// This prevents the destructor from being called.
			GC.SuppressFinalize(this);
		}
	}

	public class AccessRights : StaticWrapper, IDisposable
	{
		public enum Name {
			/// <summary>
			/// LastName shares its value with SymbolArchiveSymbolMaint, so it marks the highest
			/// right; keep it equal to the largest member when a right is added.
			/// </summary>
			LastName = DefaultPolicy + 26,

			SymbolArchiveSymbolMaint	= DefaultPolicy + 26,
			SymbolArchiveCircuitMaint	= DefaultPolicy + 25,
			PartsCfgMaint				= DefaultPolicy + 24,
			CircuitLockMaint			= DefaultPolicy + 23,
			BetsubanListMaint			= DefaultPolicy + 22,
			WireInfoMaint				= DefaultPolicy + 21,
			PomItemMaint				= DefaultPolicy + 20,
			BomDbMaint					= DefaultPolicy + 19,
			BomItemMaint				= DefaultPolicy + 18,
			PlotScrTemplateMaint		= DefaultPolicy + 17,
			DbConnectionMaint			= DefaultPolicy + 16,
			DencabiMaint				= DefaultPolicy + 15,
			SymbolCatalogMaint			= DefaultPolicy + 14,
			GateMaint					= DefaultPolicy + 13,
			ConvMaint					= DefaultPolicy + 12,
			GTBMaint					= DefaultPolicy + 11,
			STBMaint					= DefaultPolicy + 10,
			SystemSymbolMaint			= DefaultPolicy + 9,
			HistoryMaint				= DefaultPolicy + 8,
			ZumenTemplateMaint			= DefaultPolicy + 7,
			ZuwakuMaint					= DefaultPolicy + 6,
			LayerControlMaint			= DefaultPolicy + 5,
			LayerMaint					= DefaultPolicy + 4,
			SymbolArchiveGeneralMaint	= DefaultPolicy + 3,
			SymbolCharacteristicsMaint	= DefaultPolicy + 2,
			GeneralSettings				= DefaultPolicy + 1,
			DefaultPolicy				= 0,
		}
		public enum Value : int{
			IsAllowed	= 1,
			IsNotSpecified	= 0,
			IsDenied		= -1
		}
		/// <summary>
		/// The Denki Environment API object.
		/// </summary>
		private IntPtr m_pImp = IntPtr.Zero;

		/// <summary>
		/// Creates an empty rights table owned by the current user.
		/// </summary>
		public AccessRights()
		{
			unsafe {
				m_pImp = (IntPtr)DenkiAPI.AccessRights_Create();
			}
		}

		/// <summary>
		/// implements the IDisposable interface.
		/// perform explicit object tear down
		/// </summary>
		private unsafe void explicitlyDispose()
		{
			var source = (DenkiAccessRights*)m_pImp;
			// Clearing the handle first means later calls see zero, and a repeated Dispose does
			// nothing.
			if(source != null) {
				m_pImp = IntPtr.Zero;
				DenkiAPI.AccessRights_Release(source);
			}
		}

		/// <summary>
		/// implements the IDisposable interface.
		/// perform implicit object tear down
		/// </summary>
		private unsafe void implicitlyDispose()
		{
			var source = (DenkiAccessRights*)m_pImp;
			// Finalizer path: releases the native rights object without clearing the field.
			if(source != null) {
				DenkiAPI.AccessRights_Release(source);
			}
		}

		/// <summary>
		/// The unmanaged Element object.
		/// </summary>
		public sealed override IntPtr UnmanagedObject
		{
			get
			{
				unsafe {
					return m_pImp;
				}
			}
		}

		public unsafe String Owner {
			get {
				DenkiAccessRights* @this = (DenkiAccessRights*)m_pImp;
				return new string(DenkiAPI.AccessRights_getOwner(@this));
			}
		}
		public unsafe String OwnerDomain {
			get {
				DenkiAccessRights* @this = (DenkiAccessRights*)m_pImp;
				return new string(DenkiAPI.AccessRights_getOwnerDomain(@this));
			}
		}
		[System.Runtime.CompilerServices.IndexerName("Rights")]
		public unsafe Value this[Name name] {
			get {
				DenkiAccessRights* @this = (DenkiAccessRights*)m_pImp;
				// The managed Name value is cast straight to the native enum, so both enums must
				// keep the same numbering for every member.
				DenkiAccessRights.Name eName = (DenkiAccessRights.Name)name;
				DenkiAccessRights.Value value = DenkiAPI.AccessRights_getRight(@this, eName);
				switch(value)
				{
					case DenkiAccessRights.Value.IsAllowed:		 return Value.IsAllowed;
					case DenkiAccessRights.Value.IsNotSpecified: return Value.IsNotSpecified;
					case DenkiAccessRights.Value.IsDenied:		 return Value.IsDenied;
				}
				// A native value outside the three known cases is reported as not specified rather
				// than raising an error.
				return Value.IsNotSpecified;
			}
			set
			{
				DenkiAccessRights* @this = (DenkiAccessRights*)m_pImp;
				DenkiAccessRights.Name eName = (DenkiAccessRights.Name)name;
				// The managed Value is cast directly, so IsAllowed 1, IsNotSpecified 0 and
				// IsDenied -1 must match the native numbering.
				DenkiAccessRights.Value eValue = (DenkiAccessRights.Value)value;
				DenkiAPI.AccessRights_setRight(@this, eName, eValue);
			}
		}

		[return: MarshalType(Unmanaged.U1)]
		public unsafe bool isDenied(Name name)
		{
			DenkiAccessRights* @this = (DenkiAccessRights*)m_pImp;
			DenkiAccessRights.Name eName = (DenkiAccessRights.Name)name;
			return DenkiAPI.AccessRights_isDenied(@this, eName);
		}
		[return: MarshalType(Unmanaged.U1)]
		public unsafe bool isSpecified(Name name)
		{
			DenkiAccessRights* @this = (DenkiAccessRights*)m_pImp;
			DenkiAccessRights.Name eName = (DenkiAccessRights.Name)name;
			return DenkiAPI.AccessRights_isSpecified(@this, eName);
		}
		[return: MarshalType(Unmanaged.U1)]
		public unsafe bool isAllowed(Name name)
		{
			DenkiAccessRights* @this = (DenkiAccessRights*)m_pImp;
			DenkiAccessRights.Name eName = (DenkiAccessRights.Name)name;
			return DenkiAPI.AccessRights_isAllowed(@this, eName);
		}

		/// <summary>
		/// Implements the IDisposable interface.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
			if(bDisposing) {
				// dispose all managed resources.
				explicitlyDispose();
			} else {
				try {
				} finally {
					implicitlyDispose();
				}
			}
		}
		/// <summary>
		/// Implements the IDisposable interface.
		/// </summary>
		public void Dispose()
		{
			// Initiate dispose pattern. Execute explicit dispose
			Dispose(true);
			// take this object off the finalization queue so that no further cleanup happens
			// This prevents the destructor from being called.
			GC.SuppressFinalize(this);
		}
	}
	
	public class PackFile : StaticWrapper, IDisposable
	{
		/// <summary>
		/// The Denki Environment API object.
		/// </summary>
		private IntPtr m_pImp = IntPtr.Zero;

		/// <summary>
		/// Creates a pack file for the given archive file name.
		/// </summary>
		public PackFile([In] string FileName)
		{
			unsafe {
				m_pImp = (IntPtr)DenkiAPI.PackFile_Create(FileName);
			}
		}

		/// <summary>
		/// implements the IDisposable interface.
		/// perform explicit object tear down
		/// </summary>
		private unsafe void explicitlyDispose()
		{
			var source = (DenkiPackFile*)m_pImp;
			// The handle is cleared before release, so a second Dispose or a later check against
			// zero sees the file as gone.
			if(source != null) {
				m_pImp = IntPtr.Zero;
				DenkiAPI.PackFile_Release(source);
			}
		}

		/// <summary>
		/// implements the IDisposable interface.
		/// perform implicit object tear down
		/// </summary>
		private unsafe void implicitlyDispose()
		{
			var source = (DenkiPackFile*)m_pImp;
			// Finalizer path: releases the native package without clearing the field.
			if(source != null) {
				DenkiAPI.PackFile_Release(source);
			}
		}

		/// <summary>
		/// The unmanaged Element object.
		/// </summary>
		public sealed override IntPtr UnmanagedObject
		{
			get
			{
				unsafe {
					return m_pImp;
				}
			}
		}

		[return: MarshalAs(Unmanaged.U1)]
		public unsafe bool openForUpdate([In] ProductCore Prod)
		{
			DenkiPackFile* pack = (DenkiPackFile*)m_pImp;
			// A disposed or never-opened package has a zero handle and cannot be opened for
			// update.
			if(pack == null) {
				throw new System.InvalidOperationException();
			}
			// Any ProductCore, main product or module, can be passed because only its native core
			// pointer is used.
			if(Prod == null) {
				throw new System.ArgumentNullException("Prod", "null ProductCore");
			}
			DenkiProductCore* product = (DenkiProductCore*)Prod.UnmanagedObject;
			if(product == null) {
				throw new System.ArgumentNullException("Prod", "null ProductCore");
			}
			return DenkiAPI.Product_Package_openForUpdate(pack, product);
		}

		public unsafe void close()
		{
			var source = (DenkiPackFile*)m_pImp;
			if(source == null) {
				throw new System.InvalidOperationException();
			}
			// Closing does not release the native package; Dispose is still needed to free it.
			DenkiAPI.Product_Package_close(source);
		}

		/// <summary>
		/// Implements the IDisposable interface.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
			if(bDisposing) {
				// dispose all managed resources.
				explicitlyDispose();
			} else {
				try {
				} finally {
					implicitlyDispose();
				}
			}
		}
		/// <summary>
		/// Implements the IDisposable interface.
		/// </summary>
		public void Dispose()
		{
			// Initiate dispose pattern. Execute explicit dispose
			Dispose(true);
			// take this object off the finalization queue so that no further cleanup happens
			// This prevents the destructor from being called.
			GC.SuppressFinalize(this);
		}
	}
}
