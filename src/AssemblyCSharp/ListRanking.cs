/*
 * Sets up the ranking screen: it loads the four rank sprites, labels the tabs "week" and "total",
 * and opens tab 0. chgTab builds no entries itself; it passes the tab index (0 week, 1 total) to
 * Parent.ServerCommand and sets list_all_num to 0.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class ListRanking : List
	{
		public ListRanking(){
		}

		public override void Start(){
			Parent.icon_tex[(int)iconPrefab.ICON.RANKING_1]= Resources.Load<Sprite>("List/bottun_Ranking_1");
			Parent.icon_tex[(int)iconPrefab.ICON.RANKING_2]= Resources.Load<Sprite>("List/bottun_Ranking_2");
			Parent.icon_tex[(int)iconPrefab.ICON.RANKING_3]= Resources.Load<Sprite>("List/bottun_Ranking_3");
			Parent.icon_tex[(int)iconPrefab.ICON.RANKING_ETC]= Resources.Load<Sprite>("List/bottun_Ranking_etc");
			
			Parent.TabString = new string[]{"week","total"};
			
			chgTab(0);
		}
		
		public override void chgTab(int _tab){

			base.chgTab (_tab );
			
			int iNum = 0;
			
			Parent.ServerCommand(_tab);
			
			Parent.list_all_num = iNum;
			
		}
		
	}
}
