/// <summary>
/// Plain data holder for one list entry, with text and numeric fields defaulting to empty or zero.
/// </summary>
public class ListData
{
	public string name;
	public int prize_id;
	public int type;
	public int price;
	public int icon_index;
	public int equip_type;
	public bool un_use;
	public bool hide_btn;

	public ListData()
	{
		name = string.Empty;
		equip_type = 0;
		hide_btn = false;
		un_use = false;
		price = 0;
		icon_index = 0;
	}
}
