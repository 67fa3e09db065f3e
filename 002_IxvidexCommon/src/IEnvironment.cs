/*
 * Declares the contract for an environment: product and sub-product checks, the user data,
 * environment, defaults, symbol library and document locations, the current user and timestamps,
 * access rights and process launching. Most locations appear twice: as a property that returns a
 * locator, and as a get method that takes a caller's locator and returns a bool. Every bool result
 * and bool parameter is marshalled as one byte, so the interface lines up with a native
 * single-byte boolean across interop.
 */
using System;
using System.Diagnostics;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Ixvidex.Common
{
	public interface IEnvironment
	{
		[return: MarshalAs(UnmanagedType.U1)]
		bool isProductOf(Product prod);

		[return: MarshalAs(UnmanagedType.U1)]
		bool hasSubProduct(SubProduct SubProd);

		[return: MarshalAs(UnmanagedType.U1)]
		bool hasSubProduct(string SubProdName);

		[return: MarshalAs(UnmanagedType.U1)]
		bool hasInstalledSubProduct(string SubProdName);

		[return: MarshalAs(UnmanagedType.U1)]
		bool retireSubProduct(SubProduct SubProd);

		[return: MarshalAs(UnmanagedType.U1)]
		bool retireSubProduct(string SubProdName);

		System.Version EnvVersion{get;}

		EnvLocator UserDataLocation { get; }

		RawLocator EnvLocation { get; }

		/// <summary>
		/// IndexerName makes this indexer appear to other .NET languages as a property named
		/// EnvSubLocation instead of the default Item.
		/// </summary>
		[IndexerName("EnvSubLocation")]
		RawLocator this[string SubDir]{get;}

		RawLocator UserDefaultsLocation { get; }

		RawLocator SymbolLibraryLocation { get; }

		RawLocator DocumentLocation { get; }

		[return: MarshalAs(UnmanagedType.U1)]
		bool getUserDataLocation(EnvLocator loc);

		[return: MarshalAs(UnmanagedType.U1)]
		bool getEnvLocation(RawLocator loc);

		/// <summary>
		/// Optional with DefaultParameterValue(false) lets callers omit CreateIfNotExist, which
		/// then arrives as false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool getEnvSubLocation(RawLocator loc, string SubDir,
			[Optional][MarshalAs(UnmanagedType.U1)][DefaultParameterValue(false)]bool CreateIfNotExist);

		/// <summary>
		/// Overload that hands back the locator itself instead of taking one in and reporting
		/// success as a bool.
		/// </summary>
		RawLocator getEnvSubLocation(string SubDir,
			[Optional][MarshalAs(UnmanagedType.U1)][DefaultParameterValue(false)]bool CreateIfNotExist);

		[return: MarshalAs(UnmanagedType.U1)]
		bool getUserDefaultsLocation(RawLocator loc);

		[return: MarshalAs(UnmanagedType.U1)]
		bool getSymbolLibraryLocation(RawLocator loc);

		string getEnvSymbolLibraryDirectory();

		/// <summary>
		/// CopyFromProduct is false when omitted.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool setEnvSymbolLibraryDirectory(string Dir,
			[Optional][MarshalAs(UnmanagedType.U1)][DefaultParameterValue(false)]bool CopyFromProduct);

		/// <summary>
		/// EraseAllFiles is false when omitted, so a call with no argument passes false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool unsetEnvSymbolLibraryDirectory(
			[Optional][MarshalAs(UnmanagedType.U1)][DefaultParameterValue(false)]bool EraseAllFiles);

		[return: MarshalAs(UnmanagedType.U1)]
		bool getDocumentLocation(RawLocator loc);

		string getEnvDocumentDirectory();

		[return: MarshalAs(UnmanagedType.U1)]
		bool setEnvDocumentDirectory(string Dir,
			[Optional][MarshalAs(UnmanagedType.U1)][DefaultParameterValue(false)]bool CopyFromProduct);

		[return: MarshalAs(UnmanagedType.U1)]
		bool unsetEnvDocumentDirectory(
			[Optional][MarshalAs(UnmanagedType.U1)][DefaultParameterValue(false)]bool EraseAllFiles);

		string CUser { get; }

		string CDomain { get; }

		/// <summary>
		/// SecurityIdentifier is the Windows SID type from System.Security.Principal.
		/// </summary>
		SecurityIdentifier CUserSid { get; }

		DateTime CTime { get; }

		DateTime UTime { get; }

		/// <summary>
		/// The U1 attribute sits on the getter because the marshalled return value belongs to the
		/// accessor method, not to the property.
		/// </summary>
		bool EnvUpdated { [return: MarshalAs(UnmanagedType.U1)] get; }

		void resetUpdateMarker();

		[return: MarshalAs(UnmanagedType.U1)]
		bool rebuildProfile();

		/// <summary>
		/// CmdOption and CurDir are optional with no declared default, so omitted strings arrive as
		/// null; Suspended defaults to false and CmdShow to ProcessWindowStyle.Normal.
		/// </summary>
		ProcessInformation call(ProductCore Prod,
			string Application,
			[Optional] string CmdOption,
			[Optional][MarshalAs(UnmanagedType.U1)][DefaultParameterValue(false)]bool Suspended,
			[Optional][DefaultParameterValue(ProcessWindowStyle.Normal)]ProcessWindowStyle CmdShow,
			[Optional] string CurDir);

		/// <summary>
		/// Same parameters and defaults as the overload above, without the ProductCore argument.
		/// </summary>
		ProcessInformation call(string Application,
			[Optional] string CmdOption,
			[Optional][MarshalAs(UnmanagedType.U1)][DefaultParameterValue(false)]bool Suspended,
			[Optional][DefaultParameterValue(ProcessWindowStyle.Normal)]ProcessWindowStyle CmdShow,
			[Optional] string CurDir);

		/// <summary>
		/// call32 mirrors the call overloads parameter for parameter, including the same defaults.
		/// </summary>
		ProcessInformation call32(ProductCore Prod,
			string Application,
			[Optional] string CmdOption,
			[Optional][MarshalAs(UnmanagedType.U1)][DefaultParameterValue(false)]bool Suspended,
			[Optional][DefaultParameterValue(ProcessWindowStyle.Normal)]ProcessWindowStyle CmdShow,
			[Optional] string CurDir);

		ProcessInformation call32(string Application,
			[Optional] string CmdOption,
			[Optional][MarshalAs(UnmanagedType.U1)][DefaultParameterValue(false)]bool Suspended,
			[Optional][DefaultParameterValue(ProcessWindowStyle.Normal)]ProcessWindowStyle CmdShow,
			[Optional] string CurDir);

		/// <summary>
		/// Effective, engineers' and operators' access rights are the only settable properties in
		/// this interface; AccessControlled between them is read-only.
		/// </summary>
		AccessRights EffectiveAccessRights { get; set; }

		bool AccessControlled { [return: MarshalAs(UnmanagedType.U1)] get; }

		AccessRights EngineersAccessRights { get; set; }

		AccessRights OperatorsAccessRights { get; set; }

		string EnvHandle { get; }

		[return: MarshalAs(UnmanagedType.U1)]
		bool isEnvHandle(string Str);
	}
}
