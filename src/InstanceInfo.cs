using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One instance (map) of the instance configuration: names, the level to enter, the map picture
/// and its world corners, music, and the points shown on the map or used to move between maps.
/// </summary>
public class InstanceInfo
{
    /// <summary>
    /// A transfer point: standing within radius of pos takes the host to another map.
    /// </summary>
    public class TransPoint
    {
        public int id;
        public Vector3 pos;
        public float radius;
    }

    /// <summary>
    /// A point of a path move: where it starts (pos) and where it takes to (tpos).
    /// </summary>
    public class PathMovePoint
    {
        public int id;
        public Vector3 pos;
        public Vector3 tpos;
    }

    /// <summary>
    /// A named place shown on the map (a home, a shop).
    /// </summary>
    public class MapPoint
    {
        public int homeTid;
        public string name;
        public string imgPath;
        public Vector3 pos;
    }

    public int InstID;
    public string Name;
    public string NameEn;
    public int needLv;
    public string BackMusic;
    // the map's scene, e.g. Scene&town.unity
    public string scenePath;
    public bool ForbidRide;
    public bool showPlayerName;

    // the map picture, its size and scale, and the world positions of its corners
    public string mapPath;
    public float mapScale;
    public float mapWidth;
    public float mapHeight;
    public Vector3 coordinaterLD;
    public Vector3 coordinaterLU;
    public Vector3 coordinaterRU;

    public List<MapPoint> mapPointList = new List<MapPoint>();
    public List<TransPoint> transPointList = new List<TransPoint>();
    public Dictionary<int, PathMovePoint> pathMovePointDic = new Dictionary<int, PathMovePoint>();

    /// <summary>
    /// The transfer point nearest pos (on the ground plane); null when the map has none.
    /// </summary>
    public TransPoint FindNearestTransPos(Vector3 pos)
    {
        TransPoint nearest = null;
        float best = float.MaxValue;
        for (int i = 0; i < transPointList.Count; i++)
        {
            Vector3 d = transPointList[i].pos - pos;
            d.y = 0f;
            float dist = d.sqrMagnitude;
            if (dist < best)
            {
                best = dist;
                nearest = transPointList[i];
            }
        }
        return nearest;
    }
}
