/*
 * Builds the maps from the shipped map config; currentMap is the one the next race runs on
 * (scene "Play" + its Id), the first map until another is chosen.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapManager : Single<MapManager>
{
    public List<Map> mapList = new List<Map>();

    public Map currentMap;

    public MapManager()
    {
        MapInfoConfigSheetSerializableSet config = Resources.Load<MapInfoConfigSheetSerializableSet>("MapInfoConfigSheetSerializableSet");
        for (int i = 0; i < config.MapInfoConfigs.Length; i++)
        {
            mapList.Add(new Map(config.MapInfoConfigs[i]));
        }
        currentMap = mapList[0];
    }
}
