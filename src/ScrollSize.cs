/*
 * Grows the RectTransform's height by any screen height above 1152; for example, a 1300 px screen
 * adds 148.
 */
using UnityEngine;

public class ScrollSize : MonoBehaviour {
    void Start(){
        RectTransform rt = GetComponent<RectTransform>();
        Vector2 uv = rt.sizeDelta;

        if(Screen.height > 1152){
            uv.y += Screen.height - 1152;
        }
        rt.sizeDelta = uv;
    }
}
