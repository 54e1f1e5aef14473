/// <summary>
/// One row of the item sheet, as stored in the SheetData asset's lists. It holds ints for codes,
/// types, amounts and prices, strings for the name, icon, description and the two drop ranges, and
/// two bool flags.
/// </summary>
public class ItemData : SheetData<ItemData.Param>
{
	[System.SerializableAttribute]
	public class Param
	{
		public int item_cd;
		public string item_name;
		public int item_type;
		public string icon;
		public string description;
		public int favor;
		public int up_str;
		public int up_int;
		public int up_dex;
		public int up_apl;
		public int up_mrl;
		public int rst_fatigue;
		public int height;
		public int weight;
		public int bust;
		public int waist;
		public int hip;
		public bool rst_adventure_cd;
		public int bug_size;
		public int shop_type;
		public int buying_price;
		public int crystal_price;
		public int drop_stage;
		public bool rare_flg;
		public int event_no;
		public string drop_range_befor;
		public string drop_range_after;
	}
}
