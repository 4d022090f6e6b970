/*
 * Gives each copy of this object a randomly chosen tree: Start picks one of ten sprites and
 * assigns it to the object's SpriteRenderer, and nothing changes after that.
 */
using UnityEngine;
using UnityEngine.UI;

public class Creator : MonoBehaviour {
   

	// Use this for initialization
    public Sprite tree1;
    public Sprite tree2;
    public Sprite tree3;
    public Sprite tree4;
    public Sprite tree5;
    public Sprite tree6;
    public Sprite tree7;
    public Sprite tree8;
    public Sprite tree9;
    public Sprite tree10;
	void Start () {
        // One draw in 0..1 is tested against thresholds rising by 0.1, so each sprite covers a
        // tenth of the range. For example, 0.37 fails the first three tests, passes < 0.4 and
        // selects tree4.
        double randomChance = Random.Range(0f, 1f);

        if (randomChance < 0.1)
        {
               GetComponent<SpriteRenderer>().sprite = tree1;
            
        }
        else if (randomChance < 0.2)
        {
          
                GetComponent<SpriteRenderer>().sprite = tree2;
        }
        else if (randomChance < 0.3)
        {
          
                GetComponent<SpriteRenderer>().sprite = tree3;
            
        }
        else if (randomChance < 0.4)
        {
          
                GetComponent<SpriteRenderer>().sprite = tree4;
            
        }
        else if (randomChance < 0.5)
        {
          
                GetComponent<SpriteRenderer>().sprite = tree5;
            
        }
        else if (randomChance < 0.6)
        {
          
                GetComponent<SpriteRenderer>().sprite = tree6;
            
        }
        else if (randomChance < 0.7f)
        {
          
                GetComponent<SpriteRenderer>().sprite = tree7;
            
        }
        else if (randomChance < 0.8)
        {
          
                GetComponent<SpriteRenderer>().sprite = tree8;
            
        }
        else if (randomChance < 0.9f)
        {
          
                GetComponent<SpriteRenderer>().sprite = tree9;
            
        }
        else
        {
          
                GetComponent<SpriteRenderer>().sprite = tree10;
            
        }
        
      

        
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
