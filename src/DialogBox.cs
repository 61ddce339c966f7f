using UnityEngine;

[System.Serializable]
public class DialogBox : MonoBehaviour
{
	private static float maxInPosHint = 1;
	private static float maxInPosHelp;
	private static float maxInPosPlus = 1;
	private static float maxOutPosX = 0.5f;
	private static float maxOutPosY = 0.6f;
	private static float xOffsetHelp = 260;
	private static float xOffsetHint = -254;
	private static int modeHelp;
	private static int modeHint = 1;
	private static int modeDialog = 2;
	private static int modeTutorial = 3;
	public GameObject dialogBoxDimPrefab;
	public Texture2D[] dialogImages;
	public Texture2D[] dialogBoxImages;
	public int mode;
	
	private GameInput gI;
	private Game g;
	private State state;
	private Tutorial tutorial;
	private GameObject dimObject;
	private GameObject helpButtonObject;
	private GameObject hintButtonObject;
	private GUITexture helpButton;
	private GUITexture hintButton;
	private GUITexture forwardButton;
	private GUITexture backButton;
	private GUITexture dialogBoxDim;
	private GUIText dialogText;
	private GUIText dialogHintText;
	private GUITexture dialogImage;
	private GUITexture boxCornerLeftDown;
	private GUITexture boxCornerLeftUp;
	private GUITexture boxCornerRightUp;
	private GUITexture boxCornerRightDown;
	private GUITexture boxHorizontalUp;
	private GUITexture boxHorizontalDown;
	private GUITexture boxVerticalLeft;
	private GUITexture boxVerticalRight;
	private GUITexture[] ratingStars;
	private bool isSlidOut;
	private bool isSlidingOut;
	private bool isDimmedIn;
	private bool isDimmingIn;
	private bool isSlidingIn;
	private bool isDimmingOut;
	private bool isBackButtonEnabled;
	private bool isForwardButtonEnabled;
	private float currentPos;
	private float slideStartTime;
	private float animationStartTime;
	private float maxInPos;
	private float xOffset;
	private float yOffset;
	private int rating;
	private int currentAnimatedStar;
	private bool isChangingLevel;
	private bool hasHintPointBeenSpent;
	private int hintReceiverID;
	private bool isHelpButtonClicked;
	private bool isHintButtonClicked;
	private int currentTutorialDialogId = -1;
	private int maxTutorialDialogId = -1;
	
	public virtual void Awake()
	{
		gI = ((GameInput)(GameObject.Find("/GameInput") as GameObject).GetComponent("GameInput"));
		g = ((Game)(GameObject.Find("/Game") as GameObject).GetComponent(typeof(Game)));
		tutorial = (Tutorial)g.GetComponent(typeof(Tutorial));
		forwardButton = (GUITexture)(transform.Find("ForwardButton").GetComponent(typeof(GUITexture)));
		backButton = (GUITexture)(transform.Find("BackButton").GetComponent(typeof(GUITexture)));
		helpButtonObject = GameObject.Find("/HelpButton");
		helpButton = (GUITexture)(helpButtonObject.GetComponent(typeof(GUITexture)));
		hintButtonObject = GameObject.Find("/HintButton");
		hintButton = (GUITexture)(hintButtonObject.GetComponent(typeof(GUITexture)));
		dialogText = (GUIText)(transform.Find("DialogText") as Transform).GetComponentInChildren(typeof(GUIText));
		dialogHintText = (GUIText)(transform.Find("DialogHintText") as Transform).GetComponentInChildren(typeof(GUIText));
		dialogImage = (GUITexture)(transform.Find("DialogImage").GetComponent(typeof(GUITexture)));
		ratingStars = new GUITexture[5];
		ratingStars[0] = (GUITexture)(transform.Find("RatingStar1").GetComponent(typeof(GUITexture)));
		ratingStars[1] = (GUITexture)(transform.Find("RatingStar2").GetComponent(typeof(GUITexture)));
		ratingStars[2] = (GUITexture)(transform.Find("RatingStar3").GetComponent(typeof(GUITexture)));
		ratingStars[3] = (GUITexture)(transform.Find("RatingStar4").GetComponent(typeof(GUITexture)));
		ratingStars[4] = (GUITexture)(transform.Find("RatingStar5").GetComponent(typeof(GUITexture)));
		boxCornerLeftDown = (GUITexture)(transform.Find("BoxCornerLeftDown").GetComponent(typeof(GUITexture)));
		boxCornerLeftUp = (GUITexture)(transform.Find("BoxCornerLeftUp").GetComponent(typeof(GUITexture)));
		boxCornerRightDown = (GUITexture)(transform.Find("BoxCornerRightDown").GetComponent(typeof(GUITexture)));
		boxCornerRightUp = (GUITexture)(transform.Find("BoxCornerRightUp").GetComponent(typeof(GUITexture)));
		boxHorizontalUp = (GUITexture)(transform.Find("BoxHorizontalUp").GetComponent(typeof(GUITexture)));
		boxHorizontalDown = (GUITexture)(transform.Find("BoxHorizontalDown").GetComponent(typeof(GUITexture)));
		boxVerticalLeft = (GUITexture)(transform.Find("BoxVerticalLeft").GetComponent(typeof(GUITexture)));
		boxVerticalRight = (GUITexture)(transform.Find("BoxVerticalRight").GetComponent(typeof(GUITexture)));
	}
	
