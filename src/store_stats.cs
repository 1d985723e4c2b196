/*
 * Runs the shop, upgrade and trade screens: it selects entries, charges gold, dia or drug, and
 * applies the purchase to the inventory, pockets, equipment, machines, vaccines or the player's
 * position. Most screens work the same way: a click_target_* method stores a selected index in a
 * target_num_* field and swaps the highlight, then a buy, upgrade or trade method reads that
 * index, checks the balance, deducts it and calls the matching _world refresh such as
 * check_moneyData or check_inven. Cookie bets and equipment and cart upgrades take two steps: the
 * paying method fires an animator trigger, and a separate result method later rolls the outcome
 * using the stored selection and flags. Most failed checks report through effect_systemtext with a
 * numeric message id.
 */
using UnityEngine.UI;
using UnityEngine;

public class store_stats : MonoBehaviour {


/// <summary>
/// Sprites indexed by an item's type_effect value; they fill the caption icon in the pub and store
/// panels.
/// </summary>
public Sprite[] icon_itemeffect_arr;
/// <summary>
/// Currently selected index for each screen. Each click_target_* method turns off the highlight at
/// the old index before turning on the new one, and the buy and upgrade methods read these values,
/// so they must stay within the bounds of their arrays.
/// </summary>
public int target_num_status,target_num_pub,target_num_store,target_num_edison,target_num_cookie,target_num_dealer,target_num_map,target_num_vaccine; 

public GameObject[] target_status,target_map,target_cookie,target_vaccine;
public Text text_price_status;

/// <summary>
/// One shop panel. The methods use entry 0 as the store, whose items go into a pocket slot, and
/// entry 1 as the pub, whose items restore player HP.
/// </summary>
[System.Serializable]
	public class list_store
	{
		public string name_store;
		/// <summary>
		/// Maps a panel slot to an index into _all_stats.item_arr, which supplies the price, effect
		/// and type_effect that are shown and charged.
		/// </summary>
		public int[] item_num;
		public GameObject[] selected;
		public Text text_price;
		public Image icon_caption;
		public Text text_effect;
	}
[SerializeField]
public list_store[] list_store_arr;



public Text text_SuccessRate_edison,text_SuccessRate_edison_P,text_SuccessRate_cart_P, equip_upgrade_dia_price, cart_upgrade_dia_price;
[System.Serializable]
	public class list_upgrade
	{
		public Image item,icon_star;
		public GameObject selected;
		public Text before_level,before_effect,after_effect,text_money;
	}
[SerializeField]
public list_upgrade[] list_upgrade_equip_arr;
/// <summary>
/// Set by whichever upgrade method started the equipment animation: false after a gold payment,
/// true after a dia payment. result_edison reads it to choose between success_rate and
/// success_rate_P.
/// </summary>
public bool equip_upgrade_P;
public Image upgrade_ani_image;
/// <summary>
/// Index 0 is shown for the gold upgrade and index 1 for the dia upgrade.
/// </summary>
public Sprite[] upgrade_ani_image_arr;



	[System.Serializable]
	public class dealer
	{
		/// <summary>
		/// check_sold_out is 0 while the entry can be bought and 1 after dealer_get_success; item
		/// indexes _all_stats.source_arr; item_num is the stack size handed over.
		/// </summary>
		public int check_sold_out,item,item_num;
		public GameObject selected,sold_out;
		public Image img_item;
		public GameObject icon_spanner;
		public Text text_item_num;
		/// <summary>
		/// Dia balance required to buy; dealer_get_success deducts it for entries bought through
		/// dealer_get.
		/// </summary>
		public int price;
	}
[SerializeField]
public dealer[] dealer_arr;

/// <summary>
/// True when the player picked option 0 in btn_cookie_choice; cookie_result_event then pays twice
/// the price on a win, and otherwise three times.
/// </summary>
bool cookie_choice;

public Text[] vaccine_drug_price;
public Text[] vaccine_gold_price;
	
//INVENTORY AND STATUS

	public void click_target_status(int a)
	{
		h.script._world.sound_play(2);
		target_status[target_num_status].SetActive(false);
		target_status[a].SetActive(true);
		target_num_status = a;

		// The price label reads "max" once the selected player entry's skill level reaches its
		// max_skilllevel, and otherwise shows the fixed text "3 point".
		if(h.script._player_stats.player_arr[a].player_skilllevel>=h.script._player_stats.player_arr[a].max_skilllevel)
		{
			text_price_status.text = "max";
		}
		else
		{
			text_price_status.text = "3 point";
		}
	}

	public void upgrade_status()
	{
		// Passes the index chosen in click_target_status to _player_stats, where all checks and
		// costs are handled.
		h.script._player_stats.btn_stats_up(target_num_status);
	}

	//PUB AND STORE

	public void click_target_pub(int a)
	{
		h.script._world.sound_play(2);
		list_store_arr[1].selected[target_num_pub].SetActive(false);
		list_store_arr[1].selected[a].SetActive(true);
		target_num_pub = a;

		//buy info
		list_store_arr[1].text_price.text = Currency.currency(h.script._all_stats.item_arr[list_store_arr[1].item_num[a]].buy_price);
		// type_effect picks the caption icon; pub effects are shown as a flat "+N", while the
		// store version shows "+N%".
		list_store_arr[1].icon_caption.sprite = icon_itemeffect_arr[h.script._all_stats.item_arr[list_store_arr[1].item_num[a]].type_effect];
		list_store_arr[1].text_effect.text = string.Format("+{0}",h.script._all_stats.item_arr[list_store_arr[1].item_num[a]].effect);

	}

