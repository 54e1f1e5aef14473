/// <summary>
/// A SheetData whose Param rows each hold a single hint string.
/// </summary>
public class EndingHintData : SheetData<EndingHintData.Param>
{
	[System.SerializableAttribute]
	public class Param
	{
		public string hint;
	}
}
