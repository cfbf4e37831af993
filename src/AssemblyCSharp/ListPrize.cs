/*
 * Builds the prize list: an optional weekly-ranking reward entry, then one entry per non-empty
 * line of Parent.prizeData whose saved prize state is above zero, or a single placeholder when
 * there is nothing. Entries are added to Parent.messageList, and the count goes into
 * Parent.list_all_num. createBtn gives a receive button only to entries with a positive price.
 * Pressing it pays out or marks the prize, then calls Parent.refresh() so the list is rebuilt from
 * the saved state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class ListPrize : List
	{
		public ListPrize(){
		}
		
		/// <summary>
		/// Registers the on and off prize sprites in the shared icon table before the first
		/// chgTab(0) builds entries that refer to them.
		/// </summary>
		public override void Start(){
			Parent.icon_tex[(int)iconPrefab.ICON.PRIZE_ON]= Resources.Load<Sprite>("List/menu_prize_on");
			Parent.icon_tex[(int)iconPrefab.ICON.PRIZE_OFF]= Resources.Load<Sprite>("List/menu_prize_off");
			chgTab(0);}
		
		public override void chgTab(int _tab){
			base.chgTab (_tab );
			int iNum = 0;
			
			//ranking prize
			if(SaveData.Ranking > 0){
				ListData LData = new ListData();
				// Rank 1 gives (11-1)*10 = 100 points and rank 10 gives 10; a rank of 11 or more
				// gives zero or less, so createBtn hides its button.
				int iPrize = (11-SaveData.Ranking) * 10;
				LData.name = "週間ランキング" + SaveData.Ranking + "位\n" + iPrize + "ポイント\n[受取期限:1週間]";
				LData.icon_index = (int)iconPrefab.ICON.PRIZE_ON;
				LData.type = 1;
				LData.price = iPrize;
				Parent.messageList.Add(LData);
				iNum++;
			}
			
			// iCount is the prize id and only advances on non-empty lines, so blank lines in the
			// text do not shift the ids.
			int iCount = 0;
			foreach(string str in Parent.prizeData.text.Split('\n')){
				if(str.Equals(string.Empty))continue;
				if(SaveData.getPrize("prize" + iCount)>0){
					ListData LData = new ListData();
					string st = string.Empty; 
					// Each '|'-separated field becomes its own line, so "A|B" shows as "A\nB\n".
					foreach (string s in str.Split('|')){
						st = st + s;
						st = st + "\n";
					}
					LData.name = st;
					LData.un_use = false;
					// State 1 means claimable (price 1 enables the button). Any other positive
					// state, such as the 2 written on receipt, shows the off icon with price 0 and
					// no button.
					if(SaveData.getPrize("prize" + iCount)==1){
						LData.icon_index = (int)iconPrefab.ICON.PRIZE_ON;
						LData.price =1;// add
					}else{
						LData.icon_index = (int)iconPrefab.ICON.PRIZE_OFF;
						LData.price =0;// non
					}
					LData.type = 2;// prize
					LData.prize_id = iCount;// prize
					Parent.messageList.Add(LData);
					iNum++;
				}
				iCount++;
			}
			// iNum counts ranking and prize entries alike; with neither, one button-less message
			// is shown and list_open_num is reset.
			if(iNum == 0){
				ListData LData = new ListData();
				LData.name = "受け取れるプライズがありません";
				LData.un_use = false;
				LData.icon_index = (int)iconPrefab.ICON.PRIZE_OFF;
				LData.price = 0;// non
				Parent.list_open_num = 0;
				LData.hide_btn = true;
				Parent.messageList.Add(LData);
				iNum++;
			}
			Parent.list_all_num = iNum;
		}

		/// <summary>
		/// Type 1 pays the ranking points and clears the rank; type 2 grants the prize item.
		/// </summary>
		public override void createBtn(Button _btn, Text _text, ListData _data){
			// Price doubles as the enable flag: claimed prizes and zero-point ranks get no button.
			if(_data.price <= 0){
				_btn.gameObject.SetActive(false);
				return;
			}
			_text.text = Common.lang.Equals("Japanese") ? "受け取る" : "receive";
			_btn.onClick.AddListener(() => {
				if(_data.type == 1){
					SaveData.AddKp(_data.price);
					SaveData.Ranking = 0;
					PlayerPrefs.Save();
				}else if(_data.type == 2){
					// Writing 2 keeps the prize listed but, on the next rebuild, as claimed with
					// no button.
					SaveData.SetPrize("prize" + _data.prize_id, 2);
				}
				Parent.refresh();
			});
		}

	}
}
