/*
 * Spawns five copies of the star prefab in a row below centre, then each frame eases them upward
 * and apart into a wider row. Start must run first, since Update indexes the stars array it fills.
 */
using UnityEngine;

public class CongratulatorScript : MonoBehaviour
{
    public GameObject star;
    private GameObject[] stars;
    private int i;
    private int n;
    private bool stopAnimation;
    // Start is called before the first frame update
    void Start()
    {
        n = 5;
        stopAnimation = false;
        stars = new GameObject[n];
        i = 0;
        while (i < n)
        {
            stars[i] = Instantiate(star);
            stars[i].transform.position = new Vector3((i * 25) - 50, -120, 0);
            i++;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(!stopAnimation)
        {
            i = 0;
            while (i < n && !stopAnimation)
            {
                // Time.time counts from game start and Lerp clamps t at 1, so after eight seconds
                // each star sits exactly at x = (i - 2) * 50, from -100 for i = 0 to 100 for i =
                // 4.
                stars[i].transform.position = Vector3.Lerp(stars[i].transform.position, new Vector3((i - 2) * 50, 0, 0), Time.time / 8f);
                i++;
            }
        }
    }
}
