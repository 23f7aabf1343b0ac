// Stand-in for the Sdkbox in-app purchase plug-in: the product a store reports. No store is rebuilt,
// so a run never buys anything; only a test's own call hands a Product to an onSuccess.
namespace Sdkbox {
	public class Product {
		public string name;
		public string id;
	}
}
