/*
 * Holds game-wide state on a Unity object that survives scene loads. On its first Awake it reads
 * settings and progress from PlayerPrefs, fills the localized dialog table, the level-name table
 * and the level-definition strings, chooses a dialog language row from the system language, starts
 * music and initializes the native bridge. Other code then reads and changes this state through
 * small setters, and each setter writes the changed value straight back to PlayerPrefs under a
 * fixed key, so progress carries over between runs. Audio, ad and purchase calls go through two
 * AudioSource components and a JNIBridge component on the same object, so Awake must have run
 * before any of those methods is used.
 */
using UnityEngine;

/// <summary>
/// The component expects to sit on one GameObject that also carries at least two AudioSource
/// components and a JNIBridge component, because Awake fetches all of them from its own GameObject
/// and does not check whether they are present.
/// </summary>
[System.Serializable]
public class State : MonoBehaviour {

	/// <summary>
	/// Level definition strings, indexed by level number 0–44 and filled by SetupLevels; this class
	/// only stores them and never parses them.
	/// </summary>
	public string[] levels;
	/// <summary>
	/// Upper bound used by UpdateLevelWon. The array sizes in the constructor and the loop in Awake
	/// use the literal 45 instead, so changing the number of levels means changing this value,
	/// those literals and the Setup tables together.
	/// </summary>
	[System.NonSerialized]
	public static int numberOfLevels = 45;
	/// <summary>
	/// Thirty integers, one for each dialog id 0–29, set in SetupDialogs; nothing in this class
	/// reads them back.
	/// </summary>
	public int[] dialogImages;

	/// <summary>
	/// Display names for levels 0–44, using the same index as levels and levelStatus.
	/// </summary>
	public string[] levelNames;

	/// <summary>
	/// Unlock flag for each level: only 1 counts as playable in isLevelPlayable. The array is
	/// allocated in Awake, not in the constructor, so it is null until Awake has run, and Awake
	/// always forces entry 0 to 1.
	/// </summary>
	public int[] levelStatus;
	/// <summary>
	/// Prefix of the PlayerPrefs keys that hold each level's unlock flag; the level index is
	/// appended, so level 7 is stored under "Level7".
	/// </summary>
	[System.NonSerialized]
	public static string levelString = "Level";
	[System.NonSerialized]
	public static string lastDialog = "LastDialog";
	/// <summary>
	/// PlayerPrefs key for the hint-point balance. Awake reads it, and both AddHintPoints and the
	/// product1 purchase path write it.
	/// </summary>
	[System.NonSerialized]
	public static string hintPointsString = "HintPoints";
	/// <summary>
	/// Mode string read and set by other code; this class only gives it its starting value.
	/// </summary>
	public string gameMode = "levelselect";
	/// <summary>
	/// Index of the current level, set by other code; UpdateLevelWon unlocks level+1. With the
	/// starting value -1, level+1 is 0, so calling UpdateLevelWon before a level has been set marks
	/// level 0 unlocked again and writes the key "Level0".
	/// </summary>
	public int level = -1;
	/// <summary>
	/// The starting values of this flag and the next are replaced in Awake by the stored
	/// preferences, where a stored 1, or no stored value, means on.
	/// </summary>
	public bool isSoundOn = true;
	public bool isMusicOn = true;
	/// <summary>
	/// Saved data for a paused game, loaded in Awake and written by SetPausedLevel; this class does
	/// not interpret the string's content.
	/// </summary>
	public string pausedLevelString;
	public int pausedLevel;
	public int lastLevelPlayed;
	/// <summary>
	/// Stored as a plain integer with default 0. SetSteeringMethod does not check its range, so any
	/// value passed in is kept and persisted as given.
	/// </summary>
	public int steeringMethod;
	/// <summary>
	/// Clips for PlaySound, indexed by the id passed to it; this class never fills the array, so it
	/// must be assigned before sounds are played.
	/// </summary>
	public AudioClip[] audioClips;
	/// <summary>
	/// Counts initializations across runs. Awake reads the stored count, adds one and saves it, so
	/// a stored 4 becomes 5.
	/// </summary>
	public int startupCounter;
	public bool hasStartupCounterBeenDisplayed = false;
	/// <summary>
	/// Screen size compared with a 1600×960 reference and capped at 1, so this ratio and the next
	/// can only scale down. An 800×480 screen gives 0.5 and 0.5; a 1920×1080 screen gives 1 and 1.
	/// Both are set once in Awake and do not follow later resolution changes.
	/// </summary>
	public float guiRatioX;
	public float guiRatioY;

	/// <summary>
	/// Looked up on the same GameObject in Awake. The ad methods and the purchase handler call
	/// through it, and it is Initialized on every platform.
	/// </summary>
	public JNIBridge jniBridge;

	/// <summary>
	/// The first and second AudioSource components on this GameObject, taken in Awake. sounds plays
	/// one-shot effects, and music is started and stopped by the sound and music toggles.
	/// </summary>
	private AudioSource sounds;
	private AudioSource music;
	/// <summary>
	/// Localized text table. The first index is the language row chosen in Awake (0–6) and the
	/// second is the dialog id (0–49). Any cell that SetupDialogs does not assign stays null.
	/// </summary>
	private string[,] dialogs;
	/// <summary>
	/// Dialog row used by GetDialog. It starts at 0 and keeps that value for any system language
	/// that Awake does not match.
	/// </summary>
	private int lang;
	/// <summary>
	/// Guard against a repeated Awake on this same component. The flag belongs to each instance, so
	/// a different State instance starts with its own false value and runs its own setup.
	/// </summary>
	private bool isInitialized = false;
	/// <summary>
	/// Current hint balance; it is kept equal to the PlayerPrefs value because every change in this
	/// class saves at once.
	/// </summary>
	private int hintPoints;
	/// <summary>
	/// Allocates the fixed-size tables before Awake fills them: 45 level strings, 45 level names,
	/// 30 dialog image numbers, and a dialog grid of 7 language rows by 50 ids.
	/// </summary>
	public State() {
		levels = new string[45];
		dialogImages = new int[30];
		levelNames = new string[45];
		dialogs  = new string[7,50];
	}
	/// <summary>
	/// Runs the one-time setup, and the order of its steps matters. PlayerPrefs values are read
	/// before anything uses them, the audio sources are fetched before music can play, and the
	/// bridge is found before Initialize is called. Camera.main, two AudioSource components and a
	/// JNIBridge component must all exist, or the matching line throws and the rest of the setup,
	/// including the language choice, is skipped.
	/// </summary>
	public void Awake() {
		// Keeps this GameObject, and therefore all the state loaded below, alive when scenes
		// change.
		DontDestroyOnLoad(gameObject);
		if(!isInitialized) {
			// Makes the main camera sort transparent objects by depth along its view direction
			// instead of by distance from the camera position.
			Camera.main.transparencySortMode = TransparencySortMode.Orthographic;
			guiRatioX = Mathf.Min(1, Screen.width/ 1600.0f);
			guiRatioY = Mathf.Min(1, Screen.height/ 960.0f);
			// Stored flags are 0 or 1, and a missing key reads as 1, so sound and music are on for
			// a first run.
			isSoundOn = PlayerPrefs.GetInt("isSoundOn", 1) == 1;
			isMusicOn = PlayerPrefs.GetInt("isMusicOn", 1) == 1;
			// Allocated only here. Any caller that touches levelStatus before Awake gets a null
			// reference.
			levelStatus = new int[45];
			steeringMethod = PlayerPrefs.GetInt("steeringMethod", 0);
			// Level 0 is unlocked unconditionally and is never read from PlayerPrefs. The loop
			// starts at 1, and a missing key reads as 0, which means locked.
			levelStatus[0] = 1;
			for (int i=1; i<45; i++){
				// String concatenation builds the key, so with i = 12 the key is "Level12".
				// UpdateLevelWon writes the same key format, and the two must stay in step for
				// unlocks to survive a restart.
				levelStatus[i] = PlayerPrefs.GetInt(levelString+i, 0);
			}
			hintPoints = PlayerPrefs.GetInt(hintPointsString, 0);
			// -1 comes back when no paused level has been saved; the next line gives an empty
			// string in the same case.
			pausedLevel = PlayerPrefs.GetInt("PausedLevel", -1);
			pausedLevelString = PlayerPrefs.GetString("PausedLevelString", "");
			// Written by SetLastLevelPlayed; it reads as 0 when absent.
			lastLevelPlayed = PlayerPrefs.GetInt("LastLevelPlayed",0);
			// Read, incremented and written back in one step, so each first Awake of an instance
			// counts once, in both the field and PlayerPrefs.
			startupCounter = PlayerPrefs.GetInt("startup_Counter", 0);
			startupCounter++;
			PlayerPrefs.SetInt("startup_Counter", startupCounter);
			
			// Fills the dialog, name and level tables. These calls only assign array cells and
			// read no saved state, so their order among themselves does not matter.
			SetupDialogs();
			SetupLevelNames();
			SetupLevels();
			
			// Needs at least two AudioSource components, taken in the order GetComponents returns
			// them. The first becomes the effects source and the second the music source; with
			// fewer than two, the indexing below throws.
			var audioSources = GetComponents<AudioSource>();
			sounds = audioSources[0];
			music = audioSources[1];
			// Music starts only when the stored preference is on. Effects are played later, on
			// demand, through PlaySound.
			if(isMusicOn) {
				music.Play();
			}
			// The as-cast yields null if the object has no JNIBridge, and the next line would then
			// throw.
			jniBridge = transform.gameObject.GetComponent(typeof(JNIBridge)) as JNIBridge;
			// The bridge is initialized on every platform, unlike the ad calls below, which are
			// limited to Android and iOS.
			jniBridge.Initialize();

			// Maps the device language to a dialog row: German 1, Spanish and Catalan 2, French 3,
			// Italian 4, Portuguese 5, Russian 6. Any other language leaves lang at 0, the English
			// row, so a Japanese device shows English text.
			SystemLanguage systemLanguage = Application.systemLanguage;
			if(systemLanguage == SystemLanguage.Catalan) {
				lang = 2;
			}
			else if(systemLanguage == SystemLanguage.French) {
				lang = 3;
			}
			else if(systemLanguage == SystemLanguage.Italian) {
				lang = 4;
			}
			else if(systemLanguage == SystemLanguage.Portuguese) {
				lang = 5;
			}
			else if(systemLanguage == SystemLanguage.Russian) {
				lang = 6;
			}
			else if(systemLanguage == SystemLanguage.Spanish) {
				// Spanish shares row 2 with Catalan; the table has no separate row for Catalan
				// text.
				lang = 2;
			}
			else if(systemLanguage == SystemLanguage.German) {
				lang = 1;
			}
			
		}
		// Set after the block rather than inside it. The effect is the same, because the block
		// runs only when the flag was false.
		isInitialized = true;
	}

	/// <summary>
	/// Returns the text for a dialog id from the current language row. Ids 0–23, 25–29 and 40–45
	/// have text. Other ids from 0 to 49 return null, and ids outside 0–49 throw
	/// IndexOutOfRangeException. Before Awake, lang is 0 and the grid is empty, so every valid id
	/// returns null.
	/// </summary>
	public string GetDialog(int id) {
		return dialogs[lang,id];
	}

	/// <summary>
	/// Unlocks the level after the current one, in memory and in PlayerPrefs. With level 10 it sets
	/// levelStatus[11] and the key "Level11" to 1. With level 44, 45 is not below numberOfLevels,
	/// so nothing changes. Winning the same level twice just writes 1 again.
	/// </summary>
	public void UpdateLevelWon() {
		// The check uses numberOfLevels, not levelStatus.Length; both are 45. A level below -1
		// would give a negative index and throw, because this check covers only the upper end.
		if(level+1 < numberOfLevels) {
			levelStatus[level+1] = 1;
			// Writes the same "Level"+index key that Awake reads, so the unlock is restored on the
			// next start.
			PlayerPrefs.SetInt(levelString+(level+1), 1);
		}
	}

	/// <summary>
	/// Only a stored 1 counts as playable. The id must be between 0 and 44, and Awake must have
	/// allocated levelStatus, or the indexing throws.
	/// </summary>
	public bool isLevelPlayable(int id) {
		return levelStatus[id] == 1;
	}

	/// <summary>
	/// Adds to the balance and saves it at once. No bound is applied, so a negative argument lowers
	/// the balance and can take it below zero. A sum past int.MaxValue wraps around in C#'s default
	/// unchecked context.
	/// </summary>
	public void AddHintPoints(int points) {
		hintPoints += points;
		PlayerPrefs.SetInt(hintPointsString, hintPoints);
	}

	/// <summary>
	/// Returns the in-memory balance, which matches PlayerPrefs after every change made through
	/// this class.
	/// </summary>
	public int GetHintPoints() {
		return hintPoints;
	}

	/// <summary>
	/// Saves the chosen method under "steeringMethod"; Awake restores it with default 0.
	/// </summary>
	public void SetSteeringMethod(int type) {
		steeringMethod = type;
		PlayerPrefs.SetInt("steeringMethod", type);
	}

