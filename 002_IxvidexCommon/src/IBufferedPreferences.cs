/*
 * Adds save, close and clear calls and feature and open-mode values to preference access.
 */
using System.Runtime.InteropServices;

namespace Ixvidex.Common
{
	public interface IBufferedPreferences : IPreferences
	{
		[return: MarshalAs(UnmanagedType.U1)]
		bool savePreferences();

		void closePreferences();

		void clearPreferences();

		uint Feature { get; }

		uint OpenMode{get;}
	}
}
