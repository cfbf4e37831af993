/*
 * Builds the voice list for three tabs, one entry per non-empty line of a text asset with "[NAME]"
 * replaced by SaveData.Name. Each tab pairs with its own text and unlock check: tab 0 uses C, tab
 * 1 uses B, and tab 2 uses A. Unlocked lines get the tab's face icon and count toward
 * Parent.list_open_num. Locked lines get the off icon and are flagged un_use. No entry has a
 * button.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
	public class ListVoice : List
	{
		public ListVoice(){
		}

		public override void Start(){
			Parent.icon_tex[(int)iconPrefab.ICON.VOICE_A]= Resources.Load<Sprite>("List/window_face_a");
			Parent.icon_tex[(int)iconPrefab.ICON.VOICE_B]= Resources.Load<Sprite>("List/window_face_b");
			Parent.icon_tex[(int)iconPrefab.ICON.VOICE_C]= Resources.Load<Sprite>("List/window_face_c");
			Parent.icon_tex[(int)iconPrefab.ICON.VOICE_OFF]= Resources.Load<Sprite>("List/menu_voice_off");
			
			Parent.TabString = new string[]{"Friend","Like","Love"};
			
			chgTab(0);
		}
		
		public override void chgTab(int _tab){

			base.chgTab (_tab );
		
			int iNum = 0;
			// Reset before the loop because it is incremented once per unlocked line below.
			Parent.list_open_num=0;
			
			// A tab index other than 0, 1 or 2 adds nothing and leaves list_all_num unchanged.
			switch(_tab){
			case 2:
				// love 
				foreach(string str in Parent.textListA.text.Split('\n')){
					if(str.Equals(string.Empty))continue;
					// open status
					ListData LData = new ListData();
					string vv = str.Replace("[NAME]",SaveData.Name);
					LData.name = vv;
					// iNum is both the unlock index and the entry count; blank lines are skipped
					// before it increments, so index n is the nth non-empty line.
					if(SaveData.GetMessageA(iNum)){
						LData.un_use = false;
						LData.icon_index=(int)iconPrefab.ICON.VOICE_A;
						Parent.list_open_num++;
					}else{
						LData.un_use = true;
						LData.icon_index=(int)iconPrefab.ICON.VOICE_OFF;					
					}
					LData.hide_btn=true;
					Parent.messageList.Add(LData);
					iNum++;
				}
				Parent.list_all_num = iNum;
				break;
			case 1:
				// like 
				foreach(string str in Parent.textListB.text.Split('\n')){
					if(str.Equals(string.Empty))continue;
					// open status
					ListData LData = new ListData();
					string vv = str.Replace("[NAME]",SaveData.Name);
					LData.name = vv;
					if(SaveData.GetMessageB(iNum)){
						LData.un_use = false;
						LData.icon_index=(int)iconPrefab.ICON.VOICE_B;
						Parent.list_open_num++;
					}else{
						LData.un_use = true;
						LData.icon_index=(int)iconPrefab.ICON.VOICE_OFF;					
					}
					LData.hide_btn=true;
					Parent.messageList.Add(LData);
					iNum++;
				}
				Parent.list_all_num = iNum;
				break;
			case 0:
				// friend
				foreach(string str in Parent.textListC.text.Split('\n')){
					if(str.Equals(string.Empty))continue;
					// open status
					ListData LData = new ListData();
					string vv = str.Replace("[NAME]",SaveData.Name);
					LData.name = vv;
					if(SaveData.GetMessageC(iNum)){
						LData.un_use = false;
						LData.icon_index=(int)iconPrefab.ICON.VOICE_C;
						Parent.list_open_num++;
					}else{
						LData.un_use = true;
						LData.icon_index=(int)iconPrefab.ICON.VOICE_OFF;					
					}
					LData.hide_btn=true;
					Parent.messageList.Add(LData);
					iNum++;
				}
				Parent.list_all_num = iNum;
				break;
			}
			
		}
		
	}
}
