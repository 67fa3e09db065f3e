/*
 * Extends the product description with a sample data location, a settable document subdirectory,
 * and per-product document directory, priority and environment-append calls.
 */
using System.Runtime.InteropServices;

namespace Ixvidex.Common
{
	public interface ISubProduct : IProductCore
	{
		RawLocator SampleDataLocation { get; }

		[return: MarshalAs(UnmanagedType.U1)]
		bool getSampleDataLocation(RawLocator loc);

		string getDocumentDirectory(Product Prod);

		string DocumentSubDirectory { get; set; }

		[return: MarshalAs(UnmanagedType.U1)]
		bool appendEnv(EnvData Data);

		ProductPriority getPriority(Product Prod);
	}
}
