/// <summary>
/// A SheetData whose Param rows hold event number and name, two range strings and a drop rate.
/// </summary>
public class ClothEventData : SheetData<ClothEventData.Param>
{
	[System.SerializableAttribute]
	public class Param
	{
		public int event_no;
		public string event_name;
		public string core_range_befor;
		public string core_range_after;
		public int material_drop_rate;
	}
}
