/*
 * Pooled floating label. After Init it drifts upward with steadily growing speed, waits 0.8 s,
 * then fades at one alpha unit per second. At zero alpha it returns itself to FastPoolManager.
 */
using UnityEngine;

public class UIHintLabel : MonoBehaviour, IFastPoolItemExt {

	Transform t;
	public UILabel label;
	bool initialized;
	float moveSpeed;
	float t_alphaDelay;

	public int FastPoolID { get; set; }

	public void Start(){
		t = transform;
	}

	public void Init(string ptext, Color pcolor){
		label.alpha = 1.0f;
		label.text = ptext;
		label.color = pcolor;

		initialized = true;
	}

	void Update(){
		
		if(!initialized){
			return;
		}
		
		t.Translate(Vector3.up*moveSpeed*Time.deltaTime, Space.Self);
		
		moveSpeed += 2.0f*Time.deltaTime;

		// The delay runs down first; fading starts only once it reaches exactly zero.
		if(t_alphaDelay == 0f){
			label.alpha = Mathf.MoveTowards(label.alpha, 0.0f, Time.deltaTime);		
		}else{
			t_alphaDelay = Mathf.MoveTowards(t_alphaDelay, 0.0f, Time.deltaTime);
		}
		
		if(label.alpha == 0){
			FastPoolManager.FastDestroy(FastPoolID, gameObject);
			return;
		}
	}

	#region IFastPoolItemExt implementation
	/// <summary>
	/// Runs on each pool spawn and resets motion and fade; the label stays still until Init is
	/// called.
	/// </summary>
	public void OnFastInstantiate ()
	{
		initialized = false;
		moveSpeed = 0.0f;
		label.alpha = 1.0f;
		t_alphaDelay = 0.8f;
	}
	#endregion
}
