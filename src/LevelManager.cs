using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds the level-select buttons and unlocks them from saved progress. It slides a panel and the
/// home button in, then slides them out before loading the chosen scene.
/// </summary>
public class LevelManager : MonoBehaviour {

	[System.Serializable]
	public class Level{
		public string LevelText;
		/// <summary>
		/// 1 means unlocked. It is written to PlayerPrefs as "Level&lt;text&gt;".
		/// </summary>
		public int UnLocked;
		public bool IsInteractable;
	}

	public List<Level> LevelList;//лист для добавления в инспекторе
	public GameObject levelButton;
	public Transform Spacer;//спейсер , куда надо класть кнопки

	public Sprite goldStar;
	public Sprite specialStar;

	private byte colorChange;//переменная параметра смены цвета последней созданной кнопки уровня

	//на современных дисплеях отлично заметно, что меню немного долго грузится. что бы сделать красиво,
	//как на телефонах, то добавляем в картинку панели (картинка панели сделана так, что при первом запуске не видно
	//что она прям чувствительная, а при первом запуске на ней ничего нет)

	private bool startAnimation;//надо начать показ анимации (идет долгая загрузка меню)
	/// <summary>
	/// Flags for the slide-in and slide-out. Update moves each piece a fraction of the remaining
	/// distance every frame while its flag is set.
	/// </summary>
	private bool panelUp;//поднять панель
	private bool panelDown;//опустить панель
	private bool uiUp;//поднять UI
	private bool uiDown;//опустить UI

	public GameObject panel;//panel картинка панели для плавного запуска
	public GameObject homeButton;//кноп меню


	private string loadingName;//какую сценку будем загружать (может быть при нажатии Меню или на КНопку уровня)

	//музыка
	public AudioClip buttonClickSound;//звук нажатия кнопки
	/// <summary>
	/// Taken from this GameObject in Start, so an AudioSource must be attached.
	/// </summary>
	AudioSource audio;

	// Use this for initialization
	void Start () {
		FillList ();//заполняем все внутренности LevelList

		colorChange = 0;//обнуляем параметр цвета создаваемой кнопки
		audio = GetComponent<AudioSource> ();

		//левая панель
		panel.transform.localPosition = new Vector3 (5,  -2000,  0);
		panelUp = true;
		panelDown = false;

		//кнопка на панели
		uiUp = false;
		uiDown = false;
		homeButton.transform.localPosition = new Vector3(-600 , -1123.28f ,  0);
	}
	