	public virtual void Start()
	{
		state = (State)(GameObject.Find("/State(Clone)") as GameObject).GetComponent(typeof(State));
	}
	
	public virtual void Update()
	{
		var dm = this;
		// Taps are ignored while the box is moving. Only touch 0 is read.
		if ((!isSlidingOut && !isSlidingIn && gI.isTouchDown[0]))
		{
			if ((isSlidOut && (mode == modeHelp || mode == modeTutorial)))
			{
				if ((isBackButtonEnabled && ((bool)(((GUIElement)(backButton)).HitTest(gI.touchPosition[0])))))
				{
					currentTutorialDialogId--;
					dialogText.text = state.GetDialog(currentTutorialDialogId);
					dialogImage.texture = (Texture)(dialogImages[state.dialogImages[currentTutorialDialogId]]);
				}
				else
				{
					if ((isForwardButtonEnabled && ((bool)(((GUIElement)(forwardButton)).HitTest(gI.touchPosition[0])))))
					{
						currentTutorialDialogId++;
						dialogText.text = state.GetDialog(currentTutorialDialogId);
						dialogImage.texture = (Texture)(dialogImages[state.dialogImages[currentTutorialDialogId]]);
					}
					else
					{
						// In tutorial mode a tap outside the buttons steps to the next page, and
						// closes the box only on the last page.
						if ((mode == modeTutorial && currentTutorialDialogId < maxTutorialDialogId))
						{
							currentTutorialDialogId++;
							dialogText.text = state.GetDialog(currentTutorialDialogId);
							dialogImage.texture = (Texture)(dialogImages[state.dialogImages[currentTutorialDialogId]]);
						}
						else
						{
							SlideIn();
						}
					}
				}
				// The tutorial position is stored only within the current range, so after the box
				// closes, help reopens at the last page reached.
				if ((mode == modeTutorial && currentTutorialDialogId <= maxTutorialDialogId))
				{
					tutorial.SetLastTutorialID(currentTutorialDialogId);
				}
			}
			else
			{
				if ((isSlidOut && mode == modeHint))
				{
					if ((isForwardButtonEnabled && ((bool)(((GUIElement)(forwardButton)).HitTest(gI.touchPosition[0])))))
					{
						state.AddHintPoints(-1);
						((Receiver)(g.receiverInstances[hintReceiverID].GetComponent(typeof(Receiver)) as Receiver)).ShowHint();
						// This stops SlideIn from also playing its close sound when the spend
						// sound has just played.
						hasHintPointBeenSpent = true;
						if ((state.isSoundOn))
						{
							state.PlaySound(9);
						}
					}
					else
					{
						if ((((bool)(((GUIElement)(dialogImage)).HitTest(gI.touchPosition[0])))))
						{
							state.PlaySound(5);
							state.jniBridge.BuyProduct(1);
						}
					}
					// In hint mode any tap closes the box, whether it spent a point, started a
					// purchase or missed everything.
					SlideIn();
				}
				else
				{
					if ((isDimmedIn && !isDimmingOut))
					{
						if ((((bool)(((GUIElement)(forwardButton)).HitTest(gI.touchPosition[0])))))
						{
							if ((g.isGameWon))
							{
								state.gameMode = "levelselect";
								Application.LoadLevel(3);
							}
							else
							{
								isChangingLevel = true;
								RemoveDialog();
							}
						}
						else
						{
							// While stars are still animating, only the forward button responds;
							// other taps are ignored until every star of the rating has shown.
							if ((currentAnimatedStar == rating))
							{
								if ((g.isGameWon))
								{
									state.gameMode = "levelselect";
									Application.LoadLevel(3);
								}
								else
								{
									RemoveDialog();
								}
							}
						}
					}
					else
					{
						if ((isHelpButtonClicked))
						{
							currentTutorialDialogId = tutorial.GetLastTutorialID();
							// Help can page only back from the last tutorial page reached; forward
							// is capped at that page.
							maxTutorialDialogId = currentTutorialDialogId;
							SetPosition(modeHelp, helpButtonObject.transform, xOffsetHelp, maxInPosHelp);
							SlideOut(currentTutorialDialogId);
							isHelpButtonClicked = false;
						}
						else
						{
							if ((isHintButtonClicked))
							{
								// The hint box always opens on dialog 26. SlideOut then replaces
								// the text with dialog 27, 28 or 29 when no hint can be given.
								currentTutorialDialogId = 26;
								SetPosition(modeHint, hintButtonObject.transform, xOffsetHint, maxInPosHint);
								SlideOut(currentTutorialDialogId);
								isHintButtonClicked = false;
							}
						}
					}
				}
			}
		}
		if ((mode == modeHelp || mode == modeTutorial))
		{
			// Each change of button state restarts the fade clock that the alpha fades below read.
			// Back and forward share one clock.
			if ((isBackButtonEnabled && currentTutorialDialogId == 0))
			{
				isBackButtonEnabled = false;
				animationStartTime = Time.time;
			}
			else
			{
				if ((!isBackButtonEnabled && currentTutorialDialogId > 0))
				{
					isBackButtonEnabled = true;
					animationStartTime = Time.time;
				}
			}
			if ((isForwardButtonEnabled && currentTutorialDialogId == maxTutorialDialogId))
			{
				isForwardButtonEnabled = false;
				animationStartTime = Time.time;
			}
			else
			{
				if ((!isForwardButtonEnabled && currentTutorialDialogId < maxTutorialDialogId))
				{
					isForwardButtonEnabled = true;
					animationStartTime = Time.time;
				}
			}
		}
		if ((isBackButtonEnabled))
		{
			if ((!(backButton.color.a >= 0.5f)))
			{
				// The Lerp starts from the current alpha rather than a fixed start, so the fade
				// eases in, and it stops once 0.5 is reached.
				var newAlpha = Mathf.Lerp(backButton.color.a, 0.5f, Time.time - animationStartTime);
				var color = backButton.color;
				color.a = newAlpha;
				backButton.color = color;
			}
		}
		else
		{
			if ((!isBackButtonEnabled))
			{
				if ((!(backButton.color.a <= 0.15f)))
				{
					var newAlpha_1 = Mathf.Lerp(backButton.color.a, 0.15f, Time.time - animationStartTime);
					var color_1 = backButton.color;
					color_1.a = newAlpha_1;
					backButton.color = color_1;
				}
			}
		}
		if ((isForwardButtonEnabled))
		{
			if ((!(forwardButton.color.a >= 0.5f)))
			{
				var newAlpha_2 = Mathf.Lerp(forwardButton.color.a, 0.5f, Time.time - animationStartTime);
				var color_2 = forwardButton.color;
				color_2.a = newAlpha_2;
				forwardButton.color = color_2;
			}
		}
		else
		{
			if ((!isForwardButtonEnabled))
			{
				if ((!(forwardButton.color.a <= 0.15f)))
				{
					var newAlpha_3 = Mathf.Lerp(forwardButton.color.a, 0.15f, Time.time - animationStartTime);
					var color_3 = forwardButton.color;
					color_3.a = newAlpha_3;
					forwardButton.color = color_3;
				}
			}
		}
		if ((isSlidingOut))
		{
			// Time is scaled by 4, so a slide takes a quarter of a second. Example: 0.125 s after
			// the start, t is 0.5 and x sits halfway between maxInPos and the out position.
			var newXPos = Mathf.Lerp(maxInPos, maxOutPosX + xOffset, ((Time.time - slideStartTime) * 4));
			var pos = transform.parent.position;
			pos.x = newXPos;
			transform.parent.position = pos;
			var newDimColor = Mathf.Lerp(0, 0.5f, ((Time.time - slideStartTime) * 4));
			var color_4 = dialogBoxDim.color;
			color_4.a = newDimColor;
			dialogBoxDim.color = color_4;
			// Help and tutorial boxes finish sliding once x reaches the out position less 0.01;
			// the hint box, whose offset is negative, finishes once x is no longer above the out
			// position plus 0.01. Both tests allow for Lerp landing on the target exactly, since t
			// is clamped to 1.
			if ((mode == modeHelp || mode == modeTutorial) && (transform.parent.position.x >= maxOutPosX + xOffset - 0.01f) || mode == modeHint && !(transform.parent.position.x > maxOutPosX + xOffset + 0.01f))
			{
				isSlidOut = true;
				isSlidingOut = false;
			}
		}
		else
		{
			if ((isSlidingIn))
			{
				var newXPos_1 = Mathf.Lerp(maxOutPosX + xOffset, maxInPos, ((Time.time - slideStartTime) * 4));
				var pos_1 = transform.parent.position;
				pos_1.x = newXPos_1;
				transform.parent.position = pos_1;
				var newDimColor_1 = Mathf.Lerp(0.5f, 0, ((Time.time - slideStartTime) * 4));
				var color_5 = dialogBoxDim.color;
				color_5.a = newDimColor_1;
				dialogBoxDim.color = color_5;
				// The end tests are mirrored because the hint box slides the other way: help and
				// tutorial stop once x is at or below maxInPos, hint stops once x is at or above
				// it.
				if ((mode == modeHelp || mode == modeTutorial) && (transform.parent.position.x <= maxInPos) || mode == modeHint && !(transform.parent.position.x < maxInPos))
				{
					isSlidOut = false;
					isSlidingIn = false;
					Destroy(dimObject);
					state.gameMode = "play";
					dm.ResetPosition();
				}
			}
			else
			{
				if ((isDimmingIn))
				{
					var newDimColor_2 = Mathf.Lerp(0, 0.5f, ((Time.time - slideStartTime) * 4));
					var color_6 = dialogBoxDim.color;
					color_6.a = newDimColor_2;
					dialogBoxDim.color = color_6;
					// This exact comparison works because Lerp returns its end value once t
					// reaches 1, so after 0.25 s the alpha is exactly 0.5.
					if ((dialogBoxDim.color.a == 0.5f))
					{
						isDimmedIn = true;
						isDimmingIn = false;
						// The clock restarts here so the first rating star's fade is timed from
						// the end of the dim, not from the start of the dialog.
						slideStartTime = Time.time;
					}
				}
				else
				{
					if ((isDimmingOut))
					{
						var newDimColor_3 = Mathf.Lerp(0.5f, 0, ((Time.time - slideStartTime) * 4));
						var color_7 = dialogBoxDim.color;
						color_7.a = newDimColor_3;
						dialogBoxDim.color = color_7;
						// Exact zero is reached once t clamps to 1, after 0.25 s.
						if ((dialogBoxDim.color.a == 0))
						{
							isDimmedIn = false;
							isDimmingOut = false;
							Destroy(dimObject);
							state.gameMode = "play";
							dm.ResetPosition();
							// The level only advances after the dim has fully faded and the dim
							// object has been destroyed, so the next level is set up with the
							// dialog cleared away.
							if ((isChangingLevel))
							{
								isChangingLevel = false;
								state.level = state.level + 1;
								g.SetupLevel(state.levels[state.level]);
								state.ShowInterstitial();
							}
						}
					}
				}
			}
		}
		if ((isDimmedIn))
		{
			if ((currentAnimatedStar < rating))
			{
				// 0.1 is the start alpha SetDialog gives every star, so the sound plays only on
				// the first frame of each star's fade. That frame is not skipped, because the
				// branch below raises the alpha only after this check.
				if ((ratingStars[currentAnimatedStar].color.a == 0.1f))
				{
					state.PlaySound(7);
				}
				if ((!(ratingStars[currentAnimatedStar].color.a >= 0.5f)))
				{
					// Scaled by 2, each star fades from 0.1 to 0.5 over half a second. A rating of
					// 3 therefore takes about 1.5 s before taps can dismiss the panel.
					var newRatingStarColor = Mathf.Lerp(0.1f, 0.5f, ((Time.time - slideStartTime) * 2));
					var color_8 = ratingStars[currentAnimatedStar].color;
					color_8.a = newRatingStarColor;
					ratingStars[currentAnimatedStar].color = color_8;
				}
				else
				{
					// The next star restarts the clock. Once currentAnimatedStar equals rating,
					// the animation stops and a tap anywhere closes the panel.
					currentAnimatedStar++;
					slideStartTime = Time.time;
				}
			}
		}
	}
	
