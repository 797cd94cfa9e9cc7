using UnityEngine;
using System.Collections.Generic;
using ZKWCryptoPlayerPrefs;

/// <summary>
/// Paged tutorial with a step indicator, navigated with arrow buttons or horizontal swipes, with an
/// image that slides out and in.
/// </summary>
public class UITutorial : UIBase
{
	//---- Static ------
	
	private static string TITLEBASE = "tutorial_title_";
	private static string INSTRUCTIONBASE = "tutorial_text_";

	private static string TUTORIALSTEPACTIVE = "Tutorial_Circle_Active";
	private static string TUTORIALSTEPINACTIVE = "Tutorial_Circle";
	public static bool CALLEDFROMSETTINGS = false;
	//--------------------
	
	private int currentStep = 1;
	
	/// GUIElements
	public UILabel title;                       
	public UILabel instructions;                
	public UILabel startGameText;
	public UIButton close;
	public UIButton startGame;
	public UIButton arrowRight;
	public UIButton arrowLeft;
	public GameObject objTutorialImage;
    public UILabel[] aryLabelPowerUp;
    public UILabel[] aryLabelPowerUpTitle;


    public List<UISprite> steps;

	
	/// private variables
	private int maxSteps;
	
	/// images
	private string[] imageNames;
	private bool isSwipe = false;
    public AnimationCurve easeInCurve;

    /// Position of UIImage when created
    private Vector3 posImgStart;

    /// The smallest screen-space x-value used for the left and the biggest screen-space x-value used for tutorial images to the right
    private float posXoutOfCamTutorialImg;

    /// Reference to the Camera of UI
    public Camera cam;

    /// When TweenImageToCenter plays: instantly prevent player to start again during the tween animation
    private bool inputAllowed = true;

    /// Reference to the UIRoot 
    public UIRoot uiRoot;

    /// Finger data for swipe gesture is stored as Vector2
    private Vector2 fingerStartPos = Vector2.zero;

    public float minSwipeDist = 50.0f;
    public float maxSwipeTime = 0.6f;
    public float tweenTime = 0.25f;

    public override void Awake() 
    {
        base.Awake();
			type = UIType.Tutorial;
    }

    public override void Start() 
    {
        base.Start();
        /// Store the original position of UIImage
        posImgStart = objTutorialImage.transform.localPosition;

        /// maximum of tutorial steps to play
        maxSteps = steps.Count;

        /// Get images
        imageNames = new string[steps.Count];
        for (int i = 0; i < steps.Count; i++)
        {
            imageNames[i] = "Bild" + (i + 1);
        }  

    }

    protected override void OnShow()
    {
        base.OnShow();
        inputAllowed = true;
        /// Switch between closing tutorial from main menu or from settings
        if (CALLEDFROMSETTINGS)
        {
            close.gameObject.SetActive(true);
        }
        else
            close.gameObject.SetActive(false);
		
        UpdateView();
    }

    protected override void OnHide()
    {
        inputAllowed = false;
        base.OnHide();

        /// make all the changes undone
        currentStep = 1;
    }