	// Update is called once per frame
	void Update () {
		if (panelUp) {
			// Moves 8% of the remaining gap per frame. It stops within 2 units, and the button
			// starts rising once the gap is under 150.
			panel.transform.localPosition = Vector3.Lerp (panel.transform.localPosition, new Vector3 (5, 35, 0), 0.08f);
			if (Vector3.Distance(panel.transform.localPosition , new Vector3 (5, 35, 0))<2) {panelUp = false;}//уже поднялись
			if (Vector3.Distance(panel.transform.localPosition , new Vector3 (5, 35, 0))<150) {uiUp = true;}//пора уже поднимать UI
		}
		if (uiUp) {
			homeButton.transform.localPosition = Vector3.Lerp (homeButton.transform.localPosition, new Vector3(-600 , -323.28f), 0.12f);
			if (Vector3.Distance(homeButton.transform.localPosition , new Vector3(-600 , -323.28f))<2) {uiUp = false;}//уже поднялись
		}
		if (uiDown) {
			homeButton.transform.localPosition = Vector3.Lerp (homeButton.transform.localPosition, new Vector3(-600, -1123.28f,  0), 0.05f);
			panel.transform.localPosition = Vector3.Lerp (panel.transform.localPosition, new Vector3 (5,  -4000,  0), 0.05f);
			// The scene loads when the panel is within 200 of its target. That target is far below
			// the screen, so the load happens before the slide visibly ends.
			if (Vector3.Distance (panel.transform.localPosition , new Vector3 (5, -4000,  0))<200) {
				// Load is called every frame until the scene changes, because uiDown stays set.
				SceneManager.LoadScene(loadingName);}
		}
		//обработка аппаратной кнопки назад на андроиде
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			homeButtonClick();
		}
	}

	void FillList(){//заполняем лист с классами и показываем их в горизонталоьной прокрутке

		foreach (Level levelItem in LevelList) {//проходим по всем ссылкам в инспекторе на наши уровни
			Debug.Log ("Создаем элемент");
			// LevelText must be the level number as digits. It forms the PlayerPrefs keys, and
			// int.Parse below fails on anything else.
			GameObject newButton = Instantiate(levelButton);//делаем копию нашей кнопки, которую внизу настраиваем
			newButton.transform.SetParent (Spacer , false);//класть в спейсер

			//теперь настраваем внутренности кнопки уровня, что бы она была как надо
			LevelButton button = newButton.GetComponent<LevelButton>();//запоминаем указатель на скрипт, который непосредственно управляет кнопкой
			button.LevelText.text = levelItem.LevelText;//пишем число - номер уровня под кнопкой

			//сначала запоминаем какие у нас звездочки на кнопке
			button.stars = PlayerPrefs.GetInt("Level" + button.LevelText.text + "Stars");
			//потом записываем их на кнопку
			switch (button.stars)
			{
			//желтую звезду или 2
			case 1: button.star1.sprite = goldStar; button.star1.color = new Color32(255 , 255 , 255 , 255); break;
			// Any saved star count other than 1 to 3 leaves the default star sprites.
			case 2: button.star1.sprite = goldStar; button.star2.sprite = goldStar; button.star1.color = new Color32(255 , 255 , 255 , 255); button.star2.color = new Color32(255 , 255 , 255 , 255);  break;
			case 3: button.star1.sprite = goldStar; button.star2.sprite = goldStar; button.star3.sprite = goldStar; button.star1.color = new Color32(255 , 255 , 255 , 255); button.star2.color = new Color32(255 , 255 , 255 , 255);  button.star3.color = new Color32(255 , 255 , 255 , 255);   break;
			}
			//показываем особую звезду, если она взята в этом уровне
			if (PlayerPrefs.GetInt("Level" + button.LevelText.text + "Special") == 1){
				button.special.sprite = specialStar;
			}

			//определяем доступность уровня
			if (int.Parse(button.LevelText.text) <= PlayerPrefs.GetInt("lastLevel")) {
				// A level is unlocked when its number is at or below the saved "lastLevel". With
				// nothing saved that value is 0, so no numbered level above 0 opens.
				levelItem.UnLocked = 1;//разблокируем
				levelItem.IsInteractable = true;
			}

			button.unlocked = levelItem.UnLocked;
			button.GetComponent<Button> ().interactable = levelItem.IsInteractable;//делаем кнопку активной (разблокированной)
			// The lambda captures this iteration's button, so each click loads its own level's
			// name.
			button.GetComponent<Button> ().onClick.AddListener (() => {
				LoadLevel(button.LevelText.text);
			});
		}
		SaveAll ();//запоминаем состояние всех уровней
	}

	void SaveAll(){//запоминаем все уровни в плейерпрефсах
		// Saves every object tagged LevelButton, including ones not made by this list.
		foreach (GameObject buttonObject in GameObject.FindGameObjectsWithTag ("LevelButton")) {
			LevelButton button = buttonObject.GetComponent<LevelButton>();
			PlayerPrefs.SetInt("Level" + button.LevelText.text, button.unlocked);
		}
	}


	void LoadLevel(string value){//показываем окошко в соответствии с номером, который мы нажали,  запускаем музыку
		if (PlayerPrefs.GetInt ("Music") == 1) {audio.PlayOneShot (buttonClickSound, 0.5f); }
		uiDown = true;
		panelDown = true;
		loadingName = value;
		// Snapping the panel up and pushing the button out to -700 gives the two pieces different
		// distances, so the button trails slightly on the way out.
		panel.transform.localPosition = new Vector3 (5,  35,  0);
		homeButton.transform.localPosition = new Vector3(-700 , -323.28f);//двигаем за край (для того, что бы был небольшой delay по положению обратно эти двух кнопок)
	}

	/// <summary>
	/// Also triggered by the Escape key, which is the Android back button, via Update.
	/// </summary>
	public void homeButtonClick(){
		uiDown = true; panelDown = true;
		loadingName = "Menu";
		panel.transform.localPosition = new Vector3 (5,  35,  0);
		homeButton.transform.localPosition = new Vector3(-700 , -323.28f);//двигаем за край (для того, что бы был небольшой delay по положению обратно эти двух кнопок)
		//воспроизводим звук при нажатии кнопки
		if (PlayerPrefs.GetInt ("Music") == 1) {audio.PlayOneShot (buttonClickSound, 0.5f); }
	}
}
