/*
 * Runs one on-screen dialog box in four modes: help, hint, a level-end dialog with rating stars,
 * and tutorial pages. Help, hint and tutorial re-parent the box under the help or hint button and
 * slide it along x while a full-screen dim fades in. The level-end dialog stays centred and only
 * fades the dim in and out. Update reads the first touch each frame, routes it by mode and by the
 * slide and dim flags, then steps the slide, dim, button-alpha and star animations from stored
 * start times. SetPosition must run before each opening, because ResetPosition undoes its pixel
 * shifts when the box closes.
 */
using UnityEngine;

[System.Serializable]
public class DialogBox : MonoBehaviour
{
	/// <summary>
	/// Parent x positions, as screen fractions, that the box slides back to: 1 for hint and the
	/// default 0 for help and tutorial.
	/// </summary>
	private static float maxInPosHint = 1;
	private static float maxInPosHelp;
	private static float maxInPosPlus = 1;
	/// <summary>
	/// Screen-fraction x the box slides toward; the mode's xOffset is added to it.
	/// </summary>
	private static float maxOutPosX = 0.5f;
	private static float maxOutPosY = 0.6f;
	/// <summary>
	/// Pixel offsets, turned into screen fractions in SetPosition. Example: 260 on a
	/// 1040-pixel-wide screen gives 0.25, so help slides to x 0.75; -254 gives about -0.244, so
	/// hint slides to about 0.256.
	/// </summary>
	private static float xOffsetHelp = 260;
	private static float xOffsetHint = -254;
	/// <summary>
	/// Mode constants compared against mode: help 0, hint 1, level-end dialog 2, tutorial 3.
	/// </summary>
	private static int modeHelp;
	private static int modeHint = 1;
	private static int modeDialog = 2;
	private static int modeTutorial = 3;
	/// <summary>
	/// Instantiated once per opening and destroyed when the close animation ends.
	/// </summary>
	public GameObject dialogBoxDimPrefab;
	/// <summary>
	/// Indexed through state.dialogImages[dialogID]; the hint path also uses index 1 directly when
	/// no hint points are left.
	/// </summary>
	public Texture2D[] dialogImages;
	/// <summary>
	/// Index 0 and 2 are back-button textures (help/tutorial and hint/dialog); index 1 is the
	/// forward texture in every mode.
	/// </summary>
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
	/// <summary>
	/// Slide cycle: isSlidingOut, then isSlidOut, then isSlidingIn, then ResetPosition. Dim cycle
	/// for the level-end dialog: isDimmingIn, then isDimmedIn, then isDimmingOut.
	/// </summary>
	private bool isSlidOut;
	private bool isSlidingOut;
	private bool isDimmedIn;
	private bool isDimmingIn;
	private bool isSlidingIn;
	private bool isDimmingOut;
	private bool isBackButtonEnabled;
	private bool isForwardButtonEnabled;
	private float currentPos;
	/// <summary>
	/// Shared start time for the slide, dim and star animations; each phase change sets it again so
	/// the next phase starts at t = 0.
	/// </summary>
	private float slideStartTime;
	/// <summary>
	/// Start time for the back and forward alpha fades; it restarts whenever either button's
	/// enabled state flips.
	/// </summary>
	private float animationStartTime;
	private float maxInPos;
	private float xOffset;
	private float yOffset;
	/// <summary>
	/// Stars 0 to rating-1 light one after another. Once currentAnimatedStar equals rating, a plain
	/// tap may close the dialog.
	/// </summary>
	private int rating;
	private int currentAnimatedStar;
	/// <summary>
	/// Set when forward is tapped on the level-end dialog; read when the dim-out ends, which then
	/// loads the next level.
	/// </summary>
	private bool isChangingLevel;
	/// <summary>
	/// Tells SlideIn to skip its close sound once, since spending a point already played another
	/// sound.
	/// </summary>
	private bool hasHintPointBeenSpent;
	/// <summary>
	/// Index into g.receiverInstances from g.CanDisplayHint; -1 means no hint can be shown.
	/// </summary>
	private int hintReceiverID;
	private bool isHelpButtonClicked;
	private bool isHintButtonClicked;
	/// <summary>
	/// -1 means no page is set; SlideOut shows page 0 for -1.
	/// </summary>
	private int currentTutorialDialogId = -1;
	private int maxTutorialDialogId = -1;
	
