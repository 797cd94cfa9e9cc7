// Stand-in for NGUI's UIWidget: the colour and alpha its labels, sprites and textures share.
using UnityEngine;

public class UIWidget : MonoBehaviour {

	public Color color = Color.white;

	public float alpha {
		get {
			return color.a;
		}
		set {
			color.a = value;
		}
	}
}
