/*
 * Pages through full-screen tutorial images. When the language is Japanese, Start loads the seven
 * Japanese pages from Resources, sizes the skin's label style to the screen and shows page 0. Each
 * touch end on Android, or mouse click on other platforms, advances one page. After the last page,
 * it sets "tuto" to 0 and loads "3dmoe" with a 0.5-second white transition.
 */
using UnityEngine;


public class Tutorial : MonoBehaviour {
    int page_num;
    public Texture2D[] page;
    public GUISkin custom;
    /// <summary>
    /// Matches the seven pages loaded for Japanese, so page needs at least seven entries.
    /// </summary>
    int page_max = 7;
    public Texture SomeWhiteTexture;

    // Use this for initialization
    void Start () {
        page_num = 0;
        if (Common.lang.Equals("Japanese")){
            page[0] = (Texture2D)Resources.Load("tutorial_jp/op_00");
            page[1] = (Texture2D)Resources.Load("tutorial_jp/op_01");
            page[2] = (Texture2D)Resources.Load("tutorial_jp/op_02");
            page[3] = (Texture2D)Resources.Load("tutorial_jp/op_03");
            page[4] = (Texture2D)Resources.Load("tutorial_jp/op_04");
            page[5] = (Texture2D)Resources.Load("tutorial_jp/op_05");
            page[6] = (Texture2D)Resources.Load("tutorial_jp/op_06");
        }
        if (custom) {
            // Changes the shared skin asset's label style so that a label fills the screen with
            // the current page as its background.
            custom.label.fixedHeight = Screen.height;
            custom.label.fixedWidth = Screen.width;
            custom.label.normal.background = page[page_num];
        }
    }

    // Update is called once per frame
    void Update () {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount > 0)
            {
                UnityEngine.Touch t = Input.GetTouch(0);
                if (t.phase == TouchPhase.Ended)
                {
                    SaveData.playSe(GetComponent<AudioSource>());
                    // Pre-increment: a tap on page 6 makes page_num 7, which fails the test and
                    // ends the tutorial.
                    if (++page_num < page_max)
                        custom.label.normal.background = page[page_num];
                    else
                    {
                        PlayerPrefs.SetInt("tuto", 0);
                        LoadTransition.Load("3dmoe", 0.5f, SomeWhiteTexture, Color.white);
                    }
                }
            }
        }
        else if (Input.GetMouseButtonDown(0))
        {
            if (++page_num < page_max)
                custom.label.normal.background = page[page_num];
            else
            {
                PlayerPrefs.SetInt("tuto", 0);
                LoadTransition.Load("3dmoe", 0.5f, SomeWhiteTexture, Color.white);
            }
        }
    }

    void OnGUI()
    {
        GUI.skin = custom;
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "");
         GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        // This empty label, drawn with the full-screen label style, is what shows the page image.
        GUILayout.Label("");
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
    }

}