	/// <summary>
	/// Looks up scene objects and child elements by path. A missing object makes GetComponent run
	/// on null and throw here.
	/// </summary>
	public virtual void Awake()
	{
		gI = (GameInput)GameObject.Find("/GameInput").GetComponent("GameInput");
		g = (Game)GameObject.Find("/Game").GetComponent(typeof(Game));
		tutorial = (Tutorial)g.GetComponent(typeof(Tutorial));
		forwardButton = (GUITexture)transform.Find("ForwardButton").GetComponent(typeof(GUITexture));
		backButton = (GUITexture)transform.Find("BackButton").GetComponent(typeof(GUITexture));
		helpButtonObject = GameObject.Find("/HelpButton");
		helpButton = (GUITexture)helpButtonObject.GetComponent(typeof(GUITexture));
		hintButtonObject = GameObject.Find("/HintButton");
		hintButton = (GUITexture)hintButtonObject.GetComponent(typeof(GUITexture));
		dialogText = (GUIText)transform.Find("DialogText").GetComponentInChildren(typeof(GUIText));
		dialogHintText = (GUIText)transform.Find("DialogHintText").GetComponentInChildren(typeof(GUIText));
		dialogImage = (GUITexture)transform.Find("DialogImage").GetComponent(typeof(GUITexture));
		ratingStars = new GUITexture[5];
		ratingStars[0] = (GUITexture)transform.Find("RatingStar1").GetComponent(typeof(GUITexture));
		ratingStars[1] = (GUITexture)transform.Find("RatingStar2").GetComponent(typeof(GUITexture));
		ratingStars[2] = (GUITexture)transform.Find("RatingStar3").GetComponent(typeof(GUITexture));
		ratingStars[3] = (GUITexture)transform.Find("RatingStar4").GetComponent(typeof(GUITexture));
		ratingStars[4] = (GUITexture)transform.Find("RatingStar5").GetComponent(typeof(GUITexture));
		boxCornerLeftDown = (GUITexture)transform.Find("BoxCornerLeftDown").GetComponent(typeof(GUITexture));
		boxCornerLeftUp = (GUITexture)transform.Find("BoxCornerLeftUp").GetComponent(typeof(GUITexture));
		boxCornerRightDown = (GUITexture)transform.Find("BoxCornerRightDown").GetComponent(typeof(GUITexture));
		boxCornerRightUp = (GUITexture)transform.Find("BoxCornerRightUp").GetComponent(typeof(GUITexture));
		boxHorizontalUp = (GUITexture)transform.Find("BoxHorizontalUp").GetComponent(typeof(GUITexture));
		boxHorizontalDown = (GUITexture)transform.Find("BoxHorizontalDown").GetComponent(typeof(GUITexture));
		boxVerticalLeft = (GUITexture)transform.Find("BoxVerticalLeft").GetComponent(typeof(GUITexture));
		boxVerticalRight = (GUITexture)transform.Find("BoxVerticalRight").GetComponent(typeof(GUITexture));
	}
	
	public virtual void Start()
	{
		// State is found by its clone name, so that instance must exist by the time Start runs.
		state = (State)GameObject.Find("/State(Clone)").GetComponent(typeof(State));
	}
	
