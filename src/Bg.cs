/*
 * Awake rebuilds the shared Common.Pictures list from CSV text. Start finds SaveData.Picture's
 * position in that list and uses it to pick the background texture, scale and ambient light
 * colour.
 */
using UnityEngine;

public class Bg : MonoBehaviour {

  public TextAsset pictureData;
  string now = string.Empty;

  private void Awake() {
    now = string.Empty;
    Common.Pictures.Clear();
    // Other languages keep the asset assigned in the inspector.
    if (Common.lang.Equals("Japanese")) {
      pictureData = (TextAsset)Resources.Load("text_jp/picture_data");
    }
    // csvパース
    foreach (string chr in pictureData.text.Split('\n')) {
      // A blank line, such as the one after the last newline, holds no picture.
      if (chr.Length <= 1)
        continue;
      // Columns 0 and 2 go through Parse, which throws on a line whose number fields are
      // malformed.
      string[] data = chr.Split(',');
      Common.Picture front = new Common.Picture(uint.Parse(data[0]), int.Parse(data[2]), data[1]);
      Common.Pictures.Add(front);
    }
  }

  void Start() {
    if (!now.Equals(SaveData.Picture)) {
      now = SaveData.Picture;
      int num = 0;
      foreach (Common.Picture pic in Common.Pictures) {
        if (now.Equals(pic.name))
          break;
        num++;
      }
      // A name missing from the list leaves num at the list's length, so this cap also covers that
      // case.
      if (num > 20)
        num = 20;
      string[] suffix = new string[] { "m", "e", "n" };
      // num % 7 picks image 0 to 6 and num / 7 picks the suffix; for example, num 9 loads
      // "BG/BG02_e".
      gameObject.GetComponent<Renderer>().material.mainTexture = (Texture)Resources.Load("BG/BG0" + num % 7 + "_" + suffix[num / 7]);
      // For example, a 720-pixel-wide screen doubles the current scale.
      float newScale = 1440f / Screen.width;
      Vector3 scale = gameObject.transform.localScale;
      gameObject.transform.localScale = scale * newScale;

      Color color = RenderSettings.ambientLight;
      // Group 2 and group 1 get tinted light, and group 0 gets white.
      switch (num / 7) {
          case 2:
              color.r = 0.553f;
              color.g = 0.9f;
              color.b = 1f;
              break;
          case 1:
              color.r = 1f;
              color.g = 0.909f;
              color.b = 0.745f;
              break;
          default:
              color.r = 1f;
              color.g = 1f;
              color.b = 1f;
              break;
      }
      RenderSettings.ambientLight = color;
    }
  }
}
