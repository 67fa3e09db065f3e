/*
 * Defines typed access to preference values, each reachable by a uint id or a string name, as
 * string, Int32, UInt32 or double.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Ixvidex.Common
{
	public interface IPreferences
	{
		string Key { get; set; }
		/// <summary>
		/// SpecialName flags these get_ and set_ methods as accessor-named; C# code still calls
		/// them as ordinary methods.
		/// </summary>
		[SpecialName]
		string get_String([In]uint Name);

		[SpecialName]
		string get_String([In]string Name);

		[SpecialName]
		void set_String([In]uint Name, [In]string Data);

		[SpecialName]
		void set_String([In]string Name, [In]string Data);

		[SpecialName]
		int get_Int32([In]uint Name);

		[SpecialName]
		int get_Int32([In]string Name);

		[SpecialName]
		void set_Int32([In]uint Name, [In]int Data);

		[SpecialName]
		void set_Int32([In]string Name, [In]int Data);

		[SpecialName]
		uint get_UInt32([In]uint Name);

		[SpecialName]
		uint get_UInt32([In]string Name);

		[SpecialName]
		void set_UInt32([In]uint Name, [In]uint Data);

		[SpecialName]
		void set_UInt32([In]string Name, [In]uint Data);

		/// <summary>
		/// Both double indexers carry the name Double, so outside C# they surface as one indexed
		/// property with uint and string overloads.
		/// </summary>
		[IndexerName("Double")]
		double this[[In]uint Name] { get;  set; }

		[IndexerName("Double")]
		double this[[In]string Name] { get;  set; }
	}
}
