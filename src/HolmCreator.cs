/*
 * Gives the object's SpriteRenderer one of the five sprites holm1 to holm5, chosen at random once
 * in Start.
 */
using UnityEngine;

public class HolmCreator : MonoBehaviour {

	public Sprite holm1;
	public Sprite holm2;
	public Sprite holm3;
	public Sprite holm4;
	public Sprite holm5;// Use this for initialization
	void Start () {
		double value = Random.Range (0.0f, 1.0f);
		// Each sprite gets a fifth of the range: 0.45 fails the first two tests and passes the
		// third, so it picks holm3.
		if (value < 0.2f) {
			GetComponent<SpriteRenderer>().sprite = holm1;
		}else			
		if (value < 0.4f) {
			GetComponent<SpriteRenderer>().sprite = holm2;
		}else			
		if (value < 0.6f) {
			GetComponent<SpriteRenderer>().sprite = holm3;
		}else			
		if (value < 0.8f) {
			GetComponent<SpriteRenderer>().sprite = holm4;
		}else{
			GetComponent<SpriteRenderer>().sprite = holm5;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
