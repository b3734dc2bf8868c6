// Stand-in for the NGUI toolkit: adding and showing widgets, and the widgets that the scenes hold.
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		return go;
	}// AddChild
	
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}// SetActive
}// class NGUITools

public class UITexture : MonoBehaviour
{
	public Material material;
}// class UITexture

public class UIPanel : MonoBehaviour
{
}// class UIPanel