	/// <summary>
	/// Heals only while current HP is below a cap taken from player_arr[0]: basic_effect plus
	/// player_skilllevel times level_per_effect. For example, basic_effect 100, skill level 3 and
	/// level_per_effect 10 give a cap of 130, so a player at 130 or more is not charged. When gold
	/// suffices but HP is at the cap, no message is shown.
	/// </summary>
	public void buy_pub_item()
	{
		if(h.script._world.gold>=h.script._all_stats.item_arr[list_store_arr[1].item_num[target_num_pub]].buy_price)
		{
			if(h.script._world.player_HP<(h.script._player_stats.player_arr[0].basic_effect+(h.script._player_stats.player_arr[0].player_skilllevel*h.script._player_stats.player_arr[0].level_per_effect)))
			{
				//mony check
				h.script._world.gold = h.script._world.gold-h.script._all_stats.item_arr[list_store_arr[1].item_num[target_num_pub]].buy_price;
				h.script._world.check_moneyData();

				//very important
				h.script._world.player_HP = h.script._world.player_HP + h.script._all_stats.item_arr[list_store_arr[1].item_num[target_num_pub]].effect;
				h.script._world.check_PlayerhelthData();
				
				h.script._world.effect_yum();
			}
		}
		else
		{
			h.script._world.effect_systemtext(13);
		}
	}

	public void click_target_store(int a)
	{
		h.script._world.sound_play(2);
		list_store_arr[0].selected[target_num_store].SetActive(false);
		list_store_arr[0].selected[a].SetActive(true);
		target_num_store = a;

		//buy info
		list_store_arr[0].text_price.text = Currency.currency(h.script._all_stats.item_arr[list_store_arr[0].item_num[a]].buy_price);
		list_store_arr[0].icon_caption.sprite = icon_itemeffect_arr[h.script._all_stats.item_arr[list_store_arr[0].item_num[a]].type_effect];
		list_store_arr[0].text_effect.text = string.Format("+{0}%",h.script._all_stats.item_arr[list_store_arr[0].item_num[a]].effect);
	}

	/// <summary>
	/// Takes the first pocket slot whose stats is 0, charges the item's buy_price and stores the
	/// item index there with stats 1. The full-pocket message fires on the last iteration, which is
	/// only reached when every earlier slot is occupied; if the last slot itself is free, the break
	/// comes first.
	/// </summary>
	public void buy_store_item()
	{
		//money.check
		if(h.script._world.gold>=h.script._all_stats.item_arr[list_store_arr[0].item_num[target_num_store]].buy_price)
		{
			for(int i=0;i<h.script._inven_stats.pocket_arr.Length;i++)
			{
				if(h.script._inven_stats.pocket_arr[i].stats.Equals(0))
				{
					//mony check
					h.script._world.gold = h.script._world.gold-h.script._all_stats.item_arr[list_store_arr[0].item_num[target_num_store]].buy_price;
					h.script._world.check_moneyData();
					
					//item buy
					h.script._inven_stats.pocket_arr[i].stats = 1;
					h.script._inven_stats.pocket_arr[i].item = list_store_arr[0].item_num[target_num_store];
					h.script._world.check_pocket();
					h.script._world.effect_success();
					h.script._world.sound_play(11);


					break;
				}

				if(i.Equals(h.script._inven_stats.pocket_arr.Length-1))
				{
					h.script._world.effect_systemtext(2);
				}
			}
		}
		else
		{
			h.script._world.effect_systemtext(13);
		}
	}

	
//ITEM
	public void click_target_cookie(int a)
	{
		h.script._world.sound_play(2);
		target_cookie[target_num_cookie].SetActive(false);
		target_cookie[a].SetActive(true);
		target_num_cookie = a;
	}
	
	/// <summary>
	/// Only checks the balance and opens popup 0. The gold is taken later in btn_cookie_choice once
	/// the player picks an option, so target_num_cookie must not change between the two calls.
	/// </summary>
	public void buy_cookie()
	{
		if(h.script._world.gold>=h.script._all_stats.cookie_price_arr[target_num_cookie])
		{
			h.script._world.POP_enter_one(0);
		}
		else
		{
			h.script._world.effect_systemtext(13);
		}
	}

	public void btn_cookie_choice(int a)
	{
		h.script._world.sound_play(2);
		// Option 0 sets the two-times bet; any other value sets the three-times bet.
		if(a.Equals(0)){cookie_choice = true;}
		else{cookie_choice = false;}
		h.script._world.POP_exit_one(0);

		//money check
		h.script._world.gold = h.script._world.gold-h.script._all_stats.cookie_price_arr[target_num_cookie];
		h.script._world.check_moneyData();

		// Only starts the animation; the outcome is decided separately in cookie_result_event,
		// which reads cookie_choice and target_num_cookie.
		h.script._world.cookieNupgrade_anim.SetTrigger("cookie_start");
		h.script._world.sound_play(18);

		h.script._quest.quest_plus(25,1);
	}

	/// <summary>
	/// Resolves the bet placed in btn_cookie_choice. A roll of 0 from randomint(0,2) pays back
	/// twice the cookie price, and a roll of 0 from randomint(0,3) pays three times; with a price
	/// of 1000 that adds 2000 or 3000 gold. A loss adds nothing, because the stake was already
	/// deducted.
	/// </summary>
	public void cookie_result_event()
	{
		if(cookie_choice)
		{
			if(h.script._player_stats.randomint(0,2).Equals(0))
			{
				h.script._world.gold = h.script._world.gold+(h.script._all_stats.cookie_price_arr[target_num_cookie]*2);
				h.script._world.check_moneyData();
				h.script._world.anim_effect_04.SetTrigger("win");
				h.script._player_stats.effectsound_play(9);
			}
			else
			{
				h.script._world.anim_effect_04.SetTrigger("lose");
				h.script._player_stats.effectsound_play(3);
			}			
		}
		else
		{
			if(h.script._player_stats.randomint(0,3).Equals(0))
			{
				h.script._world.gold = h.script._world.gold+(h.script._all_stats.cookie_price_arr[target_num_cookie]*3);
				h.script._world.check_moneyData();
				h.script._world.anim_effect_04.SetTrigger("win");
				h.script._player_stats.effectsound_play(9);
			}
			else
			{
				h.script._world.anim_effect_04.SetTrigger("lose");
				h.script._player_stats.effectsound_play(3);
			}
		}
	}

//EQUIP
	public void click_target_edison(int a)
	{
		h.script._world.sound_play(2);
		list_upgrade_equip_arr[target_num_edison].selected.SetActive(false);
		list_upgrade_equip_arr[a].selected.SetActive(true);
		target_num_edison = a;

		// Both rates are looked up by the equipment's current grade, so they stay the same across
		// all levels within a grade.
		text_SuccessRate_edison.text = string.Format("{0}%",h.script._player_stats.equip_arr[target_num_edison].success_rate[h.script._player_stats.equip_arr[target_num_edison].grade]);
		text_SuccessRate_edison_P.text = string.Format("{0}%",h.script._player_stats.equip_arr[target_num_edison].success_rate_P[h.script._player_stats.equip_arr[target_num_edison].grade]);

		// The dia cost shown here is recomputed with the same formula in upgrade_edison_item_P:
		// entry 0 costs 9 plus 4 per grade, and other entries cost 7 plus 3 per grade. At grade 2
		// that is 17 and 13 dia.
		if(target_num_edison.Equals(0))
		{
			equip_upgrade_dia_price.text = string.Format("{0}",(9+(h.script._player_stats.equip_arr[target_num_edison].grade*4)));
		}
		else
		{
			equip_upgrade_dia_price.text = string.Format("{0}",(7+(h.script._player_stats.equip_arr[target_num_edison].grade*3)));
		}
	}

