/*
 * Sets up a dialog: createBtn hooks an action onto btnYes and writes one caption into each
 * grandchild named Text, and close destroys the dialog.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SelectDialog : MonoBehaviour {
    public GameObject btnYes;
    RectTransform rect;


    // Use this for initialization
    void Start () {
        rect = GetComponent<RectTransform>();
	}

    public void createBtn(string txt, UnityAction action)
    {
        Button btn = btnYes.GetComponent<Button>();
        // Listeners add up, so repeated calls stack actions; a null action still updates the text.
        if(action != null)
            btn.onClick.AddListener(action);

        // Only grandchildren are checked, so deeper Text objects keep their caption.
        foreach (Transform child in transform)
        {
            foreach (Transform item in child)
            {
                if(item.name == "Text")    {
                    Text text = item.GetComponent<Text>();
                    text.text = txt;
                }
            }
        }
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void close()
    {
        Destroy(gameObject);
    }
}
