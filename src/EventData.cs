/// <summary>
/// A SheetData whose Param rows hold an event's type, name and message, stat values, two choices
/// with their next event numbers, stat, renown and heart changes, and an ending number.
/// </summary>
public class EventData : SheetData<EventData.Param>
{
	[System.SerializableAttribute]
	public class Param
	{
		public int EventNo;
		public string event_type;
		public string event_name;
		public int event_str;
		public int event_int;
		public int event_dex;
		public int event_apl;
		public int event_mrl;
		public int event_renown;
		public string message;
		public string choice1;
		public string choice2;
		public int next1;
		public int next2;
		public int up_str;
		public int up_int;
		public int up_dex;
		public int up_apl;
		public int up_mrl;
		public int up_renown;
		public int up_hart;
		public int ending_no;
	}
}
