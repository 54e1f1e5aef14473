/// <summary>
/// A SheetData whose Param rows each hold one party_name string.
/// </summary>
public class AdvPartyData : SheetData<AdvPartyData.Param>
{
	[System.SerializableAttribute]
	public class Param
	{
		public string party_name;
	}
}