    private void UpdateView()
    {
        // Text keys are built from the step number, for example "tutorial_title_3".
        title.text = TextManager.Get(TITLEBASE + currentStep);

        string step = currentStep.ToString();

        // Both label arrays are indexed together and must have the same length; indices 0 to 3 are
        // filled on step 7.
        for (int j = 0; j < aryLabelPowerUp.Length; j++)
        {
            aryLabelPowerUp[j].text = string.Empty;
            aryLabelPowerUpTitle[j].text = string.Empty;
        }


        /// Update tutorial images and text
		if (GameSettings.Instance.keyboardControls) 
		{
				// Only steps 1, 3 and 6 have keyboard-specific texts; the other steps share the
				// touch text.
				if(currentStep == 1 || currentStep == 3 || currentStep == 6)
					instructions.text = TextManager.Get(INSTRUCTIONBASE + currentStep + "_keyboard");
				else
					instructions.text = TextManager.Get(INSTRUCTIONBASE + currentStep);

				// The texture must exist under Resources/Tutorial as BildKeyN or BildN.
				objTutorialImage.GetComponent<UITexture>().mainTexture =
						Resources.Load("Tutorial/BildKey" + step) as Texture;
		} 
		else 
		{
				instructions.text = TextManager.Get(INSTRUCTIONBASE + currentStep);
				objTutorialImage.GetComponent<UITexture>().mainTexture =
                    Resources.Load("Tutorial/Bild" + step) as Texture;
		}

        if (currentStep == 7)
        {
            aryLabelPowerUp[0].text = TextManager.Get("tutorial_text_powerup_speedboost");
            aryLabelPowerUp[1].text = TextManager.Get("tutorial_text_powerup_coinmultiplier");
            aryLabelPowerUp[2].text = TextManager.Get("tutorial_text_powerup_jump");
            aryLabelPowerUp[3].text = TextManager.Get("tutorial_text_powerup_fillfuel");

            aryLabelPowerUpTitle[0].text = TextManager.Get("powerup_titel_1");
            aryLabelPowerUpTitle[1].text = TextManager.Get("powerup_titel_2");
            aryLabelPowerUpTitle[2].text = TextManager.Get("powerup_titel_3");
            aryLabelPowerUpTitle[3].text = TextManager.Get("powerup_titel_4");
        }

        /// Arrows for left and right button
		if(currentStep > 1 && currentStep < maxSteps)
		{
			startGame.gameObject.SetActive(false);
			arrowRight.gameObject.SetActive(true);
			arrowLeft.gameObject.SetActive(true);
		} 
		else if(currentStep == 1) // step 1
		{
			startGame.gameObject.SetActive(false);
			arrowRight.gameObject.SetActive(true);
			arrowLeft.gameObject.SetActive(false);
		} 
		else if( currentStep == maxSteps) // last step
		{
				/// fist start: Start Game, else close
				if (!CALLEDFROMSETTINGS)
				{
						startGame.gameObject.SetActive(true);
						startGameText.text = TextManager.Get("button_start_game");
				}
				arrowLeft.gameObject.SetActive(true);
				arrowRight.gameObject.SetActive(false);

			/// Set Hint played to true, so that tutorial hint is not shown if Tutorial has played.
			CryptoPlayerPrefs.SetString("tutorial_played","true");
		}
	
		// This runs after the branches above, so both arrows always end up hidden and navigation
		// is by swipe only.
		arrowLeft.gameObject.SetActive(false);
		arrowRight.gameObject.SetActive(false);
		
		
		/// reset position for images without animation
        objTutorialImage.transform.localPosition = Vector3.Scale(objTutorialImage.transform.localPosition, new Vector3(-1f, 1f, 1f));

        /// When image is found to the right outside the touch area, Tween from right to center
        TweenImageToCenter();

        UpdateSteps();
    }

	private void UpdateSteps()
	{
			for(int i = 0; i < steps.Count; i++)
			{
					// Only the current step's sprite is active.
					if(currentStep-1 == i)
					{
							steps[i].spriteName = TUTORIALSTEPACTIVE;
					}
					else
					{
							steps[i].spriteName = TUTORIALSTEPINACTIVE;
					}
			}
	}

    public void OnClickRight()
    {
        if (inputAllowed)
        {
            DoStep(1.0f);
        }
    }

    public void OnClickLeft()
    {
        if (inputAllowed)
        {
            DoStep(-1.0f);
        }
    }

