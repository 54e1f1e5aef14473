/// <summary>
/// A SheetData whose Param rows hold step, place, face, message and loveflg.
/// </summary>
public class CharaTapData : SheetData<CharaTapData.Param>
{
	[System.SerializableAttribute]
	public class Param
	{
		public int step;
		public int place;
		public int face;
		public string message;
		public int loveflg;
	}
}
