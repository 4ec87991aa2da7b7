/*
 * Runs the accessory shop screen. On load it reads which of 24 items are owned from PlayerPrefs
 * into a static array, then sets up one or two kitten selectors from the kitten count and sleep
 * state. A controller reports each pressed item through last_reference_and_price, which checks the
 * day lock in check_available and keeps the price and reference that buy later charges in gold or
 * emeralds. A purchase marks the item owned in memory and in PlayerPrefs, saves it on the kitten
 * and shows a short purchased banner. Escape or go_back_home fades out once, then loads the level
 * scene.
 */
using UnityEngine;
using System.Collections;

public class PanelShopScript : MonoBehaviour 
{
	public GameObject necklace;
	public GameObject hat;
	public GameObject glass;
	public GameObject ears;
	
	public UILabel price_label;
	/// <summary>
	/// Item index and cost kept for buy; last_reference_and_price sets them only for an unlocked
	/// item that is not yet owned.
	/// </summary>
	private int _reference;
	private int _price;
	public GameObject price_and_buy;
	private GameSettingsScript _settings;
	public TweenPosition[] kitten_tween_pos;
	public UISprite[] sprite_side;
	public GameObject multiple_cat;
	public GameObject kitten;
	
	public GameObject parent_buy;
	
	public TweenPosition tweenPositionItemPurchasedPanel;
	public TweenScale panelNoMoneyScale;
	
	public UISprite sprite_money;
	
	public AudioClip caisse_sound;
	
	public FadingScript fadingScript;
	
	public GameObject button_buy;
	public GameObject button_day;
	
	public UILabel label_day;
	
	/// <summary>
	/// Set once a scene load has started, so more back presses start no second fade.
	/// </summary>
	private bool loadGame;
	
	/// <summary>
	/// True when the pending price is in emeralds, false for gold; taken from the caller's em flag.
	/// </summary>
	private bool emerald;
	
	public PanelInAppScript panelInApp;
	public PanelInAppScript panelInAppGold;
	
	
	/// <summary>
	/// Owned flag per item reference 0 to 23; it is static, so every instance shares it, and each
	/// Awake rebuilds it from PlayerPrefs.
	/// </summary>
	private static bool[] all_stuff;
	
	private KittenCustomizeScript kitten_custo;
	
	void Awake()
	{
		_settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		kitten_custo = GameObject.Find("kitten").GetComponent<KittenCustomizeScript>();
		
		all_stuff = new bool[24];
		
		int int_all = 0;
		
		for(int i = 0; i < all_stuff.Length; i++)
		{
			// Key all_stuff_<i> holds 1 for an owned item; any other value, including the default
			// 0, counts as not owned.
			int_all = PlayerPrefs.GetInt("all_stuff_" + i, 0);
			
			if(int_all == 1)
				all_stuff[i] = true;
			
			else
				all_stuff[i] = false;
		}
		
		// The price and buy controls stay hidden until an unowned item is picked.
		price_and_buy.SetActive(false);
	}
	
	void Start()
	{
		// With one kitten, the side selector is hidden, and the kitten model is also hidden if
		// sleep<reference> is 1.
		if(_settings.kitten_count == 1)
        {
            if (PlayerPrefs.GetInt("sleep" + GameSettingsScript.first_kitten.get_reference(), 0) == 1)
            {
                kitten.SetActive(false);
            }
            multiple_cat.SetActive(false);
        }
            
            
		else
		{
            // Each side sprite shows the kitten's head or a sleep icon; if the first kitten
            // sleeps, the second is selected so the shop opens on it.
            if (PlayerPrefs.GetInt("sleep" + GameSettingsScript.first_kitten.get_reference(), 0) == 0)
            {
                sprite_side[0].spriteName = "head_kitten_" + _settings.my_kittens[GameSettingsScript.first_kitten.get_reference()];
            }
            else
            {
                sprite_side[0].spriteName = "icon_sleep";
                select_second_kitten();
            }
                
            if (PlayerPrefs.GetInt("sleep" + GameSettingsScript.second_kitten.get_reference(), 0) == 0)
            {
                sprite_side[1].spriteName = "head_kitten_" + _settings.my_kittens[GameSettingsScript.second_kitten.get_reference()];
            }
            else
            {
                sprite_side[1].spriteName = "icon_sleep";
            }
		}
	}
	
	void Update()
	{
		// GetKey is true on every frame the key is held; the loadGame guard in go_back_home keeps
		// this to one scene load.
		if(Input.GetKey(KeyCode.Escape))
			go_back_home();
	}
	
