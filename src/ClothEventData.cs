using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ClothEventData : ScriptableObject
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
		public int event_no;
		public string event_name;
		public string core_range_befor;
		public string core_range_after;
		public int material_drop_rate;
	}
}
