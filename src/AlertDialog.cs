using UnityEngine;
using UnityEngine.UI;

//ダイアログ用表示クラス
public class AlertDialog : SelectDialog 
{
		//******************************
		//メソッド
		//******************************
	//更新
	void Update ()
	{}
}
