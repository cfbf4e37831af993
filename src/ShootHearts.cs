/*
 * Lets the player grab a heart by touch or mouse, shrink it while held and score it on release. A
 * press raycasts into the scene and keeps the first hit as matchObject. Holding it stops the heart
 * and sets its scale to 0.5. Releasing calls Match, which, for Enemy-tagged objects, adds to
 * level_point, plays effects, shows a message through callMessage and destroys the object.
 * FixedUpdate drains level_point back toward 0, and rushUpdate keeps the best rush count per
 * category in SaveData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShootHearts : MonoBehaviour {

    const int   LEVEL_POINT_MAX = 1500;
    public GameObject explosionEffect;
    public GameObject Message;
    public GameObject spawn;
    public GameObject matchObject;
    public AudioSource voiceSound;
    
    /// <summary>
    /// Holds the last raycast result; both input branches share it.
    /// </summary>
    public RaycastHit hit;
    
    
    
    
    
    
    
    
    public	int		level_point;
    
    bool    input_mouse;
    
    
    void Start () {
        
        
        level_point = 0;
        
        if( !spawn ){
            spawn = GameObject.Find("HeartLancher");
        }
    }
    IEnumerable wait(float wait_time)
    {
        yield return new WaitForSeconds(wait_time);
    }
    
    
    
    void Update () {
        
        // Android reads only the first touch; other platforms use the left mouse button.
        if(Application.platform == RuntimePlatform.Android){
            if (Input.touchCount > 0) {
            
                if (Input.GetTouch(0).phase == TouchPhase.Began) {
                    Vector2 touch_pos = Input.GetTouch(0).position;
                    Ray ray = Camera.main.ScreenPointToRay(touch_pos);
                    if (Physics.Raycast(ray, out hit, 100)) {
                        
                        
                        // A new object is taken only when none is held, so the first grab stays
                        // until release.
                        if( !matchObject ){
                            matchObject = hit.transform.gameObject;
                            
                            Heart _heart = matchObject.GetComponent<Heart>();
                            if( _heart && matchObject ){
                                SaveData.playSe(GetComponent<AudioSource>());
                            }

                        }		
                    }
                }
                // With touch, the shrink is applied only in frames where the finger moves; the
                // mouse branch applies it every frame while the button is held.
                if (Input.GetTouch(0).phase == TouchPhase.Moved) {
                    Heart _heart = matchObject ? matchObject.GetComponent<Heart>() : null;
                    if( _heart ) _heart.stop = true;
                    if( _heart ){
                        Vector3 _move = new Vector3(1,1,1);
                        
                        float _setvalue = 0.5f;
                                                
						_move.x = _setvalue;
						_move.y = _setvalue;
						_move.z = _setvalue;
						
						
						// Wraps scale_count by 360 while the heart is held.
						_heart.scale_count = (int)(_heart.scale_count % 360);
						
                        matchObject.transform.localScale = _move;
                    }
                    
                }
                
                if (Input.GetTouch(0).phase == TouchPhase.Ended) {
                    if( matchObject){
                        //マッチングするオブジェクトが存在したなら
                        Match();
                        matchObject = null;
                    }
                }
                
            }
        }else{
            
            Vector2 _pos2 = (Vector2)Input.mousePosition;
            Ray ray = Camera.main.ScreenPointToRay(_pos2);
            
            
            
            if (Input.GetMouseButtonDown(0)) {
                
                
                
                if (Physics.Raycast(ray, out hit, 100)) {
                    if( !matchObject ){
                        SaveData.playSe(GetComponent<AudioSource>());
                        matchObject = hit.transform.gameObject;
                    }
                    
                }		
                // input_mouse stays true from press to release and drives the hold logic below.
                input_mouse = true;
            }else if (Input.GetMouseButtonUp(0)) {
                input_mouse = false;
                
                if( matchObject){
                    //マッチングするオブジェクトが存在したなら
                    Match();
                    matchObject = null;
                }
            }
            
            
            
            if( input_mouse ){
                if( matchObject ){
                    
                    Heart _heart = matchObject.GetComponent<Heart>();
                    
                    if( _heart ){
                        
                        _heart.stop = true;
                        if( matchObject ){
                            Vector3 _move = new Vector3(1,1,1);
                            
                            float _setvalue = 0.5f;
                                                        
							_move.x = _setvalue;
							_move.y = _setvalue;
							_move.z = _setvalue;
							
                            
                            if( _heart ){
                                _heart.scale_count = (int)(_heart.scale_count % 360);
                            }
                            
                            matchObject.transform.localScale = _move;
                        }
                    }                    
                }
            }
        }
        
    }
    
    
    
    void FixedUpdate()
    {
        
        
        // The decay per fixed step depends on the band: 10 above 1000, 4 above 800, 2 above 500
        // and 1 down to 0. A full 1500 falls to 1000 in 50 steps, then to 800 in 50 more.
        if( level_point > 1000 )
        {
            level_point-=10;
        }else if( level_point > 800 )
        {
            level_point-=4;
        }else if( level_point > 500 )
        {
            level_point-=2;
        }else if( level_point > 300 )
        {
            level_point-=1;
        }
        else if( level_point > 0 )
        {
            level_point--;
        }
        
        
        
        
    }
    
    /// <summary>
    /// Category 0 updates RushC, category 1 updates RushB and any other category updates RushA;
    /// each keeps the highest count seen.
    /// </summary>
    void rushUpdate(int _cat,int _num){
        if(_cat == 0 )
        {
            if(SaveData.RushC < _num)
            {
                SaveData.RushC = _num;
            }
        }
        else if(_cat == 1)
        {
            if(SaveData.RushB < _num)
            {
                SaveData.RushB = _num;
            }
        }
        else
        {
            if(SaveData.RushA < _num)
            {
                SaveData.RushA = _num;
            }
        }
        
        
    }
    
    void callMessage(GameObject matchObject){
        Heart _heart = matchObject.GetComponent<Heart>();
        
        if( !_heart ){
            // Objects without a Heart skip the rush count and the message.
            return;
        }
        
        HeartSpawning _spawn = spawn.GetComponent<HeartSpawning>();
        
        
        // The spawner's rush count for this category goes up by one before the best is recorded.
        _spawn.rush[_heart.category]++;
        
        rushUpdate(_heart.category,_spawn.rush[_heart.category]);
        
        
        // The message ID range depends on the category: 0 to 8 for 2, 0 to 59 for 1 and 0 to 78
        // otherwise. The +1 is needed because integer Random.Range excludes its upper bound.
        int _range= 78;
        if(_heart.category == 2){
            _range = 8;
        }
        else if(_heart.category == 1)_range = 59;
        
        Message.SetActive(true);
        MessageNew _mg = Message.GetComponent<MessageNew>();
        
        _mg.Initialize(_heart.category,Random.Range(0,_range+1));
        
        
    }
    
    
    private void Match () {
        
        // The held object scores on release, if it is tagged Enemy.
        if (matchObject.tag != "Enemy") {
            // Returning here leaves the object in the scene, and the caller still clears
            // matchObject.
            return;
        }
        
        
        // Each catch adds 500, capped at LEVEL_POINT_MAX, so three catches without decay in
        // between reach 1500.
        level_point +=500;
        
        if(level_point > LEVEL_POINT_MAX)level_point = LEVEL_POINT_MAX;
        
        
        GameObject clone = null;

        clone = (GameObject)Instantiate(explosionEffect, matchObject.transform.position, matchObject.transform.rotation);
        //捕獲時
        voiceSound = GameObject.Find ("voice2").GetComponent<AudioSource> ();
        SaveData.playSe (voiceSound);


        GameObject _img = GameObject.Find ("girl_test0616_300_2naosi");
        
        callMessage(matchObject);
        
        if(_img!= null ){
            // A draw of 0 to 99 picks the animation: below 45 plays fun1 (45%), 45 to 94 plays
            // fun2 (50%) and 95 to 99 plays sp1 (5%).
            int _rand = UnityEngine.Random.Range(0,100);
            if(_rand < 45){
                _img.GetComponent<Animation>().CrossFade ("fun1");
            }
            else if(_rand < 95){
                _img.GetComponent<Animation>().CrossFade ("fun2");
            }
            else{
                _img.GetComponent<Animation>().CrossFade ("sp1");
            }
        }
        
        Destroy (matchObject);
        matchObject = null;
        Destroy (clone, 0.8f);

    }
    public void EraseEnemy ()
    {


        GameObject clone = (GameObject)Resources.Load ("exrolision");

        Debug.Log ("EraseEnemy()");
        //配置されている敵を削除
        GameObject[] _enemy = GameObject.FindGameObjectsWithTag ("Enemy");
        
        // Each Enemy-tagged object is replaced by an explosion that lasts two seconds.
        foreach(GameObject _obj in _enemy){
            clone = (GameObject)Instantiate(explosionEffect, _obj.transform.position, Quaternion.identity);
            Destroy (_obj);
            Destroy (clone, 2.0f);
        }
        
    }
}
