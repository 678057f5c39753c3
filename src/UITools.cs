/*
 * Sets the active state of a GameObject and all its descendants: activation runs parent first,
 * then children; deactivation runs children first, then the parent, each object switched on its
 * own.
 */
using UnityEngine;

public class UITools : MonoBehaviour {
	public static void SetActive(GameObject go, bool state) {
		if (state) {
			Activate(go.transform);
		} else {
			Deactivate(go.transform);
		}
	}

	static void Activate (Transform t) {
		SetActiveSelf(t.gameObject, true);
		for (int i = 0, imax = t.GetChildCount(); i < imax; ++i) {
			Transform child = t.GetChild(i);
			Activate(child);
		}
	}

	static void Deactivate (Transform t) {
		for (int i = 0, imax = t.GetChildCount(); i < imax; ++i) {
			Transform child = t.GetChild(i);
			Deactivate(child);
		}
		SetActiveSelf(t.gameObject, false);
	}
	
	public static void SetActiveSelf(GameObject go, bool state) 
	{
		go.SetActive(state);
	}
}
