/*
 * Inspector data for one scenery: the ambient colors and intensity that SceneController fades
 * toward.
 */
using UnityEngine;

public class SceneSettings : MonoBehaviour {

	public SceneryType scenery;
	public Color ambientSkyColor = Color.white;
	public Color ambientEquatorColor = Color.white;
	public Color ambientGroundColor = Color.white;

	public float ambientIntensity = 0.8f;

}
