using System;
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class ListAward : List
	{
		public ListAward(){
		}

		public override void Start(){
			Parent.icon_tex[(int)iconPrefab.ICON.AWARD]= Resources.Load<Sprite>("List/menu_award");

			// "type,category,condition,name,value"; the id counts the lines as Title.getAward does
			Common.Awards.Clear();
			int c = 0;
			foreach(string str in Parent.awardData.text.Split('\n')){
				if(str.Length <= 1)continue;
				string[] inf = str.Split(',');
				uint cat = uint.Parse(inf[1]);
				Common.Awards.Add(new Common.Award(cat, uint.Parse(inf[0]), inf[3], inf[2], int.Parse(inf[4]), (int)(cat * 1000 + c)));
				c++;
			}
			chgTab(0);
		}

		/// <summary>
		/// Type 0 counts logins, 1 all hearts, 2 to 4 the rush records A, B and C.
		/// </summary>
		int getCount(uint _type){
			switch(_type){
			case 0: return SaveData.LoginCount;
			case 1: return SaveData.ALLKP;
			case 2: return SaveData.RushA;
			case 3: return SaveData.RushB;
			case 4: return SaveData.RushC;
			}
			return 0;
		}

		public override void chgTab(int _tab){
			base.chgTab(_tab);
			Parent.list_open_num = 0;
			foreach(Common.Award award in Common.Awards){
				ListData LData = new ListData();
				LData.name = award.name;
				LData.prize_id = award.id;
				if(getCount(award.type) >= award.value){
					LData.price = 1;
					LData.icon_index = (int)iconPrefab.ICON.AWARD;
					Parent.list_open_num++;
				}else{
					LData.un_use = true;
				}
				Parent.messageList.Add(LData);
			}
			Parent.list_all_num = Common.Awards.Count;
		}

		public override void createBtn(Button _btn, Text _text, ListData _data){
			if(_data.price <= 0){
				_btn.gameObject.SetActive(false);
				return;
			}
			_text.text = Common.lang.Equals("Japanese") ? "変更する" : "Change";
			_btn.onClick.AddListener(() => {
				SaveData.Award = _data.prize_id;
				Parent.refresh();
			});
		}
	}
}
