/*
 * Base for UI screens. Show and Hide only set a target alpha; Update moves the panel alpha toward
 * it at 7 per second, so a full fade takes about 0.14 s. Subclasses hook OnShow, OnHide and
 * OnUpdate, and OnUpdate runs only while visible.
 */
using UnityEngine;

public class UIBase : MonoBehaviour {

	protected UIType type;
	public UIType Type{
		get{
			return type;
		}
	}

	protected UIController uic;
	public UIPanel panel;

	float panelAlpha;
	protected float panelTargetAlpha;
	protected bool isVisible;

	public virtual void Reset(){

	}

	public virtual void Awake () {
		if(panel == null){
			panel = GetComponent<UIPanel>();
		}
		// Screens start transparent until Show raises the target alpha.
		SetPanelAlpha(0);
	}

	void SetPanelAlpha(float palpha){
		if(panel == null){
			return;
		}
		panel.alpha = palpha;
	}

	public virtual void Start () 
	{
	}

	public void Init(UIController puic){
		uic = puic;
	}

	public void Show(){
		OnShow();
		Refresh();
		isVisible = true;
	}
	protected virtual void OnShow(){
		panelTargetAlpha = 1;
	}

	public void Refresh(){
	}
	
	/// <summary>
	/// Refreshs the UI with game data.
	/// </summary>
	protected virtual void OnRefresh(){
	}

	public void Hide(){
		isVisible = false;
		OnHide();
	}
	protected virtual void OnHide(){
		panelTargetAlpha = 0;
	}

	public virtual void Update () {
		if(isVisible){
			OnUpdate();
		}
		panelAlpha = Mathf.MoveTowards(panelAlpha, panelTargetAlpha, 7.0f*Time.deltaTime);
		SetPanelAlpha(panelAlpha);
	}

	protected virtual void OnUpdate(){

	}
}
