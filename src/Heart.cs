/*
 * Moves one heart each frame and destroys it after 300 frames. At Start it reads the level from
 * the spawner's HeartSpawning and rolls a category. Most hearts get 0; categories 1 and 2 swap the
 * texture and set both the path shape and the speed. On removal the heart clears the spawner's
 * rush entry for its category.
 */
using UnityEngine;

public class Heart : MonoBehaviour {

	// Use this for initialization

	/*
	 * 0 normal
	 * 1 red
	 * 2 pink
	 */
	int count;
	public GameObject icon;
	public GameObject spawn;
	public Texture texA;
	public Texture texB;
	public int category;
	public bool stop;
	public int scale_count;

	void Start () {

		int _percent=10;

		stop = false;
		scale_count=0;

		count=0;
		category=0;
		if( !spawn )
			spawn=GameObject.Find("HeartLancher");

		HeartSpawning hs = spawn.GetComponent<HeartSpawning>();


		switch( hs.getLevel() )
		{
		case 0:
			// At level 0 only category 1 can occur, with 10 in 10000 odds, or 0.1%.
			if(Random.Range(0 , 10000) < _percent )
				category=1;
			break;
		case 1:
			// At level 1 the later roll wins, so a 10% roll for category 1 overrides an earlier
			// 0.1% roll for 2.
			if(Random.Range(0 , 10000) < _percent )
				category=2;
			if(Random.Range(0 , 100) < _percent )
				category=1;
			break;
		case 2:
			// At level 2 both rolls are 10% and the second overrides the first, so category 2
			// comes out 10% of the time and category 1 about 9%.
			if(Random.Range(0 , 100) < _percent )
				category=1;
			if(Random.Range(0 , 100) < _percent )
				category=2;
			break;
		}

		if( category == 1 ){
			GetComponent<Renderer>().material.mainTexture = texB;
		}else if( category == 2 ){
			GetComponent<Renderer>().material.mainTexture = texA;
		}

	}
	
	// Update is called once per frame
	void Update () {

		if( stop )
			return;

		Transform cache = transform;
		float _s;
		switch( category ){
		case 0 :

			// count / 3 is integer division, so the sine input only steps once every three frames.
			_s = Mathf.Sin ((float)(count / 3)) + 1.0f;
			cache.position += new Vector3( Mathf.Sin ((float)(count / 5))/15f + Random.Range(-0.03f,0.03f) ,0.0f , _s / 30.0f);
			break;
		case 1 :
			cache.position += new Vector3( Mathf.Sin ((float)(count / 3))/10f ,0.0f , 0.15f + Random.Range(0.01f,0.03f));
			break;
		case 2 :
			cache.position += new Vector3( Mathf.Sin ((float)(count / 3))/(10f - Random.Range (1.0f,9.0f ))
			                              ,0.0f , 0.05f + Random.Range(0.01f,0.09f));
			break;
		default :
			break;
		}

		count++ ;

		// A heart lives 301 Update calls. Setting stop freezes it and also halts this countdown.
		if( count > 300 )
		{
			HeartSpawning hs = spawn.GetComponent<HeartSpawning>();
			hs.rush[category]=0;

			Destroy( gameObject );
		}
	}

}
