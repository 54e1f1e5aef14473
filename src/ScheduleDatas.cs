/// <summary>
/// Sheet row type holding a name and an action place number, loaded through SheetData.
/// </summary>
public class ScheduleDatas : SheetData<ScheduleDatas.Param>
{
	[System.SerializableAttribute]
	public class Param
	{
		public string name;
		public int actionPlace;
	}
}