	void toggle_purchased()
	{
		// Restarting the coroutine by name resets the 1.5 second timer, so back-to-back purchases
		// keep the banner up until 1.5 s after the last one; StopCoroutine by name finds only
		// coroutines that were started by name.
		tweenPositionItemPurchasedPanel.PlayForward();
		StopCoroutine("toggle_back_item_purchased");
		StartCoroutine("toggle_back_item_purchased");
	}
	
	IEnumerator toggle_back_item_purchased()
	{
		yield return new WaitForSeconds(1.5f);
		tweenPositionItemPurchasedPanel.PlayReverse();
	}
	
	//last reference (of accesory) pressed, interface with the controller
	public void last_reference_and_price(int reference, int price, bool em)
	{
		// For an unlocked item, the buy button replaces the day button. A reference of -1 skips
		// the owned lookup, which would index the array. Both -1 and an owned item go to the else
		// branch, where the choice is saved on the kitten with no charge.
		if(check_available(reference))
		{
			button_day.SetActive(false);
			button_buy.SetActive(true);
			
			if(reference != -1 && !already_bough(reference))
			{
				price_and_buy.SetActive(true);
				price_label.text = price + "";
				_price = price;
				_reference = reference;
			}
			else
			{
				price_and_buy.SetActive(false);
				kitten_custo.save_stuff(reference);
			}
		
			// The currency flag and icon are set for every unlocked pick, even when no price is
			// shown.
			emerald = em;
			
			if(emerald)
				sprite_money.spriteName = "gemmes";
			else
				sprite_money.spriteName = "gold_piece";
		}
		else
		{
			button_day.SetActive(true);
			button_buy.SetActive(false);
		}
	}
	
	/// <summary>
	/// Returns false and writes the unlock day into label_day when nbr_day (default 1) is too low.
	/// For example, reference 7 on day 3 gives the get_string(0) text followed by 4 and returns
	/// false, while on day 4 it returns true. References outside the four listed groups, such as 4,
	/// 5 or -1, are never locked.
	/// </summary>
	bool check_available(int reference)
	{
		int day = PlayerPrefs.GetInt("nbr_day", 1);
		
		label_day.text = "...";
		
		print("reference: " + reference);
		
		if(reference == 0	&&	day < 3)
            label_day.text = LanguageScript.get_string(0) + " " + 3;
		else if(reference == 1	&&	day < 5)
            label_day.text = LanguageScript.get_string(0) + " " + 5;
		else if(reference == 2	&&	day < 7)
            label_day.text = LanguageScript.get_string(0) + " " + 7;
		else if(reference == 3	&&	day < 9)
            label_day.text = LanguageScript.get_string(0) + " " + 9;
			
		if(reference == 6	&&	day < 2)
            label_day.text = LanguageScript.get_string(0) + " " + 2;
		else if(reference == 7	&&	day < 4)
            label_day.text = LanguageScript.get_string(0) + " " + 4;
		else if(reference == 8	&&	day < 6)
            label_day.text = LanguageScript.get_string(0) + " " + 6;
		else if(reference == 9	&&	day < 8)
            label_day.text = LanguageScript.get_string(0) + " " + 8;
		
		if(reference == 12	&&	day < 3)
            label_day.text = LanguageScript.get_string(0) + " " + 3;
		else if(reference == 13	&&	day < 5)
            label_day.text = LanguageScript.get_string(0) + " " + 5;
		else if(reference == 14	&&	day < 7)
            label_day.text = LanguageScript.get_string(0) + " " + 7;
		else if(reference == 15	&&	day < 9)
            label_day.text = LanguageScript.get_string(0) + " " + 9;
			
		if(reference == 18	&&	day < 4)
            label_day.text = LanguageScript.get_string(0) + " " + 4;
		else if(reference == 19	&&	day < 6)
            label_day.text = LanguageScript.get_string(0) + " " + 6;
		else if(reference == 20	&&	day < 8)
            label_day.text = LanguageScript.get_string(0) + " " + 8;
		else if(reference == 21	&&	day < 10)
            label_day.text = LanguageScript.get_string(0) + " " + 10;
			
		// Any lock branch overwrites the placeholder, so a changed label means the item is still
		// locked.
		if(label_day.text != "...")
			return false;
		
		return true;
	}
	