	/// <summary>
	/// Only records which button was hit. Update acts on the flag on a later tap while no dialog is
	/// dimmed in, and the flag is cleared once acted on.
	/// </summary>
	public virtual bool IsHelpOrHintButtonClicked(Vector2 touchPosition)
	{
		int isClicked;
		if ((((bool)(((GUIElement)(helpButton)).HitTest(touchPosition)))))
		{
			isHelpButtonClicked = true;
			isClicked = 1;
		}
		else
		{
			if ((((bool)(((GUIElement)(hintButton)).HitTest(touchPosition)))))
			{
				isHintButtonClicked = true;
				isClicked = 1;
			}
			else
			{
				isClicked = 0;
			}
		}
		return isClicked != 0;
	}
	
	public virtual void SlideIn()
	{
		isSlidingIn = true;
		slideStartTime = Time.time;
		// Skipped after a hint is spent, because the spend already played its own sound. The flag
		// is then cleared for the next close.
		if (!hasHintPointBeenSpent)
		{
			state.PlaySound(8);
		}
		hasHintPointBeenSpent = false;
	}
	
	public virtual void SlideOut(int dialogID)
	{
		// -1 means no tutorial page has been recorded yet, so page 0 is shown. The page id itself
		// stays -1.
		if ((dialogID == -1))
		{
			dialogText.text = state.GetDialog(0);
			dialogImage.texture = (Texture)(dialogImages[state.dialogImages[0]]);
		}
		else
		{
			dialogText.text = state.GetDialog(dialogID);
			dialogImage.texture = (Texture)(dialogImages[state.dialogImages[dialogID]]);
		}
		isSlidingOut = true;
		InstantateDialogBoxDim();
		state.gameMode = "dialog";
		slideStartTime = Time.time;
		if ((mode == modeHelp || mode == modeTutorial))
		{
			backButton.texture = (Texture)(dialogBoxImages[0]);
			forwardButton.texture = (Texture)(dialogBoxImages[1]);
			isBackButtonEnabled = false;
			isForwardButtonEnabled = false;
		}
		else
		{
			if ((mode == modeHint))
			{
				backButton.texture = (Texture)(dialogBoxImages[2]);
				forwardButton.texture = (Texture)(dialogBoxImages[1]);
				var newDialogImageColor_8 = 0;
				var color_11 = dialogImage.color;
				color_11.a = newDialogImageColor_8;
				dialogImage.color = color_11;
				isBackButtonEnabled = true;
				// After the level is won, no hint is offered. The forward button stays disabled
				// and a fixed message is shown.
				if ((g.isLevelWon))
				{
					isForwardButtonEnabled = false;
					dialogText.text = state.GetDialog(29);
				}
				else
				{
					// With no hint points left, image 1 is shown at full alpha and tapping it
					// starts a purchase (see Update). The hint count is blanked.
					if ((state.GetHintPoints() == 0))
					{
						isForwardButtonEnabled = false;
						dialogImage.texture = (Texture)(dialogImages[1]);
						var newDialogImageColor_9 = 1;
						var color_12 = dialogImage.color;
						color_12.a = newDialogImageColor_9;
						dialogImage.color = color_12;
						dialogText.text = state.GetDialog(28);
						dialogHintText.text = string.Empty;
					}
					else
					{
						hintReceiverID = g.CanDisplayHint();
						// -1 from CanDisplayHint means no receiver can show a hint now, so forward
						// stays disabled.
						if ((hintReceiverID == -1))
						{
							isForwardButtonEnabled = false;
							dialogText.text = state.GetDialog(27);
						}
						else
						{
							isForwardButtonEnabled = true;
						}
					}
				}
			}
		}
		// Stars are hidden for slide-out boxes. Only SetDialog shows them, at 0.1.
		for (int i = 0; (i < 5); i++)
		{
			var newRatingStarColor_1 = 0;
			var color_13 = ratingStars[i].color;
			color_13.a = newRatingStarColor_1;
			ratingStars[i].color = color_13;
		}
		if ((mode != modeTutorial))
		{
			state.PlaySound(8);
		}
	}
	
