/*
 * Describes a target profile with product key, name and editable description, plus file directory
 * search, running, locking, unlocking and a wait-to-run timeout.
 */
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace Ixvidex.Common
{
	public interface ITargetProfile
	{
		string ProductKey { get; }

		string ProfileName { get; }

		string EnvDescription { get; set; }

		string findDirectory(string SearchFile);

		ProcessInformation run(
			[Optional] string CmdOption,
			[Optional][MarshalAs(UnmanagedType.U1)][DefaultParameterValue(false)]bool Suspended,
			[Optional][DefaultParameterValue(ProcessWindowStyle.Normal)]ProcessWindowStyle CmdShow,
			[Optional] string CurDir);

		/// <summary>
		/// The @ prefix lets the C# keyword lock serve as a method name.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool @lock(uint p0);

		[return: MarshalAs(UnmanagedType.U1)]
		bool @lock();

		[return: MarshalAs(UnmanagedType.U1)]
		bool unlock();

		uint getWaitToRunTimeout();
	}
}
