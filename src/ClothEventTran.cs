/// <summary>
/// A SheetData whose Param rows hold event number, material item number, required and
/// crystal_decrease.
/// </summary>
public class ClothEventTran : SheetData<ClothEventTran.Param>
{
	[System.SerializableAttribute]
	public class Param
	{
		public int event_no;
		public int material_item_no;
		public int required;
		public int crystal_decrease;
	}
}