	/// <summary>
	/// Gold path, with the price read by current grade. Level 9 at grade 4 is the top, so that
	/// combination is refused with message 7 before any gold is taken. On payment, equip_upgrade_P
	/// is cleared so that result_edison uses success_rate.
	/// </summary>
	public void upgrade_edison_item()
	{
		if(h.script._world.gold>=h.script._player_stats.equip_arr[target_num_edison].price[h.script._player_stats.equip_arr[target_num_edison].grade])
		{
			if(h.script._player_stats.equip_arr[target_num_edison].level.Equals(9)&&h.script._player_stats.equip_arr[target_num_edison].grade.Equals(4))
			{
				h.script._world.effect_systemtext(7);
			}
			else
			{
				h.script._world.gold = h.script._world.gold-h.script._player_stats.equip_arr[target_num_edison].price[h.script._player_stats.equip_arr[target_num_edison].grade];
				h.script._world.check_moneyData();
				equip_upgrade_P = false;
				upgrade_ani_image.sprite = upgrade_ani_image_arr[0];
				h.script._world.cookieNupgrade_anim.SetTrigger("equip_upgrade");
				h.script._world.sound_play(4);
			}

		}
		else
		{
			h.script._world.effect_systemtext(13);
		}
	}

	/// <summary>
	/// Dia path. The two branches differ only in the cost formula, which matches
	/// click_target_edison. A shortage reports message 10, not the gold shortage message 13.
	/// </summary>
	public void upgrade_edison_item_P()
	{
		if(target_num_edison.Equals(0))
		{
			if(h.script._world.dia>=(9+(h.script._player_stats.equip_arr[target_num_edison].grade*4)))
			{
				if(h.script._player_stats.equip_arr[target_num_edison].level.Equals(9)&&h.script._player_stats.equip_arr[target_num_edison].grade.Equals(4))
				{
					h.script._world.effect_systemtext(7);
				}
				else
				{
					h.script._world.dia = h.script._world.dia-(9+(h.script._player_stats.equip_arr[target_num_edison].grade*4));
					h.script._world.check_moneyData();
					equip_upgrade_P = true;
					upgrade_ani_image.sprite = upgrade_ani_image_arr[1];
					h.script._world.cookieNupgrade_anim.SetTrigger("equip_upgrade");
					h.script._world.sound_play(4);
				}
			}
			else
			{
				h.script._world.effect_systemtext(10);
			}
		}
		else
		{
			if(h.script._world.dia>=(7+(h.script._player_stats.equip_arr[target_num_edison].grade*3)))
			{
				if(h.script._player_stats.equip_arr[target_num_edison].level.Equals(9)&&h.script._player_stats.equip_arr[target_num_edison].grade.Equals(4))
				{
					h.script._world.effect_systemtext(7);
				}
				else
				{
					h.script._world.dia = h.script._world.dia-(7+(h.script._player_stats.equip_arr[target_num_edison].grade*3));
					h.script._world.check_moneyData();
					equip_upgrade_P = true;
					upgrade_ani_image.sprite = upgrade_ani_image_arr[1];
					h.script._world.cookieNupgrade_anim.SetTrigger("equip_upgrade");
					h.script._world.sound_play(4);
				}
			

			}
			else
			{
				h.script._world.effect_systemtext(10);
			}
		}
	}



	/// <summary>
	/// Rolls randomint(0,100) and succeeds when the roll is below the rate for the current grade,
	/// using success_rate_P after a dia payment and success_rate after a gold payment. It acts on
	/// target_num_edison as it stands when this runs. Equipment data is saved on both outcomes; a
	/// failure leaves level and grade unchanged and keeps the payment.
	/// </summary>
	public void result_edison()
	{
		int a = h.script._player_stats.randomint(0,100);
		if(equip_upgrade_P)
		{
			if(a<h.script._player_stats.equip_arr[target_num_edison].success_rate_P[h.script._player_stats.equip_arr[target_num_edison].grade])
			{
				//success
				h.script._world.anim_effect_04.SetTrigger("success");
				h.script._player_stats.effectsound_play(2);
				equip_upgrade_success(target_num_edison);
			}
			else
			{
				//failire
				h.script._world.anim_effect_04.SetTrigger("failure");
				h.script._player_stats.effectsound_play(3);
			}
		}
		else
		{
			if(a<h.script._player_stats.equip_arr[target_num_edison].success_rate[h.script._player_stats.equip_arr[target_num_edison].grade])
			{
				//success
				h.script._world.anim_effect_04.SetTrigger("success");
				h.script._player_stats.effectsound_play(2);
				equip_upgrade_success(target_num_edison);
			}
			else
			{
				//failire
				h.script._world.anim_effect_04.SetTrigger("failure");
				h.script._player_stats.effectsound_play(3);
			}
		}
		h.script._player_stats.Save_EquipData();
	}

