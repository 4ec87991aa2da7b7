/*
 * Runs the sleeping-kitten panel. toggle opens it for a kitten with a remaining time in seconds
 * and starts a once-per-second countdown shown as hours, minutes and seconds. From here the player
 * can pay to wake the kitten through PanelShowPriceScript or start a dream game. A game already
 * flagged in settings.game goes through the price panel in replay state, and replay_game then
 * loads the scene picked by last_game_ask after a fade.
 */
using UnityEngine;
using System.Collections;

public class PanelSleepScript : MonoBehaviour 
{
	public UILabel labelTime;
	public PanelShowPriceScript panelShowPrice;
	
	private TweenScale tweenScale;
	private KittenControllerScript lastKitten;
	private GameSettingsScript settings;
	
	private int TimeSec;
	
	/// <summary>
	/// 0 for the run game and 1 for jump_snow; set when a replay is offered and read by
	/// replay_game.
	/// </summary>
	private int last_game_ask;
	
	private PanelManagerScript panelManager;
	
	public FadingScript fadingScript;
	
	public TweenScale TweenScalePanelWakeUpFacebook;
	public UILabel labelFacebook;
	
	public GameObject[] notifDream;
	
	private bool loadGame;
	
	void Awake()
	{
		tweenScale = GetComponent<TweenScale>();
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		
		if(GameObject.Find("UI Root"))
			panelManager = GameObject.Find("UI Root").GetComponent<PanelManagerScript>();
	}
	
	void OnDisable()
	{
		StopCoroutine("remove_one_sec");
	}
	
	public void toggle(KittenControllerScript kittenController, int TimeToWait)
	{
		// Stops any earlier countdown, so only one remove_one_sec chain runs.
		StopAllCoroutines();
		
		bool isOpen = false;
		
		if(transform.localScale.x > 0 )
			isOpen = true;
		
		panelManager.CloseAll();
		
		if(!isOpen)
			tweenScale.Toggle();
		
		
		lastKitten = kittenController;
		
		TimeSec = TimeToWait;
		
		format_time();
		
		// Dream markers mirror PlayerPrefs: index 1 follows dream_jump and index 0 follows
		// dream_run, and each is shown when its key is not 0.
		if(PlayerPrefs.GetInt("dream_jump", 0) == 0)
			notifDream[1].SetActive(false);
		else
			notifDream[1].SetActive(true);
		
		if(PlayerPrefs.GetInt("dream_run", 0) == 0)
			notifDream[0].SetActive(false);
		else
			notifDream[0].SetActive(true);
		
		
		StartCoroutine("remove_one_sec");
	}
	
	public void toggle_same_kitte()
	{
		// Reopens the panel after the price panel closes, keeping the same kitten and restarting
		// the countdown from the current TimeSec.
		StopAllCoroutines();
		tweenScale.Toggle();
		format_time();
		StartCoroutine("remove_one_sec");
	}
	
	/// <summary>
	/// Reschedules itself every second and clamps at 0, so the label stays at 0 seconds.
	/// </summary>
	IEnumerator remove_one_sec()
	{
		yield return new WaitForSeconds(1);
		
		TimeSec--;
		
		if(TimeSec < 0)
			TimeSec = 0;
			
		format_time();
		
		StartCoroutine("remove_one_sec");
	}
	
	void format_time()
	{
		int sec = 0;
		int min = 0;
		int h = 0;
		
		string result_reste = string.Empty;
		
		// Hours and minutes are shown only when above 0, but seconds always are. Example: 3725
		// gives h 1, min (3725 % 3600) / 60 = 2 and sec 5, so the label reads 1, get_string(143),
		// 2, get_string(144), 5, get_string(145).
		h = TimeSec / 60 / 60;
		min = (TimeSec % (60*60)) / 60;
		sec = (TimeSec % 60);
		
		if(h > 0)
			result_reste = result_reste + h + LanguageScript.get_string(143) + " ";
		
		if(min > 0)
			result_reste = result_reste + min + LanguageScript.get_string(144) + " ";
		
		result_reste = result_reste + sec + LanguageScript.get_string(145);
		
		labelTime.text = result_reste;
	}
	
