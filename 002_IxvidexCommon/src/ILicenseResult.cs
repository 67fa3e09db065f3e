/*
 * Reports a license check outcome as a status code and a heartbeat interval.
 */
namespace Ixvidex.Common
{
	public enum LicenseStatus : int
	{
		Success = 0,

		Fail = 1,

		UnknownAppName = 2,
	}

	public interface ILicenseResult
	{
		LicenseStatus Status { get; }

		uint HeartbeatInterval { get; }
	}
}
