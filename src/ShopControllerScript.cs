/*
 * Runs the clothing shop scene. Start reads saved progress from PlayerPrefs to label each item
 * button, Update slides the panels and counters on and off screen, and buttonClick buys or equips
 * items and saves the result. Item ids form one range split over three arrays: ids up to 20 map to
 * buttons (index id - 1), 21 to 80 map to starButtons (id - 21) and higher ids map to
 * specialButtons (id - 81). The worn id is stored under the View key. A button's state is held
 * only in its label text, which buttonClick compares with the cached Buy and Equip strings; Escape
 * or the home button starts the slide-out, which ends by loading the Menu scene.
 */
using Facebook.Unity;
using GameAnalyticsSDK;
using Google2u;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using GooglePlayGames;

/// <summary>
/// Must sit on an object with an AudioSource, which Start fetches for every sound; each sound plays
/// only when the Music pref is 1.
/// </summary>
public class ShopControllerScript : MonoBehaviour
{
    /// <summary>
    /// Shared counter reused by the label loops in Start; it carries no meaning between methods.
    /// </summary>
    int i;
    /// <summary>
    /// Money items, indexed by id minus one and parallel to prices; Start reads ViewsCount entries,
    /// so the array must hold at least that many.
    /// </summary>
    public GameObject[] buttons;
    /// <summary>
    /// Star items; Start walks exactly 60 entries, each needing StarCount, Image and Text children
    /// and a GameObject name that parses as its item id.
    /// </summary>
    public GameObject[] starButtons;
    /// <summary>
    /// Special items; Start walks exactly 40 entries with the same child and name layout as
    /// starButtons.
    /// </summary>
    public GameObject[] specialButtons;
    public GameObject panel1, panel2, panel3, homeButton;
    public GameObject moneyTextObj, starTextObj, specialTextObj;
    public GameObject moneyEmb, starEmb, specialEmb;
    /// <summary>
    /// Price labels parallel to buttons; an empty text means the item is not for sale, which the
    /// Royal Outfit check in buttonClick relies on.
    /// </summary>
    public Text[] prices;
    public Text moneyText;

    bool startAnimation;
    /// <summary>
    /// Phase flags polled by Update: Start raises panelUp, panelUp raises uiUp near the end of its
    /// slide, and homeButtonClick clears both and raises uiDown.
    /// </summary>
    bool panelUp, panelDown, uiUp, uiDown;


    public AudioClip buttonClickSound, clothSound, buySound;
    AudioSource audio;