	/// <summary>
	/// Levels run from 0 to 9 within a grade. At level 9 below grade 4, the level wraps to 0 and
	/// the grade rises, so level 9 grade 1 becomes level 0 grade 2; otherwise only the level rises.
	/// </summary>
	void equip_upgrade_success(int a)
	{
		if(h.script._player_stats.equip_arr[a].level.Equals(9)&&h.script._player_stats.equip_arr[a].grade<4)
		{
			h.script._player_stats.equip_arr[a].level=0;
			h.script._player_stats.equip_arr[a].grade++;
		}
		else
		{
			h.script._player_stats.equip_arr[a].level++;

		}
		h.script._world.check_equip();
	}




	/// <summary>
	/// The cart is equip_arr entry 2; its price array is charged in dia here, not gold. The roll
	/// happens later in result_upgrade_cart.
	/// </summary>
	public void upgrade_cart()
	{
		if(h.script._world.dia>=(h.script._player_stats.equip_arr[2].price[h.script._player_stats.equip_arr[2].grade]))
		{
			if(h.script._player_stats.equip_arr[2].level.Equals(9)&&h.script._player_stats.equip_arr[2].grade.Equals(4))
			{
				h.script._world.effect_systemtext(7);
			}
			else
			{
			h.script._world.dia = h.script._world.dia-(h.script._player_stats.equip_arr[2].price[h.script._player_stats.equip_arr[2].grade]);
			h.script._world.check_moneyData();
			h.script._world.cookieNupgrade_anim.SetTrigger("cart_upgrade");
			h.script._world.sound_play(4);
			}
		}
		else
		{
			h.script._world.effect_systemtext(10);
		}
	}

	/// <summary>
	/// Uses only success_rate, with the same roll and the same level and grade carry rule as
	/// result_edison and equip_upgrade_success. It saves equipment data only on success and
	/// refreshes the cart view in both cases.
	/// </summary>
	public void result_upgrade_cart()
	{
		int a = h.script._player_stats.randomint(0,100);
		if(a<h.script._player_stats.equip_arr[2].success_rate[h.script._player_stats.equip_arr[2].grade])
		{
			//success
			h.script._world.anim_effect_04.SetTrigger("success");
			h.script._player_stats.effectsound_play(2);
			
			if(h.script._player_stats.equip_arr[2].level.Equals(9)&&h.script._player_stats.equip_arr[2].grade<4)
		{
			h.script._player_stats.equip_arr[2].level=0;
			h.script._player_stats.equip_arr[2].grade++;
		}
		else
		{
			h.script._player_stats.equip_arr[2].level++;

		}
		h.script._player_stats.Save_EquipData();
		}
		else
		{
			//failire
			h.script._world.anim_effect_04.SetTrigger("failure");
			h.script._player_stats.effectsound_play(3);
		}
		h.script._world.check_cart();
	}
	

	//CADO STORE
	public void click_target_dealer(int a)
	{
		h.script._world.sound_play(2);
		dealer_arr[target_num_dealer].selected.SetActive(false);
		dealer_arr[a].selected.SetActive(true);
		target_num_dealer = a;
	}

	/// <summary>
	/// A refresh costs a fixed 5 dia.
	/// </summary>
	public void btn_refresh_dealer()
	{
		if(h.script._world.dia>=5)
		{
			h.script._world.dia = h.script._world.dia-5;
			h.script._world.check_moneyData();
			refresh_dealer();
		}
		else
		{
			h.script._world.effect_systemtext(10);
		}
	}

