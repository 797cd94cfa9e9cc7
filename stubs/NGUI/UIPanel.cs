// Stand-in for NGUI's UIPanel: the alpha of every widget under it.
using UnityEngine;

public class UIPanel : MonoBehaviour {

	public float alpha = 1f;
}
