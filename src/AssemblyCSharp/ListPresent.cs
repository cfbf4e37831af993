using System;
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class ListPresent : List
	{
		public ListPresent(){
		}

		public override void Start(){
			Parent.icon_tex[(int)iconPrefab.ICON.DRESS]= Resources.Load<Sprite>("List/menu_dress");
			Parent.icon_tex[(int)iconPrefab.ICON.ACCESSORY]= Resources.Load<Sprite>("List/menu_accessory");
			Parent.icon_tex[(int)iconPrefab.ICON.HAIR]= Resources.Load<Sprite>("List/menu_hair");

			Parent.TabString = new string[]{"dress","accessory","hair"};

			// "type,name,price,view" as ModelAnimation reads it
			Common.Dresses.Clear();
			foreach(string str in Parent.dressData.text.Split('\n')){
				string[] data = str.Split(',');
				Common.Dresses.Add(new Common.Dress(uint.Parse(data[0]), int.Parse(data[2]), data[1], int.Parse(data[3])));
			}
			chgTab(0);
		}

		/// <summary>
		/// Tab 0 dress, 1 accessory, 2 hair: the items of that type that the shop shows or that the
		/// player owns.
		/// </summary>
		public override void chgTab(int _tab){
			base.chgTab(_tab);
			foreach(Common.Dress dress in Common.Dresses){
				if(dress.category != _tab)continue;
				if(!dress.view_flag && !SaveData.getFlag(dress.name))continue;
				ListData LData = new ListData();
				LData.name = dress.name;
				LData.price = dress.price;
				LData.type = _tab;
				LData.icon_index = (int)iconPrefab.ICON.DRESS + _tab;
				Parent.messageList.Add(LData);
			}
			Parent.list_all_num = Parent.messageList.Count;
		}

		public override void createBtn(Button _btn, Text _text, ListData _data){
			createShopBtn(_btn, _text, _data);
		}

		protected override void equip(ListData _data){
			if(Parent.select_tab == 0){
				SaveData.Dress = _data.name;
			}else if(Parent.select_tab == 2){
				SaveData.Hair = _data.name;
			}else{
				SaveData.Accessory = _data.name;
			}
		}
	}
}
