using System;
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class ListPicture : List
	{
		public ListPicture(){
		}

		public override void Start(){
			Parent.icon_tex[(int)iconPrefab.ICON.PICTURE]= Resources.Load<Sprite>("List/menu_picture");
			chgTab(0);
		}

		/// <summary>
		/// One row for each non-blank line of pictureData, "category,name,price" as Bg reads it.
		/// </summary>
		public override void chgTab(int _tab){
			base.chgTab(_tab);
			foreach(string str in Parent.pictureData.text.Split('\n')){
				if(str.Length <= 1)continue;
				string[] data = str.Split(',');
				ListData LData = new ListData();
				LData.name = data[1];
				LData.price = int.Parse(data[2]);
				LData.icon_index = (int)iconPrefab.ICON.PICTURE;
				Parent.messageList.Add(LData);
			}
			Parent.list_all_num = Parent.messageList.Count;
		}

		public override void createBtn(Button _btn, Text _text, ListData _data){
			createShopBtn(_btn, _text, _data);
		}

		protected override void equip(ListData _data){
			SaveData.Picture = _data.name;
		}
	}
}