	/// <summary>
	/// Opens the tutorial on pages dialogIDFrom through dialogIDTo, anchored at the help button.
	/// </summary>
	public virtual void SetTutorial(int dialogIDFrom, int dialogIDTo)
	{
		currentTutorialDialogId = dialogIDFrom;
		maxTutorialDialogId = dialogIDTo;
		tutorial.SetLastTutorialID(currentTutorialDialogId);
		SetPosition(modeTutorial, helpButtonObject.transform, xOffsetHelp, maxInPosHelp);
		SlideOut(currentTutorialDialogId);
	}
	
	/// <summary>
	/// Opens the centered level-complete panel. It dims in instead of sliding, then animates
	/// localRating stars. Ratings above 5 would index past the five stars.
	/// </summary>
	public virtual void SetDialog(int dialogID, int localRating)
	{
		isDimmingIn = true;
		InstantateDialogBoxDim();
		state.gameMode = "dialog";
		slideStartTime = Time.time;
		SetPosition(modeDialog, null, 0, 0);
		backButton.texture = (Texture)(dialogBoxImages[2]);
		forwardButton.texture = (Texture)(dialogBoxImages[1]);
		isBackButtonEnabled = true;
		isForwardButtonEnabled = true;
		dialogText.text = state.GetDialog(dialogID);
		dialogImage.texture = (Texture)(dialogImages[state.dialogImages[dialogID]]);
		int i;
		var newCurrentDialogImageAlpha = 0;
		var color = dialogImage.color;
		color.a = newCurrentDialogImageAlpha;
		dialogImage.color = color;
		rating = localRating;
		currentAnimatedStar = 0;
		for (i = 0; (i < 5); i++)
		{
			var newRatingStarColor = 0.1f;
			var color_1 = ratingStars[i].color;
			color_1.a = newRatingStarColor;
			ratingStars[i].color = color_1;
		}
	}
	