	public void wake_up_kitten()
	{
		Toggle();
		panelShowPrice.curr_state = PanelShowPriceScript.state.wake_up;
		panelShowPrice.Toggle();

	}
	
	public void ShowPanelFacebookWakeUp()
	{
		labelFacebook.text = LanguageScript.get_string(67);
		
		TweenScalePanelWakeUpFacebook.Toggle();
		panelShowPrice.Toggle();		
	}
	
	public void Close_panel_facebook()
	{
		TweenScalePanelWakeUpFacebook.Toggle();
		panelShowPrice.Toggle();
	}
	
	public void pay_wake_up()
	{
		lastKitten.wake_up();
		panelShowPrice.Toggle();
	}
	
	public void pay_wake_up_potion()
	{
		lastKitten.wake_up();
	}
	
	public void FacebookInvitWakeUp()
	{
		lastKitten.wake_up();
		TweenScalePanelWakeUpFacebook.Toggle();
	}
	
	/////////////// PLAY MINIGAME
	public void launch_running_game()
	{
		// settings.game holds a played flag per kitten, at its reference for run and at reference
		// + 3 for jump_snow; a set flag sends the player to the paid replay prompt.
		if(!settings.game[lastKitten.get_reference()])
		{
			settings.play_game(lastKitten.get_reference(), 0);
			TaskScript.valid_task(TaskScript.list_task.play_dreams);
            notifDream[0].SetActive(false);
            PlayerPrefs.SetInt("dream_run", 0);
            
            System.GC.Collect();
			Application.LoadLevel("run");
		}
		else
		{
			last_game_ask = 0;
			panelShowPrice.curr_state = PanelShowPriceScript.state.replay;
			panelShowPrice.Toggle();
			Toggle();
		}
	}
	
	public void launch_jump_snow()
	{
		if(!settings.game[lastKitten.get_reference()+3])
		{
			settings.play_game(lastKitten.get_reference(), 1);
			
			HFScript.valid_hf(HFScript.list_hf.play_dream);
			
			System.GC.Collect();
            notifDream[1].SetActive(false);
            PlayerPrefs.SetInt("dream_jump", 0);
			Application.LoadLevel("jump_snow");
		}
		else
		{
			last_game_ask = 1;
			panelShowPrice.curr_state = PanelShowPriceScript.state.replay;
			panelShowPrice.Toggle();
			Toggle();
		}
	}
	
	public void replay_game()
	{
		if(last_game_ask == 0)
		{
			settings.play_game(lastKitten.get_reference(), 0);
			
			System.GC.Collect();
			// loadGame stops a second fade and load if replay is confirmed twice.
			if(!loadGame)
				StartCoroutine( LaunchRun());
		}
		else
		{
			settings.play_game(lastKitten.get_reference(), 1);
			
			System.GC.Collect();
			if(!loadGame)
				StartCoroutine(LaunchSnow());
		}
	}
	
	IEnumerator LaunchRun()
	{
		loadGame = true;
		
		float fadeTime = fadingScript.BeginFade(1);
		yield return new WaitForSeconds(fadeTime);
		Application.LoadLevel("run");
	}
	
	IEnumerator LaunchSnow()
	{
		loadGame = true;
		
		float fadeTime = fadingScript.BeginFade(1);
		yield return new WaitForSeconds(fadeTime);
		Application.LoadLevel("jump_snow");
	}
	
	
	
	
	void Toggle()
	{
		bool isOpen = false;
		
		if(transform.localScale.x > 0 )
			isOpen = true;
		
		panelManager.CloseAll();
		
		if(!isOpen)
			tweenScale.Toggle();
	}
}
