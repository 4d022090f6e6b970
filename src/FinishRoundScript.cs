using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Finish panel of a story level. The Controller calls activateSpecial while the panel is still
/// inactive, then shows it, sets scaleBackground and setPraise, and raises takeStar1-3. The panel
/// saves the result, grows its background in and then sets everybodyDissapear. Time.timeScale is 0
/// while it runs, so nothing here waits on Time.deltaTime. Its next, restart and home buttons call
/// Controller.nextLevel, Restart and Home.
/// </summary>
public class FinishRoundScript : MonoBehaviour {
    public GameObject background;
    public Text praise;
    public Image star1, star2, star3, special;
    public Sprite goldStar, specialStar;

    public bool scaleBackground;
    public bool everybodyDissapear;
    public bool takeStar1, takeStar2, takeStar3;
    bool weGetSpecial;
    bool saved;

    void Start() {
        background.transform.localScale = new Vector3(0.01f, 0.01f, 1);
    }

    void Update() {
        if (scaleBackground) {
            if (!saved) {
                saved = true;
                saveResult();
            }
            background.transform.localScale = Vector3.Lerp(background.transform.localScale, new Vector3(1, 1, 1), 0.15f);
            if (Vector3.Distance(background.transform.localScale, new Vector3(1, 1, 1)) < 0.01f) {
                background.transform.localScale = new Vector3(1, 1, 1);
                scaleBackground = false;
                everybodyDissapear = true;
            }
        }
    }

    /// <summary>
    /// Saves under the keys that the menu, the level list and the shop read: the level's stars
    /// (never fewer than before), its special star, and lastLevel, which unlocks the next level.
    /// </summary>
    void saveResult() {
        string level = SceneManager.GetActiveScene().name;
        int stars = takeStar3 ? 3 : takeStar2 ? 2 : takeStar1 ? 1 : 0;
        if (takeStar1) star1.sprite = goldStar;
        if (takeStar2) star2.sprite = goldStar;
        if (takeStar3) star3.sprite = goldStar;
        special.gameObject.SetActive(weGetSpecial);
        if (weGetSpecial) {
            special.sprite = specialStar;
            PlayerPrefs.SetInt("Level" + level + "Special", 1);
        }
        if (stars > PlayerPrefs.GetInt("Level" + level + "Stars")) {
            PlayerPrefs.SetInt("Level" + level + "Stars", stars);
        }
        if (int.Parse(level) + 1 > PlayerPrefs.GetInt("lastLevel")) {
            PlayerPrefs.SetInt("lastLevel", int.Parse(level) + 1);
        }
    }

    public void activateSpecial() {
        weGetSpecial = true;
    }

    public void setPraise(string text) {
        praise.text = text;
    }
}
