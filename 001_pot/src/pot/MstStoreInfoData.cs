using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// A stone pack of the store: the product id that billing knows it by, and its price in yen.
	/// </summary>
	public class MstStoreInfoData
	{
		private int id;
		private string product_id;
		private int price;

		public MstStoreInfoData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public int Id
		{
			get { return id; }
		}

		public string ProductId
		{
			get { return product_id; }
		}

		public int Price
		{
			get { return price; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			this.id = JsonValue.get<int>(json, "id", this.id);
			this.product_id = JsonValue.get<string>(json, "product_id", this.product_id);
			this.price = JsonValue.get<int>(json, "price", this.price);
		}
	}
}
