/*
 * Shows a price prompt for waking a kitten or replaying a dream game, and on pay charges emeralds
 * and hands the action back to PanelSleepScript.
 */
using UnityEngine;

public class PanelShowPriceScript : MonoBehaviour 
{
	public enum state {wake_up, replay};
	public PanelSleepScript panelSleep;
	public UILabel text;
	public UILabel price;
	public state curr_state;
	
	public GameObject buttonBuy;
	
	public TweenScale tweenScaleNoMoney;
	
	private TweenScale tweenScale;
	private GameSettingsScript settings;
	private PanelManagerScript panelManager;
	private PanelBotScript panelBot;
	
	void Awake()
	{
		// If UI Root or Panel_bot is absent, the field stays null; pay then shows the no-money
		// panel instead of the in-app one.
		if(GameObject.Find("UI Root"))
			panelManager = GameObject.Find("UI Root").GetComponent<PanelManagerScript>();
		
		if(GameObject.Find("Panel_bot"))
			panelBot = GameObject.Find("Panel_bot").GetComponent<PanelBotScript>();
		
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		tweenScale = GetComponent<TweenScale>();
		
		curr_state = state.wake_up;
	}
	
	void Update()
	{
	
	}
	
	public void Toggle()
	{
		// At tutorial step 11 the wake-up price reads 0; otherwise wake-up shows 7 and replay
		// shows 2, with the buy button shifted left for wake-up.
		if(curr_state == state.wake_up	&&	PlayerPrefs.GetInt("tutorial", 0) == 11)
		{
			text.text = LanguageScript.get_string(31);
			price.text = "0";
			buttonBuy.transform.localPosition = new Vector3(-80, -40, 0);
		}
		else if(curr_state == state.wake_up)
		{
			text.text = LanguageScript.get_string(31);
			price.text = "7";
			buttonBuy.transform.localPosition = new Vector3(-80, -40, 0);
		}
		else if(curr_state == state.replay)
		{
			text.text = LanguageScript.get_string(32);
			price.text = "2";
			buttonBuy.transform.localPosition = new Vector3(0, -40, 0);
		}
		
		
		bool isOpen = false;
		
		// The open state is read before CloseAll, and the tween is toggled only if the panel was
		// closed.
		if(transform.localScale.x > 0 )
			isOpen = true;
		
		panelManager.CloseAll();
		
		if(!isOpen)
			tweenScale.Toggle();
	}
	
	public void close()
	{
		tweenScale.Toggle();
		panelSleep.toggle_same_kitte();
	}
		
	public void pay()
	{
		// Needs 7 gems and takes them, none at tutorial step 12.
		if(curr_state == state.wake_up	&&	settings.emerald >= 7)
		{
			panelSleep.pay_wake_up();
            if(PlayerPrefs.GetInt("tutorial", 0) != 12)
                settings.emerald -= 7;
            
		}
		else if(curr_state == state.wake_up	&&	!panelBot)
		{
			tweenScale.Toggle();
			tweenScaleNoMoney.Toggle();
		}
		else if (curr_state == state.wake_up )
		{
			tweenScale.Toggle();
			panelBot.in_app_panel_toggle();
		}
		
		// Each block checks curr_state, so only one applies; replay calls replay_game before
		// deducting 2.
		if(curr_state == state.replay	&&	settings.emerald >= 2)
		{
			panelSleep.replay_game();
			settings.emerald -= 2;
		}
		else if(curr_state == state.replay	&&	!panelBot)
		{
			tweenScale.Toggle();
			tweenScaleNoMoney.Toggle();
		}
		else if(curr_state == state.replay)
		{
			tweenScale.Toggle();
			panelBot.in_app_panel_toggle();
		}
	}
}
