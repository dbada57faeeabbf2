using UnityEngine;

/// <summary>
/// On each loadable prefab; LevelLoader calls AfterLoad once the element is placed.
/// </summary>
public class SerializableElement : MonoBehaviour {

	// An element whose transform is all it keeps has nothing more to restore.
	public virtual void AfterLoad(LevelElement element)
	{
	}
}
