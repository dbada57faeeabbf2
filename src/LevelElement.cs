using System;

using UnityEngine;

/// <summary>
/// One placed element of a level: its prefab's Resources name and transform, and the two world
/// points that a wall or a blocked area is drawn between.
/// </summary>
[Serializable]
public class LevelElement
{
	public string prefab;
	public Vector3 position;
	public Quaternion rotation;
	public Vector3 scale;
	public Vector3 worldPosition1;
	public Vector3 worldPosition2;
}