	/// <summary>
	/// Only starts the fade; Update destroys the dim and advances the level when the fade ends.
	/// </summary>
	public virtual void RemoveDialog()
	{
		isDimmingOut = true;
		slideStartTime = Time.time;
	}
	
	/// <summary>
	/// A new dim covers the whole screen at alpha 0 each time. The old reference is overwritten, so
	/// each dim must be destroyed before the next dialog opens.
	/// </summary>
	public virtual void InstantateDialogBoxDim()
	{
		dimObject = (GameObject)(Instantiate(dialogBoxDimPrefab) as GameObject);
		dialogBoxDim = (GUITexture)(dimObject.GetComponent(typeof(GUITexture)) as GUITexture);
		int screenWidth = Screen.width;
		var pixInsetWidth = dialogBoxDim.pixelInset;
		pixInsetWidth.width = screenWidth;
		dialogBoxDim.pixelInset = pixInsetWidth;
		int screenHeight = Screen.height;
		var pixInsetHeight = dialogBoxDim.pixelInset;
		pixInsetHeight.height = screenHeight;
		dialogBoxDim.pixelInset = pixInsetHeight;
		int newDialogBoxDimA = 0;
		var dBDClrA = dialogBoxDim.color;
		dBDClrA.a = newDialogBoxDimA;
		dialogBoxDim.color = dBDClrA;
	}
	
	/// <summary>
	/// Reparents the box to the button it slides from and shifts its parts by the offset.
	/// ResetPosition must undo this with the same offset, since SetOffsetX adds on top of the
	/// current values.
	/// </summary>
	public virtual void SetPosition(int localMode, Transform parentObject, float offset, float localMaxInPos)
	{
		var dm = this;
		mode = localMode;
		if ((parentObject != null))
		{
			transform.parent = parentObject;
			dm.SetOffsetX(offset, -1);
			// The pixel offset is converted to a viewport fraction. Example: 260 px on a 1040 px
			// wide screen gives 0.25.
			xOffset = offset / Screen.width;
			maxInPos = localMaxInPos;
			if ((mode == modeHelp))
			{
				var pos = helpButtonObject.transform.position;
				// Pushes the pressed button in front of the box while it is open. ResetPosition
				// sets the button back to 1.9.
				pos.z = 2f;
				helpButtonObject.transform.position = pos;
			}
			else
			{
				if ((mode == modeHint))
				{
					var pos_1 = hintButtonObject.transform.position;
					pos_1.z = 2f;
					hintButtonObject.transform.position = pos_1;
				}
			}
		}
		else
		{
			var pos_2 = transform.position;
			pos_2.x = 0.5f;
			transform.position = pos_2;
			var pos_3 = transform.position;
			pos_3.y = 0.55f;
			transform.position = pos_3;
			dm.SetOffsetX(0, -1);
		}
		if ((mode == modeHint))
		{
			dialogHintText.text = "" + state.GetHintPoints();
		}
		else
		{
			dialogHintText.text = string.Empty;
		}
		// Both arrows start dim. Update fades each one up to 0.5 once it is enabled.
		float newForwardButtonAlpha = 0.15f;
		var fBClr = forwardButton.color;
		fBClr.a = newForwardButtonAlpha;
		forwardButton.color = fBClr;
		float newBackButtonAlpha = 0.15f;
		var bBClr = backButton.color;
		bBClr.a = newBackButtonAlpha;
		backButton.color = bBClr;
		var newDialogBoxZ = 2;
		var pos_4 = transform.localPosition;
		pos_4.z = newDialogBoxZ;
		transform.localPosition = pos_4;
	}
	
