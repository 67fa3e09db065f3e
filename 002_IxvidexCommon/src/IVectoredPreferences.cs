/*
 * Adds position-based access to buffered preferences: a value count, names by index, and string,
 * Int32, UInt32 and double values addressed by uint.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Ixvidex.Common
{
	public interface IVectoredPreferences : IBufferedPreferences
	{
		uint ValueCount { get; }

		[SpecialName]
		string get_NameAt([In]uint Index);

		[SpecialName]
		void set_NameAt([In]uint Index, [In]string Name);

		[SpecialName]
		string get_StringAt([In]uint Name);

		[SpecialName]
		void set_StringAt([In]uint Name, [In]string Data);

		[SpecialName]
		int get_Int32At([In]uint Name);

		[SpecialName]
		void set_Int32At([In]uint Name, [In]int Data);

		[SpecialName]
		uint get_UInt32At([In]uint Name);

		[SpecialName]
		void set_UInt32At([In]uint Name, [In]uint Data);

		/// <summary>
		/// Named DoubleAt to keep it apart from the inherited Double indexer, which takes the same
		/// uint parameter.
		/// </summary>
		[IndexerName("DoubleAt")]
		double this[[In]uint Name] { get;  set; }
	}
}
