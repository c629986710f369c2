// Stand-in for the mini map asset (bl_MiniMap): the map's UI root, and items whose graphic is a copy of their
// prefab under the scene's map, removed by DestroyItem.
using UnityEngine;

public enum ItemEffect { None }

public class bl_MiniMap : MonoBehaviour
{
}

public class bl_MiniMapItem : MonoBehaviour
{
	public GameObject GraphicPrefab;
	public Sprite Icon;
	public float Size, BorderOffScreen, OffScreenSize;
	public bool OffScreen, isInteractable;
	public ItemEffect m_Effect;
	GameObject graphic;

	void Start ()
	{
		bl_MiniMap[] maps = FindObjectsOfType<bl_MiniMap> ();
		if (maps.Length > 0) {
			graphic = Instantiate (GraphicPrefab);
			graphic.name = name + " icon";
			graphic.transform.SetParent (maps[0].transform);
		}
	}

	public void DestroyItem (bool inmediate)
	{
		if (graphic != null)
			Destroy (graphic);
	}
}
