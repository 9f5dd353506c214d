using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Shows the current text after 1 s, then "2" and "1", and hides itself after 3.75 s.
/// </summary>
public class gameStart: MonoBehaviour {
	Text text;
	float timer;
	float growth;
	bool ready;
	// Use this for initialization
	void  Start () {
		text = GetComponent<Text>();

		text.enabled = false;
		StartCoroutine(TextStart());
		text.fontSize = 75;
	}

	IEnumerator TextStart () {

		yield return new WaitForSeconds (1f);
		text.enabled = true;
		ready = true;


		yield return new WaitForSeconds (1f);
		
		text.fontSize = 75;
		text.text = "2";

		yield return new WaitForSeconds (1f);
		
		text.fontSize = 75;
		text.text = "1";

		yield return new WaitForSeconds (0.75f);
		
		text.enabled = false;
		ready = false;
		gameObject.SetActive(false);

	}




	// Update is called once per frame
	void  Update () {

		if(ready == true)
		{

		// The font grows by 80% of its size per second. At 60 fps with size 75, the step is 75 ×
		// 0.0167 / 1.25 ≈ 1; the part below a whole size is kept for the next frames.
		growth += text.fontSize * Time.deltaTime /1.25f;
		text.fontSize += (int)growth;
		growth -= (int)growth;

		}

	}
}