	/// <summary>
	/// Rerolls every dealer entry except the last, which keeps its item, count and sold state. All
	/// spanner icons are cleared first so the second loop can set them afresh.
	/// </summary>
	public void refresh_dealer()
	{
		for(int i=0;i<(dealer_arr.Length-1);i++)
		{
			dealer_arr[i].icon_spanner.SetActive(false);
		}
		for(int i=0;i<(dealer_arr.Length-1);i++)
		{
			dealer_arr[i].check_sold_out = 0;
			dealer_arr[i].sold_out.SetActive(false);
			dealer_arr[i].item = h.script._player_stats.randomint(0,46);
			dealer_arr[i].img_item.sprite = h.script._all_stats.source_arr[dealer_arr[i].item].sprite;
			// Integer division by the item's grade, so a roll of 35 for a grade 3 item gives a
			// stack of 11.
			dealer_arr[i].item_num = h.script._player_stats.randomint(20,50)/h.script._all_stats.source_arr[dealer_arr[i].item].grade;
			dealer_arr[i].text_item_num.text = dealer_arr[i].item_num.ToString();

			// The spanner turns on when the item matches either required material, item0 or item1,
			// of any machine at its current level.
			for(int j=0;j<h.script._world.machine_level.Length;j++)
			{
				if(dealer_arr[i].item.Equals(h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[j]].item0[j])||dealer_arr[i].item.Equals(h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[j]].item1[j]))
				{
					dealer_arr[i].icon_spanner.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Sold entries are ignored without a message. Entries 0 and 1 add source items to the
	/// inventory through dealer_get, which also charges the price and marks the entry sold. Other
	/// entries place item 13 into the first free pocket slot and deduct 10 dia, leaving
	/// check_sold_out unchanged.
	/// </summary>
	public void buy_dealer_item()
	{
		if(dealer_arr[target_num_dealer].check_sold_out.Equals(0))
		{
			if(h.script._world.dia>=dealer_arr[target_num_dealer].price)
			{
				if(target_num_dealer<2)
				{
					//get
					dealer_get(dealer_arr[target_num_dealer].item,dealer_arr[target_num_dealer].item_num);
				}
				else
				{
					for(int i=0;i<h.script._inven_stats.pocket_arr.Length;i++)
					{
						if(h.script._inven_stats.pocket_arr[i].stats.Equals(0))
						{
							h.script._inven_stats.pocket_arr[i].stats = 1;
							h.script._inven_stats.pocket_arr[i].item = 13;
							//mony check
							h.script._world.dia = h.script._world.dia-10;
							h.script._world.check_moneyData();

							h.script._world.check_pocket();
							h.script._world.effect_success();
							h.script._world.sound_play(11);
							break;
						}

						if(i.Equals(h.script._inven_stats.pocket_arr.Length-1))
						{
							h.script._world.effect_systemtext(2);
						}
					}
				}
			}
			else
			{
				h.script._world.effect_systemtext(10);
			}
		}
	}

	/// <summary>
	/// Stacks onto the first occupied slot that already holds the item. The search for an empty
	/// slot runs only when the loop reaches the last index without a match, and it uses the first
	/// slot with stats 0. If no slot is free, message 1 is shown and nothing is charged, since only
	/// dealer_get_success deducts.
	/// </summary>
	void dealer_get(int item,int num)
	{
		for(int i=0;i<h.script._inven_stats.inven_arr.Length;i++)
		{
			if(h.script._inven_stats.inven_arr[i].stats.Equals(1))
			{
				if(h.script._inven_stats.inven_arr[i].item.Equals(item))
				{
					h.script._inven_stats.inven_arr[i].item_num = h.script._inven_stats.inven_arr[i].item_num+num;
					dealer_get_success();
					break;
				}

				//인벤토리내 아이템을 검색했지만 발견못한경우 빈공간을 검색
				if(i.Equals(h.script._inven_stats.inven_arr.Length-1))
				{
					for(int j=0;j<h.script._inven_stats.inven_arr.Length;j++)
					{
						if(h.script._inven_stats.inven_arr[j].stats.Equals(0))
						{
							h.script._inven_stats.inven_arr[j].stats = 1;
							h.script._inven_stats.inven_arr[j].item = item;
							h.script._inven_stats.inven_arr[j].item_num = num;
							dealer_get_success();
							break;
						}

						if(j.Equals(h.script._inven_stats.inven_arr.Length-1))
						{
							h.script._world.effect_systemtext(1);
						}
					}
				}		

			}
			else
			{
				//빈공간을 검색
				if(i.Equals(h.script._inven_stats.inven_arr.Length-1))
				{
					for(int j=0;j<h.script._inven_stats.inven_arr.Length;j++)
					{
						if(h.script._inven_stats.inven_arr[j].stats.Equals(0))
						{
							h.script._inven_stats.inven_arr[j].stats = 1;
							h.script._inven_stats.inven_arr[j].item = item;
							h.script._inven_stats.inven_arr[j].item_num = num;
							dealer_get_success();
							break;
						}

						if(j.Equals(h.script._inven_stats.inven_arr.Length-1))
						{
							h.script._world.effect_systemtext(1);
						}
					}
				}
			}
		}
	}


	/// <summary>
	/// Charges the selected dealer entry's price and marks it sold, so target_num_dealer must stay
	/// unchanged while dealer_get runs.
	/// </summary>
	void dealer_get_success()
	{
		//mony check
		h.script._world.dia = h.script._world.dia-dealer_arr[target_num_dealer].price;
		h.script._world.check_moneyData();

		//grananted effect
		dealer_arr[target_num_dealer].check_sold_out = 1;
		dealer_arr[target_num_dealer].sold_out.SetActive(true);

		//inven check
		h.script._world.effect_success();
		h.script._world.sound_play(11);
		h.script._world.check_inven();
		h.script._world.check_weight();
	}

	/// <summary>
	/// check_invenprice runs first so that tmp_all_sellprice reflects the current inventory. When
	/// that total is 0, nothing is sold, but the tutorial step below can still complete.
	/// </summary>
	public void sellall_junkshop()
	{
		h.script._world.check_invenprice();
		if(h.script._world.tmp_all_sellprice>0)
		{
			for(int i=0;i<h.script._inven_stats.inven_arr.Length;i++)
			{
				if(h.script._inven_stats.inven_arr[i].stats.Equals(1)&&h.script._inven_stats.inven_arr[i].Lock_item.Equals(0))
				{
					// Quest counters are credited with the stack size for certain item indexes
					// before the inventory is cleared.
					if(h.script._inven_stats.inven_arr[i].item.Equals(9)){h.script._quest.quest_plus(11,h.script._inven_stats.inven_arr[i].item_num);}
					else if(h.script._inven_stats.inven_arr[i].item.Equals(20)){h.script._quest.quest_plus(12,h.script._inven_stats.inven_arr[i].item_num);}
					else if(h.script._inven_stats.inven_arr[i].item.Equals(26)){h.script._quest.quest_plus(13,h.script._inven_stats.inven_arr[i].item_num);}
					else if(h.script._inven_stats.inven_arr[i].item.Equals(32)){h.script._quest.quest_plus(14,h.script._inven_stats.inven_arr[i].item_num);}
					else if(h.script._inven_stats.inven_arr[i].item.Equals(44)){h.script._quest.quest_plus(15,h.script._inven_stats.inven_arr[i].item_num);}
				}
			}

			// Payout multiplier: from level 2 up it is the level times 0.5, truncated, so level 3
			// gives 1 and level 5 gives 2; below level 2 it is the level itself, so level 1 gives
			// 1.
			if(h.script._player_stats.player_level>=2)
			{
				h.script._world.gold = h.script._world.gold+(h.script._world.tmp_all_sellprice*(int)(h.script._player_stats.player_level*0.5f)); 
			}
			else
			{
				h.script._world.gold = h.script._world.gold+(h.script._world.tmp_all_sellprice*h.script._player_stats.player_level); 
			}
			
			h.script._world.clear_inven();
			h.script._world.effect_success();
			h.script._world.sound_play(11);
			h.script._world.check_moneyData();
			h.script._quest.quest_plus(27,1);
			h.script._world.check_invenprice();
		}

		if(singletone.Instance.On_tutorial.Equals(6))
		{
			h.script._tuto.tutorial_arr[6].tuto_completed=1;
			h.script._world.effect_success();
			h.script._tuto.check_tutorial();
		}
	}

	public void sell_junkshop()
	{
		// Only a selected index below 30 that holds an unlocked item can be sold.
		if((h.script._inven_stats.target_num_inven<30)&&(h.script._inven_stats.inven_arr[h.script._inven_stats.target_num_inven].stats.Equals(1))&&(h.script._inven_stats.inven_arr[h.script._inven_stats.target_num_inven].Lock_item.Equals(0)))
		{
			//grant
			if(h.script._player_stats.player_level>=2)
			{
				// Payout is sell_price times stack size times the same multiplier as
				// sellall_junkshop, so a sell_price of 10 and 5 items at level 4 give 10*5*2 = 100
				// gold.
				h.script._world.gold = h.script._world.gold+(h.script._all_stats.source_arr[h.script._inven_stats.inven_arr[h.script._inven_stats.target_num_inven].item].sell_price*h.script._inven_stats.inven_arr[h.script._inven_stats.target_num_inven].item_num*(int)(h.script._player_stats.player_level*0.5f));
			}
			else
			{
				h.script._world.gold = h.script._world.gold+(h.script._all_stats.source_arr[h.script._inven_stats.inven_arr[h.script._inven_stats.target_num_inven].item].sell_price*h.script._inven_stats.inven_arr[h.script._inven_stats.target_num_inven].item_num*h.script._player_stats.player_level);
			}
			
			h.script._world.check_moneyData();

			//substract
			h.script._inven_stats.inven_arr[h.script._inven_stats.target_num_inven].stats = 0;
			h.script._inven_stats.inven_arr[h.script._inven_stats.target_num_inven].item_num = 0;

			//inven check
			h.script._world.effect_success();
			h.script._world.sound_play(11);
			h.script._world.check_inven();
			h.script._world.check_weight();

			if(singletone.Instance.On_tutorial.Equals(6))
			{
				h.script._tuto.tutorial_arr[6].tuto_completed=1;
				h.script._world.effect_success();
				h.script._tuto.check_tutorial();
			}
			h.script._quest.quest_plus(27,1);
			h.script._world.check_invenprice();
		}
	}


	//TELEPORT AND MACHINE
	public void click_target_map(int a)
	{
		h.script._world.sound_play(2);
		target_map[target_num_map].SetActive(false);
		target_map[a].SetActive(true);
		target_num_map = a;
		// Also stored as playerGPS_target, which buy_map_teleport uses for the level limit check.
		h.script._world.playerGPS_target = a;
	}

	/// <summary>
	/// Costs nothing and works from any location except 0, which then becomes the player's
	/// location. Because house_in_out_target is set to 1 just before, the check below always leaves
	/// house_in_out false on this path.
	/// </summary>
	public void home_teleport()
	{
		if(h.script._world.playerGPS!=0)
		{
			h.script._world.house_in_out_target = 1;
			h.script._player.player_object.position = h.script._player.target_spot_object[0].transform.position;
			h.script._world.playerGPS=0;

			if(h.script._world.house_in_out_target.Equals(0)){h.script._world.house_in_out=true;}
			else{h.script._world.house_in_out=false;}

			h.script._world.POP_clear(0);
			h.script._world.check_in_out();
			h.script._world.effect(0);

			if(singletone.Instance.On_tutorial.Equals(7))
			{
				h.script._tuto.tutorial_arr[7].tuto_completed=1;
				h.script._tuto.check_tutorial();
			}
		}
		else
		{
			h.script._world.effect_systemtext(3);
		}
	}
	/// <summary>
	/// Checks in this order: time_stats is not 3, the destination differs from the current
	/// location, the destination's map_limit is not above player_level, and the player has at least
	/// 1 dia. Destination 0 passes the checks but does nothing, leaving travel home to
	/// home_teleport.
	/// </summary>
	public void buy_map_teleport()
	{
		if(h.script._world.time_stats!=3)
		{
			if(h.script._world.playerGPS!=target_num_map)
			{
				if(h.script._map.map_arr[h.script._world.playerGPS_target].map_limit>h.script._player_stats.player_level)
				{
					h.script._world.effect_systemtext(9);
				}
				else
				{
					if(h.script._world.dia>=1)
					{
						if(target_num_map!=0)
						{
							h.script._world.house_in_out_target = 0;
							h.script._player.move_spot(1,target_num_map);
							h.script._world.playerGPS=target_num_map;
							teleport_bought();
							h.script._world.check_in_out();
						}
					}
					else
					{
						h.script._world.effect_systemtext(10);
					}
				}
			}
			else
			{
				h.script._world.effect_systemtext(3);
			}
		}
		else
		{
			h.script._world.effect_systemtext(17);
		}
	}

	/// <summary>
	/// Flat charge of 1 dia per teleport.
	/// </summary>
	void teleport_bought()
	{
		h.script._world.dia = h.script._world.dia-1;
		h.script._world.check_moneyData();
		h.script._quest.quest_plus(10,1);
		h.script._world.effect(0);
	}

	public void click_target_vaccine(int a)
	{
		h.script._world.sound_play(2);
		target_vaccine[target_num_vaccine].SetActive(false);
		target_vaccine[a].SetActive(true);
		target_num_vaccine = a;
	}

	/// <summary>
	/// Requires zombie_stats[0] other than 7, enough gold and drug for the chosen vaccine, 400
	/// generator and no change already running (zombie_change_ing 0). These are checked in that
	/// order, with a distinct message for each.
	/// </summary>
	public void make_vaccine()
	{
		if(h.script._world.zombie_stats[0]!=7)
		{
			if(h.script._world.gold>=h.script._all_stats.vaccine_arr[target_num_vaccine].gold)
			{
				if(h.script._world.drug>=h.script._all_stats.vaccine_arr[target_num_vaccine].drug)
				{
					if(h.script._world.generator>=400)
					{
						if(h.script._world.zombie_change_ing.Equals(0))
								{
									h.script._world.POP_clear(0);

									// The charge is the listed cost minus a discount of cost times
									// unique_item_arr[6].now_effect, truncated; with a cost of
									// 1000 and a now_effect of 0.2, 800 is deducted. The balance
									// checks above use the undiscounted cost.
									h.script._world.gold = h.script._world.gold-(h.script._all_stats.vaccine_arr[target_num_vaccine].gold-(int)(h.script._all_stats.vaccine_arr[target_num_vaccine].gold*h.script._all_stats.unique_item_arr[6].now_effect));
									h.script._world.drug = h.script._world.drug-(h.script._all_stats.vaccine_arr[target_num_vaccine].drug-(int)(h.script._all_stats.vaccine_arr[target_num_vaccine].drug*h.script._all_stats.unique_item_arr[6].now_effect));
									h.script._world.generator=h.script._world.generator-400;
									h.script._world.check_moneyData();
									h.script._world.check_PlayerhelthData();

									
									h.script._world.zombie_change_group = target_num_vaccine;
									h.script._world.start_zombie_change(target_num_vaccine);
									h.script._world.vaccine_effect_color(target_num_vaccine);

									h.script._quest.quest_plus(22,1);

									switch (target_num_vaccine)
									{
										case 0 :
											h.script._GPGS.Achievement("ACHIEVEMENT_ID_VACCINE_0");
										break;
										case 1 :
											h.script._GPGS.Achievement("ACHIEVEMENT_ID_VACCINE_1");
										break;
										case 2 :
											h.script._GPGS.Achievement("ACHIEVEMENT_ID_VACCINE_2");
										break;
										case 3 :
											h.script._GPGS.Achievement("ACHIEVEMENT_ID_VACCINE_3");
										break;
									}

									h.script._world.effect(2);
								}
								else
								{
									h.script._world.effect_systemtext(18);
								}
					}
					else
					{
						h.script._world.effect_systemtext(20);
					}
				}
				else
				{
					h.script._world.effect_systemtext(14);
				}
			}
			else
			{
				h.script._world.effect_systemtext(13);
			}
		}
		else
		{
				h.script._world.effect_systemtext(8);
		}
	}
	




	/// <summary>
	/// Looks for any unlocked, occupied slot holding either material the machine needs at its
	/// current level. Finding one leads to a single call to btn_machine_upgrade_sub, which then
	/// drains every matching slot. An out-of-range lookup for that machine or level is caught and
	/// the slot is skipped. The level-up check, refreshes and save run whether or not anything was
	/// found.
	/// </summary>
	public void btn_machine_upgrade(int a)
	{
		for(int i=0;i<h.script._inven_stats.inven_arr.Length;i++)
		{
			if(h.script._inven_stats.inven_arr[i].stats.Equals(1))
			{
				try
				{
					if(h.script._inven_stats.inven_arr[i].item.Equals(h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item0[a]) || h.script._inven_stats.inven_arr[i].item.Equals(h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item1[a]))
					{
						if(h.script._inven_stats.inven_arr[i].Lock_item.Equals(0))
						{
							h.script._world.sound_play(4);
							btn_machine_upgrade_sub(a);
							break;
						}
					}
				}
				catch(System.IndexOutOfRangeException)
				{
				}
			}
		}
		
		check_machine_levelup(a);
		h.script._world.check_inven();
		h.script._world.check_weight();
		h.script._world.check_machine();
		h.script._world.Save_machinedata();
	}

	/// <summary>
	/// Below level 9, moves material from each unlocked slot into item0_now and item1_now, up to
	/// item0_max and item1_max. A stack that fits is moved whole and its slot emptied; a larger
	/// stack gives only the shortfall. With item0_max 50 and item0_now 30, a stack of 10 leaves
	/// item0_now at 40 and clears the slot, while a stack of 35 leaves 15 in the slot and sets
	/// item0_now to 50.
	/// </summary>
	void btn_machine_upgrade_sub(int a)
	{
		if(h.script._world.machine_level[a]<9)
		{
		for(int i=0;i<h.script._inven_stats.inven_arr.Length;i++)
		{
			if(h.script._inven_stats.inven_arr[i].stats.Equals(1)&&h.script._inven_stats.inven_arr[i].Lock_item.Equals(0))
			{
				if(h.script._inven_stats.inven_arr[i].item.Equals(h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item0[a])&&h.script._all_stats.machine_arr[a].item0_now<h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item0_max[a])
				{
					if(h.script._inven_stats.inven_arr[i].item_num<=(h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item0_max[a]-h.script._all_stats.machine_arr[a].item0_now))
					{
						h.script._all_stats.machine_arr[a].item0_now = h.script._all_stats.machine_arr[a].item0_now+h.script._inven_stats.inven_arr[i].item_num;
						
						h.script._inven_stats.inven_arr[i].stats = 0;
						h.script._inven_stats.inven_arr[i].item_num = 0;
					}
					else
					{
						h.script._inven_stats.inven_arr[i].item_num = h.script._inven_stats.inven_arr[i].item_num-(h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item0_max[a]-h.script._all_stats.machine_arr[a].item0_now);
						h.script._all_stats.machine_arr[a].item0_now = h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item0_max[a];
					}
				}
				
				if(h.script._inven_stats.inven_arr[i].item.Equals(h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item1[a])&&h.script._all_stats.machine_arr[a].item1_now<h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item1_max[a])		
				{
					if(h.script._inven_stats.inven_arr[i].item_num<=(h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item1_max[a]-h.script._all_stats.machine_arr[a].item1_now))
					{
						h.script._all_stats.machine_arr[a].item1_now = h.script._all_stats.machine_arr[a].item1_now+h.script._inven_stats.inven_arr[i].item_num;
						
						h.script._inven_stats.inven_arr[i].stats = 0;
						h.script._inven_stats.inven_arr[i].item_num = 0;
					}
					else
					{
						h.script._inven_stats.inven_arr[i].item_num = h.script._inven_stats.inven_arr[i].item_num-(h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item1_max[a]-h.script._all_stats.machine_arr[a].item1_now);
						h.script._all_stats.machine_arr[a].item1_now = h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item1_max[a];
					}
				}
			}
		}
		}
	}

	/// <summary>
	/// Levels the machine up only when both material counts have reached their maxima for the
	/// current level and the level is under 9. It then resets both counts to 0 for the next level's
	/// requirements. Machine 0 unlocks one achievement, and every other index unlocks the other.
	/// </summary>
	void check_machine_levelup(int a)
	{
		if((h.script._world.machine_level[a]<9)&&(h.script._all_stats.machine_arr[a].item0_now>=h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item0_max[a])&&(h.script._all_stats.machine_arr[a].item1_now>=h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item1_max[a]))
		{
			h.script._world.machine_level[a]++;
			h.script._all_stats.machine_arr[a].item0_now = 0;
			h.script._all_stats.machine_arr[a].item1_now = 0;
			h.script._world.effect(8);

			if(a.Equals(0))
			{
				h.script._GPGS.Achievement("ACHIEVEMENT_ID_MACHINE_0");
			}
			else
			{
				h.script._GPGS.Achievement("ACHIEVEMENT_ID_MACHINE_1");
			}
		}
	}

	/// <summary>
	/// Fixed rate of 500000 gold for 1000 drug.
	/// </summary>
	public void btn_npc_trade0()
	{
		if(h.script._world.gold>=500000)
		{
			h.script._world.gold = h.script._world.gold-500000;
			h.script._world.drug = h.script._world.drug+1000;
			h.script._world.check_moneyData();

			h.script._quest.quest_plus(17,1);
			
			h.script._world.effect_success();
			h.script._world.sound_play(14);
		}
		else
		{
			h.script._world.effect_systemtext(13);
		}
	}

	/// <summary>
	/// Fixed rate of 1 dia for 50000 gold.
	/// </summary>
	public void btn_npc_trade1()
	{
		if(h.script._world.dia>=1)
		{
			h.script._world.dia = h.script._world.dia-1;
			h.script._world.gold = h.script._world.gold+50000;
			h.script._world.check_moneyData();

			h.script._quest.quest_plus(17,1);

			h.script._world.effect_success();
			h.script._world.sound_play(14);
		}
		else
		{
			h.script._world.effect_systemtext(10);
		}
	}

	/// <summary>
	/// Fixed rate of 500 drug for 250000 gold.
	/// </summary>
	public void btn_npc_trade2()
	{
		if(h.script._world.drug>=500)
		{
			h.script._world.drug = h.script._world.drug-500;
			h.script._world.gold = h.script._world.gold+250000;
			h.script._world.check_moneyData();
			h.script._quest.quest_plus(17,1);
			h.script._world.effect_success();
			h.script._world.sound_play(14);
		}
		else
		{
			h.script._world.effect_systemtext(14);
		}
	}

	/// <summary>
	/// Removes the first pocket item with index 9 and calls plus_fever(1). The not-found message
	/// fires only if the last pocket slot is empty; when that slot holds another item, the loop
	/// ends without a message.
	/// </summary>
	public void btn_npc_trade3()
	{
		for(int i=0;i<h.script._inven_stats.pocket_arr.Length;i++)
	{
		if(h.script._inven_stats.pocket_arr[i].stats.Equals(1))
		{
			if(h.script._inven_stats.pocket_arr[i].item.Equals(9))
			{
				h.script._inven_stats.pocket_arr[i].stats = 0;
				h.script._world.plus_fever(1);
				h.script._world.check_pocket();
				
				h.script._world.check_weight();

				h.script._quest.quest_plus(17,1);

				h.script._world.effect_success();
				h.script._world.sound_play(14);

				break;
			}
		}
		else
		{
			if(i.Equals(h.script._inven_stats.pocket_arr.Length-1))
			{
				h.script._world.effect_systemtext(12);
			}
		}
	}
	}

	/// <summary>
	/// One unit from the first unlocked stack of item 47 buys 3 dia. As in the other trade loops,
	/// the not-found message depends on the last slot being empty.
	/// </summary>
	public void btn_npc_trade4()
	{
		for(int i=0;i<h.script._inven_stats.inven_arr.Length;i++)
	{
		if(h.script._inven_stats.inven_arr[i].stats.Equals(1))
		{
			if(h.script._inven_stats.inven_arr[i].item.Equals(47)&&h.script._inven_stats.inven_arr[i].Lock_item.Equals(0))
			{
				h.script._inven_stats.inven_arr[i].item_num--;
				h.script._world.dia = h.script._world.dia+3;
				h.script._world.check_moneyData();
				
				h.script._world.check_inven();
				h.script._world.check_weight();

				h.script._quest.quest_plus(17,1);
				h.script._world.effect_success();
				h.script._world.sound_play(14);
				break;
			}
		}
		else
		{
			if(i.Equals(h.script._inven_stats.inven_arr.Length-1))
			{
				h.script._world.effect_systemtext(12);
			}
		}
	}
	}

	/// <summary>
	/// Same scan as btn_npc_trade4 but for item 48, paying 2000 drug per unit.
	/// </summary>
	public void btn_npc_trade5()
	{
		for(int i=0;i<h.script._inven_stats.inven_arr.Length;i++)
	{
		if(h.script._inven_stats.inven_arr[i].stats.Equals(1))
		{
			if(h.script._inven_stats.inven_arr[i].item.Equals(48)&&h.script._inven_stats.inven_arr[i].Lock_item.Equals(0))
			{
				// Each trade uses up exactly one unit of item 48.
				h.script._inven_stats.inven_arr[i].item_num--;
				h.script._world.drug = h.script._world.drug+2000;
				h.script._world.check_moneyData();
				
				h.script._world.check_inven();
				h.script._world.check_weight();

				h.script._quest.quest_plus(17,1);

				h.script._world.effect_success();
				h.script._world.sound_play(14);
				break;
			}
		}
		else
		{
			if(i.Equals(h.script._inven_stats.inven_arr.Length-1))
			{
				h.script._world.effect_systemtext(12);
			}
		}
	}
	}

	/// <summary>
	/// Fixed rate of 5 dia for 1000 drug.
	/// </summary>
	public void btn_npc_exchange_1()
	{
		if(h.script._world.dia>=5)
		{
			h.script._world.dia = h.script._world.dia-5;
			h.script._world.drug = h.script._world.drug+1000;
			h.script._world.check_moneyData();
			h.script._quest.quest_plus(17,1);
			h.script._world.effect_success();
			h.script._world.sound_play(14);
		}
		else
		{
			h.script._world.effect_systemtext(10);
		}
	}
}
