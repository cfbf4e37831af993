/*
 * Button subclass with a ListData-typed onClick overload that has an empty body.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIButton : Button {
  //ボタンがクリックされた時に呼ばれる
    public void onClick(UnityAction<ListData> t) {
    }
}
