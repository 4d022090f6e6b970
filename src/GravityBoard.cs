using System.Collections.Generic;
using UnityEngine;
using System.Linq;//для ElementAt

/// <summary>
/// A zone that changes the player's gravity while the player is inside it, and animates spinning
/// supports and dust. Horizontal or Vertical picks which axis the bounds cover. The Only* flags
/// choose the side the player must be on and the drift direction of the dust. left/right/top/bottom
/// choose which direction is pushed.
/// </summary>
public class GravityBoard : MonoBehaviour {

	public bool Horizontal;//указать что гравитация горизонтальная или вертикальная
	public bool Vertical;//указать что гравитация горизонтальная или вертикальная

	public bool left; //если указать такую гравитацию, то левой рукой крюк нельзя будет кинуть
	public bool right; //если указать такую гравитацию, то правой рукой крюк нельзя будет кинуть
	public bool top; //если указать такую гравитацию, то верхней рукой крюк нельзя будет кинуть
	public bool bottom; //если указать такую гравитацию, то нижней рукой крюк нельзя будет кинуть
	public bool OnlyLeft;
	public bool OnlyRight;
	public bool OnlyTop;
	public bool OnlyBottom;
	public float Force;

	private GameObject player;//указатель на игрока
	/// <summary>
	/// lowBound and highBound are the low and high edges of the zone on the chosen axis, x for
	/// Horizontal and y for Vertical.
	/// </summary>
	private float lowBound;//левая граница тригера
    private float highBound;//правая границ тригера

	private float angleZ;//переменная угла для вращения опор
	/// <summary>
	/// Ensures gravity is pushed once on entry and undone once on exit. Without it the force would
	/// stack on every frame spent inside.
	/// </summary>
	private bool setGravity;//если была уменьшена гравитация, то будет true 
	private bool timeToRemoveObject; //настала ли для этого объекта пора умереть

	public GameObject prop;//опоры без хлопьев
	public GameObject sled ;//след от вращения опор
	public Sprite[] pyls = new Sprite [3];//метеоры
	public GameObject pyl;//пыль от вращения опор

	private List<GameObject> goList;//список расходников


	// Use this for initialization
	void Start () {
		//запоминаем значения переменных
		goList = new List<GameObject> ();
		// Requires exactly one object tagged Player that carries ThrowTheHook. Otherwise the
		// gravity calls in Update fail.
		player = GameObject.FindGameObjectWithTag ("Player");
	
		setGravity = false;
		angleZ = 0;

		//если у нас что-то горизонтальное
		if (Horizontal)
		{//то по оси x надо узнать: 
			//левую границу 
			lowBound = transform.position.x - GetComponent<Renderer>().bounds.size.x / 2;
			//правую границу 
			highBound = transform.position.x + GetComponent<Renderer>().bounds.size.x / 2;
		}
		if (Vertical){
			// Example: a zone at y = 10 with rendered height 4 gives bounds [8, 12].
			lowBound = transform.position.y - GetComponent<Renderer>().bounds.size.y / 2;
			highBound = transform.position.y + GetComponent<Renderer>().bounds.size.y / 2;
		}
		//задаем углы и координаты для тросиков (разные для каждой стороны)
		if (OnlyLeft) {
			// The trail sits 8.13 local units off centre on the side named by the flag and is
			// turned to face along that side. Each of the four flags uses its own offset and
			// angle.
			sled.transform.localPosition = new Vector3 (0, 8.13f, 0);
			sled.transform.localRotation = Quaternion.Euler (0, 0, 270);
		}
		if (OnlyRight) {
			sled.transform.localPosition = new Vector3 (0, -8.13f, 0);
			sled.transform.localRotation = Quaternion.Euler (0, 0, 90);
		}
		if (OnlyTop){
			sled.transform.localPosition = new Vector3(8.13f, 0, 0);
			sled.transform.localRotation = Quaternion.Euler (0, 0, 180);
		}
		if (OnlyBottom) {
			sled.transform.localPosition =new Vector3(-8.13f,0,0);
			sled.transform.localRotation = Quaternion.Euler (0, 0, 0);
		}

		timeToRemoveObject = false;//пока что ложь


	}
	
