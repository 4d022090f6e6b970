/*
 * Plain data holder for one level button's text, unlock state, stars.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour {
    public Text LevelText;
    public int unlocked;
    public int stars;
    public Image star1, star2, star3, special;
}