	/// <summary>
	/// Stores the paused level's string and index together, so the next Awake restores both.
	/// Passing "" and -1 gives the same values that Awake uses when nothing has been saved.
	/// </summary>
	public void SetPausedLevel(string valueString, int id) {
		pausedLevelString = valueString;
		PlayerPrefs.SetString("PausedLevelString", pausedLevelString);
		pausedLevel = id;
		PlayerPrefs.SetInt("PausedLevel", pausedLevel);
	}

	/// <summary>
	/// Kept in memory and in PlayerPrefs; Awake restores it, with 0 when no value has been saved.
	/// </summary>
	public void SetLastLevelPlayed(int l) {
		lastLevelPlayed = l;
		PlayerPrefs.SetInt("LastLevelPlayed", lastLevelPlayed);
	}

	/// <summary>
	/// Toggles sound effects. Turning sound off also turns music off and stops it, saving both
	/// flags. Turning sound back on leaves music off, so music needs its own SwitchMusic call.
	/// </summary>
	public void SwitchSound() {
		if(isSoundOn) {
			isSoundOn = false;
			PlayerPrefs.SetInt("isSoundOn", 0);
			isMusicOn = false;
			PlayerPrefs.SetInt("isMusicOn", 0);
			// Relies on Awake having set music; before that the field is null and this call
			// throws.
			music.Stop();
		}
		else {
			// Only the sound flag is restored here. Because isMusicOn was saved as 0, the next
			// start also keeps music off until SwitchMusic is used.
			isSoundOn = true;
			PlayerPrefs.SetInt("isSoundOn", 1);
		}
	}

	/// <summary>
	/// Plays audioClips[id] once on the effects source, on top of any clip already playing there.
	/// With sound off, nothing happens and id is not checked. With sound on, id must be inside
	/// audioClips, or the indexing throws.
	/// </summary>
	public void PlaySound(int id) {
		if(isSoundOn) {
			sounds.PlayOneShot(audioClips[id]);
		}
	}