    #region Константы достижений
    const string ach6 = "ACHIEVEMENT_ID_SILK_SUIT";    //Silk Suit
    const string ach7 = "ACHIEVEMENT_ID_ROYAL_OUTFIT";    //Royal Outfit
    const string ach10 = "ACHIEVEMENT_ID_BOSS_STYLE";   //Boss Style
    #endregion
    public Sprite closeSkin;
    void Awake()
    {
        // Loads the localization table in Awake so it is ready before Start calls Localize for the
        // labels.
        Assets.SimpleLocalization.LocalizationManager.Read("Localization");
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Russian:
                Assets.SimpleLocalization.LocalizationManager.Language = "Russian";
                break;
            case SystemLanguage.Ukrainian:
                Assets.SimpleLocalization.LocalizationManager.Language = "Russian";
                break;
            case SystemLanguage.Portuguese:
                Assets.SimpleLocalization.LocalizationManager.Language = "Portuguese";
                break;
            case SystemLanguage.Italian:
                Assets.SimpleLocalization.LocalizationManager.Language = "Italian";
                break;
            case SystemLanguage.Spanish:
                Assets.SimpleLocalization.LocalizationManager.Language = "Spanish";
                break;
            case SystemLanguage.German:
                Assets.SimpleLocalization.LocalizationManager.Language = "German";
                break;
            case SystemLanguage.French:
                Assets.SimpleLocalization.LocalizationManager.Language = "French";
                break;
            default:
                Assets.SimpleLocalization.LocalizationManager.Language = "English";
                break;
        }
        Assets.SimpleLocalization.LocalizationManager.Language = "English";
    }
    void Start()
    {
        audio = GetComponent<AudioSource>();

        GameAnalytics.Initialize(); //инициализация аналитики
        // Activating Play Games makes it Social.Active, the platform GetAchievement reports
        // through.
        PlayGamesPlatform.Activate();
        i = 1;
        // Labels money items from their saved state: Empty shows Buy and the 15000 price, Buyed
        // shows Equip, and any other value hides the button. The 15000 price is also hard-coded in
        // buttonClick's check and deduction, so all three must change together.
        while (i <= PlayerPrefs.GetInt("ViewsCount"))
        {
            if (PlayerPrefs.GetString("View" + i.ToString()) == "Empty")    //проверка наличия одежды
            {
                buttons[i - 1].GetComponentInChildren<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Shop.Buy");
                prices[i - 1].text = 15000.ToString();
            }
            else if (PlayerPrefs.GetString("View" + i.ToString()) == "Buyed")
            {
                buttons[i - 1].GetComponentInChildren<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Shop.Equip");
                prices[i - 1].text = "";
            }
            else
            {
                buttons[i - 1].GetComponentInChildren<Text>().text = "";
                prices[i - 1].text = "";
                buttons[i - 1].SetActive(false);//отключение недоступной одежды 
            }
            i++;
        }
        // Sums stars over LevelsCount levels; with no saved LevelsCount, GetInt returns 0 and the
        // total stays 0.
        int tmpStars = 0;
        for (int j = 1; j <= PlayerPrefs.GetInt("LevelsCount"); j++)
        {
            tmpStars += PlayerPrefs.GetInt("Level" + j.ToString() + "Stars"); //подсчет количества собранных звезд во всех уровнях
        }
        Debug.Log("stars = " + tmpStars);
        i = 0;
        // Locks each star item whose StarCount threshold exceeds the total. For example, threshold
        // 30 with 25 stars gets closeSkin, a transparent background and an empty label, so
        // buttonClick's Equip comparison fails and the click does nothing. Unlocked items show
        // Equip, except the one whose name equals View, which is hidden as already worn.
        while (i < 60)
        {
            if (int.Parse(starButtons[i].transform.Find("StarCount").GetComponent<Text>().text) > tmpStars)
            {
                starButtons[i].transform.Find("Image").GetComponent<Image>().sprite = closeSkin; //подставление картинки закрытой одежды
                starButtons[i].GetComponent<Image>().color = new Color(0, 0, 0, 0);                 //прозрачиваем фон кнопки
                starButtons[i].transform.Find("Text").GetComponent<Text>().text = "";               
            }
            else
            {
                if(int.Parse(starButtons[i].name) == PlayerPrefs.GetInt("View"))    //если предмет одежды уже выбран, 
                {                                                                   //выключаем его на панели в магазине
                    starButtons[i].SetActive(false);
                }
                else
                    starButtons[i].transform.Find("Text").GetComponent<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Shop.Equip");
            }


            i++;
        }
        int specialTmpStars = 0;
        // Counts levels whose Special flag is exactly 1, so each level adds at most one.
        for (int j = 1; j <= PlayerPrefs.GetInt("LevelsCount"); j++)
        {
            if (PlayerPrefs.GetInt("Level" + j.ToString() + "Special") == 1)
            {
                specialTmpStars += 1; //подсчет количества специальных собранных звезд во всех уровнях
            }
        }
        // The counters show the totals used for unlocking, not a spendable balance; nothing in
        // buttonClick deducts stars.
        starTextObj.GetComponent<Text>().text = tmpStars.ToString();
        specialTextObj.GetComponent<Text>().text = specialTmpStars.ToString();

        // Boss Style needs the special star of every level; when LevelsCount is 0 both sides are
        // 0, and it is reported too.
        if (specialTmpStars == PlayerPrefs.GetInt("LevelsCount"))
        {
            GetAchievement(ach10);
        }
        Debug.Log("sp stars = " + specialTmpStars);
        i = 0;
        // Same lock and hide rules as the star loop, measured against the special count, over
        // exactly 40 buttons.
        while (i < 40)
        {
            if (int.Parse(specialButtons[i].transform.Find("StarCount").GetComponent<Text>().text) > specialTmpStars)
            {
                specialButtons[i].transform.Find("Image").GetComponent<Image>().sprite = closeSkin; //подставление картинки закрытой одежды
                specialButtons[i].GetComponent<Image>().color = new Color(0, 0, 0, 0);                 //прозрачиваем фон кнопки
                specialButtons[i].transform.Find("Text").GetComponent<Text>().text = "";
            }
            else
            {
                if (int.Parse(specialButtons[i].name) == PlayerPrefs.GetInt("View"))    //если предмет одежды уже выбран, 
                {                                                                   //выключаем его на панели в магазине
                    specialButtons[i].SetActive(false);
                }
                else
                    specialButtons[i].transform.Find("Text").GetComponent<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Shop.Equip");
            }
            i++;
        }
        // Cached so buttonClick can read a button's state by comparing its label to these strings;
        // they are unset until Start has run.
        buttonBuyText = Assets.SimpleLocalization.LocalizationManager.Localize("Shop.Buy");
        buttonEquipText = Assets.SimpleLocalization.LocalizationManager.Localize("Shop.Equip");

        moneyText.text = PlayerPrefs.GetInt("Money").ToString();    //выводим деньги на сцену

        // Panels and emblems start 2000 units below and the counters and home button off screen,
        // so the Update slides bring them in.
        panel1.transform.localPosition = new Vector3(-390, -2000, 0);
        panel2.transform.localPosition = new Vector3(0, -2000, 0);
        panel3.transform.localPosition = new Vector3(390, -2000, 0);

        startAnimation = true;
        panelUp = true;
        panelDown = false;
        uiUp = false;
        uiDown = false;
        moneyTextObj.transform.localPosition = new Vector3(-292.5f, 827.43f, 0);
        starTextObj.transform.localPosition = new Vector3(56.23f, 827.43f, 0);
        specialTextObj.transform.localPosition = new Vector3(450, 827.43f, 0);
        homeButton.transform.localPosition = new Vector3(-600, -1123.28f, 0);

        moneyEmb.transform.localPosition = new Vector3(-401.9f, -2000f, 0);
        starEmb.transform.localPosition = new Vector3(-10.3f, -2000, 0);
        specialEmb.transform.localPosition = new Vector3(379, -2000f, 0);
    }
    string buttonBuyText, buttonEquipText;
    void Update()
    {
        if (panelUp) //если звучит сигнал поднимания панели
        {
            // Each Lerp covers 8% of the remaining gap per frame. Panel1 going from y -2000 to -30
            // first moves 157.6 units and then less each frame; it only approaches the target,
            // which is why distance thresholds end the phase.
            panel1.transform.localPosition = Vector3.Lerp(panel1.transform.localPosition, new Vector3(-390, -30, 0), 0.08f);
            panel2.transform.localPosition = Vector3.Lerp(panel2.transform.localPosition, new Vector3(0, -30, 0), 0.08f);
            panel3.transform.localPosition = Vector3.Lerp(panel3.transform.localPosition, new Vector3(390, -30, 0), 0.08f);
            moneyEmb.transform.localPosition = Vector3.Lerp(moneyEmb.transform.localPosition, new Vector3(-401.9f, 304.1f, 0), 0.09f);
            starEmb.transform.localPosition = Vector3.Lerp(starEmb.transform.localPosition, new Vector3(-10.3f, 304.1f, 0), 0.09f);
            specialEmb.transform.localPosition = Vector3.Lerp(specialEmb.transform.localPosition, new Vector3(379, 304.1f, 0f), 0.09f);

            if (Vector3.Distance(panel1.transform.localPosition, new Vector3(-390, -30, 0)) < 2)
            {
                panelUp = false;
            }
            // Within 150 units the counters start sliding in while the panels finish, so the two
            // phases overlap.
            if (Vector3.Distance(panel1.transform.localPosition, new Vector3(-390, -30, 0)) < 150)
            {
                uiUp = true;
            }
        }
        if (uiUp) //если звучит сигнал поднимания ui кнопок
        {
            moneyTextObj.transform.localPosition = Vector3.Lerp(moneyTextObj.transform.localPosition, new Vector3(-292.5f, 282.25f, 0), 0.12f);
            starTextObj.transform.localPosition = Vector3.Lerp(starTextObj.transform.localPosition, new Vector3(56.23f, 282.25f, 0), 0.12f);
            specialTextObj.transform.localPosition = Vector3.Lerp(specialTextObj.transform.localPosition, new Vector3(450, 282.25f, 0), 0.12f);
            homeButton.transform.localPosition = Vector3.Lerp(homeButton.transform.localPosition, new Vector3(-600f, -323.28f), 0.12f);
            // Only the home button's distance ends this phase. At the same 0.12 rate it starts 800
            // units away, farther than the counters' 545, so the counters settle first.
            if (Vector3.Distance(homeButton.transform.localPosition, new Vector3(-600f, -323.28f)) < 1)
            {
                uiUp = false;
            }
        }
        if (uiDown) //если звучит сигнал опускания ui кнопок
        {
            moneyTextObj.transform.localPosition = Vector3.Lerp(moneyTextObj.transform.localPosition, new Vector3(-292.5f, 827.43f, 0), 0.07f);
            starTextObj.transform.localPosition = Vector3.Lerp(starTextObj.transform.localPosition, new Vector3(56.23f, 827.43f, 0), 0.07f);
            specialTextObj.transform.localPosition = Vector3.Lerp(specialTextObj.transform.localPosition, new Vector3(450, 827.43f, 0), 0.07f);
            homeButton.transform.localPosition = Vector3.Lerp(homeButton.transform.localPosition, new Vector3(-600f, -1123.28f, 0), 0.07f);

            panel1.transform.localPosition = Vector3.Lerp(panel1.transform.localPosition, new Vector3(-390, -2000, 0), 0.07f);
            panel2.transform.localPosition = Vector3.Lerp(panel2.transform.localPosition, new Vector3(0, -2000, 0), 0.07f);
            panel3.transform.localPosition = Vector3.Lerp(panel3.transform.localPosition, new Vector3(390, -2000, 0), 0.07f);

            moneyEmb.transform.localPosition = Vector3.Lerp(moneyEmb.transform.localPosition, new Vector3(-401.9f, -2000f, 0), 0.09f);
            starEmb.transform.localPosition = Vector3.Lerp(starEmb.transform.localPosition, new Vector3(-10.3f, -2000, 0), 0.09f);
            specialEmb.transform.localPosition = Vector3.Lerp(specialEmb.transform.localPosition, new Vector3(379, -2000f, 0f), 0.09f);
            // Menu loads while the panels are still within 200 units of their off-screen target.
            // From the y of 0 that homeButtonClick snaps them to, 2000 × 0.93^n drops under 200
            // after 32 frames.
            if (Vector3.Distance(panel1.transform.localPosition, new Vector3(-390, -2000, 0)) < 200)
            {
                SceneManager.LoadScene("Menu");
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape takes the same exit path as the home button.
            homeButtonClick();
        }
    }

    /// <summary>
    /// Dispatches on the id parsed from the clicked button's name: up to ViewsCount is a money
    /// item, up to 80 is a star item, and anything higher is a special item. A name that is not a
    /// number makes int.Parse throw. Only money items have a buy step; star and special items can
    /// only be equipped once Start has unlocked them.
    /// </summary>
    public void buttonClick(Button button) //если нажимаем на одну из кнопок
    {
        int value = int.Parse(button.gameObject.name); //переопределяем значение
        Debug.Log(value); //значение кнопки, т.е. её порядковый номер, с учетом одежды на деньги, за звезды и специальные звезды

        if (value <= PlayerPrefs.GetInt("ViewsCount")) //если это одежда на деньги
        {
            Debug.Log("Покупаем за деньги");
            // Buys only when the label reads Buy and at least 15000 money is saved; otherwise the
            // purchase is skipped without feedback.
            if (button.GetComponentInChildren<Text>().text == buttonBuyText && PlayerPrefs.GetInt("Money") >= 15000)
            {//если можем купить (достаточно денет) и нет галочки купленности, то покупаем одежду
                Debug.Log("Покупаем за " + 15000.ToString() + " предмет #" + value.ToString());
                PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - 15000);
                moneyText.text = PlayerPrefs.GetInt("Money").ToString();
                // Saving Buyed makes Start label this item Equip on later visits.
                PlayerPrefs.SetString("View" + value.ToString(), "Buyed");
                buttons[value - 1].GetComponentInChildren<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Shop.Equip");
                prices[value - 1].text = "";
                if (PlayerPrefs.GetInt("Music") == 1) //включается звук покупки
                {
                    audio.PlayOneShot(buySound, 0.5f);
                }
                GameAnalytics.NewDesignEvent("clothes:buy:" + value.ToString());     //аналитика: статистика по купленным одеждам
                GetAchievement(ach6);           //ach6 = Silk Suit

                // Royal Outfit needs every one of the first ViewsCount price labels to be empty.
                // Items hidden in Start for an unknown state also have empty prices, so they count
                // as owned here.
                bool royal = true;
                for(int j = 0;j<PlayerPrefs.GetInt("ViewsCount"); j++)
                {
                    if (prices[j].text != "")
                        royal = false;
                }
                if (royal)                      //если другой не осталось, то ach7 = Royal Outfit
                {
                    GetAchievement(ach7);
                }
                                
            }
            // When the clicked button is buttons[value - 1], the purchase above has just set its
            // label to Equip, so the same click also equips the new item.
            if (button.GetComponentInChildren<Text>().text == buttonEquipText)
            {//если Equip, то изменить одежду, включить старую кнопку и выключить новую
                Debug.Log("Equip");
                // Shows the previously worn item's button again in whichever array its id falls.
                // For example, View 25 reactivates starButtons[4] and View 85 reactivates
                // specialButtons[4].
                if (PlayerPrefs.GetInt("View") <= 20)
                {
                    buttons[PlayerPrefs.GetInt("View") - 1].GetComponentInChildren<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Shop.Equip");
                    buttons[PlayerPrefs.GetInt("View") - 1].SetActive(true);
                }
                else if (PlayerPrefs.GetInt("View") <= 80)
                {
                    starButtons[PlayerPrefs.GetInt("View") - 21].transform.Find("Text").GetComponent<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Shop.Equip");
                    starButtons[PlayerPrefs.GetInt("View") - 21].SetActive(true);
                }
                else
                {
                    specialButtons[PlayerPrefs.GetInt("View") - 81].transform.Find("Text").GetComponent<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Shop.Equip");
                    specialButtons[PlayerPrefs.GetInt("View") - 81].SetActive(true);
                }
                // Order matters: the old View must be used above before it is overwritten here,
                // and the new item's button is then hidden as Start does for the worn item.
                PlayerPrefs.SetInt("View", value);
                buttons[PlayerPrefs.GetInt("View") - 1].GetComponentInChildren<Text>().text = "";
                buttons[PlayerPrefs.GetInt("View") - 1].SetActive(false);
                if (PlayerPrefs.GetInt("Music") == 1)
                {
                    audio.PlayOneShot(clothSound, 0.5f);
                }
                GameAnalytics.NewDesignEvent("clothes:take:" + value.ToString());
            }
        }
        else if (value <= 80) //если это одежда на звезды
        {
            Debug.Log("Покупаем за звезды");
            // Star items have no buy step; a locked one has an empty label and never matches.
            if (button.GetComponentInChildren<Text>().text == buttonEquipText)//если Equip, то изменить одежду, включить старую кнопку и выключить новую
            {
                Debug.Log("Equip");
                if (PlayerPrefs.GetInt("View") <= 20) //если текущая одежда была с денег, то включаем старую кнопку
                {
                    buttons[PlayerPrefs.GetInt("View") - 1].GetComponentInChildren<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Shop.Equip");
                    buttons[PlayerPrefs.GetInt("View") - 1].SetActive(true);
                }
                else if (PlayerPrefs.GetInt("View") <= 80) // если текущая одежда была со звезд
                {
                    starButtons[PlayerPrefs.GetInt("View") - 21].transform.Find("Text").GetComponent<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Shop.Equip");
                    starButtons[PlayerPrefs.GetInt("View") - 21].SetActive(true);
                }
                else
                {
                    specialButtons[PlayerPrefs.GetInt("View") - 81].transform.Find("Text").GetComponent<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Shop.Equip");
                    specialButtons[PlayerPrefs.GetInt("View") - 81].SetActive(true);
                }
                PlayerPrefs.SetInt("View", value);
                // The new View lies in 21 to 80 here, so View - 21 indexes starButtons; for
                // example, 21 gives index 0.
                starButtons[PlayerPrefs.GetInt("View") - 21].GetComponentInChildren<Text>().text = "";
                starButtons[PlayerPrefs.GetInt("View") - 21].SetActive(false);
                if (PlayerPrefs.GetInt("Music") == 1)
                {
                    audio.PlayOneShot(clothSound, 0.5f);
                }
                GameAnalytics.NewDesignEvent("clothes:take:" + value.ToString());
            }
        }
        else //если это одежда на специальные звезды
        {
            Debug.Log("Покупаем за специальные звезды");
            if (button.GetComponentInChildren<Text>().text == buttonEquipText)
            {//если Equip, то изменить одежду, включить старую кнопку и выключить новую
                Debug.Log("Equip");
                if (PlayerPrefs.GetInt("View") <= 20)
                {
                    buttons[PlayerPrefs.GetInt("View") - 1].GetComponentInChildren<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Shop.Equip");
                    buttons[PlayerPrefs.GetInt("View") - 1].SetActive(true);
                }
                else if (PlayerPrefs.GetInt("View") <= 80)
                {
                    starButtons[PlayerPrefs.GetInt("View") - 21].transform.Find("Text").GetComponent<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Shop.Equip");
                    starButtons[PlayerPrefs.GetInt("View") - 21].SetActive(true);
                }
                else
                {
                    specialButtons[PlayerPrefs.GetInt("View") - 81].transform.Find("Text").GetComponent<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Shop.Equip");
                    specialButtons[PlayerPrefs.GetInt("View") - 81].SetActive(true);
                }
                PlayerPrefs.SetInt("View", value);
                // A View above 80 maps to specialButtons[View - 81]; for example, 120 gives index
                // 39, the last of the 40 that Start walks.
                specialButtons[PlayerPrefs.GetInt("View") - 81].GetComponentInChildren<Text>().text = "";
                specialButtons[PlayerPrefs.GetInt("View") - 81].SetActive(false);
                if (PlayerPrefs.GetInt("Music") == 1)
                {
                    audio.PlayOneShot(clothSound, 0.5f);
                }
                GameAnalytics.NewDesignEvent("clothes:take:" + value.ToString());
            }
        }
    }

    /// <summary>
    /// Starts the exit animation. The slide-in stops, and positions are snapped to on-screen values
    /// first, so the downward Lerp always begins from a known place.
    /// </summary>
    public void homeButtonClick() // нажатие на кнопку дома, запуск анимации
    {
        uiDown = true;
        panelDown = true;
        panelUp = false;
        uiUp = false;

        panel1.transform.localPosition = new Vector3(-390, 0, 0);
        panel2.transform.localPosition = new Vector3(0, 0, 0);
        panel3.transform.localPosition = new Vector3(390, 0, 0);

        moneyTextObj.transform.localPosition = new Vector3(-292.5f, 327.43f, 0);
        starTextObj.transform.localPosition =  new Vector3(56.23f, 327.43f, 0);
        specialTextObj.transform.localPosition =  new Vector3(450, 327.43f, 0);
        homeButton.transform.localPosition = new Vector3(-700f, -323.28f);

        if (PlayerPrefs.GetInt("Music") == 1) //включается звук посещения меню
        {
            audio.PlayOneShot(buttonClickSound, 0.5f);
        }
    }

    /// <summary>
    /// Reports 100 percent progress, which unlocks the achievement on Social.Active; the callback
    /// discards the success flag, so a failed report goes unnoticed.
    /// </summary>
    private void GetAchievement(string id) => Social.ReportProgress(id, 100f, (bool success) => { });
}