	/// <summary>
	/// The reference check makes both selector tweens toggle only on a real switch, which keeps
	/// them in step.
	/// </summary>
	public void select_first_kitten()
	{
		if(kitten_custo.reference != GameSettingsScript.first_kitten.get_reference())
		{
			kitten_custo.reference = GameSettingsScript.first_kitten.get_reference();
			
			kitten_tween_pos[0].Toggle();
			kitten_tween_pos[1].Toggle();
			
			// A sleeping kitten hides both its model and the buy controls; an awake one shows them
			// and refreshes its look.
			if(PlayerPrefs.GetInt("sleep"+GameSettingsScript.first_kitten.get_reference(), 0) == 1)
			{
				kitten.SetActive(false);
				parent_buy.SetActive(false);
			}
			else
			{
				parent_buy.SetActive(true);
				kitten.SetActive(true);
				kitten_custo.refresh();
			}
		}
	}
	
	public void select_second_kitten()
	{
		// Acts only with exactly two kittens and when the second is not already selected;
		// otherwise it mirrors select_first_kitten.
		if(_settings.kitten_count == 2	&&	kitten_custo.reference != GameSettingsScript.second_kitten.get_reference())
		{
			kitten_custo.reference = GameSettingsScript.second_kitten.get_reference();
			
			kitten_tween_pos[0].Toggle();
			kitten_tween_pos[1].Toggle();
			
			if(PlayerPrefs.GetInt("sleep"+GameSettingsScript.second_kitten.get_reference(), 0) == 1)
			{
				parent_buy.SetActive(false);
				kitten.SetActive(false);
			}
			else
			{
				parent_buy.SetActive(true);
				kitten.SetActive(true);
				kitten_custo.refresh();
			}
		}
	}
	
	/// <summary>
	/// Reads the static owned array, so the reference must be within 0 to 23.
	/// </summary>
	public bool already_bough(int reference)
	{
		return all_stuff[reference];
	}
	
	/// <summary>
	/// Of the four outcomes, exactly one runs per call: a gold charge, a gold in-app panel, an
	/// emerald charge or an emerald in-app panel. For example, gold 50, price 30 and emerald false
	/// leave gold at 20 and the item owned and saved.
	/// </summary>
	public void buy()
	{
		if(_settings.gold >= _price	&& !emerald)
		{
			AudioSource.PlayClipAtPoint(caisse_sound, Vector3.zero);
			
			_settings.gold -= _price;
			
			toggle_purchased();
			
			price_and_buy.SetActive(false);
			all_stuff[_reference] = true;
			
			PlayerPrefs.SetInt("all_stuff_" + _reference, 1);
			kitten_custo.save_stuff(_reference);
			
			// References 6 to 11 also validate the buy_hat task.
			if(_reference >= 6	&& _reference <= 11)
				TaskScript.valid_task(TaskScript.list_task.buy_hat);
			
			Send_analytics(_reference);
		}
		else if(!emerald)
			panelInAppGold.Toggle();
		
		if(_settings.emerald >= _price	&& emerald)
		{
			AudioSource.PlayClipAtPoint(caisse_sound, Vector3.zero);
			
			_settings.emerald -= _price;
			
			toggle_purchased();
			
			price_and_buy.SetActive(false);
			all_stuff[_reference] = true;
			
			PlayerPrefs.SetInt("all_stuff_" + _reference, 1);
			kitten_custo.save_stuff(_reference);
			
			if(_reference >= 6	&& _reference <= 11)
				TaskScript.valid_task(TaskScript.list_task.buy_hat);
			
			Send_analytics(_reference);
		}
		else if(emerald)
			panelInApp.Toggle();
	
	}
    
    private void Send_analytics(int reference)
    {
    }
	
	// DIRECT ACCESS TO PANEL & necessary button
	public void aff_hat()
	{
		// Each aff_ method first hides all four category panels, so only the chosen one stays
		// visible.
		hide_all();
		hat.SetActive(true);
	}
	
	public void aff_ears()
	{
		hide_all();
		ears.SetActive(true);
	}
	
	public void aff_necklace()
	{
		hide_all();
		necklace.SetActive(true);
	}
	
	public void aff_glass()
	{
		hide_all();
		glass.SetActive(true);
	}
	
	public void hide_all()
	{
		ears.SetActive(false);
		glass.SetActive(false);
		necklace.SetActive(false);
		hat.SetActive(false);
	}
	/////////////////////////////////////////////////////////////

	public void go_back_home()
	{
		if(!loadGame)
			StartCoroutine( return_house_cour() );
	}
	
	IEnumerator return_house_cour()
	{
		// Set before the fade starts, so go_back_home ignores calls made during it.
		loadGame = true;
		
        // BeginFade returns the fade's length, and the level scene loads only after that wait.
        float fadeTime = fadingScript.BeginFade(1);
		
		yield return new WaitForSeconds(fadeTime);
	
		Application.LoadLevel("level");
	}
}
