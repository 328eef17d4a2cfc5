/*
 * Serializable rows of car and map settings. The two ScriptableObject classes hold arrays of these
 * rows so they can be stored as assets and edited in the Unity editor.
 */
using UnityEngine;

[System.Serializable]
public class CarInfoConfigSheet
{
	public int objid;
	public int  carid;
	public string   carname;
	public float []price;
	public float []carMaxSpeed;
	public float []carAcc;
	public int []carBrake;
	public float []carNos;
}

[System.Serializable]
public class MapInfoConfigSheet
{
	public int mapid;
	public string scene_name;
	public float []locktype;
}


[System.Serializable]
public class CarInfoConfigSheetSerializableSet :  ScriptableObject{
	public CarInfoConfigSheet[] CarInfoConfigs;
}

[System.Serializable]
public class MapInfoConfigSheetSerializableSet :  ScriptableObject{
	public MapInfoConfigSheet[] MapInfoConfigs;
}