	/// <summary>
	/// Flips music on or off, saves the flag, and starts or stops the music source. It ignores
	/// isSoundOn, so music can play while effects are off.
	/// </summary>
	public void SwitchMusic() {
		if(isMusicOn) {
			isMusicOn = false;
			PlayerPrefs.SetInt("isMusicOn", 0);
			music.Stop();
		}
		else {
			isMusicOn = true;
			PlayerPrefs.SetInt("isMusicOn", 1);
			music.Play();
		}
	}
	/// <summary>
	/// This method and the five ad methods after it forward to the bridge only on Android and iOS
	/// players; in the editor and on other platforms they do nothing.
	/// </summary>
	public void ShowTapForTapInterstitial() {
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			jniBridge.ShowTapForTapInterstitial();
		}
	}

	/// <summary>
	/// Also called by the product0 branch of the purchase handler, so on non-mobile platforms that
	/// purchase hides nothing.
	/// </summary>
	public void HideAd() {
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			jniBridge.HideAd();
		}
	}

	public void ShowAd() {
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			jniBridge.ShowAd();
		}
	}

	/// <summary>
	/// Only asks the bridge to load; showing is a separate call to ShowInterstitial, and this class
	/// does not track whether a load has finished.
	/// </summary>
	public void LoadInterstitial() {
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			jniBridge.LoadInterstitial();
		}
	}

	public void ShowInterstitial() {
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			jniBridge.ShowInterstitial();
		}
	}

	/// <summary>
	/// Awake does not call this method; it only calls jniBridge.Initialize, so ad setup waits until
	/// other code calls InitializeAds.
	/// </summary>
	public void InitializeAds() {
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			jniBridge.InitializeAds();
		}
	}

	/// <summary>
	/// Applies a completed purchase identified by its product id, accepting either the short id or
	/// the longer store-style id. product0 hides ads, and product1 adds 10 hint points and saves
	/// them. Each one logs a commerce event through the bridge's googleAnalytics member, using the
	/// product number as the value. Any other id is ignored, so an unknown or misspelled id changes
	/// nothing.
	/// </summary>
	public void SwitchToProductAcquiredBySend(string item) {
		if(item == "product0" || item == "com.syravia.laserlogic.product0") {
			// HideAd checks the platform, but the LogEvent call below does not, so it runs on
			// every platform and needs both jniBridge and its googleAnalytics member to be set.
			HideAd();
			jniBridge.googleAnalytics.LogEvent ("Commerce", "Product acquired", "Product", 0);
		}
		else if(item == "product1" || item == "com.syravia.laserlogic.product1") {
			// Same effect as AddHintPoints(10): a balance of 3 becomes 13 and is saved at once.
			hintPoints += 10;
			PlayerPrefs.SetInt(hintPointsString, hintPoints);
			jniBridge.googleAnalytics.LogEvent ("Commerce", "Product acquired", "Product", 1);
		}
		
	}

	/// <summary>
	/// Fills the grid one dialog id at a time for every language. Row 0 is English, 1 German, 2
	/// Spanish, 3 French, 4 Italian, 5 Portuguese and 6 Russian, matching the lang values chosen in
	/// Awake. Every id set here is set in all seven rows, so an id without text returns null in
	/// every language alike. Line breaks are part of each string as \n, and dialogImages is filled
	/// at the end.
	/// </summary>
	public void SetupDialogs() {
		dialogs[0,0] = "Welcome to Laser Logic 3D!\n\nTo win a level you have to\ndestroy all light boxes by\nshooting your laser beam at\nthem.";
		dialogs[0,1] = "A laser cannon looks like this.";
		dialogs[0,2] = "To shoot your first beam,\nsimply drag a line with your\nfinger from the laser\nto the blue mirror.";

		dialogs[1,0] = "Willkommen zu\nLaser Logic 3D!\n\nUm ein Level zu gewinnen,\nmüssen alle Lichtboxen\ndurch einen Laserstrahl\nzerstört werden.";
		dialogs[1,1] = "Ein Strahl geht immer von\neiner Laserkanone aus.";
		dialogs[1,2] = "Um den ersten Laserstrahl\nauszulösen, zieh mit dem\nFinger eine Linie vom Laser\nzu dem blauen Spiegel.";

		dialogs[2,0] = "¡Bienvenido a Laser Logic 3D!\n\nPara superar un nivel,\nhas de destruir todas las cajas\nde luz, disparándolas con tu láser.";
		dialogs[2,1] = "Un cañón de láser tiene\neste aspecto:";
		dialogs[2,2] = "Para disparar el primer rayo,\ntan solo has de trazar una\nlínea con tu dedo desde el\nláser hasta el espejo azul.";

		dialogs[3,0] = "Bienvenue à Laser Logic 3D !\n\nPour remporter un niveau vous\ndevez détruire toutes les boîtes\nlumineuses en dirigeant le rayon\nde votre laser sur elles.";
		dialogs[3,1] = "Un canon laser ressemble à ceci.";
		dialogs[3,2] = "Pour diriger votre premier rayon,\nil suffit de faire glisser une\nligne avec votre doigt du\nlaser au miroir bleu.";

		dialogs[4,0] = "Benvenuto in Laser Logic 3D!\n\nPer superare un livello devi\ndistruggere tutte le scatole luminose\nsparando il tuo raggio laser\nsu di loro.";
		dialogs[4,1] = "Un cannone laser è\nsimile a questo.";
		dialogs[4,2] = "Per sparare il tuo primo\nraggio, è sufficiente trascinare\nuna linea con il dito dal\nlaser allo specchio blu.";

		dialogs[5,0] = "Bem-vindo ao Laser Logic 3D!\n\nPara passar de nível terá de destruir\ntodas as caixas de luz disparando\no seu feixe de laser contra as mesmas.";
		dialogs[5,1] = "Um canhão de laser\ntem este aspeto.";
		dialogs[5,2] = "Para disparar o seu primeiro\nfeixe, simplesmente trace uma\nlinha com o seu dedo desde\no laser até ao espelho azul.";

		dialogs[6,0] = "Добро пожаловать в\nLaser Logic 3D!\n\nЧтобы пройти уровень, вы должны\nуничтожить все лайтбоксы,\nстреляя в них лазерным лучом.";
		dialogs[6,1] = "Лазерная пушка выглядит\nследующим образом.";
		dialogs[6,2] = "Для первого выстрела лучом\nпросто проведите пальцем линию\nот лазера к голубому зеркалу.";

		// Ids 3 and 4 follow after all rows have ids 0–2. The order of these assignments has no
		// effect, because each statement writes its own cell.
		dialogs[0,3] = "On its way, the laser beam\ncan zap even more than one\nlight box. The beam has to hit\nthe light box perfectly in the\ncenter!";
		dialogs[0,4] = "For a better view navigate\naround with your finger\n(zoom in or out with a 2-finger\ngesture), or if you have activa-\nted joystick steering use the joystick\nand zoom controls.";

		dialogs[1,3] = "Auf seinem Weg kann der\nLaserstrahl auch mehr als\neine Lichtbox erreichen.\nAllerdings muss der Strahl\ndie Lichtbox exakt in der\nMitte treffen.";
		dialogs[1,4] = "Für einen besseren Überblick\nnavigiere mit Deinem Finger\n(Zoom per 2-Finger-Geste)\noder nutze die Joystick-\nund Zoom-Controls, solltest\nDu Joystick-Steuerung aktiviert haben.";

		dialogs[2,3] = "En su camino, el rayo láser\npuede deshacerse de más de\nuna caja de luz, ¡aunque para\nello habrá de atravesar la\ncaja justo por el centro!";
		dialogs[2,4] = "Para tener una mejor vista,\npuedes desplazarte usando tu\ndedo (acercar o alejar el zoom\ncon un gesto de dos dedos), o, si\ntienes activado el control joystick,\nusar el joystick y los controles de zoom.";

		dialogs[3,3] = "Sur son chemin, le rayon laser\npeut détruire encore plus d’une\nboîte lumineuse. Le rayon doit frapper\nla boîte de lumière exactement\nau centre !";
		dialogs[3,4] = "Pour une meilleure vue, naviguez\navec votre doigt (faites un zoom\navant ou arrière avec deux de vos\ndoigts), ou, si vous avez activé\nla direction du joystick,\nutilisez-le tout comme les contrôles\nde zoom. ";

		dialogs[4,3] = "Nel suo percorso, il raggio\nlaser può colpire anche più di\nuna scatola luminosa. Il\nraggio deve colpire la scatola\nluminosa perfettamente al centro!";
		dialogs[4,4] = "Per una migliore visione puoi\nnavigare con le dita (zoom avanti\no indietro con un gesto a 2 dita),\no se è stato attivato il controllo\ncon il joystick, puoi utilizzare il\njoystick ed il livello di zoom più adeguato.";

		dialogs[5,3] = "No seu trajeto, o feixe de\nlaser pode até atingir mais de uma\ncaixa de luz. O feixe tem de atingir\na caixa de luz perfeitamente no centro!";
		dialogs[5,4] = "Para uma vista melhor, percorra\no ecrã com o seu dedo (faça\nou retire zoom com um gesto de 2\ndedos), ou, se tiver ativado a\nnavegação por joystick, utilize-o\ne os respetivos controlos de zoom.";

		dialogs[6,3] = "Лазерный луч может сбить даже\nболее одного лайтбокса на своем\nпути. Луч должен попасть точно\nв центр лайтбокса!";
		dialogs[6,4] = "Для лучшего обзора перемещайтесь\nс помощью пальца (увеличение или\nуменьшение производится с помощью\nжеста из 2-х пальцев) или, если\nвключено управление джойстиком, с\nпомощью джойстика и кнопок масштабирования.";

		// Id 5 stands alone, with one text per language row.
		dialogs[0,5] = "When there's more than one\nmirror, just drag the laser\nbeam from the last\nconnected mirror to the\nnext one - like you did\nwith the laser before.";

		dialogs[1,5] = "Gibt es mehr als einen\nSpiegel, verlängere den\nLaserstrahl vom letzten\nverbundenen Spiegel zum\nnächsten, so wie Du es\nvorher mit dem Laser\ngemacht hast.";

		dialogs[2,5] = "Cuando hay más de un espejo,\ntan solo has de trazar el rayo\nláser desde el último espejo\nconectado hacia el siguiente, como\nlo hiciste con el láser anterior.";

		dialogs[3,5] = "Lorsqu’il y a plus d’un miroir,\nil suffit de déplacer le rayon\nlaser à partir du dernier miroir\nconnecté jusqu’au suivant – comme\nvous l’avez fait avec le laser avant.";

		dialogs[4,5] = "Quando c'è più di uno specchio,\nè sufficiente trascinare il raggio\nlaser dall'ultimo specchio collegato\na quello successivo - come avevi\nfatto con il laser prima.";

		dialogs[5,5] = "Quando houver mais que um\nespelho, basta arrastar o feixe\nde laser desde o último espelho\nligado até ao seguinte -\ncomo fez com o laser anterior.";

		dialogs[6,5] = "При наличии более чем одного\nзеркала просто перетащите лазерный\nлуч от последнего зеркала в связке\nк следующему – как вы уже раньше\nделали это с лазером.";

		// Ids 6–8, again in all seven rows.
		dialogs[0,6] = "From now on, you have to\nput the mirrors on the playing\nfield yourself. In the upper\nright corner of the screen\nyou will find a selection\nof them.";
		dialogs[0,7] = "Drag a mirror onto the\nplaying field and shoot the\nbeam through the first light\nbox. Then connect the\nsecond mirror with the first\none in order to build an\nuninterrupted laser chain.";
		dialogs[0,8] = "Be aware: once a miror is\nconnected to the laser beam\nyou cannot move it around\nanymore! Use the Undo button\nif you get stuck.";

		dialogs[1,6] = "Von jetzt an musst Du die\nSpiegel selbst auf's\nSpielfeld setzen. In der\nrechten oberen Ecke findest\nDu sie angezeigt.";
		dialogs[1,7] = "Zieh einen Spiegel auf das\nSpielfeld, setze ihn auf's\nrichtige Feld und zerstöre die\nerste Lichtbox. Danach\nverbinde den zweiten Spiegel\nmit dem ersten.";
		dialogs[1,8] = "Beachte: sobald ein Spiegel\nan den Strahl angebunden ist,\nkannst Du ihn nicht mehr\nversetzen. Verwende den\nUndo-Button, um eine Aktion\nrückgängig zu machen.";

		dialogs[2,6] = "A partir de ahora, habrás\nde colocar tú mismo los espejos.\nEn la esquina superior derecha\nde la pantalla encontrarás una\nselección de espejos.";
		dialogs[2,7] = "Arrastra un espejo al tablero\ny dispara el rayo a través de\nla primera caja de luz. Luego,\nconecta el segundo espejo con el\nprimero para que haya una\nlínea continua de láser.";
		dialogs[2,8] = "Ten cuidado: en cuanto un\nespejo está conectado al rayo\nláser, ¡ya no lo podrás mover más!\nUsa el botón de deshacer\nsi te quedas estancado.";


		dialogs[3,6] = "À partir de maintenant, vous devez\nplacer les miroirs sur le terrain\nde jeu vous-même. Dans le coin\nsupérieur droit de l’écran, vous\nen trouverez une sélection.";
		dialogs[3,7] = "Faites glisser un miroir sur le\nterrain de jeu et dirigez le rayon\nà travers la première boîte lumineuse.\nPuis, connectez le second miroir au\npremier dans le but de construire une\nchaîne de lasers ininterrompue.";
		dialogs[3,8] = "Attention : une fois que le\nmiroir est connecté au rayon laser,\nvous ne pouvez plus le déplacer !\nUtilisez le bouton Annuler\nsi vous êtes coincé.";

		dialogs[4,6] = "Da ora in poi, devi mettere\ngli specchi sul campo di gioco\nda solo. Nell'angolo in alto a\ndestra dello schermo troverai\nuna selezione di essi.";
		dialogs[4,7] = "Sposta uno specchio sul campo\ndi gioco e spara il raggio attraverso\nla prima scatola luminosa. Quindi\ncollega il secondo specchio con il\nprimo al fine di costruire una\ncatena ininterrotta di laser.";
		dialogs[4,8] = "Fai attenzione: una volta che\nlo specchio è collegato al raggio\nlaser non ti potrai più muovere\nattorno! Utilizza il pulsante\nAnnulla se sei bloccato.";

		dialogs[5,6] = "A partir de agora terá de\ncolocar, por si próprio, os espelhos\nno campo de jogo. No canto superior\ndireito do ecrã irá encontrar uma\nseleção dos mesmos.";
		dialogs[5,7] = "Arraste um espelho para o campo\nde jogo e dispare o feixe através da\nprimeira caixa de luz. Depois ligue\no segundo espelho ao primeiro\npara construir uma cadeia de\nlaser sem interrupções.";
		dialogs[5,8] = "Tenha atenção: quando o espelho\nestiver ligado ao feixe de laser\njá não o poderá deslocar mais!\nUtilize o botão Desfazer se ficar preso.";

		dialogs[6,6] = "С этого момента вы должны\nрасставлять зеркала на игровом\nполе самостоятельно. В правом\nверхнем углу экрана вы найдете\nвыбор зеркал.";
		dialogs[6,7] = "Перетащите зеркало на игровое\nполе и выстрелите лучом в первый\nлайтбокс. Затем присоедините к\nпервому зеркалу второе, чтобы\nсоздать непрерывную лазерную цепь.";
		dialogs[6,8] = "Имейте в виду: связав зеркало\nс лазерным лучом, вы больше не\nможете перемещать его! Если застрянете,\nиспользуйте кнопку «Отменить».";

		// Ids 9–11, all seven rows.
		dialogs[0,9] = "If you get stuck and can't\nfind a solution for a level,\nhints can help you.";
		dialogs[0,10] = "A hint shows you one of the\npossible solutions to guide\nyour laser beam through\nto a light box.";
		dialogs[0,11] = "Hints can be purchased and spent\nby clicking on the hint button.";

		dialogs[1,9] = "Wenn Du nicht mehr weiter\nweisst, können Dir\nTipps helfen.";
		dialogs[1,10] = "Ein Tipp zeigt Dir eine der\nmöglichen Lösungen, wie der\nLaserstrahl durch eine\nLichtbox schneiden kann.";
		dialogs[1,11] = "Tipps können erworben und\nausgegeben werden, indem Du\nauf den Tipp-Button klickst.";

		dialogs[2,9] = "Si te quedas estancado y no\npuedes encontrar la solución\npara un nivel, las pistas\nte pueden ser de ayuda.";
		dialogs[2,10] = "Una pista te muestra una de\nlas posibles soluciones para\norientar tu láser hacia una\ncaja de luz.";
		dialogs[2,11] = "Las pistas se pueden comprar\ny gastar haciendo un clic en\nel botón de pistas.";

		dialogs[3,9] = "Si vous êtes coincé et ne pouvez\ntrouver une solution pour un niveau,\ndes indices peuvent vous aider.";
		dialogs[3,10] = "Un indice vous montre l’une des\nsolutions possibles pour guider\nvotre rayon laser à travers\nune boîte lumineuse.";
		dialogs[3,11] = "Les indices peuvent être\nachetés et utilisés en cliquant\nsur le bouton conseil.";

		dialogs[4,9] = "Se sei bloccato e non riesci\na trovare una soluzione per un\nlivello, i suggerimenti possono\naiutarti.";
		dialogs[4,10] = "Un suggerimento ti mostra una\ndelle possibili soluzioni per guidare\nil tuo raggio laser attraverso\nla scatola luminosa.";
		dialogs[4,11] = "I suggerimenti possono essere\nacquistati e spesi facendo clic\nsul pulsante suggerimenti.";

		dialogs[5,9] = "Se ficar preso e não conseguir\ndescobrir uma solução para um\nnível, as dicas podem ajudá-lo.";
		dialogs[5,10] = "Uma dica mostra-lhe uma das\nsoluções possíveis para guiar o\nfeixe de laser através de uma caixa\nde luz.";
		dialogs[5,11] = "As dicas podem ser compradas\ne gastas clicando no botão das\ndicas.";

		dialogs[6,9] = "Если вы застряли и не можете\nнайти решение для какого-либо\nуровня, вам помогут подсказки.";
		dialogs[6,10] = "Подсказка показывает одно\nиз возможных решений для\nнаведения лазерного луча на лайтбокс.";
		dialogs[6,11] = "Подсказки можно покупать и\nиспользовать, нажав на кнопку\nподсказки.";

		// Ids 12 and 13, all seven rows.
		dialogs[0,12] = "Obstacles are meant to block\nthe laser beam from certain\nareas of the playing field.";
		dialogs[0,13] = "By now you should be familiar\nwith the basics. Let's see\nif you can solve this puzzle.";

		dialogs[1,12] = "Hindernisse blockieren den\nLaserstrahl und halten ihn\nvon bestimmten Bereichen\ndes Spielfeldes fern.";
		dialogs[1,13] = "Mittlerweile solltest Du mit\nden Grundlagen vertraut\nsein. Viel Erfolg beim\nfolgenden Level.";

		dialogs[2,12] = "Los obstáculos sirven para\nbloquear el rayo láser desde\nciertas áreas del tablero.";
		dialogs[2,13] = "A estas alturas, estarás\nfamiliarizado con los controles\nbásicos. Veamos si puedes\nresolver este puzle.";

		dialogs[3,12] = "Les obstacles sont destinés\nà bloquer le rayon laser à\npartir de certaines zones du\nterrain de jeu.";
		dialogs[3,13] = "À présent, vous devriez être\nfamiliarisé avec les bases.\nVoyons si vous pouvez résoudre\ncette énigme.";

		dialogs[4,12] = "Gli ostacoli sono fatti in\nmodo da bloccare il raggio laser\nda alcune aree del campo di gioco.";
		dialogs[4,13] = "Adesso dovresti aver preso\nfamiliarità con gli elementi\nbase del gioco. Vediamo se riesci a\nrisolvere questo puzzle.";

		dialogs[5,12] = "Os obstáculos destinam-se a\nbloquear o feixe de laser de certas\náreas do campo de jogo.";
		dialogs[5,13] = "Por agora já deve estar\nfamiliarizado com o básico.\nVejamos se consegue resolver\neste puzzle.";

		dialogs[6,12] = "Препятствия предназначены для\nблокировки лазерного луча в\nопределенных областях игрового поля.";
		dialogs[6,13] = "К этому моменту вы должны\nбыть знакомы с основами.\nДавайте посмотрим, сможете ли\nвы можете решить эту головоломку.";

		// Ids 14–16, all seven rows.
		dialogs[0,14] = "The real world is not flat.\nNeither is ours! So what about\nputting mirrors on pillars in\norder to reach those light\nboxes flying above ground\nlevel?";
		dialogs[0,15] = "Pillars have a height of 1,\n2 or 3 stories. If you put a\nmirror on a tile where a pillar\nis it will be put on top.";
		dialogs[0,16] = "By the way, you can always\nread the tutorial stuff again by\nclicking on the question mark.";

		dialogs[1,14] = "Die Erde ist keine Scheibe,\nauch unser Spielfeld nicht!\nWarum stellen wir die\nSpiegel also nicht auf Säulen,\num an die weiter oben fliegenden\nLichtboxen zu gelangen?";
		dialogs[1,15] = "Säulen sind 1, 2 oder 3\nStockwerke hoch. Wenn Du\neinen Spiegel auf eine Säule\nziehst, wird er oben drauf\ngestellt.";
		dialogs[1,16] = "Übrigens kannst Du immer\nwieder durch das Tutorial\nlesen, indem Du links auf das\nFragezeichen klickst.";

		dialogs[2,14] = "El mundo real no es plano.\n¡El nuestro tampoco! Así que,\n¿por qué no colocas espejos sobre\npilares para alcanzar las cajas\nde luz que están por encima\ndel nivel del suelo?";
		dialogs[2,15] = "Los pilares tienen una altura de\n1, 2 o 3 pisos. Si colocas un\nespejo en una baldosa en donde\nhay un pilar, el espejo\nquedará encima del pilar.";
		dialogs[2,16] = "Por cierto, siempre puedes\nvolver a leer el tutorial haciendo\nun clic en el signo de interrogación.";

		dialogs[3,14] = "Le monde réel n’est pas plat.\nLe nôtre non plus ! Alors, que\ndiriez-vous de mettre des miroirs\nen colonnes dans le but d’atteindre ces\nboîtes lumineuses volant au-dessus du sol ?";
		dialogs[3,15] = "Les colonnes ont une hauteur de\n1, 2 ou 3 étages. Si vous placez\nun miroir sur un carreau où se trouve\nune colonne, il sera mis sur\nle dessus.";
		dialogs[3,16] = "Soit dit en passant, vous\npouvez toujours lire le tutoriel\nà nouveau en cliquant sur le\npoint d’interrogation.";

		dialogs[4,14] = "Il mondo reale non è piatto.\nNé è nostro! E per quanto riguarda\nla collocazione degli specchi sui\npilastri al fine di raggiungere quelle\nscatole di luce che volano\nsopra il livello del suolo?";
		dialogs[4,15] = "I pilastri hanno un'altezza di\n1, 2 o 3 piani. Se metti uno\nspecchio su una piastrella, dove\nc'è un pilastro sarà messo in cima.";
		dialogs[4,16] = "Per inciso, puoi sempre\nleggere la guida di nuovo\ncliccando sul punto interrogativo.";

		dialogs[5,14] = "O mundo real não é liso. Nem\ntão pouco é o nosso! Então e\nque tal colocar espelhos nos\npilares para conseguir atingir as\ncaixas de luz que estão acima do\nnível do solo?";
		dialogs[5,15] = "Os pilares têm uma altura de\n1, 2 ou 3 andares. Se colocar\num espelho num azulejo onde esteja\num pilar, então o mesmo será\ncolocado no cimo.";
		dialogs[5,16] = "Já agora, pode sempre ler o\nconteúdo do tutorial clicando\nno ponto de interrogação.";

		dialogs[6,14] = "Реальный мир не является плоским.\nНаш тоже! Как насчет того,\nчтобы разместить зеркала на опорах\nи добраться до лайтбоксов,\nлетая над уровнем земли?";
		dialogs[6,15] = "Опоры имеют высоту 1, 2 или 3\nэтажа. Если вы поместите зеркало\nна плиту, на которой находится\nопора, оно будет поставлено на\nвершину.";
		dialogs[6,16] = "Кстати, вы всегда можете\nпрочитать подготовительные материалы\nеще раз, нажав на знак вопроса.";


		// Ids 17–19, all seven rows.
		dialogs[0,17] = "There are two more types\nof mirrors you haven't used\nyet. The yellow one can only\ndeflect a beam 120 degrees\naway from its incoming\ndirection.";
		dialogs[0,18] = "The green one is even\nmore limited to just\n60 degrees.";
		dialogs[0,19] = "The mirror you have much\nexperience with can deflect a\nbeam 180 degrees to each\nside, so basically making it\nfunctional for a full 360\ndegrees.";

		dialogs[1,17] = "Es gibt noch zwei weitere\nTypen von Spiegeln. Der\nGelbe kann den Laserstrahl\nnur maximal 120 Grad vom\neingehenden Strahl reflektieren.";
		dialogs[1,18] = "Der grüne Spiegel ist sogar\nnoch mehr eingeschränkt:\nauf 60 Grad.";
		dialogs[1,19] = "Der blaue Spiegel, den Du\nschon kennst, kann 180\nGrad auf jeder Seite bewältigen,\ndamit hat er also\nRundumsicht.";

		dialogs[2,17] = "Hay dos tipos más de espejo\nque aún no has usado. El\namarillo puede desviar un rayo\nsolamente 120 grados con respecto\nde su dirección inicial.";
		dialogs[2,18] = "El verde está aún más limitado,\na 60 grados.";
		dialogs[2,19] = "El espejo con el que tienes mucha\nexperiencia puede desviar un rayo 180\ngrados a cada lado, así que básicamente\npuedes hacer que sea funcional para\nun rango completo de 360 grados.";

		dialogs[3,17] = "Il y a deux types de miroirs\nsupplémentaires que vous n’avez pas\nencore utilisé. Le jaune peut seulement\ndévier un rayon de 120 degrés\nde sa direction.";
		dialogs[3,18] = "Le vert est encore plus limité,\nseulement jusqu’à 60 degrés.";
		dialogs[3,19] = "Le miroir que vous avez le plus\nessayé peut dévier un rayon de\n180 degrés de chaque côté, le\nrendant fonctionnel pour un 360 degrés.";

		dialogs[4,17] = "Ci sono due tipi di specchi\nche non hai ancora utilizzato.\nIl giallo può deviare solo un\nfascio a 120 gradi di distanza dalla\nsua direzione in entrata.";
		dialogs[4,18] = "Il verde è ancora più limitato\na soli 60 gradi.";
		dialogs[4,19] = "Quando avrai molta esperienza\ncon uno specchio sarai in grado\ndi deviare un raggio di 180 gradi\nsu ciascun lato, così da renderlo\nsostanzialmente funzionale per\nben 360 gradi.";

		dialogs[5,17] = "Existem mais dois tipos de\nespelhos que ainda não usou.\nO amarelo que apenas poden\ndeflectir um feixe a 120\ngraus da direção que traz.";
		dialogs[5,18] = "O verde está ainda mais limitado,\na apenas 60 graus.";
		dialogs[5,19] = "O espelho com que tem mais\nexperiência consegue deflectir um\nfeixe a 180 graus para cada lado,\ntornando-o completamente funcional\na 360 graus.";

		dialogs[6,17] = "Существуют еще два типа зеркал,\nкоторые вы пока не использовали.\nЖелтое зеркало позволяет отклонять\nлуч от траектории всего на 120\nградусов.";
		dialogs[6,18] = "Зеленое зеркало имеет еще\nбольшее ограничение – только\n60 градусов.";
		dialogs[6,19] = "Зеркало, с которым вы имеете\nбольший опыт, может отклонять\nлуч на 180 градусов в каждую сторону,\nв сущности делая его функциональным\nна все 360 градусов.";

		// Id 20 is set for rows 0 to 6 in order, one line each.
		dialogs[0,20] = "There can be more than\njust one laser. Each laser\nbeam needs to zap light\nboxes with the same color.\nOtherwise, they won't\nreact.";
		dialogs[1,20] = "Es kann auch mehr als\neinen Laser im Spiel geben.\nJeder Laserstrahl kann nur\nseine gleichfarbigen Lichtboxen\nabschießen.";
		dialogs[2,20] = "Puede haber más de un láser.\nCada rayo láser ha de atravesar las\ncajas de luz del mismo color. Si no,\nlas cajas no reaccionarán.";
		dialogs[3,20] = "Il peut y avoir plus qu’un simple\nlaser. Chaque rayon laser doit détruire\ndes boîtes lumineuses de la même\ncouleur. Autrement, ils ne réagiront pas.";
		dialogs[4,20] = "C'è più di un tipo di laser.\nOgni raggio laser ha bisogno\ndi colpire le scatole di luce con\nlo stesso colore. In caso contrario,\nnon ci sarà alcuna reazione.";
		dialogs[5,20] = "Pode haver mais do que um\nlaser. Cada feixe de laser tem de\natingir as caixas de luz da mesma\ncor. Doutra forma não irão reagir.";
		dialogs[6,20] = "В игре может быть больше\nодного лазера. Каждый лазерный\nлуч должен попадать в лайтбоксы\nтого же цвета. В противном случае\nони не будут реагировать.";

		// Ids 21–23, all seven rows; this is the last block before the gap at id 24.
		dialogs[0,21] = "Until now, you were only\nable to guide your beam through\nunconnected mirrors. Now,\nyou can also reuse already\nconnected mirros belonging to\nanother laser chain.";
		dialogs[0,22] = "The mirrors you reuse\nmust be already fixed\n(they can't be the last\nmirror in a chain). This way,\nyou can build potentially\nunlimited connections without\nadding new mirrors.";
		dialogs[0,23] = "Let's practice. In the\nfollowing level you can't\nmove mirrors. First zap\nthe red light boxes. Afterwards,\naim the yellow laser at\nthe blue mirror and see how\nthe beam is deflected.";

		dialogs[1,21] = "Bis jetzt konntest Du den\nLaserstrahl nur auf nicht\nverbundene Spiegel lenken.\nAb sofort darfst Du bereits\nverbundene Spiegel erneut benutzen,\nsofern sie von einem ANDEREN\nLaser angestrahlt werden.";
		dialogs[1,22] = "Die wiederverwendeten\nSpiegel müssen bereits fixiert\nsein (sie dürfen also nicht\nder letzte Spiegel einer Kette\nsein). Auf diese Weise kannst\nDu lange Ketten bilden,\nohne einen neuen Spiegel zu\nverwenden";
		dialogs[1,23] = "Im folgenden Level kannst\nDu keinen Spiegel versetzen.\nSchieße erst auf die roten\nLichtboxen. Richte danach den\ngelben Laser auf den blauen\nSpiegel aus und schau Dir an\nwie der Strahl umgelenkt wird.";

		dialogs[2,21] = "Hasta ahora, solo podías orientar\ntu rayo a través de espejos no\nconectados. Ahora también puedes usar\nespejos ya conectados que pertenezcan\na otra línea de láser.";
		dialogs[2,22] = "Los espejos que vuelvas a\nusar han de estar ya fijados\n(no pueden ser el último espejo en\nuna línea). De este modo, puedes\nconstruir conexiones potencialmente\nilimitadas sin añadir nuevos espejos.";
		dialogs[2,23] = "Practiquemos. En el siguiente\nnivel no podrás mover los espejos.\nPrimero, deshazte de las cajas de luz\nrojas. Después, apunta el láser\namarillo hacia el espejo azul y\nobserva la forma en la que\nse desvía el rayo.";

		dialogs[3,21] = "Jusqu’à présent, vous étiez\nseulement en mesure de guider votre\nrayon à travers des miroirs non\nconnectés. Maintenant, vous pouvez également\nréutiliser des miroirs déjà connectés\nappartenant à une autre chaîne de laser.";
		dialogs[3,22] = "Les miroirs que vous réutilisez\ndoivent être déjà fixés (ils\nne peuvent être le dernier miroir\nd’une chaîne). De cette façon, vous\npouvez créer des liens potentiellement\nillimités sans ajouter de nouveaux\nmiroirs.";
		dialogs[3,23] = "Pratiquons. Dans le niveau suivant\nvous ne pouvez pas déplacer les miroirs.\nDétruisez tout d’abord les boîtes\nlumineuses rouges. Ensuite, pointez le\nlaser jaune sur le miroir bleu et voyez\ncomment le rayon est dévié.";

		dialogs[4,21] = "Finora, sei stato solo in grado\ndi guidare il raggio attraverso\ngli specchi non collegati. Ora,\npuoi anche riutilizzare gli specchi\ngià collegati appartenenti ad\nun'altra catena laser.";
		dialogs[4,22] = "Gli specchi da riutilizzare devono\nessere già fissati (non può essere\nl'ultimo specchio in una catena).\nIn questo modo, è possibile creare\nconnessioni potenzialmente illimitate\nsenza l'aggiunta di nuovi specchi.";
		dialogs[4,23] = "Facciamo pratica. Nel livello\nsuccessivo non puoi spostare gli\nspecchi. Prima colpisci le scatole\ncon le luci rosse. Successivamente,\npunta il laser giallo verso lo specchio\nblu e vedi come il fascio viene deviato.";

		dialogs[5,21] = "Até agora apenas conseguia guiar\no seu feixe através de espelhos sem\nligação. Agora pode também reutilizar\nespelhos já ligados e que pertençam\na outra cadeia de laser.";
		dialogs[5,22] = "Os espelhos que reutilizar já\ndevem estar fixos (não podem ser\no último espelho numa cadeia).\nDesta forma poderá constituir ligações\nde potencial ilimitado sem\nacrescentar novos espelhos.";
		dialogs[5,23] = "Vamos praticar. No seguinte nível\nnão poderá mexer os espelhos. Primeiro\natinja as caixas de luz vermelha.\nDepois, aponte o laser amarelo para o\nespelho azul e vejo como o\nfeixe é deflectido.";

		dialogs[6,21] = "До сих пор вы могли лишь\nнаправлять луч через зеркала, не\nсоединенные друг с другом. Теперь\nвы можете также повторно использовать\nуже соединенные зеркала, входящие\nв другие лазерные цепочки.";
		dialogs[6,22] = "Зеркала,  используемые повторно,\nдолжны быть уже зафиксированы\n(они не могут быть последним зеркалом в\nцепи). Таким образом, вы можете\nсоздать потенциально неограниченное\nколичество соединений без добавления\nновых зеркал.";
		dialogs[6,23] = "Давайте попрактикуемся. На\nследующем уровне вы не можете двигать\nзеркала. Сначала попадите в красные\nлайтбоксы. Потом нацельте желтый\nлазер на голубое зеркало и посмотрите,\nкак отклоняется луч.";

		// Id 24 is never assigned, so GetDialog(24) returns null in every language; the next group
		// starts at id 25.
		dialogs[0,25] = "Solved!\n\nContinue to next level or have\nanother look at the solution.";
		dialogs[1,25] = "Gelöst!\n\nGehe weiter zum nächsten\nLevel oder schau Dir die\nLösung noch einmal an.";
		dialogs[2,25] = "¡Resuelto!\n\nAvanza hacia el\nsiguiente nivel o vuelve\na mirar la solución.";
		dialogs[3,25] = "Résolu !\n\nContinuer au niveau\nsuivant où regarder à nouveau\nla solution.";
		dialogs[4,25] = "Risolto!\n\nContinua al prossimo\nlivello o dai un'altra occhiata\nalla soluzione.";
		dialogs[5,25] = "Resolvido!\n\nContinue para o\npróximo nível ou volte a ver\na solução.";
		dialogs[6,25] = "Получилось!\n\nПереходите к следующему уровню\nили взгляните на решение еще раз.";
		
		// Ids 26–29 each begin with the same heading line within a language. Id 26 ends with a
		// label and a colon, and no number is filled in here.
		dialogs[0,26] = "Hint Points\n\nIf you hit the PLAY button you\nwill spend one of your hint\npoints and see a line showing\nhow to guide your laser beam.\n\nAvailable points:";
		dialogs[0,27] = "Hint Points\n\nAll light boxes display a hint\nalready!";
		dialogs[0,28] = "Hint Points\n\nYou have no hint points to\nspend. Click on the Buy button\nto purchase 10 hint points.";
		dialogs[0,29] = "Hint Points\n\nYou've already won this level!";

		dialogs[1,26] = "Tipp-Punkte\n\nKlicke auf den PLAY Button,\num einen Tipp-Punkt auszu-\ngeben. Der Tipp erscheint als\nfarbige Linie und zeigt Dir an,\nwie der Strahl zu lenken ist.\n\nVerfügbare Punkte:";
		dialogs[1,27] = "Tipp-Punkte\n\nAlle Lichtboxen zeigen bereits\neinen Tipp!";
		dialogs[1,28] = "Tipp-Punkte\n\nDu hast derzeit keine Tipp-Punkte.\nKlicke auf Buy,\num 10 Tipp-Punkte zu erwerben.";
		dialogs[1,29] = "Tipp-Punkte\n\nDieses Level hast Du\nbereits gewonnen!";

		dialogs[2,26] = "Puntos de pistas\n\nSi le das al botón PLAY,\ngastarás uno de tus puntos de\npistas y verás una línea que\nte mostrará cómo guiar tu rayo\nláser.\n\nPuntos disponibles:";
		dialogs[2,27] = "Puntos de pistas\n\n¡Todas las cajas de luz\nya muestran una pista!";
		dialogs[2,28] = "Puntos de pistas\n\nNo tienes puntos para gastar.\nHaz clic en el botón Buy para\ncomprar 10 puntos de pistas.";
		dialogs[2,29] = "Puntos de pistas\n\n¡Pero si ya has superado\neste nivel!";

		dialogs[3,26] = "Indices\n\nSi vous appuyez sur le bouton\nJOUER, vous utiliserez l’un de vos\nindices et verrez une ligne montrant\ncomment guider votre rayon laser.\n\nPoints disponibles : ";
		dialogs[3,27] = "Indices\n\nToutes les boîtes lumineuses\naffichent déjà un indice !";
		dialogs[3,28] = "Indices\n\nVous n’avez pas d’indices à\nutiliser. Cliquez sur le bouton\nBuy pour acheter 10 indices";
		dialogs[3,29] = "Indices\n\nVous avez déjà remporté ce niveau !";

		dialogs[4,26] = "Punti Suggerimento\n\nSe premi il tasto PLAY ciò ti permetterà\ndi sfruttare uno dei tuoi punti\nsuggerimento e vedere una linea\nche mostra come guidare il tuo\nraggio laser.\n\nPunti disponibili:";
		dialogs[4,27] = "Punti Suggerimento\n\nTutte le scatole luminose\nmostrano già un suggerimento!";
		dialogs[4,28] = "Punti Suggerimento\n\nNon hai punti suggerimento da spendere.\nClicca sul Bottone Compra per\ncomprare 10 punti suggerimento.";
		dialogs[4,29] = "Punti Suggerimento\n\nHai già completato questo livello!";

		dialogs[5,26] = "Pontos de Dica\n\nSe carregar no botão JOGAR irá\ngastar um dos seus pontos de dica\ne verá uma linha que mostrará como\nguiar o seu feixe de laser.\n\nPontos disponíveis:";
		dialogs[5,27] = "Pontos de Dica\n\nTodas as caixas de luz já\napresentam uma dica!";
		dialogs[5,28] = "Pontos de Dica\n\nNão tem pontos de dica para gastar.\nClique no botão Buy para\ncomprar 10 pontos de Dica.";
		dialogs[5,29] = "Pontos de Dica\n\nJá ganhou este nível!";

		dialogs[6,26] = "Очки подсказки\n\nЕсли вы нажмете на кнопку Воспроизведение,\nто потратите одно из очков подсказки\nи увидите линию, показывающую, как\nнаправить лазерный луч.\n\nОчки, имеющиеся в наличии:";
		dialogs[6,27] = "Очки подсказки\n\nВсе лайтбоксы уже показали\nподсказку!";
		dialogs[6,28] = "Очки подсказки\n\nУ вас не осталось очков\nподсказки. Нажмите на кнопку Buy,\nчтобы приобрести 10 очков подсказки.";
		dialogs[6,29] = "Очки подсказки\n\nВы уже выиграли этот уровень!";

		// Ids 30–39 are left unassigned. Ids 40–45 hold short option labels in pairs: 40 and 41
		// for steering, 42 and 43 for music, 44 and 45 for sound. Ids 46–49 stay null.
		dialogs[0,40] = "Joystick steering";
		dialogs[1,40] = "Joystick Steuerung";
		dialogs[2,40] = "Control joystick";
		dialogs[3,40] = "Direction du joystick";
		dialogs[4,40] = "Guida con il Joystick";
		dialogs[5,40] = "Direcionamento por joystick";
		dialogs[6,40] = "Управление джойстиком";

		dialogs[0,41] = "Finger steering";
		dialogs[1,41] = "Finger Steuerung";
		dialogs[2,41] = "Control digital";
		dialogs[3,41] = "Direction du doigt";
		dialogs[4,41] = "Guida con le dita";
		dialogs[5,41] = "Direcionamento por dedos";
		dialogs[6,41] = "Управление пальцем";

		dialogs[0,42] = "Music off";
		dialogs[1,42] = "Musik ausgeschaltet";
		dialogs[2,42] = "Música no";
		dialogs[3,42] = "Arrêt de la musique ";
		dialogs[4,42] = "Musica off";
		dialogs[5,42] = "Música desligada";
		dialogs[6,42] = "Музыка выкл";

		dialogs[0,43] = "Music on";
		dialogs[1,43] = "Musik eingeschaltet";
		dialogs[2,43] = "Música sí";
		dialogs[3,43] = "Allumage de la musique";
		dialogs[4,43] = "Musica on";
		dialogs[5,43] = "Música ligada";
		dialogs[6,43] = "Музыка вкл.";

		dialogs[0,44] = "Sound off";
		dialogs[1,44] = "Sound ausgeschaltet";
		dialogs[2,44] = "Sonido no";
		dialogs[3,44] = "Arrêt du son";
		dialogs[4,44] = "Suono off";
		dialogs[5,44] = "Som desligado";
		dialogs[6,44] = "Звук выкл";

		dialogs[0,45] = "Sound on";
		dialogs[1,45] = "Sound eingeschaltet";
		dialogs[2,45] = "Sonido sí";
		dialogs[3,45] = "Allumage du son";
		dialogs[4,45] = "Suono on";
		dialogs[5,45] = "Som ligado";
		dialogs[6,45] = "Звук вкл";

		// Writes all 30 slots of dialogImages, one for each dialog id 0–29, including id 24, which
		// has no text. This class stores the values but never reads them.
		dialogImages[0] = 0;
		dialogImages[1] = 2;
		dialogImages[2] = 8;
		dialogImages[3] = 0;
		dialogImages[4] = 11;
		dialogImages[5] = 8;
		dialogImages[6] = 13;
		dialogImages[7] = 0;
		dialogImages[8] = 12;
		dialogImages[9] = 4;
		dialogImages[10] = 4;
		dialogImages[11] = 4;
		dialogImages[12] = 5;
		dialogImages[13] = 5;
		dialogImages[14] = 6;
		dialogImages[15] = 6;
		dialogImages[16] = 7;
		dialogImages[17] = 3;
		dialogImages[18] = 10;
		dialogImages[19] = 8;
		dialogImages[20] = 9;
		dialogImages[21] = 9;
		dialogImages[22] = 14;
		dialogImages[23] = 9;
		dialogImages[24] = 10;
		dialogImages[25] = 10;
		dialogImages[26] = 4;
		dialogImages[27] = 4;
		dialogImages[28] = 4;
		dialogImages[29] = 4;

	}

	/// <summary>
	/// Assigns one name to each of the 45 slots, indices 0–44, matching the level indices used by
	/// levels and levelStatus.
	/// </summary>
	public void SetupLevelNames() {
		levelNames[0] = "Amsterdam";
		levelNames[1] = "Berlin";
		levelNames[2] = "Cairo";
		levelNames[3] = "Dakar";
		levelNames[4] = "Gibraltar";
		levelNames[5] = "Hanoi";
		levelNames[6] = "Jakarta";
		levelNames[7] = "Kingston";
		levelNames[8] = "London";
		levelNames[9] = "Manila";
		levelNames[10] = "New Delhi";
		levelNames[11] = "Ottawa";
		levelNames[12] = "Paris";
		levelNames[13] = "Rabat";
		levelNames[14] = "Santiago";
		levelNames[15] = "Talinn";
		levelNames[16] = "Vienna";
		levelNames[17] = "Washington";
		levelNames[18] = "Zagreb";
		levelNames[19] = "Ankara";
		levelNames[20] = "Beijing";
		levelNames[21] = "Copenhagen";
		levelNames[22] = "Dublin";
		levelNames[23] = "Guatemala City";
		levelNames[24] = "Havana";
		levelNames[25] = "Kiev";
		levelNames[26] = "Lima";
		levelNames[27] = "Madrid";
		levelNames[28] = "Oslo";
		levelNames[29] = "Panama City";
		levelNames[30] = "Rome";
		levelNames[31] = "Seoul";
		levelNames[32] = "Tokyo";
		levelNames[33] = "Vilnius";
		levelNames[34] = "Warsaw";
		levelNames[35] = "Athens";
		levelNames[36] = "Bangkok";
		levelNames[37] = "Caracas";
		levelNames[38] = "Doha";
		levelNames[39] = "Helsinki";
		levelNames[40] = "Lisbon";
		levelNames[41] = "Mexico City";
		levelNames[42] = "Nairobi";
		levelNames[43] = "Prague";
		levelNames[44] = "Riga";
	}

	/// <summary>
	/// Stores one definition string for each level index 0–44. Nothing in this class reads or
	/// checks these strings, so any edit must keep the format their reader expects, and each index
	/// must stay aligned with levelNames.
	/// </summary>
	public void SetupLevels() {

		// Level 0, the one that Awake always unlocks.
		levels[0] = "T/14-5=1|0$3.865462*270;R/10-5&1,0,-5.322442E-10,?0|0;L/6-5|0$0*90?;";
		levels[1] = "T/10-3=1|0$2.977467*0;R/10-7&0,0,-1,?0|0;R/10-5&0,0,-1,?0|0;L/10-9|0$7.105233E-07*180?;";
		levels[2] = "T/13-2=1|0$0*300.0001;T/4-5=1|0$0*105;R/10-3&0.866025,0,-0.5000007,?0|0;R/10-5&-1,0,0,?0|0;L/16-5|0$0*270?;";
		levels[3] = "T/6-1=0|0$0*59.99998;T/14-1=0|0$9.229986E-07*270;R/8-3&-0.4999994,0,-0.8660257,?0|0;R/10-1&1,0,0,?0|0;L/10-5|0$0*180?;";
		levels[4] = "T/10-1=0|0$0*-6.260163E-06;T/4-7=0|0$0*135;T/16-7=0|0$0*210;R/6-5&0.4999994,0,-0.8660257,?0|0;R/14-5&0.4999993,0,0.8660258,?0|0;L/10-5|0$0*180?;";
		levels[5] = "T/12-5=0|0$0*323.051;T/14-9=0|0$0*173.0511;T/19-4=0|0$0*330.0001;O/20-5=1|0;R/10-5&1,0,-5.320472E-09,?0|0;R/18-5&0.4999993,0,-0.8660258,?0|0;L/2-5|0$0*90?;";
		levels[6] = "T/8-1=0|2$50.5722*90;P/8-1=0|1;R/10-1&-0.679042,0.7340994,0,?0|1;L/12-1|0$0*270?;";
		levels[7] = "T/3-2=0|0$352.9651*59.62216;T/13-2=0|1$8.594178*315.6544;T/13-6=0|1$0*180;P/13-2=0|0;P/13-6=0|0;R/4-3&-0.4999993,-1.09098E-08,-0.8660258,?0|0;R/13-4&0,0,1,?0|1;L/10-9|0$0*180?;";
		levels[8] = "T/7-2=0|1$0*180;T/14-9=0|1$0*180;T/18-5=0|1$0*180;O/10-3=1|0;O/10-3=1|1;P/10-1=1|0;P/7-2=0|0;P/14-9=0|0;P/18-5=0|0;R/10-5&0.4999993,0,0.8660257,?0|1;R/12-7&0.4999993,0,0.8660257,?0|1;R/16-7&0.4999993,0,-0.8660257,?0|1;L/10-1|1$0*0?;";
		levels[9] = "M/13-10=0|0$0*180;M/7-8=0|2$0*180;T/5-2=0|0$0*180;O/7-2=1|0;O/7-6=1|0;P/7-8=0|1;R/7-4&0.4999993,0,0.8660257,?0|0;R/10-7&0.4999993,0,0.8660257,?0|0;R/10-9&-0.7346643,0.5294877,-0.4241594,?0|1;R/12-9&0.4999993,0,0.8660257,?0|0;L/5-0|0$0*0?;";
		levels[10] = "T/7-6=0|2$0*180;V/11-10=0|0$0*180;M/5-0=0|0$0*180;V/15-0=0|0$0*180;O/10-7=1|0;O/10-7=1|1;P/7-6=0|1;R/9-8&-0.4398529,0.4755165,-0.7618487,?0|1;R/6-3&-0.1749411,-0.3782511,-0.9090224,?0|1;R/11-0&1,0,1.766063E-07,?0|0;L/10-5|0$0*180?;";
		levels[11] = "T/10-5=0|0$0*180;M/10-1=0|2$0*180;M/4-3=0|2$0*180;M/16-7=0|2$0*180;P/10-9=1|1;P/10-1=0|1;P/4-3=0|1;P/16-7=0|1;R/10-7&0,-0.5294873,-0.8483179,?0|1;R/10-3&5.424354E-09,0.5294873,-0.8483179,?0|1;R/10-5&0.866025,0,0.5000007,?0|2;R/7-4&0.866025,0,0.5000007,?0|2;R/13-6&0.866025,0,0.5000007,?0|2;L/10-9|2$0*180?;";
		levels[12] = "V/12-5=0|0$0*180;V/8-5=0|0$0*180;O/10-5=1|0;R/16-5&-1,0,0,?1|0;R/14-5&-1,0,0,?1|0;R/6-5&1,0,0,?0|0;R/4-5&1,0,0,?0|0;L/0-5|0$0*90.00002?;L/20-5|0$0*270?;";
		levels[13] = "V/3-8=0|1$0*180;V/15-4=0|0$0*180;V/15-10=0|0$0*180;V/14-5=0|0$0*180;V/17-8=0|0$0*180;V/17-2=0|0$0*180;O/13-8=1|0;O/10-7=1|0;P/10-1=1|0;P/3-8=0|0;R/4-7&-0.4999993,0,0.8660258,?0|1;R/15-8&0,0,1,?0|0;R/8-3&-0.4999993,0,0.8660258,?0|1;R/16-7&0.4999992,0,0.8660258,?1|0;R/17-4&0,0,-1,?1|0;L/10-1|1$0*0?;L/10-9|0$0*0?;";
		levels[14] = "M/4-5=1|0$0*180;V/14-3=1|0$0*180;T/10-7=1|0$0*180;R/12-5&1,0,-5.322442E-10,?0|0;R/8-5&1,0,-5.322442E-10,?0|0;R/7-6&-0.4999993,0,0.8660258,?1|0;L/6-3|0$9.229991E-07*90.00005?;L/16-5|0$0*270?;";
		levels[15] = "T/4-5=0|0$0*180;V/13-8=0|0$0*180;V/9-0=0|0$0*180;R/7-6&0.866025,0,0.5000007,?0|0;R/10-7&0.866025,0,0.5000007,?0|0;R/7-8&-0.4999994,0,-0.8660257,?1|0;R/8-1&0.4999994,0,-0.8660258,?1|0;L/13-2|0$0*180?;L/9-10|0$0*0?;";
		levels[16] = "M/10-1=0|0$0*180;M/7-4=0|0$0*180;M/13-4=0|0$0*180;M/1-4=0|0$0*180;M/19-4=0|0$0*180;O/9-4=1|0;O/11-4=1|0;O/2-3=1|0;O/18-3=1|0;O/6-3=1|0;O/14-3=1|0;R/12-3&0.4999994,0,0.8660257,?0|0;R/8-3&0.4999993,0,-0.8660257,?0|0;R/4-3&0.866025,0,-0.5000008,?1|0;R/16-3&0.866025,0,0.5000008,?1|0;R/7-2&0.866025,0,-0.5000007,?1|0;R/13-2&0.866025,0,0.5000008,?1|0;L/10-5|0$0*180?;L/10-9|0$0*180?;";
		levels[17] = "V/6-1=0|0$0*180;M/2-5=0|2$0*180;M/6-9=0|0$0*180;M/14-9=0|2$0*180;M/18-5=0|0$0*180;V/14-1=0|2$0*180;O/15-2=1|0;O/12-1=1|0;O/3-4=1|0;O/3-6=1|0;O/12-9=1|0;O/15-8=1|0;P/10-5=1|1;P/14-1=0|1;P/14-9=0|1;P/2-5=0|1;R/16-3&-0.4398527,0.4755165,-0.7618489,?0|1;R/16-7&0.4398527,-0.4755166,-0.7618489,?0|1;R/4-3&-0.4398527,0.4755166,0.7618489,?0|1;R/4-7&0.4398527,-0.4755165,0.7618489,?0|1;R/10-9&0.8797066,0.475517,0,?0|1;L/10-5|2$0*180?;";
		levels[18] = "V/6-7=0|1$0*180;V/14-3=0|1$0*180;V/14-7=0|1$0*180;V/13-0=0|0$0*180;V/14-9=0|0$0*180;M/9-4=0|0$0*180;O/10-9=1|0;O/14-5=1|0;O/9-6=1|0;O/12-3=1|0;O/13-2=1|0;P/10-1=1|0;P/14-7=0|0;P/6-7=0|0;P/14-3=0|0;R/10-3&-0.4999993,0,0.8660257,?0|0;R/10-5&0.4999993,0,0.8660258,?0|0;R/10-7&-1,0,0,?1|1;R/10-5&0.7559283,0,-0.6546543,?1|1;L/10-1|1$0*180?;L/10-7|0$0*0?;";
		levels[19] = "M/13-10=0|0$0*180;V/13-0=0|0$0*180;V/1-4=0|0$0*180;M/19-6=0|0$0*180;M/7-10=0|0$0*180;O/10-5=1|0;O/16-9=1|0;O/14-9=1|0;O/11-10=1|0;O/12-9=1|0;R/16-7&-0.866025,0,0.5000007,?0|0;R/14-1&0.4999993,0,0.8660259,?0|0;R/2-5&-0.4999992,0,-0.8660258,?0|0;R/18-5&0.4999993,0,0.8660258,?0|0;R/10-9&-0.866025,0,0.5000007,?0|0;L/15-10|0$0*180?;";
		levels[20] = "M/14-7=0|0$0*180;T/10-3=0|2$0*180;M/18-7=0|0$0*180;M/6-7=0|0$0*180;M/2-7=0|0$0*180;O/7-2=1|0;O/13-2=1|0;O/7-2=1|1;O/13-2=1|1;O/6-3=1|0;O/14-3=1|0;P/10-3=0|1;P/5-0=1|0;P/15-0=1|0;R/6-5&-0.6997651,-0.3782513,0.6060154,?1|1;R/14-5&-0.699765,0.3782514,-0.6060154,?1|1;R/12-5&0.4398529,-0.4755168,0.7618486,?0|1;R/8-5&0.4398529,0.4755165,-0.7618487,?0|1;L/5-0|1$0*0?;L/15-0|1$0*0?;";
		levels[21] = "V/7-0=0|0$0*180;M/7-2=0|1$0*180;V/12-5=0|0$0*180;V/2-5=0|0$0*180;V/14-9=0|1$0*180;V/3-2=0|1$0*180;O/6-1=1|0;O/14-1=1|0;O/10-7=1|0;P/14-9=0|0;P/7-2=0|0;P/3-2=0|0;R/8-1&0.4999993,0,0.8660258,?0|0;R/10-5&-1,0,2.416404E-09,?0|0;R/4-5&-1,0,2.416405E-09,?0|0;R/10-3&0.4999993,0,0.8660258,?0|0;R/12-7&-0.4999993,0,-0.8660258,?1|1;R/9-4&-0.4999993,0,-0.8660257,?1|1;R/5-2&-1,0,0,?1|1;L/10-1|0$0*0?;L/10-9|0$0*0?;";
		levels[22] = "V/12-9=0|0$0*180;M/14-5=0|2$0*180;V/6-1=0|0$0*180;V/8-9=0|0$0*180;V/14-1=0|0$0*180;M/6-5=0|2$0*180;M/0-5=0|0$0*180;O/10-7=1|0;P/6-5=0|1;P/14-5=0|1;R/3-6&-0.866025,0,-0.5000007,?0|0;R/10-5&1,0,0,?0|2;R/11-8&-0.866025,0,0.5000007,?0|0;R/10-9&1,0,0,?0|0;R/9-8&-0.866025,0,-0.5000007,?0|0;R/6-3&0,0.5294872,0.8483179,?0|1;R/14-3&0,-0.5294873,-0.8483179,?0|1;L/20-5|0$0*270?;";
		levels[23] = "V/16-1=0|0$0*180;V/1-6=0|0$0*180;V/19-6=0|0$0*180;M/11-2=0|0$0*180;M/10-9=0|0$0*180;V/17-2=0|0$0*180;V/3-2=0|0$0*180;O/11-4=1|0;O/10-7=1|0;O/5-6=1|0;O/15-6=1|0;O/9-6=1|0;O/11-6=1|0;R/4-3&-0.4999993,0,-0.8660259,?0|0;R/15-4&-0.4999993,0,0.8660259,?0|0;R/16-3&-0.4999994,0,0.8660257,?0|0;R/5-4&-0.4999993,0,-0.8660258,?0|0;R/13-4&0.4999993,0,-0.8660259,?1|0;R/7-4&-0.866025,0,0.5000008,?1|0;R/16-7&0.866025,0,-0.5000008,?1|0;R/4-7&0.866025,0,0.5000008,?1|0;L/8-5|0$0*180?;L/12-5|0$0*180?;";
		levels[24] = "M/12-3=0|0$0*180;V/6-1=0|0$0*180;M/14-9=0|0$0*180;V/9-4=0|0$0*180;V/19-4=0|0$0*180;M/6-9=0|2$0*180;O/12-1=1|0;O/10-5=1|0;O/15-2=1|0;P/6-9=0|1;R/11-4&-1,0,0,?0|0;R/9-2&-0.866025,0,-0.5000007,?0|0;R/15-4&-1,0,0,?0|0;R/6-5&0,0.2979103,0.9545938,?0|1;R/10-9&0.8797066,-0.4755169,0,?0|1;R/16-7&0.4999993,0,-0.8660257,?0|0;R/17-6&0.4999993,0,-0.8660259,?0|0;L/15-0|0$0*270?;";
		levels[25] = "V/2-5=0|1$0*180;T/6-9=0|0$0*180;M/7-0=0|1$0*180;V/18-5=0|1$0*180;M/16-3=0|0$0*180;V/10-5=0|0$0*180;V/7-10=0|0$0*180;V/16-1=0|0$0*180;O/17-6=1|1;O/13-6=1|0;O/15-6=1|0;O/6-3=1|0;O/13-6=1|1;O/15-6=1|1;O/17-6=1|0;O/14-5=1|0;P/16-7=1|0;P/18-5=0|0;P/2-5=0|0;P/7-0=0|0;R/7-8&0.4999994,0,-0.8660258,?0|0;R/9-6&0.4999994,0,-0.8660257,?0|0;R/14-3&-0.4999993,0,0.8660258,?0|0;R/14-1&1,0,0,?0|0;R/5-2&-0.4999993,0,0.8660258,?1|1;R/3-4&-0.4999993,0,0.8660257,?1|1;R/8-5&1,0,0,?1|1;L/6-1|0$0*0?;L/16-7|1$0*0?;";
		levels[26] = "V/4-3=0|0$0*180;M/12-7=0|0$0*180;M/6-9=0|2$0*180;V/4-7=0|0$0*180;M/6-1=0|2$0*180;M/10-9=0|2$0*180;V/16-3=0|2$0*180;P/6-5=1|0;P/18-5=1|1;P/6-9=0|1;P/6-1=0|1;P/10-9=0|1;P/16-3=0|1;R/12-3&-0.866025,0,-0.5000007,?1|2;R/10-3&0.9407793,0.3390196,0,?0|1;R/14-5&-0.4999993,0,0.8660258,?0|2;R/12-7&-0.4999993,0,0.8660258,?0|2;R/7-8&-0.7346643,-0.5294877,-0.4241594,?0|1;R/6-5&0,0,1,?1|2;R/6-7&0,0,1,?1|2;R/9-8&0.7346643,-0.5294877,-0.4241594,?1|1;L/6-5|1$0*0?;L/18-5|2$0*0?;";
		levels[27] = "T/7-4=0|2$0*180;M/3-4=0|0$0*180;M/17-4=0|0$0*180;M/5-0=0|0$0*180;T/13-4=0|2$0*180;V/14-9=0|0$0*180;V/6-9=0|0$0*180;M/14-1=0|0$0*180;O/10-3=1|0;O/10-7=1|0;O/16-7=1|0;O/19-6=1|0;O/4-7=1|0;O/1-6=1|0;P/7-4=0|1;P/13-4=0|1;R/9-6&0.4999993,0,-0.8660257,?0|0;R/7-8&0.4999994,0,-0.8660257,?0|0;R/11-6&0.4999993,0,0.8660258,?0|0;R/13-8&0.4999992,0,0.8660258,?0|0;R/7-2&0.4999992,0,0.8660259,?0|0;R/13-2&0.4999993,0,-0.8660258,?0|0;R/5-4&-0.679042,-0.7340994,0,?0|1;R/15-4&-0.679042,0.7340994,0,?0|1;R/11-4&-1,0,0,?0|2;R/9-4&-1,0,0,?0|2;L/10-1|0$0*180?;";
		levels[28] = "V/13-6=0|0$0*180;M/12-9=0|0$0*180;M/13-2=0|0$0*180;M/18-7=0|0$0*180;M/6-7=0|0$0*180;M/14-7=0|0$0*180;V/3-2=0|0$0*180;T/10-3=0|0$0*180;O/13-8=1|0;O/14-5=1|0;O/15-10=1|0;R/11-2&-1,0,0,?0|0;R/9-8&0.866025,0,0.5000007,?0|0;R/15-8&0.866025,0,-0.5000007,?0|0;R/7-6&0.4999993,0,-0.8660259,?1|0;R/12-7&-1,0,0,?1|0;R/13-4&0,0,1,?1|0;R/8-5&0.4999993,0,-0.8660258,?1|0;R/6-5&0,-1.904728E-08,1,?0|0;R/9-4&0.4999993,0,-0.8660258,?1|0;R/15-4&-0.4999993,0,-0.8660258,?0|0;R/9-2&-1,0,0,?0|0;L/6-1|0$0*180?;L/14-9|0$0*0?;";
		levels[29] = "M/18-5=0|0$0*180;V/6-1=0|0$0*180;V/6-9=0|0$0*180;M/15-6=0|0$0*180;M/13-8=0|1$0*180;M/4-5=0|1$0*180;V/13-2=0|1$0*180;O/10-1=1|0;O/10-9=1|0;O/2-5=1|0;P/10-5=1|1;P/13-8=0|0;P/4-5=0|0;P/13-2=0|0;R/14-5&0.8797065,-0.4755171,-2.751199E-09,?0|1;R/10-3&0.866025,0,-0.5000008,?0|1;R/7-6&-0.8660249,0,-0.5000007,?0|1;R/10-7&-0.866025,0,-0.5000008,?0|1;R/15-4&-0.866025,0,-0.5000008,?0|0;R/9-2&-0.866025,0,-0.5000008,?0|0;R/6-5&0,0,1,?0|0;R/6-7&0,0,1,?0|0;R/9-8&0.866025,0,-0.5000007,?0|0;R/12-7&0.866025,0,-0.5000007,?0|0;L/10-5|2$0*180?;";
		levels[30] = "M/7-8=0|0$0*180;V/4-5=0|0$0*180;M/3-2=0|0$0*180;M/9-0=0|0$0*180;V/11-10=0|0$0*180;V/16-5=0|0$0*180;T/10-5=0|3$0*180;V/17-8=0|0$0*180;O/10-3=1|0;O/15-4=1|0;O/6-9=1|0;O/14-9=1|0;O/8-1=1|0;O/2-5=1|0;P/10-5=0|2;R/6-5&-0.679042,-0.7340994,-7.393269E-10,?0|1;R/8-5&-0.679042,-0.7340994,-7.393269E-10,?0|2;R/12-5&-0.679042,0.7340994,-2.53768E-09,?0|2;R/14-5&-0.679042,0.7340994,-2.53768E-09,?0|1;R/10-1&-0.4999993,0,-0.8660258,?1|0;R/10-9&0.4999993,0,0.8660258,?1|0;R/14-5&-0.4999993,0,-0.8660257,?1|0;R/6-5&0.4999993,0,0.8660258,?1|0;R/6-1&-0.866025,0,0.5000007,?1|0;L/0-5|0$0*0?;L/20-5|0$0*0?;";
		levels[31] = "M/16-9=0|0$0*180;V/16-1=0|0$0*180;M/10-3=0|2$0*180;V/4-1=0|2$0*180;V/14-9=0|0$0*180;M/6-9=0|0$0*180;M/6-7=0|1$0*180;M/14-7=0|3$0*180;M/14-1=0|3$0*180;O/10-7=1|0;P/4-5=1|1;P/10-3=0|1;P/4-1=0|1;P/6-7=0|0;P/14-1=0|2;P/14-7=0|2;R/13-2&-0.7346642,0.5294877,0.4241594,?0|1;R/7-2&-0.8660249,0,-0.5000007,?0|2;R/16-3&0,0,-1,?0|0;R/16-5&0,0,-1,?0|0;R/10-7&0.8267021,-0.2979107,0.4772975,?0|1;R/12-9&-1,0,0,?1|0;R/10-7&0.8797066,0.475517,0,?1|2;R/14-5&0,0,-1,?1|3;R/8-9&-1,0,0,?1|0;R/14-3&0,0,-1,?1|3;L/4-5|2$0*0?;L/10-5|0$0*0?;";
		levels[32] = "T/10-9=0|0$0*180;V/16-1=0|0$0*180;M/16-7=0|0$0*180;V/10-1=0|0$0*180;V/5-6=0|0$0*180;V/3-2=0|0$0*180;M/4-7=0|0$0*180;M/4-5=0|0$0*180;O/13-2=1|0;O/5-8=1|0;O/15-8=1|0;R/7-8&0.866025,0,0.5000007,?0|0;R/13-8&0.866025,0,-0.5000007,?0|0;R/4-3&-0.4999993,0,-0.8660258,?2|0;R/12-7&-0.4999993,0,0.8660258,?2|0;R/8-7&-0.4999993,0,-0.8660258,?2|0;R/16-3&-0.4999993,0,0.8660259,?2|0;R/14-7&1,0,0,?1|0;R/15-6&-0.5000008,0,-0.866025,?1|0;R/12-3&-0.5000008,0,-0.866025,?1|0;R/8-3&-0.4999993,0,0.8660257,?1|0;R/7-4&-0.4999993,0,0.8660258,?1|0;R/6-5&-1,0,0,?0|0;R/16-5&0,0,-1,?0|0;L/10-5|0$0*0?;L/10-7|0$0*0?;L/17-2|0$0*0?;";
		levels[33] = "M/3-2=0|0$0*180;M/5-2=0|1$0*180;M/9-0=0|0$0*180;T/8-5=0|2$0*180;M/3-6=0|0$0*180;V/7-10=0|0$0*180;M/9-8=0|0$0*180;M/12-9=0|2$0*180;M/11-2=0|1$0*180;M/6-3=0|0$0*180;V/17-6=0|0$0*180;O/13-2=1|0;O/13-2=1|1;P/18-3=1|1;P/12-9=0|1;P/8-5=0|1;P/5-2=0|0;P/11-2=0|0;P/3-8=1|0;R/7-2&1,0,0,?0|1;R/9-2&1,0,0,?0|1;R/10-7&-0.4999993,0,-0.8660257,?1|2;R/9-6&-0.4999993,0,-0.8660258,?1|2;R/7-4&-0.3395209,-0.7340989,-0.5880683,?1|1;R/6-1&-0.866025,0,0.5000008,?0|0;R/4-5&-0.4999993,0,0.8660258,?1|0;R/13-6&1,0,-1.309992E-08,?1|0;R/15-6&1,0,0,?1|0;R/6-7&0.866025,0,0.5000008,?0|0;R/3-4&0,0,1,?0|0;R/8-9&-0.4999993,0,0.8660259,?0|0;L/3-8|1$0*180?;L/18-3|2$0*0?;";
		levels[34] = "M/8-7=0|0$0*180;M/15-8=0|0$0*180;M/12-7=0|0$0*180;M/6-9=0|0$0*180;M/14-9=0|0$0*180;M/18-5=0|0$0*180;M/14-1=0|0$0*180;M/6-1=0|0$0*180;M/1-6=0|0$0*180;M/5-10=0|0$0*180;V/2-5=0|0$0*180;V/15-2=0|0$0*180;M/15-10=0|0$0*180;M/20-5=0|0$0*180;V/3-6=0|0$0*180;M/15-0=0|0$0*180;T/12-3=0|0$0*180;M/5-0=0|0$0*180;R/12-9&-1,0,0,?2|0;R/18-7&-0.5,0,0.8660254,?2|0;R/17-2&0.5000001,0,0.8660254,?2|0;R/9-0&1,0,0,?2|0;R/17-6&-0.5000001,0,0.8660253,?2|0;R/15-2&0.5000001,0,0.8660253,?2|0;R/2-3&0.5,0,-0.8660254,?2|0;R/5-8&-0.4999999,0,-0.8660254,?2|0;R/3-4&0.5,0,-0.8660254,?2|0;R/11-10&-1,0,0,?2|0;R/8-1&1,0,0,?2|0;R/14-7&-3.122405E-07,0,-1,?0|0;R/11-8&0.8660254,0,0.5,?0|0;R/6-7&7.806013E-08,0,-1,?1|0;R/5-4&-0.8660256,0,0.4999997,?0|0;R/14-3&-3.047571E-07,0,-1,?0|0;R/15-6&0,0,1,?1|0;R/9-2&0.8660254,0,0.4999999,?1|0;R/6-3&7.618927E-08,0,-1,?1|0;R/9-8&-0.8660254,0,0.5,?1|0;R/3-8&-0.4999999,0,-0.8660254,?2|0;R/15-4&0,0,1,?1|0;L/8-5|0$0*0?;L/12-5|0$0*0?;L/0-5|0$0*150?;";
		levels[35] = "M/3-8=0|0$0*180;M/3-6=0|0$0*180;M/9-2=0|0$0*180;V/15-4=0|0$0*180;M/12-7=0|0$0*180;T/13-8=0|0$0*180;M/6-1=0|0$0*180;M/9-10=0|0$0*180;V/14-1=0|0$0*180;M/7-6=0|0$0*180;M/7-8=0|0$0*180;V/15-8=0|0$0*180;V/3-4=0|0$0*180;M/6-5=0|0$0*180;O/9-4=1|0;O/11-6=1|0;O/8-5=1|0;O/8-7=1|0;O/6-7=1|0;O/17-8=1|0;O/5-6=1|0;O/7-4=1|0;O/13-4=1|0;O/12-5=1|0;O/16-9=1|0;O/16-7=1|0;O/10-7=1|0;O/4-5=1|0;O/4-7=1|0;O/10-3=1|0;O/11-4=1|0;O/14-7=1|0;O/14-9=1|0;O/13-6=1|0;O/2-5=1|0;O/1-4=1|0;O/2-3=1|0;O/15-6=1|0;O/18-7=1|0;O/5-8=1|0;O/12-9=1|0;O/5-4=1|0;O/4-3=1|0;O/3-2=1|0;O/8-3=1|0;O/5-2=1|0;O/7-2=1|0;O/11-10=1|0;O/2-7=1|0;O/7-10=1|0;O/8-9=1|0;O/4-9=1|0;R/6-3&0.866025,0,-0.5000008,?0|0;R/9-6&-0.866025,0,-0.5000008,?0|0;R/6-5&-0.866025,0,-0.5000008,?0|0;R/12-3&0.866025,0,0.5000007,?0|0;R/8-1&1,0,0,?1|0;R/10-1&1,0,0,?1|0;R/12-1&1,0,0,?1|0;R/13-8&1,0,0,?0|0;R/10-9&-0.4999993,0,0.8660258,?1|0;R/6-9&-0.866025,0,-0.5000007,?1|0;L/10-5|0$0*180?;L/13-10|0$0*0?;";
		levels[36] = "V/6-9=0|2$0*180;T/12-7=0|0$0*180;V/6-1=0|0$0*180;M/9-4=0|0$0*180;V/19-4=0|0$0*180;M/14-1=0|2$0*180;V/14-9=0|0$0*180;M/5-6=0|0$0*180;V/17-2=0|0$0*180;M/1-6=0|0$0*180;T/3-4=0|0$0*180;V/12-1=0|0$0*180;V/12-5=0|0$0*180;O/16-5=1|0;O/13-8=1|0;O/10-5=1|0;P/6-9=0|1;P/14-1=0|1;R/13-6&-0.4999993,0,0.8660257,?0|0;R/7-8&-0.8660249,0,-0.5000007,?1|0;R/14-3&0.866025,0,-0.5000008,?2|0;R/9-8&-0.7346643,0.5294877,0.4241593,?0|1;R/6-5&0,-0.2979103,-0.9545938,?0|1;R/8-3&0.4999993,0,0.8660258,?0|0;R/13-4&1,0,0,?0|0;R/9-2&0.8747067,0.3782516,-0.3030079,?2|1;R/14-5&0,-0.2979103,0.9545938,?2|1;R/8-7&-0.866025,0,-0.5000008,?2|0;R/12-3&0,0,1,?1|0;R/2-5&0.4999993,0,-0.8660259,?1|0;R/6-3&0.866025,0,-0.5000007,?1|0;L/16-3|0$0*0?;L/10-9|0$0*180?;L/4-3|0$0*0?;";
		levels[37] = "T/9-10=0|0$0*180;V/12-1=0|1$0*180;V/5-8=0|1$0*180;V/4-9=0|3$0*180;M/18-7=0|0$0*180;V/3-8=0|0$0*180;V/14-5=0|0$0*180;M/3-4=0|0$0*180;V/16-3=0|2$0*180;V/2-3=0|2$0*180;M/6-1=0|0$0*180;V/3-2=0|0$0*180;P/5-8=0|0;P/12-1=0|0;P/2-3=0|1;P/16-3=0|1;P/14-7=1|2;P/4-9=0|2;R/9-8&-0.944911,0,0.3273274,?1|3;R/8-5&0.4826812,-0.2609086,-0.8360297,?1|2;R/6-7&-0.4999993,0,0.8660258,?1|1;R/9-4&-0.4999993,0,0.8660259,?1|1;R/15-6&0.866025,0,0.5000007,?1|0;R/12-5&1,0,0,?0|0;R/4-5&-0.4999993,0,-0.8660258,?0|0;R/5-2&0.4999992,0,-0.8660258,?0|0;R/11-8&-0.4999993,0,0.8660258,?0|0;R/6-9&-0.866025,0,-0.5000008,?1|0;R/15-8&-0.866025,0,0.5000008,?1|0;R/11-2&0.8747069,0.3782516,0.3030079,?0|1;R/6-3&-1,0,0,?0|2;R/12-3&-1,0,0,?0|2;L/8-5|0$0*180?;L/14-7|3$0*0?;";
		levels[38] = "V/16-7=0|2$0*180;M/11-10=0|0$0*180;M/13-6=0|0$0*180;V/4-3=0|0$0*180;M/17-4=0|0$0*180;T/15-2=0|2$0*180;M/9-0=0|2$0*180;V/3-2=0|2$0*180;V/16-3=0|0$0*180;M/9-2=0|0$0*180;M/2-7=0|0$0*180;T/4-5=0|2$0*180;V/19-6=0|0$0*180;T/17-8=0|0$0*180;O/11-6=1|0;O/4-9=1|0;O/9-4=1|0;O/9-6=1|0;O/11-2=1|0;O/16-1=1|0;P/15-2=0|1;P/9-0=0|1;P/3-2=0|1;P/16-7=0|1;P/4-5=0|1;R/14-9&-0.866025,0,0.5000007,?0|0;R/5-8&-0.8660249,0,-0.5000008,?0|0;R/11-2&0.4999993,0,0.8660257,?0|2;R/7-2&0.4999994,0,-0.8660257,?0|2;R/6-5&0.4999993,0,0.8660257,?1|0;R/17-6&1,0,0,?0|0;R/14-7&0.4999993,0,-0.8660257,?1|0;R/16-3&-0.3395208,0.7340989,-0.5880684,?1|1;R/6-1&-0.866025,0,0.5000007,?1|2;R/12-1&-0.866025,0,-0.5000006,?1|2;R/11-4&0.4999994,0,0.8660257,?0|0;R/8-3&-1,0,0,?1|0;R/9-8&0.4999993,0,0.8660257,?1|0;R/5-4&0.4999995,0,-0.8660257,?0|2;R/12-3&-1,0,0,?1|0;L/10-1|0$0*0?;L/10-5|0$0*180?;";
		levels[39] = "M/10-9=0|0$0*180;V/7-10=0|0$0*180;V/17-8=0|0$0*180;V/10-7=0|0$0*180;M/1-6=0|0$0*180;M/1-4=0|0$0*180;M/5-2=0|0$0*180;V/14-1=0|0$0*180;V/14-3=0|0$0*180;V/9-0=0|0$0*180;V/17-6=0|0$0*180;M/5-0=0|0$0*180;M/6-3=0|0$0*180;V/5-4=0|0$0*180;V/12-3=0|0$0*180;R/9-8&1,0,0,?2|0;R/7-8&0,0,1,?1|0;R/11-8&-0.4999993,0,0.8660258,?0|0;R/15-8&1,0,0,?2|0;R/4-7&-0.8660249,0,-0.5000008,?0|0;R/2-5&-0.4999993,0,-0.8660258,?1|0;R/8-5&-0.866025,0,-0.5000007,?2|0;R/11-4&0.866025,0,0.5000008,?0|0;R/11-6&-0.4999994,0,0.8660257,?3|0;R/7-4&-0.4999993,0,-0.8660257,?3|0;R/4-1&0.4999992,0,-0.8660258,?1|0;R/4-3&0.4999993,0,-0.8660258,?0|0;R/11-2&0.866025,0,0.5000008,?1|0;R/8-1&0.4999993,0,-0.8660258,?3|0;R/8-3&0.8660249,0,-0.5000007,?2|0;R/10-1&0.4999993,0,0.8660259,?3|0;L/17-2|0$0*0?;L/7-6|0$0*180?;L/3-8|0$0*180?;L/13-4|0$0*0?;";
		levels[40] = "M/2-5=0|0$0*180;T/18-7=0|0$0*180;V/17-6=0|3$0*180;V/5-10=0|1$0*180;V/20-5=0|0$0*180;V/4-7=0|2$0*180;V/10-1=0|0$0*180;V/5-6=0|0$0*180;M/4-9=0|0$0*180;M/4-1=0|0$0*180;T/1-6=0|0$0*180;T/1-4=0|0$0*180;M/6-1=0|1$0*180;V/14-9=0|1$0*180;P/15-4=1|0;P/4-7=0|1;P/5-2=1|2;P/11-0=1|1;P/14-9=0|0;P/17-6=0|2;P/5-10=0|0;P/6-1=0|0;R/11-4&0.8660254,0,0.5,?2|3;R/11-8&-0.8267024,-0.2979108,0.4772969,?2|2;R/19-6&0.5000001,0,-0.8660253,?2|0;R/16-5&-1,0,0,?2|0;R/4-5&-1,0,0,?2|0;R/8-3&-0.5000001,0,0.8660254,?1|2;R/6-5&-0.5000001,0,0.8660253,?1|2;R/7-4&0.4703897,-0.3390196,-0.8147388,?1|1;R/7-4&-0.5,0,0.8660254,?1|0;R/7-4&-0.5,0,0.8660254,?1|2;R/3-8&-0.4999999,0,-0.8660254,?0|0;R/2-7&-0.4999999,0,-0.8660254,?0|0;R/12-7&0.5000001,0,0.8660253,?0|1;R/8-3&0.5000001,0,0.8660254,?0|1;R/2-3&0.5,0,-0.8660254,?0|0;R/3-2&0.5,0,-0.8660,?0|0;L/15-4|1$0*180.0?;L/11-0|2$0*0?;L/5-2|3$0*180?;";
		levels[41] = "T/4-5=0|0$0*180;M/8-9=0|2$0*180;V/16-9=0|0$0*180;V/2-7=0|0$0*180;V/16-1=0|2$0*180;M/12-1=0|0$0*180;V/12-3=0|0$0*180;V/12-9=0|0$0*180;T/16-3=0|0$0*180;V/19-6=0|0$0*180;V/3-6=0|2$0*180;V/6-1=0|2$0*180;P/10-5=1|1;P/16-1=0|1;P/8-9=0|1;P/6-1=0|1;P/3-6=0|1;R/10-7&0.8660254,0,0.5,?2|0;R/13-8&0.8660254,0,0.5,?2|0;R/16-5&0,0.2979108,-0.9545937,?2|1;R/12-5&-0.5000001,0,0.8660254,?2|2;R/5-8&-0.7346644,-0.529488,-0.4241588,?2|1;R/8-3&-0.7559289,0,0.6546537,?1|0;R/8-7&0.7559292,0,0.6546533,?1|0;R/12-7&0,0,-1,?1|0;R/12-5&0,0,-1,?1|0;R/7-2&-0.5,0,-0.8660254,?0|2;R/11-2&0.874707,-0.3782516,0.3030074,?0|1;R/18-5&0.5,0,0.8660254,?0|0;R/11-6&-0.9653634,0.2609091,0,?0|1;L/10-5|2$0*0?;L/16-5|0$0*180?;L/10-3|0$0*120?;";
		levels[42] = "T/9-2=0|0$0*180;M/16-9=0|0$0*180;M/13-2=0|0$0*180;M/6-7=0|0$0*180;M/15-6=0|0$0*180;M/15-4=0|0$0*180;M/6-3=0|0$0*180;M/5-6=0|0$0*180;M/16-3=0|0$0*180;M/9-8=0|0$0*180;M/4-5=0|0$0*180;M/4-7=0|0$0*180;M/11-8=0|0$0*180;M/7-8=0|0$0*180;M/14-7=0|0$0*180;M/13-0=0|0$0*180;M/5-4=0|0$0*180;O/8-1=1|0;O/10-1=1|0;O/1-6=1|0;O/1-4=1|0;O/2-5=1|0;O/18-5=1|0;O/19-6=1|0;O/19-4=1|0;O/12-9=1|0;O/10-9=1|0;R/8-7&0.8660255,0,0.4999999,?0|0;R/7-4&-0.5,0,0.8660254,?0|0;R/9-4&0.8660254,0,0.5,?1|0;R/9-6&-0.5000001,0,0.8660253,?3|0;R/10-5&-0.8660254,0,0.5,?2|0;R/8-5&-0.8660254,0,-0.5,?2|0;R/10-7&-0.8660254,0,-0.4999999,?3|0;R/7-6&-0.8660254,0,-0.5,?3|0;R/8-3&-0.5000001,0,0.8660254,?0|0;R/12-3&-0.5000001,0,0.8660253,?3|0;R/12-7&-0.8660255,0,0.4999999,?1|0;R/12-5&0.8660254,0,0.5,?1|0;R/11-6&-0.8660254,0,-0.5,?2|0;R/10-3&0.8660254,0,-0.5,?3|0;R/11-4&0.2773502,0,-0.960769,?1|0;R/13-4&-0.8660254,0,0.5,?2|0;R/13-6&0.5000001,0,-0.8660254,?0|0;R/6-5&0,0,-1,?1|0;R/14-5&0.5000001,0,-0.8660253,?0|0;L/9-0|0$0*180?;L/0-5|0$0*0?;L/20-5|0$0*120?;L/11-10|0$0*0?;";
		levels[43] = "V/14-1=0|0$0*180;M/10-9=0|0$0*180;V/2-5=0|0$0*180;V/16-7=0|0$0*180;M/9-10=0|1$0*180;M/17-6=0|1$0*180;V/7-0=0|1$0*180;V/17-2=0|1$0*180;M/4-7=0|2$0*180;M/6-1=0|2$0*180;M/16-3=0|2$0*180;V/6-9=0|2$0*180;O/14-5=1|0;O/3-4=1|0;O/10-7=1|1;O/10-7=1|0;O/16-1=1|0;O/3-8=1|0;O/8-3=1|0;P/5-2=1|0;P/9-10=0|0;P/7-0=0|0;P/17-2=0|0;P/17-6=0|0;P/14-9=1|1;P/4-7=0|1;P/6-1=0|1;P/16-3=0|1;P/6-9=0|1;R/4-5&-1,0,0,?1|0;R/15-4&0.1889822,0,0.9819805,?1|0;R/6-7&0.7559289,0,0.6546537,?1|0;R/12-5&0.2773501,0,-0.9607689,?1|0;R/7-6&0.2773501,0,0.960769,?2|1;R/13-8&0.7559289,0,-0.6546537,?2|1;R/12-3&-0.6933753,0,-0.7205767,?2|1;R/12-1&0.9449111,0,0.3273269,?2|1;R/9-8&-0.9449112,0,-0.3273268,?0|2;R/5-4&0.1889822,0,-0.9819805,?0|2;R/11-2&0.9449112,0,0.3273268,?0|2;R/11-6&-0.6933753,0,0.7205767,?0|2;L/14-9|2$0*0?;L/10-5|0$0*180?;L/5-2|1$0*0?;";
		// Index 44 is the last slot. UpdateLevelWon unlocks nothing after this level, because 45
		// is not below numberOfLevels.
		levels[44] = "M/15-0=0|2$0*180;M/0-5=0|0$0*180;M/18-3=0|0$0*180;M/6-3=0|2$0*180;M/1-4=0|0$0*180;M/1-6=0|2$0*180;M/5-2=0|2$0*180;M/17-6=0|0$0*180;M/19-6=0|2$0*180;M/9-6=0|2$0*180;M/10-5=0|2$0*180;M/14-1=0|0$0*180;M/14-7=0|2$0*180;M/20-5=0|0$0*180;M/7-6=0|0$0*180;M/9-8=0|0$0*180;M/3-6=0|0$0*180;M/6-9=0|0$0*180;M/2-7=0|2$0*180;M/6-5=0|2$0*180;M/10-9=0|0$0*180;M/12-7=0|2$0*180;P/6-3=0|1;P/10-5=0|1;P/15-0=0|1;P/1-6=0|1;P/5-2=0|1;P/9-6=0|1;P/19-6=0|1;P/16-5=0|1;P/12-7=0|1;P/14-7=0|1;P/2-7=0|1;P/6-5=0|1;R/3-4&-1,0,0,?0|0;R/3-4&-0.7346643,-0.529488,0.4241588,?0|1;R/4-7&-1,0,0,?1|2;R/3-4&0.5,0,-0.8660254,?0|2;R/13-6&1,0,0,?3|0;R/4-7&0.4999999,0,0.8660254,?1|0;R/8-7&0.5000001,0,0.8660253,?1|0;R/6-7&-0.8660254,0,-0.4999999,?1|0;R/8-7&-1,0,0,?1|2;R/6-7&0,0.5294879,-0.8483175,?1|1;R/7-4&-1,0,0,?0|0;R/6-7&-1,0,0,?1|2;R/5-4&-1,0,0,?0|0;R/12-3&1,0,0,?2|0;R/12-3&0.4398533,-0.475517,-0.7618482,?2|1;R/12-3&-0.5000001,0,0.8660254,?2|2;R/13-6&1,0,0,?3|2;R/14-3&1,0,0,?2|0;R/13-6&-0.8797066,0.475517,0,?3|1;R/15-6&1,0,0,?3|2;R/16-3&1,0,0,?2|0;R/8-7&0.4398533,-0.475517,0.7618482,?1|1;R/15-6&1,0,0,?3|0;R/17-6&0.7346644,-0.529488,-0.4241588,?3|1;L/9-4|0$0*0?;L/10-7|0$0*0?;L/10-3|0$0*0?;L/11-6|0$0*0?;";
	}
}