	public virtual void Update()
	{
		// Touches are ignored while a slide is running, so a tap cannot interrupt the animation.
		if (!isSlidingOut && !isSlidingIn && gI.isTouchDown[0])
		{
			// Help or tutorial is open: back and forward page through. In tutorial mode any other
			// tap goes to the next page until the last one, then closes.
			if (isSlidOut && (mode == modeHelp || mode == modeTutorial))
			{
				if (isBackButtonEnabled && backButton.HitTest(gI.touchPosition[0]))
				{
					currentTutorialDialogId--;
					dialogText.text = state.GetDialog(currentTutorialDialogId);
					dialogImage.texture = dialogImages[state.dialogImages[currentTutorialDialogId]];
				}
				else
				{
					if (isForwardButtonEnabled && forwardButton.HitTest(gI.touchPosition[0]))
					{
						currentTutorialDialogId++;
						dialogText.text = state.GetDialog(currentTutorialDialogId);
						dialogImage.texture = dialogImages[state.dialogImages[currentTutorialDialogId]];
					}
					else
					{
						// Example: pages 5 to 7. Taps on 5 and 6 move forward, and a tap on 7
						// slides the box in.
						if (mode == modeTutorial && currentTutorialDialogId < maxTutorialDialogId)
						{
							currentTutorialDialogId++;
							dialogText.text = state.GetDialog(currentTutorialDialogId);
							dialogImage.texture = dialogImages[state.dialogImages[currentTutorialDialogId]];
						}
						else
						{
							SlideIn();
						}
					}
				}
				// Stores the current page so the help button reopens at the last tutorial page
				// seen.
				if (mode == modeTutorial && currentTutorialDialogId <= maxTutorialDialogId)
				{
					tutorial.SetLastTutorialID(currentTutorialDialogId);
				}
			}
			else
			{
				// Hint is open. Forward spends one point and shows the hint on the chosen
				// receiver. A tap on the image calls BuyProduct(1). Any tap then closes the box.
				if (isSlidOut && mode == modeHint)
				{
					if (isForwardButtonEnabled && forwardButton.HitTest(gI.touchPosition[0]))
					{
						state.AddHintPoints(-1);
						(g.receiverInstances[hintReceiverID].GetComponent(typeof(Receiver)) as Receiver).ShowHint();
						hasHintPointBeenSpent = true;
						if (state.isSoundOn)
						{
							state.PlaySound(9);
						}
					}
					else
					{
						if (dialogImage.HitTest(gI.touchPosition[0]))
						{
							state.PlaySound(5);
							state.jniBridge.BuyProduct(1);
						}
					}
					SlideIn();
				}
				else
				{
					// The level-end dialog is fully dimmed in. Forward works at once, but any
					// other tap only counts after all stars have lit. On a won game both load
					// scene 3 in level-select mode. Otherwise forward closes and goes to the next
					// level, while a plain tap closes and stays on the current level.
					if (isDimmedIn && !isDimmingOut)
					{
						if (forwardButton.HitTest(gI.touchPosition[0]))
						{
							if (g.isGameWon)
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
							if (currentAnimatedStar == rating)
							{
								if (g.isGameWon)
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
						// No box is open and a button was flagged by IsHelpOrHintButtonClicked.
						// Help opens at the last tutorial page and sets the max page to it, so
						// forward starts disabled.
						if (isHelpButtonClicked)
						{
							currentTutorialDialogId = tutorial.GetLastTutorialID();
							maxTutorialDialogId = currentTutorialDialogId;
							SetPosition(modeHelp, helpButtonObject.transform, xOffsetHelp, maxInPosHelp);
							SlideOut(currentTutorialDialogId);
							isHelpButtonClicked = false;
						}
						else
						{
							if (isHintButtonClicked)
							{
								// Hint opens with dialog 26. SlideOut replaces it with 27, 28 or
								// 29 when no hint can be given.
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
		// Works out whether the back and forward buttons are enabled from the page index. Back is
		// off on page 0 and forward is off on the last page.
		if (mode == modeHelp || mode == modeTutorial)
		{
			if (isBackButtonEnabled && currentTutorialDialogId == 0)
			{
				isBackButtonEnabled = false;
				animationStartTime = Time.time;
			}
			else
			{
				if (!isBackButtonEnabled && currentTutorialDialogId > 0)
				{
					isBackButtonEnabled = true;
					animationStartTime = Time.time;
				}
			}
			if (isForwardButtonEnabled && currentTutorialDialogId == maxTutorialDialogId)
			{
				isForwardButtonEnabled = false;
				animationStartTime = Time.time;
			}
			else
			{
				if (!isForwardButtonEnabled && currentTutorialDialogId < maxTutorialDialogId)
				{
					isForwardButtonEnabled = true;
					animationStartTime = Time.time;
				}
			}
		}
		// Lerp starts from the current alpha and uses elapsed seconds as t, so it closes in fast
		// and is done within one second. Example: alpha 0.15 at 0.5 s gives 0.325. Enabled alpha
		// is 0.5 and disabled alpha is 0.15.
		if (isBackButtonEnabled)
		{
			if (backButton.color.a < 0.5f)
			{
				var color = backButton.color;
				color.a = Mathf.Lerp(backButton.color.a, 0.5f, Time.time - animationStartTime);
				backButton.color = color;
			}
		}
		else
		{
			if (!isBackButtonEnabled)
			{
				if (backButton.color.a > 0.15f)
				{
					var color = backButton.color;
					color.a = Mathf.Lerp(backButton.color.a, 0.15f, Time.time - animationStartTime);
					backButton.color = color;
				}
			}
		}
		if (isForwardButtonEnabled)
		{
			if (forwardButton.color.a < 0.5f)
			{
				var color = forwardButton.color;
				color.a = Mathf.Lerp(forwardButton.color.a, 0.5f, Time.time - animationStartTime);
				forwardButton.color = color;
			}
		}
		else
		{
			if (!isForwardButtonEnabled)
			{
				if (forwardButton.color.a > 0.15f)
				{
					var color = forwardButton.color;
					color.a = Mathf.Lerp(forwardButton.color.a, 0.15f, Time.time - animationStartTime);
					forwardButton.color = color;
				}
			}
		}
		// t is elapsed time times 4, so a slide takes 0.25 s while the dim fades from 0 to 0.5. &&
		// binds tighter than ||: help and tutorial move right and are checked with >=, hint moves
		// left and is checked with <=, each within 0.01.
		if (isSlidingOut)
		{
			var pos = transform.parent.position;
			pos.x = Mathf.Lerp(maxInPos, maxOutPosX + xOffset, ((Time.time - slideStartTime) * 4));
			transform.parent.position = pos;
			var color = dialogBoxDim.color;
			color.a = Mathf.Lerp(0, 0.5f, ((Time.time - slideStartTime) * 4));
			dialogBoxDim.color = color;
			if ((mode == modeHelp || mode == modeTutorial) && (transform.parent.position.x >= maxOutPosX + xOffset - 0.01f) || mode == modeHint && transform.parent.position.x <= maxOutPosX + xOffset + 0.01f)
			{
				isSlidOut = true;
				isSlidingOut = false;
			}
		}
		else
		{
			if (isSlidingIn)
			{
				var pos = transform.parent.position;
				pos.x = Mathf.Lerp(maxOutPosX + xOffset, maxInPos, ((Time.time - slideStartTime) * 4));
				transform.parent.position = pos;
				var color = dialogBoxDim.color;
				color.a = Mathf.Lerp(0.5f, 0, ((Time.time - slideStartTime) * 4));
				dialogBoxDim.color = color;
				// Lerp clamps t to 1 and then returns exactly maxInPos, so the direct comparison
				// ends the slide. Closing removes the dim, sets the game back to play and undoes
				// SetPosition.
				if ((mode == modeHelp || mode == modeTutorial) && (transform.parent.position.x <= maxInPos) || mode == modeHint && transform.parent.position.x >= maxInPos)
				{
					isSlidOut = false;
					isSlidingIn = false;
					Destroy(dimObject);
					state.gameMode = "play";
					ResetPosition();
				}
			}
			else
			{
				if (isDimmingIn)
				{
					var color = dialogBoxDim.color;
					color.a = Mathf.Lerp(0, 0.5f, ((Time.time - slideStartTime) * 4));
					dialogBoxDim.color = color;
					// The exact test works because the clamped Lerp returns exactly 0.5.
					// Restarting slideStartTime here times the first star from the moment the dim
					// is full.
					if (dialogBoxDim.color.a == 0.5f)
					{
						isDimmedIn = true;
						isDimmingIn = false;
						slideStartTime = Time.time;
					}
				}
				else
				{
					if (isDimmingOut)
					{
						var color = dialogBoxDim.color;
						color.a = Mathf.Lerp(0.5f, 0, ((Time.time - slideStartTime) * 4));
						dialogBoxDim.color = color;
						// Once the dim-out ends, a flagged level change moves state.level up by
						// one, builds that level and then shows an interstitial.
						if (dialogBoxDim.color.a == 0)
						{
							isDimmedIn = false;
							isDimmingOut = false;
							Destroy(dimObject);
							state.gameMode = "play";
							ResetPosition();
							if (isChangingLevel)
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
		// Each star goes from alpha 0.1 to 0.5 over 0.5 s (t times 2), then the next one starts.
		// The sound plays on a star's first frame, while it still has the 0.1 set by SetDialog.
		// Example: rating 3 lights stars 0 to 2, about 1.5 s in total.
		if (isDimmedIn)
		{
			if (currentAnimatedStar < rating)
			{
				if (ratingStars[currentAnimatedStar].color.a == 0.1f)
				{
					state.PlaySound(7);
				}
				if (ratingStars[currentAnimatedStar].color.a < 0.5f)
				{
					var color = ratingStars[currentAnimatedStar].color;
					color.a = Mathf.Lerp(0.1f, 0.5f, ((Time.time - slideStartTime) * 2));
					ratingStars[currentAnimatedStar].color = color;
				}
				else
				{
					currentAnimatedStar++;
					slideStartTime = Time.time;
				}
			}
		}
	}
	
	/// <summary>
	/// Help wins if both buttons are hit. The method only sets a flag and returns whether a button
	/// was hit; Update opens the box on a touch-down while no box is showing.
	/// </summary>
	public virtual bool IsHelpOrHintButtonClicked(Vector2 touchPosition)
	{
		bool isClicked;
		if (helpButton.HitTest(touchPosition))
		{
			isHelpButtonClicked = true;
			isClicked = true;
		}
		else
		{
			if (hintButton.HitTest(touchPosition))
			{
				isHintButtonClicked = true;
				isClicked = true;
			}
			else
			{
				isClicked = false;
			}
		}
		return isClicked;
	}
	
	/// <summary>
	/// Starts the slide back; Update completes it. Sound 8 plays unless a hint point was just
	/// spent, and the flag is cleared either way.
	/// </summary>
	public virtual void SlideIn()
	{
		isSlidingIn = true;
		slideStartTime = Time.time;
		if (!hasHintPointBeenSpent)
		{
			state.PlaySound(8);
		}
		hasHintPointBeenSpent = false;
	}
	
	/// <summary>
	/// Fills text and image from dialogID, creates the dim and starts the slide. Help and tutorial
	/// open with both buttons disabled, and the next Update enables them from the page index. Hint
	/// hides the image and picks text 29 if the level is won, 28 with the buy image at full alpha
	/// if there are no points, 27 if no receiver can show a hint, or keeps the caller's text and
	/// enables forward. Stars are hidden. Tutorial opens with no sound.
	/// </summary>
	public virtual void SlideOut(int dialogID)
	{
		if (dialogID == -1)
		{
			dialogText.text = state.GetDialog(0);
			dialogImage.texture = dialogImages[state.dialogImages[0]];
		}
		else
		{
			dialogText.text = state.GetDialog(dialogID);
			dialogImage.texture = dialogImages[state.dialogImages[dialogID]];
		}
		isSlidingOut = true;
		InstantiateDialogBoxDim();
		state.gameMode = "dialog";
		slideStartTime = Time.time;
		if (mode == modeHelp || mode == modeTutorial)
		{
			backButton.texture = dialogBoxImages[0];
			forwardButton.texture = dialogBoxImages[1];
			isBackButtonEnabled = false;
			isForwardButtonEnabled = false;
		}
		else
		{
			if (mode == modeHint)
			{
				backButton.texture = dialogBoxImages[2];
				forwardButton.texture = dialogBoxImages[1];
				var imageColor = dialogImage.color;
				imageColor.a = 0;
				dialogImage.color = imageColor;
				isBackButtonEnabled = true;
				if (g.isLevelWon)
				{
					isForwardButtonEnabled = false;
					dialogText.text = state.GetDialog(29);
				}
				else
				{
					if (state.GetHintPoints() == 0)
					{
						isForwardButtonEnabled = false;
						dialogImage.texture = dialogImages[1];
						imageColor = dialogImage.color;
						imageColor.a = 1;
						dialogImage.color = imageColor;
						dialogText.text = state.GetDialog(28);
						dialogHintText.text = string.Empty;
					}
					else
					{
						hintReceiverID = g.CanDisplayHint();
						if (hintReceiverID == -1)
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
		for (int i = 0; i < 5; i++)
		{
			var color = ratingStars[i].color;
			color.a = 0;
			ratingStars[i].color = color;
		}
		if (mode != modeTutorial)
		{
			state.PlaySound(8);
		}
	}
	
	/// <summary>
	/// Example: SetTutorial(5, 7) shows page 5 under the help button with help offsets in tutorial
	/// mode, and taps step through to page 7.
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
	/// Level-end path: the box stays centred with no slide, the dim fades in, and both buttons are
	/// enabled. All stars start at alpha 0.1. ratingStars has five entries, so localRating must be
	/// between 0 and 5.
	/// </summary>
	public virtual void SetDialog(int dialogID, int localRating)
	{
		isDimmingIn = true;
		InstantiateDialogBoxDim();
		state.gameMode = "dialog";
		slideStartTime = Time.time;
		SetPosition(modeDialog, null, 0, 0);
		backButton.texture = dialogBoxImages[2];
		forwardButton.texture = dialogBoxImages[1];
		isBackButtonEnabled = true;
		isForwardButtonEnabled = true;
		dialogText.text = state.GetDialog(dialogID);
		dialogImage.texture = dialogImages[state.dialogImages[dialogID]];
		int i;
		var imageColor = dialogImage.color;
		imageColor.a = 0;
		dialogImage.color = imageColor;
		rating = localRating;
		currentAnimatedStar = 0;
		for (i = 0; i < 5; i++)
		{
			var starColor = ratingStars[i].color;
			starColor.a = 0.1f;
			ratingStars[i].color = starColor;
		}
	}
	
	/// <summary>
	/// Only starts the fade; Update finishes closing when the dim reaches 0.
	/// </summary>
	public virtual void RemoveDialog()
	{
		isDimmingOut = true;
		slideStartTime = Time.time;
	}
	
	/// <summary>
	/// Stretches a new dim to the full screen through its pixel inset and starts it transparent, so
	/// the fade-in starts from nothing.
	/// </summary>
	public virtual void InstantiateDialogBoxDim()
	{
		dimObject = Instantiate(dialogBoxDimPrefab) as GameObject;
		dialogBoxDim = dimObject.GetComponent(typeof(GUITexture)) as GUITexture;
		var pixInsetWidth = dialogBoxDim.pixelInset;
		pixInsetWidth.width = Screen.width;
		dialogBoxDim.pixelInset = pixInsetWidth;
		var pixInsetHeight = dialogBoxDim.pixelInset;
		pixInsetHeight.height = Screen.height;
		dialogBoxDim.pixelInset = pixInsetHeight;
		var dimColor = dialogBoxDim.color;
		dimColor.a = 0;
		dialogBoxDim.color = dimColor;
	}
	
	/// <summary>
	/// With a parent button, the box is re-parented under it, its pixel elements are shifted by
	/// -offset, and the frame is widened. xOffset becomes a screen fraction and the opening
	/// button's z goes to 2. With no parent, the box is placed at 0.5, 0.55 and only the frame is
	/// widened. Both buttons restart at the disabled alpha 0.15.
	/// </summary>
	public virtual void SetPosition(int localMode, Transform parentObject, float offset, float localMaxInPos)
	{
		mode = localMode;
		if (parentObject != null)
		{
			transform.parent = parentObject;
			SetOffsetX(offset, -1);
			xOffset = offset / Screen.width;
			maxInPos = localMaxInPos;
			if (mode == modeHelp)
			{
				var helpButtonPos = helpButtonObject.transform.position;
				helpButtonPos.z = 2f;
				helpButtonObject.transform.position = helpButtonPos;
			}
			else
			{
				if (mode == modeHint)
				{
					var hintButtonPos = hintButtonObject.transform.position;
					hintButtonPos.z = 2f;
					hintButtonObject.transform.position = hintButtonPos;
				}
			}
		}
		else
		{
			var boxPos = transform.position;
			boxPos.x = 0.5f;
			transform.position = boxPos;
			boxPos = transform.position;
			boxPos.y = 0.55f;
			transform.position = boxPos;
			SetOffsetX(0, -1);
		}
		if (mode == modeHint)
		{
			// Only hint mode shows the current hint points in the secondary text.
			dialogHintText.text = "" + state.GetHintPoints();
		}
		else
		{
			dialogHintText.text = string.Empty;
		}
		var forwardColor = forwardButton.color;
		forwardColor.a = 0.15f;
		forwardButton.color = forwardColor;
		var backColor = backButton.color;
		backColor.a = 0.15f;
		backButton.color = backColor;
		var localPos = transform.localPosition;
		localPos.z = 2;
		transform.localPosition = localPos;
	}
	
	/// <summary>
	/// Reverses SetPosition through SetOffsetX with sign 1 and the same offset for the mode, so
	/// each opening must pair with one close or the pixel insets drift. The box then moves to x -1,
	/// the image alpha returns to 0.5, and both buttons go back to z 1.9.
	/// </summary>
	private void ResetPosition()
	{
		if (mode == modeHelp || mode == modeTutorial)
		{
			SetOffsetX(xOffsetHelp, 1);
		}
		else
		{
			if (mode == modeHint)
			{
				SetOffsetX(xOffsetHint, 1);
			}
			else
			{
				if (mode == modeDialog)
				{
					SetOffsetX(0, 1);
				}
			}
		}
		if (mode != modeDialog)
		{
			transform.parent = null;
		}
		var pos = transform.position;
		pos.x = -1;
		transform.position = pos;
		var imageColor = dialogImage.color;
		imageColor.a = 0.5f;
		dialogImage.color = imageColor;
		var helpButtonPos = helpButtonObject.transform.position;
		helpButtonPos.z = 1.9f;
		helpButtonObject.transform.position = helpButtonPos;
		var hintButtonPos = hintButtonObject.transform.position;
		hintButtonPos.z = 1.9f;
		hintButtonObject.transform.position = hintButtonPos;
	}
	
	/// <summary>
	/// First shifts every element's x by offset * sign. The fixed steps after that, with sign -1,
	/// widen the frame 70 px on each side, raise the top 90 and the bottom 10, make the side pieces
	/// 80 taller, push the buttons out 70 and up 45, and raise the text 75. Sign 1 reverses every
	/// step exactly.
	/// </summary>
	private void SetOffsetX(float offset, int sign)
	{
		var pixInsetBackButton = backButton.pixelInset;
		pixInsetBackButton.x += offset * sign;
		backButton.pixelInset = pixInsetBackButton;
		var pixInsetForwardButton = forwardButton.pixelInset;
		pixInsetForwardButton.x += offset * sign;
		forwardButton.pixelInset = pixInsetForwardButton;
		var pixOffsetDialogText = dialogText.pixelOffset;
		pixOffsetDialogText.x += offset * sign;
		dialogText.pixelOffset = pixOffsetDialogText;
		var pixOffsetDialogHintText = dialogHintText.pixelOffset;
		pixOffsetDialogHintText.x += offset * sign;
		dialogHintText.pixelOffset = pixOffsetDialogHintText;
		var pixInsetDialogImage = dialogImage.pixelInset;
		pixInsetDialogImage.x += offset * sign;
		dialogImage.pixelInset = pixInsetDialogImage;
		var pixInsetBoxCornerLeftDown = boxCornerLeftDown.pixelInset;
		pixInsetBoxCornerLeftDown.x += offset * sign;
		boxCornerLeftDown.pixelInset = pixInsetBoxCornerLeftDown;
		var pixInsetBoxCornerLeftUp = boxCornerLeftUp.pixelInset;
		pixInsetBoxCornerLeftUp.x += offset * sign;
		boxCornerLeftUp.pixelInset = pixInsetBoxCornerLeftUp;
		var pixInsetBoxCornerRightDown = boxCornerRightDown.pixelInset;
		pixInsetBoxCornerRightDown.x += offset * sign;
		boxCornerRightDown.pixelInset = pixInsetBoxCornerRightDown;
		var pixInsetBoxCornerRightUp = boxCornerRightUp.pixelInset;
		pixInsetBoxCornerRightUp.x += offset * sign;
		boxCornerRightUp.pixelInset = pixInsetBoxCornerRightUp;
		var pixInsetBoxHorizontalUp = boxHorizontalUp.pixelInset;
		pixInsetBoxHorizontalUp.x += offset * sign;
		boxHorizontalUp.pixelInset = pixInsetBoxHorizontalUp;
		var pixInsetBoxHorizontalDown = boxHorizontalDown.pixelInset;
		pixInsetBoxHorizontalDown.x += offset * sign;
		boxHorizontalDown.pixelInset = pixInsetBoxHorizontalDown;
		var pixInsetBoxVerticalLeft = boxVerticalLeft.pixelInset;
		pixInsetBoxVerticalLeft.x += offset * sign;
		boxVerticalLeft.pixelInset = pixInsetBoxVerticalLeft;
		var pixInsetBoxVerticalRight = boxVerticalRight.pixelInset;
		pixInsetBoxVerticalRight.x += offset * sign;
		boxVerticalRight.pixelInset = pixInsetBoxVerticalRight;
		// From here on the values are fixed pixel sizes for the frame pieces, not the mode offset.
		// The upper pieces move 90 and the lower pieces 10, so the height difference of 80 matches
		// the growth of the vertical pieces.
		pixInsetBoxCornerLeftUp = boxCornerLeftUp.pixelInset;
		pixInsetBoxCornerLeftUp.y += 90 * -sign;
		boxCornerLeftUp.pixelInset = pixInsetBoxCornerLeftUp;
		pixInsetBoxCornerLeftUp = boxCornerLeftUp.pixelInset;
		pixInsetBoxCornerLeftUp.x -= 70 * -sign;
		boxCornerLeftUp.pixelInset = pixInsetBoxCornerLeftUp;
		pixInsetBoxVerticalLeft = boxVerticalLeft.pixelInset;
		pixInsetBoxVerticalLeft.y += 10 * -sign;
		boxVerticalLeft.pixelInset = pixInsetBoxVerticalLeft;
		pixInsetBoxVerticalLeft = boxVerticalLeft.pixelInset;
		pixInsetBoxVerticalLeft.x -= 70 * -sign;
		boxVerticalLeft.pixelInset = pixInsetBoxVerticalLeft;
		pixInsetBoxVerticalLeft = boxVerticalLeft.pixelInset;
		pixInsetBoxVerticalLeft.height += 80 * -sign;
		boxVerticalLeft.pixelInset = pixInsetBoxVerticalLeft;
		pixInsetBoxCornerRightUp = boxCornerRightUp.pixelInset;
		pixInsetBoxCornerRightUp.y += 90 * -sign;
		boxCornerRightUp.pixelInset = pixInsetBoxCornerRightUp;
		pixInsetBoxCornerRightUp = boxCornerRightUp.pixelInset;
		pixInsetBoxCornerRightUp.x += 70 * -sign;
		boxCornerRightUp.pixelInset = pixInsetBoxCornerRightUp;
		pixInsetBoxVerticalRight = boxVerticalRight.pixelInset;
		pixInsetBoxVerticalRight.height += 80 * -sign;
		boxVerticalRight.pixelInset = pixInsetBoxVerticalRight;
		pixInsetBoxVerticalRight = boxVerticalRight.pixelInset;
		pixInsetBoxVerticalRight.y += 10 * -sign;
		boxVerticalRight.pixelInset = pixInsetBoxVerticalRight;
		pixInsetBoxVerticalRight = boxVerticalRight.pixelInset;
		pixInsetBoxVerticalRight.x += 70 * -sign;
		boxVerticalRight.pixelInset = pixInsetBoxVerticalRight;
		pixInsetBoxCornerLeftDown = boxCornerLeftDown.pixelInset;
		pixInsetBoxCornerLeftDown.y += 10 * -sign;
		boxCornerLeftDown.pixelInset = pixInsetBoxCornerLeftDown;
		pixInsetBoxCornerLeftDown = boxCornerLeftDown.pixelInset;
		pixInsetBoxCornerLeftDown.x -= 70 * -sign;
		boxCornerLeftDown.pixelInset = pixInsetBoxCornerLeftDown;
		pixInsetBoxCornerRightDown = boxCornerRightDown.pixelInset;
		pixInsetBoxCornerRightDown.y += 10 * -sign;
		boxCornerRightDown.pixelInset = pixInsetBoxCornerRightDown;
		pixInsetBoxCornerRightDown = boxCornerRightDown.pixelInset;
		pixInsetBoxCornerRightDown.x += 70 * -sign;
		boxCornerRightDown.pixelInset = pixInsetBoxCornerRightDown;
		pixInsetBoxHorizontalUp = boxHorizontalUp.pixelInset;
		pixInsetBoxHorizontalUp.y += 90 * -sign;
		boxHorizontalUp.pixelInset = pixInsetBoxHorizontalUp;
		pixInsetBoxHorizontalUp = boxHorizontalUp.pixelInset;
		pixInsetBoxHorizontalUp.x -= 70 * -sign;
		boxHorizontalUp.pixelInset = pixInsetBoxHorizontalUp;
		pixInsetBoxHorizontalUp = boxHorizontalUp.pixelInset;
		pixInsetBoxHorizontalUp.width += 140 * -sign;
		boxHorizontalUp.pixelInset = pixInsetBoxHorizontalUp;
		pixInsetBoxHorizontalDown = boxHorizontalDown.pixelInset;
		pixInsetBoxHorizontalDown.y += 10 * -sign;
		boxHorizontalDown.pixelInset = pixInsetBoxHorizontalDown;
		pixInsetBoxHorizontalDown = boxHorizontalDown.pixelInset;
		pixInsetBoxHorizontalDown.x -= 70 * -sign;
		boxHorizontalDown.pixelInset = pixInsetBoxHorizontalDown;
		pixInsetBoxHorizontalDown = boxHorizontalDown.pixelInset;
		pixInsetBoxHorizontalDown.width += 140 * -sign;
		boxHorizontalDown.pixelInset = pixInsetBoxHorizontalDown;
		pixInsetBackButton = backButton.pixelInset;
		pixInsetBackButton.x += -70 * -sign;
		backButton.pixelInset = pixInsetBackButton;
		pixInsetBackButton = backButton.pixelInset;
		pixInsetBackButton.y += 45 * -sign;
		backButton.pixelInset = pixInsetBackButton;
		pixInsetForwardButton = forwardButton.pixelInset;
		pixInsetForwardButton.x += 70 * -sign;
		forwardButton.pixelInset = pixInsetForwardButton;
		pixInsetForwardButton = forwardButton.pixelInset;
		pixInsetForwardButton.y += 45 * -sign;
		forwardButton.pixelInset = pixInsetForwardButton;
		pixOffsetDialogText = dialogText.pixelOffset;
		pixOffsetDialogText.y += 75 * -sign;
		dialogText.pixelOffset = pixOffsetDialogText;
	}
}
