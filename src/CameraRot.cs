/*
 * Eases the camera each fixed step between three poses, chosen from a MessageNew component and an
 * icon object. While the message draws, the camera moves down to a height set by m.cat and forward
 * toward z 1.5. While the icon is active, it rises toward 28 and returns to z 0. Otherwise it
 * returns to height 18. Each move closes one sixth of the remaining gap per step; for example,
 * from y 18 toward 16 it reaches about 17.67.
 */
using UnityEngine;

public class CameraRot : MonoBehaviour {

  private GameObject shoot;
  public bool no_zoom = false;
  public bool zoom = false;
  public int zoom_count = 0;
  public GameObject mes;
  public GameObject Icon;

  public enum ZOOM_TYPE {
    ZOOM_TYPE_FUN,
    ZOOM_TYPE_FUN2,
  };

  void Start() {
    SaveData.playBGM(gameObject.GetComponent<AudioSource>());
    if (!shoot)
      shoot = GameObject.Find("Shoot");
  }

  void FixedUpdate() {
    float accelY = Input.acceleration.y;
    float rate = accelY * 10000 / 10000;
    // 一定値以下になったら計算を行わないようにしてしまいます
    if (rate < 0.05f && rate > -0.05f) rate = 0;
    else {
        // Outside the dead zone the tilt shrinks by 0.05 toward zero, so 0.3 becomes 0.25.
        if (rate >= 0.05f) rate -= 0.05f;
        if (rate <= -0.05f) rate += 0.05f;
    }

    Vector3 pos = transform.position;

    MessageNew m = mes.GetComponent<MessageNew>();
    zoom = m.isDraw();
    int cat = m.cat;
    no_zoom = Icon.activeSelf;
    // Snaps the camera to its rest pose once; clearing the flag stops it from repeating.
    if (m.reset) {
        pos.y = 18f;
        pos.z = 0f;
        m.reset = false;
    }
    if (zoom) {
        float yy = 16f;
        // cat 2 gives 12.5, cat 1 gives 14, and any other value gives 16.
        if (cat == 2) {
            yy = 12.5f;
        }
        else if (cat == 1) {
            yy = 14f;
        }
        pos.y -= (pos.y - yy) / 6;
        if (pos.y < yy) pos.y = yy;
        pos.z += (1.5f - pos.z) / 6;
    }else if (no_zoom) {
        pos.y += (28f - pos.y) / 6;
        if (pos.y > 28f) pos.y = 28f;
        pos.z -= (pos.z) / 6;
        if (pos.z < 0f) pos.z = 0f;
    } else {
        // At exactly y 18 neither branch runs, so z is not eased back in that case.
        if (pos.y < 18f) {
          pos.y += (18f - pos.y) / 6;
          if (pos.y > 18f) pos.y = 18f;
          pos.z -= (pos.z) / 6;
          if (pos.z < 0f) pos.z = 0f;
        } else if (pos.y > 18f) {
          pos.y -= (pos.y - 18f) / 6;
          if (pos.y < 18f) pos.y = 18f;
          pos.z -= (pos.z) / 6;
          if (pos.z < 0f) pos.z = 0f;
        }
    }

    transform.position = pos;
  }

  /// <summary>
  /// zoom is reassigned from m.isDraw() on every FixedUpdate, so a value set here lasts only until
  /// the next step.
  /// </summary>
  void setZoom( ZOOM_TYPE _type ){
    if( zoom == true )
      return;
    zoom = true;
    zoom_count = 0;
  }
}
