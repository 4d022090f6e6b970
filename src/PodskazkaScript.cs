/*
 * Fades a sprite in toward a target alpha that grows with the stored TryCounter. It fades the
 * sprite out once PodskazkaOff is set to a nonzero value.
 */
using UnityEngine;

public class PodskazkaScript : MonoBehaviour {

    float alpha;
    float setAlpha;

	// Use this for initialization
	void Start () {
        PlayerPrefs.SetInt("PodskazkaOff", 0);
        setAlpha = 0;

        // Target alpha is TryCounter times 0.05; 10 tries gives 0.5.
        alpha = PlayerPrefs.GetInt("TryCounter") * 0.05f;
        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);

    }
	
	// Update is called once per frame
	void Update () {
        if (PlayerPrefs.GetInt("PodskazkaOff") == 0)
        {
            if (setAlpha < alpha)
            {
                // Fading in takes about 100 frames, and fading out takes about 10.
                setAlpha += alpha / 100;
            }
        }
        else
        {
           if (setAlpha > 0)
            {
                setAlpha -= alpha / 10;
            }
        }

        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, setAlpha);
    }
}