	private void ResetPosition()
	{
		var dm = this;
		if ((mode == modeHelp || mode == modeTutorial))
		{
			dm.SetOffsetX(xOffsetHelp, 1);
		}
		else
		{
			if ((mode == modeHint))
			{
				dm.SetOffsetX(xOffsetHint, 1);
			}
			else
			{
				if ((mode == modeDialog))
				{
					dm.SetOffsetX(0, 1);
				}
			}
		}
		// Dialog mode never gets a parent, because SetPosition is called with null for it.
		if ((mode != modeDialog))
		{
			transform.parent = null;
		}
		// -1 parks the box off screen to the left until the next dialog opens.
		int newDialogBoxX = -1;
		var pos = transform.position;
		pos.x = newDialogBoxX;
		transform.position = pos;
		float newCurrentDialogImageAlpha = 0.5f;
		var color = dialogImage.color;
		color.a = newCurrentDialogImageAlpha;
		dialogImage.color = color;
		float newHelpButtonZ = 1.9f;
		var pos_1 = helpButtonObject.transform.position;
		pos_1.z = newHelpButtonZ;
		helpButtonObject.transform.position = pos_1;
		float newHintButtonZ = 1.9f;
		var pos_2 = hintButtonObject.transform.position;
		pos_2.z = newHintButtonZ;
		hintButtonObject.transform.position = pos_2;
	}
	
