/*
 * Scrolling credits: two parallel arrays hold six headline and name pairs, and Update moves both
 * texts up from y -0.2 to 1.2 over 7 seconds, then switches to the next pair and wraps after the
 * last. A Fire1 press loads scene 1 at any time.
 */
using UnityEngine;

[System.Serializable]
public class Outro : MonoBehaviour {
	
	private static float yPosStart = -0.2f;
	private static float yPosEnd = 1.2f;
	
	private string[] persons;
	private string[] headlines;
	
	private GUIText headline;
	private GUIText person;
	
	private int index;
	private float yPos;
	private float startTime;

	public void Awake() {  
		persons = new string[6];
		headlines = new string[6];
		persons[0] = "Laser Logic 3D";
		persons[1] = "Tom Rivers";
		persons[2] = "Tom Rivers";
		persons[3] = "Sam Carter";
		persons[4] = "Jan Holm, Sam Carter, Kim Lorenz, Max R. Stone";
		persons[5] = "Jan Holm";
		headlines[0] = "Thank you for playing";
		headlines[1] = "Idea & Realisation";
		headlines[2] = "Music (Zapped, 1996)";
		headlines[3] = "Text";
		headlines[4] = "Beta Testers";
		headlines[5] = "Special Thanks To";
		
		headline = GameObject.Find("Headline").GetComponent(typeof(GUIText)) as GUIText;
		person = GameObject.Find("Person").GetComponent(typeof(GUIText)) as GUIText;
	}

	public void Start() {
		index = 0;
		SetText();
	}
	
	public void Update() {
		yPos = Mathf.Lerp(yPosStart, yPosEnd, ((Time.time - startTime) / 7.0f));
		Vector3 headlinePosition = headline.transform.position;
		headlinePosition.y = yPos;
		headline.transform.position = headlinePosition;
		Vector3 personPosition = person.transform.position;
		personPosition.y = yPos;
		person.transform.position = personPosition;
		// Lerp clamps its fraction at 1, so yPos equals yPosEnd exactly once 7 s have passed;
		// SetText then resets startTime, which restarts the climb from the bottom.
		if (yPos == yPosEnd) {
			if (index == 5)
				index = 0;
			else
				index++;
			SetText();
		}
		
		if (Input.GetButtonDown("Fire1")) {
			Application.LoadLevel(1);	
		}
	}
	
	private void SetText() {
		headline.text = headlines[index];
		person.text = persons[index];
		startTime = Time.time;
	}
}
