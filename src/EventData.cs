using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventData : ScriptableObject
{
	public List<Sheet> sheets = new List<Sheet> ();

	[System.SerializableAttribute]
	public class Sheet
	{
		public string name = string.Empty;
		public List<Param> list = new List<Param>();
	}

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
	}
}
