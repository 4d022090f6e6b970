/*
 * Plays a logo intro and then opens the Menu scene. Nine pieces start almost invisible and grow
 * one after another toward scale 2, and each piece's flag switches on the next pieces once it
 * comes within 0.05 of its target, so several chains overlap. When seven13 reaches full size, a
 * shrink cascade drives the pieces toward scale 0.01, working back from the last grown piece of
 * each chain. When seven21 has shrunk, all pieces are hidden, the background fades in, and the
 * scene changes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LogoController : MonoBehaviour {
	
	public GameObject four1;
	public GameObject four2;
	public GameObject four3;
	public GameObject seven11;
	public GameObject seven12;
	public GameObject seven13;
	public GameObject seven21;
	public GameObject seven22;
	public GameObject seven23;
	public Image background;
	/// <summary>
	/// Grow flags. While one is true, its block lerps one piece toward scale 2 each frame, then
	/// clears the flag and sets the flags of the pieces that follow it.
	/// </summary>
	private bool fourOneStartsGrow;
	private bool fourTwoStartsGrow;
	private bool fourThreeStartsGrow;
	private bool seven1OneStartsGrow;
	private bool seven1TwoStartsGrow;
	private bool seven1ThreeStartsGrow;
	private bool seven2OneStartsGrow;
	private bool seven2TwoStartsGrow;
	private bool seven2ThreeStartsGrow;
	
	
	/// <summary>
	/// Shrink flags. Each name marks a step in the shrink order, not the piece it moves:
	/// fourOneStartsShrink moves four3, and seven1OneStartsShrink moves seven13.
	/// </summary>
	private bool fourOneStartsShrink;
	private bool fourTwoStartsShrink;
	private bool fourThreeStartsShrink;
	private bool seven1OneStartsShrink;
	private bool seven1TwoStartsShrink;
	private bool seven1ThreeStartsShrink;
	private bool seven2OneStartsShrink;
	private bool seven2TwoStartsShrink;
	private bool seven2ThreeStartsShrink;
	
	/// <summary>
	/// showBackground is set only by the last shrink step, and alphaColor holds the background
	/// alpha that it raises.
	/// </summary>
	private bool showBackground;
	private float alphaColor;



	// Use this for initialization
	void Start ()
	{
		// Every piece starts at 0.001 so it is effectively invisible. Z stays 1 here and in every
		// target, so the distance checks measure only x and y.
		four1.transform.localScale = new Vector3(0.001f,0.001f,1);
		four2.transform.localScale = new Vector3(0.001f,0.001f,1);
		four3.transform.localScale = new Vector3(0.001f,0.001f,1);
		seven11.transform.localScale = new Vector3(0.001f,0.001f,1);
		seven12.transform.localScale = new Vector3(0.001f,0.001f,1);
		seven13.transform.localScale = new Vector3(0.001f,0.001f,1);
		seven21.transform.localScale = new Vector3(0.001f,0.001f,1);
		seven22.transform.localScale = new Vector3(0.001f,0.001f,1);
		seven23.transform.localScale = new Vector3(0.001f,0.001f,1);

		// Only the first flag is on, so the whole cascade begins from four1.
		fourOneStartsGrow = true;
		fourTwoStartsGrow = false;
		fourThreeStartsGrow = false;
		seven1OneStartsGrow = false;
		seven1TwoStartsGrow = false;
		seven1ThreeStartsGrow = false;
		seven2OneStartsGrow = false;
		seven2TwoStartsGrow = false;
		seven2ThreeStartsGrow = false;
		
		
		fourOneStartsShrink = false;
		fourTwoStartsShrink = false;
		fourThreeStartsShrink = false;
		seven1OneStartsShrink = false;
		seven1TwoStartsShrink = false;
		seven1ThreeStartsShrink = false;
		seven2OneStartsShrink = false;
		seven2TwoStartsShrink = false;
		seven2ThreeStartsShrink = false;
		
		showBackground = false;
		alphaColor = 0;
		// Keep the background's rgb and set only its alpha to 0; the fade later drives alpha
		// alone.
		background.color = new Color (background.color.r, background.color.g, background.color.b, 0);

	}
	
	// Update is called once per frame
	void Update ()
	{
		if (fourOneStartsGrow) { 
			// A lerp with 0.2 closes a fifth of the remaining gap each frame. From 0.001 the
			// distance to (2,2,1) is about 2.83 and falls below 0.05 after 19 frames. Timing
			// counts frames, not seconds.
			four1.transform.localScale = Vector3.Lerp(four1.transform.localScale, new Vector3(2.0f , 2.0f , 1), 0.2f);
			if (Vector3.Distance(four1.transform.localScale, new Vector3(2.0f , 2.0f , 1))<0.05f) {
				// When four1 finishes, two chains start at once: four2 and four3, and the sevens
				// beginning with seven11.
				fourTwoStartsGrow = true;
				seven1OneStartsGrow = true;
				fourOneStartsGrow = false;
			}
		}
		if (fourTwoStartsGrow) { 
			four2.transform.localScale = Vector3.Lerp(four2.transform.localScale, new Vector3(2.0f , 2.0f , 1), 0.2f);
			if (Vector3.Distance(four2.transform.localScale, new Vector3(2.0f , 2.0f , 1))<0.05f) {
				fourThreeStartsGrow = true;
				fourTwoStartsGrow = false;
			}
		}
		if (fourThreeStartsGrow) { 
			four3.transform.localScale = Vector3.Lerp(four3.transform.localScale, new Vector3(2.0f , 2.0f , 1), 0.2f);
			if (Vector3.Distance(four3.transform.localScale, new Vector3(2.0f , 2.0f , 1))<0.05f) {
				fourThreeStartsGrow = false;
			}
		}
		if (seven1OneStartsGrow) { 
			seven11.transform.localScale = Vector3.Lerp(seven11.transform.localScale, new Vector3(2.0f , 2.0f , 1), 0.2f);
			if (Vector3.Distance(seven11.transform.localScale, new Vector3(2.0f , 2.0f , 1))<0.05f) {
				seven1OneStartsGrow = false;
				// When seven11 finishes, the cascade branches again: seven12 and seven21 start
				// growing in the same frame.
				seven1TwoStartsGrow = true;
				seven2OneStartsGrow = true;
			}
		}
		if (seven1TwoStartsGrow) { 
			seven12.transform.localScale = Vector3.Lerp(seven12.transform.localScale, new Vector3(2.0f , 2.0f , 1), 0.2f);
			if (Vector3.Distance(seven12.transform.localScale, new Vector3(2.0f , 2.0f , 1))<0.05f) {
				seven1TwoStartsGrow = false;
				seven1ThreeStartsGrow = true;
			}
		}
		if (seven1ThreeStartsGrow) { 
			seven13.transform.localScale = Vector3.Lerp(seven13.transform.localScale, new Vector3(2.0f , 2.0f , 1), 0.2f);
			if (Vector3.Distance(seven13.transform.localScale, new Vector3(2.0f , 2.0f , 1))<0.05f) {
				seven1ThreeStartsGrow = false;
				// Shrinking starts as soon as seven13 reaches full size.
				fourOneStartsShrink = true;
			}
		}
		if (seven2OneStartsGrow) { 
			seven21.transform.localScale = Vector3.Lerp(seven21.transform.localScale, new Vector3(2.0f , 2.0f , 1), 0.2f);
			if (Vector3.Distance(seven21.transform.localScale, new Vector3(2.0f , 2.0f , 1))<0.05f) {
				seven2OneStartsGrow = false;
				seven2TwoStartsGrow = true;
			}
		}
		if (seven2TwoStartsGrow) { 
			seven22.transform.localScale = Vector3.Lerp(seven22.transform.localScale, new Vector3(2.0f , 2.0f , 1), 0.2f);
			if (Vector3.Distance(seven22.transform.localScale, new Vector3(2.0f , 2.0f , 1))<0.05f) {
				seven2TwoStartsGrow = false;
				seven2ThreeStartsGrow = true;
			}
		}
		if (seven2ThreeStartsGrow) { 
			seven23.transform.localScale = Vector3.Lerp(seven23.transform.localScale, new Vector3(2.0f , 2.0f , 1), 0.2f);
			if (Vector3.Distance(seven23.transform.localScale, new Vector3(2.0f , 2.0f , 1))<0.05f) {
				seven2ThreeStartsGrow = false;
			}
		}
		
		
		
		//		уменьшения
		

		if (fourOneStartsShrink) { 
			// The shrink runs back from the last grown four: four3 first, then four2, then four1.
			// From scale 2 to 0.01 this also takes about 19 frames at 0.8 of the gap per frame.
			four3.transform.localScale = Vector3.Lerp(four3.transform.localScale, new Vector3(0.01f , 0.01f , 1), 0.2f);
			if (Vector3.Distance(four3.transform.localScale, new Vector3(0.01f , 0.01f , 1))<0.05f) {
				// This block never clears its own flag, so after four3 arrives it keeps re-setting
				// both following flags each frame.
				fourTwoStartsShrink = true; seven1OneStartsShrink = true;
			}
		}
		if (fourTwoStartsShrink) { 
			four2.transform.localScale = Vector3.Lerp(four2.transform.localScale, new Vector3(0.01f , 0.01f , 1), 0.2f);
			if (Vector3.Distance(four2.transform.localScale, new Vector3(0.01f , 0.01f , 1))<0.05f) {
				fourThreeStartsShrink = true; fourTwoStartsShrink = false;
			}
		}
		if (fourThreeStartsShrink) { 
			four1.transform.localScale = Vector3.Lerp(four1.transform.localScale, new Vector3(0.01f , 0.01f , 1), 0.2f);
			if (Vector3.Distance(four1.transform.localScale, new Vector3(0.01f , 0.01f , 1))<0.05f) {
				fourThreeStartsShrink = false; 
			}
		}
		if (seven1OneStartsShrink) { 
			// seven13 shrinks first. It then sets off seven12 and seven11 on one side, and
			// seven23, seven22 and seven21 on the other.
			seven13.transform.localScale = Vector3.Lerp(seven13.transform.localScale, new Vector3(0.01f , 0.01f , 1), 0.2f);
			if (Vector3.Distance(seven13.transform.localScale, new Vector3(0.01f , 0.01f , 1))<0.05f) {
				// Like fourOneStartsShrink, this flag stays set, so both following flags are
				// raised again on every frame.
				seven1TwoStartsShrink = true; seven2OneStartsShrink = true;
			}
		}
		if (seven1TwoStartsShrink) { 
			seven12.transform.localScale = Vector3.Lerp(seven12.transform.localScale, new Vector3(0.01f , 0.01f , 1), 0.2f);
			if (Vector3.Distance(seven12.transform.localScale, new Vector3(0.01f , 0.01f , 1))<0.05f) {
				seven1ThreeStartsShrink = true; seven1TwoStartsShrink = false;
			}
		}
		if (seven1ThreeStartsShrink) { 
			seven11.transform.localScale = Vector3.Lerp(seven11.transform.localScale, new Vector3(0.01f , 0.01f , 1), 0.2f);
			if (Vector3.Distance(seven11.transform.localScale, new Vector3(0.01f , 0.01f , 1))<0.05f) {
				seven1ThreeStartsShrink = false; 
			}
		}
		if (seven2OneStartsShrink) { 
			seven23.transform.localScale = Vector3.Lerp(seven23.transform.localScale, new Vector3(0.01f , 0.01f , 1), 0.2f);
			if (Vector3.Distance(seven23.transform.localScale, new Vector3(0.01f , 0.01f , 1))<0.05f) {
				seven2TwoStartsShrink = true; seven2OneStartsShrink = false;
			}
		}
		if (seven2TwoStartsShrink) { 
			seven22.transform.localScale = Vector3.Lerp(seven22.transform.localScale, new Vector3(0.01f , 0.01f , 1), 0.2f);
			if (Vector3.Distance(seven22.transform.localScale, new Vector3(0.01f , 0.01f , 1))<0.05f) {
				seven2ThreeStartsShrink = true; seven2TwoStartsShrink = false;
			}
		}
		if (seven2ThreeStartsShrink) { 
			seven21.transform.localScale = Vector3.Lerp(seven21.transform.localScale, new Vector3(0.01f , 0.01f , 1), 0.2f);
			if (Vector3.Distance(seven21.transform.localScale, new Vector3(0.01f , 0.01f , 1))<0.05f) {
				seven2ThreeStartsShrink = false; 
				// Once seven21 reaches its small target, all nine pieces are deactivated and
				// control passes to the background fade.
				four1.SetActive(false);
				four2.SetActive(false);
				four3.SetActive(false);
				seven11.SetActive(false);
				seven12.SetActive(false);
				seven13.SetActive(false);
				seven21.SetActive(false);
				seven22.SetActive(false);
				seven23.SetActive(false);
				showBackground = true;
			}
		}
		
		
		//Фон меню и захер логотипа
		if (showBackground) {
			// Alpha rises by 0.03 per frame with no deltaTime. After 33 steps it is about 0.99,
			// and the 34th step passes 1 and triggers the scene load.
			alphaColor += 0.03f;
			background.color = new Color (background.color.r, background.color.g, background.color.b, alphaColor);
			
			if (alphaColor >= 1) { SceneManager.LoadScene("Menu"); } //сменить сцену
		}
	}
}
