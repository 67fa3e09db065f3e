/*
 * Describes the main product: settable environment base, symbol library and document directories,
 * opening, setting and closing a target product, an environment seed, and compatibility checks
 * against other product names.
 */
using System.Runtime.InteropServices;

namespace Ixvidex.Common
{
	public enum CompatibilityCategory
	{
		/// <summary>
		/// ImportCompatibility is the only category and the default for the Cat parameter of
		/// getProductCompatibility.
		/// </summary>
		ImportCompatibility
	};

	public enum CompatibilityStatus :int
	{
		UnknownCompatibility = 0,
 
		NotCompatible = 1,
  
		Compatible = 2,
  
		Identical = 3
	};

	public interface IMainProduct : Ixvidex.Common.IProductCore
	{
		string EnvBaseDirectory { get; set; }

		string SymbolLibraryDirectory { get; set; }

		string DocumentDirectory { get; set; }

		/// <summary>
		/// As an out parameter, Target must be assigned by an implementation even when it returns
		/// false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool openTargetProduct([Out]out TargetProduct Target);

		/// <summary>
		/// Target is passed by ref, so the callee may change the caller's variable.
		/// </summary>
		void closeTargetProduct(ref TargetProduct Target);

		[return: MarshalAs(UnmanagedType.U1)]
		bool setTargetProduct(TargetProduct Target);

		[return: MarshalAs(UnmanagedType.U1)]
		bool setCurProd();

		EnvData getEnvSeed();

		Ixvidex.Common.CompatibilityStatus getProductCompatibility(string ProdName,
			[Optional][DefaultParameterValue(CompatibilityCategory.ImportCompatibility)]Ixvidex.Common.CompatibilityCategory Cat);

		[return: MarshalAs(UnmanagedType.U1)]
		bool isImportCompatible(string ProdName);
	}
}
