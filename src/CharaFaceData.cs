/// <summary>
/// A SheetData whose Param rows hold step, face and message values.
/// </summary>
public class CharaFaceData : SheetData<CharaFaceData.Param>
{
	[System.SerializableAttribute]
	public class Param
	{
		public int step;
		public int face;
		public string message;
	}
}