    /// Update the tutorial image according to current step
    public void DoStep(float dir)
    {
        // Any dir other than exactly 1 or -1 changes nothing and only recenters the image.
        bool changed = false;
        if (dir == 1.0f)
        {
            /// go to next step if not on maximum
            if (currentStep < maxSteps)
            {
                currentStep++;
                changed = true;
            }
        }
        else if (dir == -1.0f)
        {
            /// go to previous step if not on minimum
            if (currentStep > 1)
            {
                currentStep--;
                changed = true;				
            }
        }
        /// if there was a change play tween animation which calls UpdateView on the end
        if (changed)
        {
            // Slides the image fully off screen opposite to the direction of travel; UpdateView
            // then runs when the tween finishes.
            Vector3 outPosition = new Vector3(posXoutOfCamTutorialImg * -dir, objTutorialImage.transform.localPosition.y, objTutorialImage.transform.localPosition.z);
            TweenPosition twP = TweenPosition.Begin(objTutorialImage.gameObject, tweenTime, outPosition);
            /// Add inital from position to not transit from last tween position
            twP.from = objTutorialImage.transform.localPosition;

            /// When 'out' tween is played, UpdateView is called
            twP.AddOnFinished(UpdateView);

            /// Disables input until tween is complete
            inputAllowed = false;

        }

        // No change -> tween tutorial image back to start position
        else
        {
            TweenImageToCenter();
        }
    }


    public void TweenImageToCenter()
    {
        TweenPosition twP = TweenPosition.Begin(objTutorialImage.gameObject, tweenTime, posImgStart);
        /// Use animation curv defined by easeInCurve
        twP.animationCurve = easeInCurve;

        /// Add from position
        twP.from = objTutorialImage.transform.localPosition;

        /// Remove UpdateView-action, which only should played in 'out' tween
        twP.RemoveOnFinished(new EventDelegate(UpdateView));

        /// Allow tutorial inputs when tween animation is complete
        inputAllowed = true;
    }


    public override void Update()
    {
        base.Update();

        /// abort Update if Tutorial is disabled for input (for example when Tween animation is playing)
        if (!inputAllowed)
            return;

        /// Get width of UIImage for current screen (Texture is adjusted to screen size)
        float widthImg = objTutorialImage.GetComponent<UITexture>().width;

        /// Store the smallest x-value which is not in the touch area anymore
        /// UITexture pivot is in center
        // position = uiRoot.manualHeight/2     * Camera aspect ratio  + Image width /2 * local scale
        posXoutOfCamTutorialImg = uiRoot.manualHeight / 2 * cam.aspect + widthImg / 2 * objTutorialImage.transform.localScale.x;
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                switch (touch.phase)
                {
                    /// on begining touch reset swipe data and state
                    case TouchPhase.Began:
                        isSwipe = true;

                        /// Store finger start position
                        fingerStartPos = touch.position;
                        break;

                    /// when a finger is moving, move TutorialImage 
                    case TouchPhase.Moved:
                        foreach (var mouseOrTouch in UICamera.activeTouches)
                        {
                            if (mouseOrTouch.dragStarted == true)
                            {
							// The image follows the drag horizontally only.
							objTutorialImage.transform.localPosition += new Vector3(mouseOrTouch.delta.x, 0, 0);
							}
						}

                        break;
                    case TouchPhase.Canceled:
                        isSwipe = false;
                        break;
                    /// if this touch is ending
                    case TouchPhase.Ended:
                        /// Calculate the distance between start- and end position
                        float swipeDist = (touch.position - fingerStartPos).magnitude;

                        // A touch shorter than minSwipeDist counts as a tap or a cancelled drag,
                        // and the image springs back.
                        if (isSwipe && swipeDist > minSwipeDist)
                        {
                            /// Calculate swipe direction
                            Vector2 dir = touch.position - fingerStartPos;
                            Vector2 swipeType = Vector2.zero;

                            // Whichever axis has the larger distance decides the swipe; vertical
                            // swipes are ignored.
                            if (Mathf.Abs(dir.x) > Mathf.Abs(dir.y))
                            {
                                swipeType = Vector2.right * Mathf.Sign(dir.x);
                            }
                            else
                            {
                                swipeType = Vector2.up * Mathf.Sign(dir.y);
                            }

                            /// only call steps for horizontal move -> left or right
                            if (swipeType.x != 0.0f)
                            {
                                /// Right move
                                if (swipeType.x > 0)
                                {
                                    DoStep(-1.0f);
                                }
                                /// Left move
                                else
                                {
                                    DoStep(1.0f);
                                }
                            }
                        }
                        /// if not enough distance traveled
                        else
                        {
                            TweenImageToCenter();
						}
                            break;
                }
            }
        }

    }
			
}