	// Update is called once per frame
	void Update () {
		//angleZ увеличиваем для вращения опор перед квадратом
		angleZ += Force;
		//если угол вращения опор слишком велик, то его надо обнулить
		if (angleZ >= 359f) {
			// The angle goes back to 0 on reaching 359. With Force = 2 that is about 180 frames
			// per turn, and each turn spawns one dust sprite.
			angleZ = 0;
			//если выпала вероятность
			if (Random.Range(0,1) == 0) {
				//создаем новый спрайт пыли
				//случайное размещение пыли по холсту
				GameObject dust = Object.Instantiate (pyl);
				// Dust is parented to the board, so the ±40 limits below are in the board's local
				// units.
				dust.transform.SetParent(transform);
				dust.transform.localPosition = new Vector3 (Random.Range(-0.8f, 0.8f),Random.Range(-0.8f, 0.8f),0);
				dust.transform.localScale = new Vector3 (2,2,2);
				goList.Add (dust);
			}
		}
		//вращаем опоры
		prop.transform.rotation = Quaternion.Euler(0,0,angleZ);
		//вращаем след от их вращения и делаем его прозрачнее
		sled.GetComponent<SpriteRenderer>().color = new Color(sled.GetComponent<SpriteRenderer>().color.r, 
		                                                      sled.GetComponent<SpriteRenderer>().color.g, 
		                                                      sled.GetComponent<SpriteRenderer>().color.b, 
		                                                      1-Random.Range(0, 0.3f));



		//проверяем вышел ли тросик за пределы сцены
		if (timeToRemoveObject) {
			// Only the oldest dust is removed, one per frame. The oldest has drifted furthest, so
			// it is the first past the limit.
			Destroy(goList.ElementAt(0));//ElementAt = игнорим эту ошибку
			goList.RemoveAt(0);
			timeToRemoveObject = false;
		}

		//запускается цикл синхронного изменения координат опор и их пыли
		foreach(GameObject item in goList){
			//передвигаем пыль от опор
			if (OnlyLeft) {
				// Dust drifts Force/30 per frame. With Force = 3 that is 0.1 per frame, so it
				// covers the 40 units in about 400 frames.
				item.transform.localPosition = new Vector3(item.transform.localPosition.x,item.transform.localPosition.y + Force/30,item.transform.localPosition.z);
				if (item.transform.localPosition.y > 40) {
					timeToRemoveObject = true;
				}
			}
			if (OnlyRight) {
				item.transform.localPosition = new Vector3(item.transform.localPosition.x,item.transform.localPosition.y - Force/30,item.transform.localPosition.z);
				if (item.transform.localPosition.y < -40) {
					timeToRemoveObject = true;
				}
			}
			if (OnlyTop) {
				item.transform.localPosition = new Vector3(item.transform.localPosition.x + Force/30,item.transform.localPosition.y,item.transform.localPosition.z);
				if (item.transform.localPosition.x > 40) {
					timeToRemoveObject = true;
				}
			}
			if (OnlyBottom) {
				item.transform.localPosition = new Vector3(item.transform.localPosition.x - Force/30,item.transform.localPosition.y,item.transform.localPosition.z);
				if (item.transform.localPosition.x < -40) {
					timeToRemoveObject = true;
				}
			}
		}


		//обновим границы гравитации (они могли сдвинуться)
		//если у нас по горизонтали
		if (Horizontal)
		{//то по оси x надо узнать: 
			//левую границу 
			lowBound = transform.position.x - GetComponent<Renderer>().bounds.size.x / 2;
			//правую границу 
			highBound = transform.position.x + GetComponent<Renderer>().bounds.size.x / 2;
		}

		//если у нас по горизонтали
		if (Horizontal)
		{
			//то проверяем попадает ли игрок в границы по оси x
			Debug.Log ("Horizontal pl.x " + player.transform.position.x + " in [ "+lowBound+", "+ highBound+"]");
			// Edges count as inside, because both comparisons are inclusive.
			if ((player.transform.position.x >= lowBound) && (player.transform.position.x <= highBound))
			{
				Debug.Log ("player.transform.position.x >= lowBound) && (player.transform.position.x <= highBound");
				//в этот момент гравитация будет меняться 
				if((OnlyTop && player.transform.position.y > transform.position.y) 
				   || (OnlyBottom && player.transform.position.y < transform.position.y) 
				   || (OnlyTop && OnlyBottom))
				{
					Debug.Log ("(OnlyTop && player.transform.position.y > transform.position.y) || (OnlyBottom && player.transform.position.y < transform.position.y) || (OnlyTop && OnlyBottom)");
					//то меняем тут гравитацию
					if (!setGravity)
					{
						// When more than one direction flag is set, every matching push is applied
						// in the same frame.
						if (left) {player.GetComponent<ThrowTheHook> ().setGravity(-1 * Force,0); setGravity = true;}
						if (right) {player.GetComponent<ThrowTheHook> ().setGravity(1 * Force,0); setGravity = true;}
						if (top) {player.GetComponent<ThrowTheHook> ().setGravity(0,1 * Force); setGravity = true;}
						if (bottom) {player.GetComponent<ThrowTheHook> ().setGravity(0,-1 * Force); setGravity = true;}
					}

				}
			}
			else 
				if (setGravity)
			    {  //если игрок уже зашел в границы и мы меняли его гравитацию , но он с них вышел , то обнуляем
					//то меняем тут гравитацию
					if (left)
				 	{ setGravity = false; player.GetComponent<ThrowTheHook> ().setGravity(1 * Force,0);}
					// Exit applies the opposite push of the entry. That restores the player's
					// gravity only if setGravity adds to it rather than replacing it.
					if (right)
					{ setGravity = false; player.GetComponent<ThrowTheHook> ().setGravity(-1 * Force,0);}
					if (top) 
					{ setGravity = false; player.GetComponent<ThrowTheHook> ().setGravity(0,-1 * Force);}
					if (bottom) 
					{ setGravity = false; player.GetComponent<ThrowTheHook> ().setGravity(0,1 * Force); }
				}
		}
		else//иначе по вертикали
		{
			// In the vertical case the y position is tested against the same lowBound and highBound
			// fields, which were set from the y extent in Start.
			if ((player.transform.position.y >= lowBound) && (player.transform.position.y <= highBound))
			{
				if (((OnlyRight && player.transform.position.x > transform.position.x) || (OnlyLeft && player.transform.position.x < transform.position.x) 
				     || (OnlyRight && OnlyLeft)) && !setGravity){
					
					//то меняем тут гравитацию
					if (left) {player.GetComponent<ThrowTheHook> ().setGravity(-1 * Force,0); setGravity = true;}
					if (right) {player.GetComponent<ThrowTheHook> ().setGravity(1 * Force,0); setGravity = true;}
					if (top) {player.GetComponent<ThrowTheHook> ().setGravity(0,1 * Force); setGravity = true;}
					if (bottom) {player.GetComponent<ThrowTheHook> ().setGravity(0,-1 * Force); setGravity = true;}

				}
			}
			else 
				if (setGravity)
				{
					//то меняем тут гравитацию
					if (left)
					{ setGravity = false; player.GetComponent<ThrowTheHook> ().setGravity(1 * Force,0);}
					if (right)
					{ setGravity = false; player.GetComponent<ThrowTheHook> ().setGravity(-1 * Force,0);}
					if (top) 
					{ setGravity = false; player.GetComponent<ThrowTheHook> ().setGravity(0,-1 * Force);}
					if (bottom) 
					{ setGravity = false; player.GetComponent<ThrowTheHook> ().setGravity(0,1 * Force);}
				}
		}




	}
}
