/// <summary>
/// A SheetData whose Param rows hold a background name and two message strings.
/// </summary>
public class EndingData : SheetData<EndingData.Param>
{
	[System.SerializableAttribute]
	public class Param
	{
		public string ending_background;
		public string end_message;
		public string message;
	}
}
