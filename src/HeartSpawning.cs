/*
 * Spawns heart prefabs under the hearts object while icon is inactive, counting wait_time down
 * once per frame. When the count drops below zero it moves a random point above the field and
 * spawns a heart there if fewer than 30 objects are tagged Enemy. It then recomputes level from
 * ShootHearts.level_point and draws the next wait from a range that shrinks as level rises. Heart
 * reads this level and writes into rush.
 */
using UnityEngine;
using System.Collections;

public class HeartSpawning : MonoBehaviour {

	public GameObject heart;
	public GameObject icon;
	public GameObject shoot;
	public GameObject hearts;

	public GameObject[] points;

	private int pointsLength;
	private int wait_time;
	private int level;
	private int HEART_MAX=30;
	public int[]	rush=new int[3];

	public int getLevel()
	{
		return level;
	}

	public void setLevel( int _lv )
	{
		// Only the upper bound is clamped; a negative value passes through and gives Heart only
		// category 0.
		if( _lv > 2 )
			_lv = 2;

		level = _lv;
	}

	// Use this for initialization
	public void Start () {

		wait_time = Random.Range( 50,150);
		pointsLength = points.Length;
		
	}
	
	// Update is called once per frame
	public void Update () {

		if( icon.activeSelf )
			return;

		Launch();
		
	}


	private IEnumerable wait(float wait_time){
		yield return new WaitForSeconds(wait_time);
	}	

	private void Launch(){

		wait_time--;

		if(wait_time < 0)
		{
			GameObject[] enemy = GameObject.FindGameObjectsWithTag("Enemy");
			// カウント
			if(enemy.Length < HEART_MAX)
			{
				GameObject point = points[Random.Range(0 ,pointsLength)];
				Vector3 pos = new Vector3( Random.Range(-1.0f,1.0f) ,10f , -4f);


				Quaternion rot = new Quaternion(0,180f,0,1);
				point.transform.position = pos;
				point.transform.rotation = rot;
				
				GameObject o =  (GameObject)Instantiate(heart, point.transform.position, point.transform.rotation);
				o.transform.SetParent( hearts.transform );


			}

			ShootHearts sh = shoot.GetComponent<ShootHearts>();
			// Each 500 level points add one level: 499 gives 0, 500 gives 1, and 1600 gives 3,
			// which is capped to 2.
			level = sh.level_point / 500;
			if( level > 2 )
				level = 2;
	


			if( level == 0 ){
				wait_time = Random.Range( 100,200);
			}else if( level == 1 ){
				wait_time = Random.Range( 10,50);
			}else if( level == 2 ){
				wait_time = Random.Range( 2,20);
			}

		}	
	}
}
