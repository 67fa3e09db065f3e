/*
 * Describes a product: its name, display text and version, plus program, system data, environment
 * defaults and sample locations, each offered as a locator property and as a get method that takes
 * a caller's locator and returns a one-byte bool.
 */
using System;
using System.Runtime.InteropServices;

namespace Ixvidex.Common
{
	/// <summary>
	/// Values do not follow declaration order: Obsoluted is 3 and Deprecated is 2, so comparing by
	/// value ranks Deprecated below Obsoluted.
	/// </summary>
	public enum ProductPriority : int
	{
		Error = 0,

		NotApplicable = 1,
		
		Obsoluted = 3,
		
		Deprecated = 2,
		
		Optional = 4,
		
		Recomended = 5,
		
		Important = 6,
		
		Mandatory = 7
	};

	public interface IProductCore
	{
		string ProdName { get; }
  
		string DisplayString { get; }
  
		string DisplayVersion { get; }
  
		System.Version ProductVersion { get; }

		RawLocator ProgramLocation { get; }

		RawLocator SystemDataLocation { get; }

		RawLocator EnvDefaultsLocation { get; }

		RawLocator SampleSymbolsLocation { get; }

		RawLocator SampleDrawingsLocation { get; }

		[return: MarshalAs(UnmanagedType.U1)]
		bool getProgramLocation(RawLocator loc);

		[return: MarshalAs(UnmanagedType.U1)]
		bool getSystemDataLocation(RawLocator loc);
 
		[return: MarshalAs(UnmanagedType.U1)]
		bool getEnvDefaultsLocation(RawLocator loc);
 
		[return: MarshalAs(UnmanagedType.U1)]
		bool getSampleSymbolsLocation(RawLocator loc);

		[return: MarshalAs(UnmanagedType.U1)]
		bool getSampleDrawingsLocation(RawLocator loc);

		/// <summary>
		/// Only the system data location has a sub-location form, which takes the subdirectory name
		/// as a string.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool getSystemDataSubLocation(RawLocator loc, string SubDir);
	}
}
