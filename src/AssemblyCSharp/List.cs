using System;
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	/// <summary>
	/// The base of each list type: ScrollController sets Parent, calls Start, then createBtn for
	/// each row of Parent.messageList.
	/// </summary>
	public class List
	{
		public ScrollController Parent;

		// 開いている確認ダイアログ
		GameObject dialog;

		public List(){
		}

		public virtual void Start(){
		}

		/// <summary>
		/// Each list calls this first, then adds the rows of the tab.
		/// </summary>
		public virtual void chgTab(int _tab){
			Parent.select_tab = _tab;
			Parent.messageList.Clear();
		}

		public virtual void createBtn(Button _btn, Text _text, ListData _data){
		}

		public void drawGui(){
		}

		public void fixedUpdate(){
		}

		/// <summary>
		/// Buy or change button of the picture and present lists. A price below zero is never sold,
		/// and a price above the KP held is refused.
		/// </summary>
		protected void createShopBtn(Button _btn, Text _text, ListData _data){
			bool jp = Common.lang.Equals("Japanese");
			if(!SaveData.getFlag(_data.name)){
				if(_data.price < 0){
					_text.text = jp ? "準備中" : "---";
				}else{
					_text.text = string.Empty + _data.price;
				}
				_btn.onClick.AddListener(() => {
					if(_data.price <= SaveData.KP && _data.price >= 0){
						if(!dialog){
							string eyen = jp ? "\nを購入しますか？" : "\nbuy it? ";
							dialog = (GameObject)GameObject.Instantiate(Resources.Load("prefab/SelectDialog"));
							dialog.GetComponent<SelectDialog>().createBtn("「" + _data.name + "」" + eyen, () => {
								SaveData.KP -= _data.price;
								SaveData.SetFlag(_data.name, 1);
								Parent.sound.clip = Parent.kounyu;
								SaveData.playSe(Parent.sound);
								Parent.refresh();
							});
						}
					}else{
						Parent.sound.clip = Parent.kyohi;
						SaveData.playSe(Parent.sound);
					}
				});
			}else{
				_text.text = jp ? "変更する" : "Change";
				_btn.onClick.AddListener(() => {
					Parent.sound.clip = Parent.henkou;
					SaveData.playVoice(Parent.sound);
					equip(_data);
					Parent.refresh();
				});
			}
		}

		protected virtual void equip(ListData _data){
		}
	}
}
