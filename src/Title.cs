/*
 * Runs the title screen. Start initializes the game, then sends one of two HTTP requests: a login
 * request that returns a new UID, or an update request that sends hearts, login count, award text
 * and name and gets back ranking and bonus fields. OnGUI draws a name field that writes
 * SaveData.Name on every call. While bonus_count is above zero, it also draws a bonus box that
 * slides in and out; FixedUpdate counts bonus_count down. TitleMenu fits a GUITexture to the
 * screen, starts the BGM and scrolls two named objects upward, wrapping them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Text;

public class Title : BaseBehaviour
{
    public GameObject MessageText;
    public TextAsset awardData;

    //接続に使用するGUIButton用スキン
    public GUISkin custom;
    public GUISkin bonus_skin;

    /// <summary>
    /// Fixed steps left for the bonus box; bonus_count_max holds its start value, which times the
    /// slide-in.
    /// </summary>
    int bonus_count;
    int bonus_count_max;
    /// <summary>
    /// When nonzero, the bonus box adds a line with this heart count.
    /// </summary>
    int bonus_kp = 0;
    string bonus_text = string.Empty;
    string uid = string.Empty;

    public void Awake()
    {
        if(Common.lang.Equals("Japanese")){
        }
    }

    /// <summary>
    /// Waits for the request and returns with nothing changed if it reports an error. A login reply
    /// becomes the UID. Any other reply is comma-separated: ranking, info number, bonus text and a
    /// flag.
    /// </summary>
    IEnumerator connect(string url)
    {
        WWW www = new WWW(url);
        yield return www;

        //通信の失敗やエラーページからは何も保存しない
        if (!string.IsNullOrEmpty(www.error))
        {
            yield break;
        }

        string strFromByte = Encoding.UTF8.GetString(www.bytes);

        // The branch depends on exact string equality with the URL that Start passes for login.
        if (url.Equals("http://game-server.example/poke/php/login.php"))
        {
            uid = strFromByte;
            SaveData.UID = uid;
        }
        else
        {
            uid = strFromByte;
            string[] t1 = uid.Split(',');
            SaveData.Ranking = int.Parse(t1[0]);

            // Example: with stored InfoText 3, the reply "5,7,Hi,1" sets Ranking to 5 and InfoText
            // to 7, and shows "Hi" for 800 fixed steps. If the value is 9999, InfoText stays as it
            // was, so the comparison can pass again on a later reply.
            if(SaveData.InfoText < int.Parse(t1[1]))
            {
                if(int.Parse(t1[1]) != 9999)
                {
                    SaveData.InfoText = int.Parse(t1[1]);
                    
                }

                bonus_count = bonus_count_max = 800;
                bonus_kp = 0;
                bonus_text = t1[2];
            }

            if(this.tag.Length >= 4 && int.Parse(t1[3]) == 0 && SaveData.Ranking == 0)
            {
                SaveData.LoveChance = 2000;
                PlayerPrefs.Save();
            }
        }
    }

    /// <summary>
    /// Only waits for the request; the response is never read.
    /// </summary>
    IEnumerator connectRanking(string url)
    {
        WWW www = new WWW(url);

        yield return www;
    }

    /// <summary>
    /// Base64 can contain '+', '/' and '=', so the result is also percent-escaped for the query
    /// string; "ab" gives "YWI=" and then "YWI%3D".
    /// </summary>
    private string encode64(string _str)
    {
        //入力文字列からバイト列に変換
        byte[] targetBytes = System.Text.Encoding.UTF8.GetBytes(_str);

        //Base64エンコード、クエリに載せるのでエスケープ
        return System.Uri.EscapeDataString(System.Convert.ToBase64String(targetBytes));
    }

    /// <summary>
    /// Skips lines of one character or fewer, such as a lone '\r'. Each kept line's id is field 1
    /// times 1000 plus c, the number of lines kept before it. For example, the third kept line with
    /// field 1 equal to 4 gives 4002. Returns field 3 of the first id equal to SaveData.Award, or
    /// an empty string.
    /// </summary>
    public string getAward()
    {
        string awardText = string.Empty;
        
        int c = 0;
        foreach (string d1 in awardData.text.Split('\n'))
        {
            if (d1.Length <= 1)
            {
                continue ;
            }

            string[] inf = d1.Split(',');

            int n = (int)((uint.Parse(inf[1])*1000) + c);

            if(n == SaveData.Award) {
                awardText = inf[3];
                return awardText;
            }
            c++;
        }
        return awardText;
    }
    public void Start()
    {
        Common.gameInit();
        name = SaveData.Name;

        if (SaveData.UID.Equals(string.Empty))
        {
            StartCoroutine(connect("http://game-server.example/poke/php/login.php"));
        }else
        {
            StartCoroutine(connect("http://game-server.example/poke/php/update.php?heart="+SaveData.ALLKP+"&uid="+encode64(SaveData.UID)+"&login="+SaveData.LoginCount+"&award="+encode64(getAward())+"&name="+encode64(SaveData.Name)+""));

            // The request has only been started, so this test reads the Ranking already saved, not
            // the ranking in the new reply.
            if(SaveData.Ranking > 0)
            {
                StartCoroutine(connectRanking("http://game-server.example/poke/php/getrankprize.php?&uid="+encode64(SaveData.UID)+""));
            }
        }
    }

    void OnGUI()
    {
        if(custom != null)
        {
            GUI.skin = custom;
        }

        // A 518×150 area, centered horizontally and starting 50 px below the screen's middle.
        GUILayout.BeginArea(new Rect((Screen.width/2) -(518/2), Screen.height/2+50,518,150));
        name = GUILayout.TextField (name);

        SaveData.Name = name;
        GUILayout.EndArea();

        if (bonus_count > 0)
        {
            GUI.skin = bonus_skin;
            // During the first 100 steps, the box is pushed right by n², where n is the steps left
            // in that window: at count 800 it is 10000 px and at 750 it is 2500 px. During the
            // last 19 steps, it moves left by (20 − count)²; at count 10 that is 100 px. Between
            // these, it sits centered as 640×960.
            if (bonus_count > bonus_count_max - 100)
            {
                int n = bonus_count - (bonus_count_max - 100);
                n *= n;
                GUILayout.BeginArea(new Rect(Screen.width / 2 - 320 +n, Screen.height / 2-480, 640, 960));
            }else if(bonus_count < 20)
            {
                int n = 20 - bonus_count;
                n *= n;
                GUILayout.BeginArea(new Rect(Screen.width / 2 - 320 -n, Screen.height / 2-480, 640, 960));
            }else
            {
                GUILayout.BeginArea(new Rect(Screen.width / 2 - 320, Screen.height / 2-480, 640, 960));
            }

            if(bonus_kp != 0)
            {
                GUILayout.Box("\n"+bonus_text+"\n☆BONUS☆\n"+bonus_kp+" ハートＧＥＴ！");
            }else{
                GUILayout.Box("\n"+bonus_text);
            }

            GUILayout.EndArea();
        }
    }

    void StartScreen()
    {
    }

    private IEnumerator wait(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
    }

    public void EndScreen()
    {
    }
    void FixedUpdate()
    {
        // The box's duration is counted in fixed-timestep calls, not rendered frames.
        if(bonus_count > 0)
        {
            bonus_count--;
        }
    }
}

public class TitleMenu : MonoBehaviour
{
    GameObject scroll_a,scroll_b;
    void Start()
    {
        // Sets the inset so the texture covers the whole screen, centered on its position.
        Rect rect = GetComponent<GUITexture>().pixelInset;
        rect.x = -Screen.width / 2;
        rect.y = -Screen.height / 2;
        rect.width = Screen.width;
        rect.height = Screen.height;

        GetComponent<GUITexture>().pixelInset = rect;
        SaveData.playBGM(GetComponent<AudioSource>());

        scroll_a = GameObject.Find("scrolla");
        scroll_b = GameObject.Find("scrollb");
    }

    void FixedUpdate()
    {
        // scroll_a rises 0.01 and scroll_b rises 0.001 per fixed step. Once above y 2.0, each
        // jumps to (0.5, -2.1, 10), which also resets x and z.
        if (scroll_a)    {
            Transform trans = scroll_a.transform;
            trans.position += new Vector3(0,0.01f,0);
            if(trans.position.y > 2.0f){
                trans.position = new Vector3(0.5f,-2.1f,10.0f);
            }
        }
        if (scroll_b)    {
            Transform trans = scroll_b.transform;
            trans.position += new Vector3(0,0.001f,0);
            if(trans.position.y > 2.0f){
                trans.position = new Vector3(0.5f,-2.1f,10.0f);
            }
        }
    }
}