	/// <summary>
	/// A sign of -1 applies the layout and 1 reverts it. Every change is relative, so each call
	/// with -1 must be matched by one with 1 and the same offset, or the layout drifts.
	/// </summary>
	private void SetOffsetX(float offset, int sign)
	{
		float newBackButtonPixelInsetX = backButton.pixelInset.x + offset * sign;
		var pixInsetBackButton = backButton.pixelInset;
		pixInsetBackButton.x = newBackButtonPixelInsetX;
		backButton.pixelInset = pixInsetBackButton;
		float newForwardButtonPixelInsetX = forwardButton.pixelInset.x + offset * sign;
		var pixInsetForwardButton = forwardButton.pixelInset;
		pixInsetForwardButton.x = newForwardButtonPixelInsetX;
		forwardButton.pixelInset = pixInsetForwardButton;
		float newDialogTextPixelOffsetX = dialogText.pixelOffset.x + offset * sign;
		var pixOffsetDialogText = dialogText.pixelOffset;
		pixOffsetDialogText.x = newDialogTextPixelOffsetX;
		dialogText.pixelOffset = pixOffsetDialogText;
		float newDialogHintTextPixelOffsetX = dialogHintText.pixelOffset.x + offset * sign;
		var pixOffsetDialogHintText = dialogHintText.pixelOffset;
		pixOffsetDialogHintText.x = newDialogHintTextPixelOffsetX;
		dialogHintText.pixelOffset = pixOffsetDialogHintText;
		float newDialogImagePixelInsetX = dialogImage.pixelInset.x + offset * sign;
		var pixInsetDialogImage = dialogImage.pixelInset;
		pixInsetDialogImage.x = newDialogImagePixelInsetX;
		dialogImage.pixelInset = pixInsetDialogImage;
		float newBoxCornerLeftDownPixelInsetX = boxCornerLeftDown.pixelInset.x + offset * sign;
		var pixInsetBoxCornerLeftDown = boxCornerLeftDown.pixelInset;
		pixInsetBoxCornerLeftDown.x = newBoxCornerLeftDownPixelInsetX;
		boxCornerLeftDown.pixelInset = pixInsetBoxCornerLeftDown;
		float newBoxCornerLeftUpPixelInsetX = boxCornerLeftUp.pixelInset.x + offset * sign;
		var pixInsetBoxCornerLeftUp = boxCornerLeftUp.pixelInset;
		pixInsetBoxCornerLeftUp.x = newBoxCornerLeftUpPixelInsetX;
		boxCornerLeftUp.pixelInset = pixInsetBoxCornerLeftUp;
		float newBoxCornerRightDownPixelInsetX = boxCornerRightDown.pixelInset.x + offset * sign;
		var pixInsetBoxCornerRightDown = boxCornerRightDown.pixelInset;
		pixInsetBoxCornerRightDown.x = newBoxCornerRightDownPixelInsetX;
		boxCornerRightDown.pixelInset = pixInsetBoxCornerRightDown;
		float newBoxCornerRightUpPixelInsetX = boxCornerRightUp.pixelInset.x + offset * sign;
		var pixInsetBoxCornerRightUp = boxCornerRightUp.pixelInset;
		pixInsetBoxCornerRightUp.x = newBoxCornerRightUpPixelInsetX;
		boxCornerRightUp.pixelInset = pixInsetBoxCornerRightUp;
		float newBoxHorizontalUpPixelInsetX = boxHorizontalUp.pixelInset.x + offset * sign;
		var pixInsetBoxHorizontalUp = boxHorizontalUp.pixelInset;
		pixInsetBoxHorizontalUp.x = newBoxHorizontalUpPixelInsetX;
		boxHorizontalUp.pixelInset = pixInsetBoxHorizontalUp;
		float newBoxHorizontalDownPixelInsetX = boxHorizontalDown.pixelInset.x + offset * sign;
		var pixInsetBoxHorizontalDown = boxHorizontalDown.pixelInset;
		pixInsetBoxHorizontalDown.x = newBoxHorizontalDownPixelInsetX;
		boxHorizontalDown.pixelInset = pixInsetBoxHorizontalDown;
		float newBoxVerticalLeftPixelInsetX = boxVerticalLeft.pixelInset.x + offset * sign;
		var pixInsetBoxVerticalLeft = boxVerticalLeft.pixelInset;
		pixInsetBoxVerticalLeft.x = newBoxVerticalLeftPixelInsetX;
		boxVerticalLeft.pixelInset = pixInsetBoxVerticalLeft;
		float newBoxVerticalRightPixelInsetX = boxVerticalRight.pixelInset.x + offset * sign;
		var pixInsetBoxVerticalRight = boxVerticalRight.pixelInset;
		pixInsetBoxVerticalRight.x = newBoxVerticalRightPixelInsetX;
		boxVerticalRight.pixelInset = pixInsetBoxVerticalRight;
		// Sign-independent reshaping: with sign -1 the frame grows by 70 px on each side, and the
		// top rises 90 px against the bottom's 10 px. The 80 px height change matches that 90
		// minus 10.
		float newBoxCornerLeftUpPixelInsetY = boxCornerLeftUp.pixelInset.y + 90 * -sign;
		var pixInsetBoxCornerLeftUp_1 = boxCornerLeftUp.pixelInset;
		pixInsetBoxCornerLeftUp_1.y = newBoxCornerLeftUpPixelInsetY;
		boxCornerLeftUp.pixelInset = pixInsetBoxCornerLeftUp_1;
		float newBoxCornerLeftUpPixelInsetX_1 = boxCornerLeftUp.pixelInset.x - 70 * -sign;
		var pixInsetBoxCornerLeftUp_2 = boxCornerLeftUp.pixelInset;
		pixInsetBoxCornerLeftUp_2.x = newBoxCornerLeftUpPixelInsetX_1;
		boxCornerLeftUp.pixelInset = pixInsetBoxCornerLeftUp_2;
		float newBoxVerticalLeftPixelInsetY = boxVerticalLeft.pixelInset.y + 10 * -sign;
		var pixInsetBoxVerticalLeft_1 = boxVerticalLeft.pixelInset;
		pixInsetBoxVerticalLeft_1.y = newBoxVerticalLeftPixelInsetY;
		boxVerticalLeft.pixelInset = pixInsetBoxVerticalLeft_1;
		float newBoxVerticalLeftPixelInsetX_1 = boxVerticalLeft.pixelInset.x - 70 * -sign;
		var pixInsetBoxVerticalLeft_2 = boxVerticalLeft.pixelInset;
		pixInsetBoxVerticalLeft_2.x = newBoxVerticalLeftPixelInsetX_1;
		boxVerticalLeft.pixelInset = pixInsetBoxVerticalLeft_2;
		float newBoxVerticalLeftPixelInsetHeight = boxVerticalLeft.pixelInset.height + 80 * -sign;
		var pixInsetBoxVerticalLeft_3 = boxVerticalLeft.pixelInset;
		pixInsetBoxVerticalLeft_3.height = newBoxVerticalLeftPixelInsetHeight;
		boxVerticalLeft.pixelInset = pixInsetBoxVerticalLeft_3;
		float newBoxCornerRightUpPixelInsetY = boxCornerRightUp.pixelInset.y + 90 * -sign;
		var pixInsetBoxCornerRightUp_1 = boxCornerRightUp.pixelInset;
		pixInsetBoxCornerRightUp_1.y = newBoxCornerRightUpPixelInsetY;
		boxCornerRightUp.pixelInset = pixInsetBoxCornerRightUp_1;
		float newBoxCornerRightUpPixelInsetX_1 = boxCornerRightUp.pixelInset.x + 70 * -sign;
		var pixInsetBoxCornerRightUp_2 = boxCornerRightUp.pixelInset;
		pixInsetBoxCornerRightUp_2.x = newBoxCornerRightUpPixelInsetX_1;
		boxCornerRightUp.pixelInset = pixInsetBoxCornerRightUp_2;
		float newBoxVerticalRightPixelInsetHeight = boxVerticalRight.pixelInset.height + 80 * -sign;
		var pixInsetBoxVerticalRight_1 = boxVerticalRight.pixelInset;
		pixInsetBoxVerticalRight_1.height = newBoxVerticalRightPixelInsetHeight;
		boxVerticalRight.pixelInset = pixInsetBoxVerticalRight_1;
		float newBoxVerticalRightPixelInsetY = boxVerticalRight.pixelInset.y + 10 * -sign;
		var pixInsetBoxVerticalRight_2 = boxVerticalRight.pixelInset;
		pixInsetBoxVerticalRight_2.y = newBoxVerticalRightPixelInsetY;
		boxVerticalRight.pixelInset = pixInsetBoxVerticalRight_2;
		float newBoxVerticalRightPixelInsetX_1 = boxVerticalRight.pixelInset.x + 70 * -sign;
		var pixInsetBoxVerticalRight_3 = boxVerticalRight.pixelInset;
		pixInsetBoxVerticalRight_3.x = newBoxVerticalRightPixelInsetX_1;
		boxVerticalRight.pixelInset = pixInsetBoxVerticalRight_3;
		float newBoxCornerLeftDownPixelInsetY = boxCornerLeftDown.pixelInset.y + 10 * -sign;
		var pixInsetBoxCornerLeftDown_1 = boxCornerLeftDown.pixelInset;
		pixInsetBoxCornerLeftDown_1.y = newBoxCornerLeftDownPixelInsetY;
		boxCornerLeftDown.pixelInset = pixInsetBoxCornerLeftDown_1;
		float newBoxCornerLeftDownPixelInsetX_1 = boxCornerLeftDown.pixelInset.x - 70 * -sign;
		var pixInsetBoxCornerLeftDown_2 = boxCornerLeftDown.pixelInset;
		pixInsetBoxCornerLeftDown_2.x = newBoxCornerLeftDownPixelInsetX_1;
		boxCornerLeftDown.pixelInset = pixInsetBoxCornerLeftDown_2;
		float newBoxCornerRightDownPixelInsetY = boxCornerRightDown.pixelInset.y + 10 * -sign;
		var pixInsetBoxCornerRightDown_1 = boxCornerRightDown.pixelInset;
		pixInsetBoxCornerRightDown_1.y = newBoxCornerRightDownPixelInsetY;
		boxCornerRightDown.pixelInset = pixInsetBoxCornerRightDown_1;
		float newBoxCornerRightDownPixelInsetX_1 = boxCornerRightDown.pixelInset.x + 70 * -sign;
		var pixInsetBoxCornerRightDown_2 = boxCornerRightDown.pixelInset;
		pixInsetBoxCornerRightDown_2.x = newBoxCornerRightDownPixelInsetX_1;
		boxCornerRightDown.pixelInset = pixInsetBoxCornerRightDown_2;
		float newBoxHorizontalUpPixelInsetY = boxHorizontalUp.pixelInset.y + 90 * -sign;
		var pixInsetBoxHorizontalUp_1 = boxHorizontalUp.pixelInset;
		pixInsetBoxHorizontalUp_1.y = newBoxHorizontalUpPixelInsetY;
		boxHorizontalUp.pixelInset = pixInsetBoxHorizontalUp_1;
		float newBoxHorizontalUpPixelInsetX_1 = boxHorizontalUp.pixelInset.x - 70 * -sign;
		var pixInsetBoxHorizontalUp_2 = boxHorizontalUp.pixelInset;
		pixInsetBoxHorizontalUp_2.x = newBoxHorizontalUpPixelInsetX_1;
		boxHorizontalUp.pixelInset = pixInsetBoxHorizontalUp_2;
		float newBoxHorizontalUpPixelInsetWidth = boxHorizontalUp.pixelInset.width + 140 * -sign;
		var pixInsetBoxHorizontalUp_3 = boxHorizontalUp.pixelInset;
		pixInsetBoxHorizontalUp_3.width = newBoxHorizontalUpPixelInsetWidth;
		boxHorizontalUp.pixelInset = pixInsetBoxHorizontalUp_3;
		float newBoxHorizontalDownPixelInsetY = boxHorizontalDown.pixelInset.y + 10 * -sign;
		var pixInsetBoxHorizontalDown_1 = boxHorizontalDown.pixelInset;
		pixInsetBoxHorizontalDown_1.y = newBoxHorizontalDownPixelInsetY;
		boxHorizontalDown.pixelInset = pixInsetBoxHorizontalDown_1;
		float newBoxHorizontalDownPixelInsetX_1 = boxHorizontalDown.pixelInset.x - 70 * -sign;
		var pixInsetBoxHorizontalDown_2 = boxHorizontalDown.pixelInset;
		pixInsetBoxHorizontalDown_2.x = newBoxHorizontalDownPixelInsetX_1;
		boxHorizontalDown.pixelInset = pixInsetBoxHorizontalDown_2;
		float newBoxHorizontalDownPixelInsetWidth = boxHorizontalDown.pixelInset.width + 140 * -sign;
		var pixInsetBoxHorizontalDown_3 = boxHorizontalDown.pixelInset;
		pixInsetBoxHorizontalDown_3.width = newBoxHorizontalDownPixelInsetWidth;
		boxHorizontalDown.pixelInset = pixInsetBoxHorizontalDown_3;
		float newBackButtonPixelInsetX_1 = backButton.pixelInset.x + -70 * -sign;
		var pixInsetBackButton_1 = backButton.pixelInset;
		pixInsetBackButton_1.x = newBackButtonPixelInsetX_1;
		backButton.pixelInset = pixInsetBackButton_1;
		float newBackButtonPixelInsetY = backButton.pixelInset.y + 45 * -sign;
		var pixInsetBackButton_2 = backButton.pixelInset;
		pixInsetBackButton_2.y = newBackButtonPixelInsetY;
		backButton.pixelInset = pixInsetBackButton_2;
		float newForwardButtonPixelInsetX_1 = forwardButton.pixelInset.x + 70 * -sign;
		var pixInsetForwardButton_1 = forwardButton.pixelInset;
		pixInsetForwardButton_1.x = newForwardButtonPixelInsetX_1;
		forwardButton.pixelInset = pixInsetForwardButton_1;
		float newForwardButtonPixelInsetY = forwardButton.pixelInset.y + 45 * -sign;
		var pixInsetForwardButton_2 = forwardButton.pixelInset;
		pixInsetForwardButton_2.y = newForwardButtonPixelInsetY;
		forwardButton.pixelInset = pixInsetForwardButton_2;
		float newDialogTextPixelOffsetY = dialogText.pixelOffset.y + 75 * -sign;
		var pixOffsetDialogText_1 = dialogText.pixelOffset;
		pixOffsetDialogText_1.y = newDialogTextPixelOffsetY;
		dialogText.pixelOffset = pixOffsetDialogText_1;
	}
}
