using UnityEngine;
using System.Collections;

/// <summary>
/// Bottom action panel: starts mini-games while consuming stock, opens panels, and fades out to
/// other scenes.
/// </summary>
public class PanelBotScript : MonoBehaviour {

	public ActiveWoolScript wool;
	public LaserScript laser;
	public CameraFollowScript camera_follow;
	public GameObject[] button_action;
	public PanelSleepScript panel_sleep;
	public UILabel nbrWoolLabel;
	public UILabel nbrLaserLabel;
	public UILabel nbrEatLabel;
	public UILabel nbrPoopLabel;
	public UILabel labelEmpty;
	public TweenScale tweenScaleEmpty;
	public bool up;
	public UILabel label_nbr_kitten;
	public GameObject button_settings;
	public TweenScale tweenScalePanelInApp;
	public TweenScale tweenScalePanelInAppGold;
	public TweenScale tweenPanelClose;
	public CountStarsScript count_stars;
	public GameObject all_progress;
	public GameObject all_games;
	public PanelManagerScript panelManager;
	public GameObject arrow_tuto;
	
	PanelLockScript panelLockScript;
	WoolGameScript woolGameScript;
	PoopGameScript poopGameScript;
	FoodGameScript foodGameScript;
	GriffoirGameScript griffoirGameScript;
	LaserGameScript laserGameScript;
	TweenPosition tween;
	KittenControllerScript kitten_script;
	GameSettingsScript settings;
	KittenControllerScript last_kitten;
	bool loading;
	FadingScript fadingScript;
	
	void Awake() {
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		foodGameScript = GameObject.Find ("MiniGames").GetComponent<FoodGameScript>();
		poopGameScript = GameObject.Find ("Poop_game").GetComponent<PoopGameScript>();
		griffoirGameScript = GameObject.Find ("Griffoir_game").GetComponent<GriffoirGameScript>();
		laserGameScript = GameObject.Find ("Laser_game").GetComponent<LaserGameScript>();
		woolGameScript = GameObject.Find ("Wool_game").GetComponent<WoolGameScript>();
		panelLockScript = GameObject.Find ("Panel_lock").GetComponent<PanelLockScript>();
		tween = GetComponent<TweenPosition>();
		fadingScript = GetComponent<FadingScript>();
		// Resets global gravity each time this panel wakes, since it is a process-wide setting.
		Physics.gravity = new Vector3(0, -9.81f, 0);
	}
	
	void Start () {
		// The "/2" matches the two kitten slots used by define_kitten.
		label_nbr_kitten.text = settings.kitten_count+"/2";
	}
	
	void Update() {
#if UNITY_EDITOR
		if (Input.GetKeyDown(KeyCode.L)) // debug, in the editor only
			PlayerPrefs.DeleteAll();
#endif
		
		if (Input.GetKeyDown(KeyCode.Escape)) {
			tweenPanelClose.Toggle();
		}
	}
	
	public void OnEnable() {
		count_stars.Refresh();
		nbrEatLabel.text = settings.nbr_food+"";
		nbrPoopLabel.text = settings.nbr_poop+"";
        // Reopening the panel always returns it to the progress view rather than the games list.
        if (all_games.activeInHierarchy) {
            all_progress.SetActive(true);
            all_games.SetActive(false);
        }
	}
	
	public void OnDisable() {
		if (arrow_tuto != null)
			arrow_tuto.SetActive(false);
	}

	public void toggle() {
		tween.Toggle();
	}

	public void toggle_panel() {
		tween.PlayReverse();
	}

	/// <summary>
	/// Picks the selected kitten, otherwise the first awake one of the two kittens; returns false
	/// when both are asleep or falling asleep so callers abort.
	/// </summary>
	bool define_kitten() {
		if (settings.kitten_selected != null)
			kitten_script = settings.kitten_selected;
		else if (GameSettingsScript.first_kitten.curr_state != KittenControllerScript.state.sleep
			&& GameSettingsScript.first_kitten.curr_state != KittenControllerScript.state.go_sleep)
				kitten_script = GameSettingsScript.first_kitten;
		else if (GameSettingsScript.second_kitten.curr_state != KittenControllerScript.state.sleep
			&& GameSettingsScript.second_kitten.curr_state != KittenControllerScript.state.go_sleep)
				kitten_script = GameSettingsScript.second_kitten;
		else
			return false;
		return true;
	}
	
	public void Cancel_game() {
		if (!define_kitten())
			return;
		kitten_script.cancel_game(0);
		reset();
	}
	
	public void Cancel_game(int level_of_win) {
		Debug.Log("call: cancel_game - level_of_win: " + level_of_win);
		if (!define_kitten())
			return;
		kitten_script.cancel_game(level_of_win);
		reset();
	}
	
	public void ask_pet_eat() {
		// Stock is decremented only when a kitten can act; with stock but no awake kitten nothing
		// happens and the item is kept.
		if (settings.nbr_food > 0 && define_kitten()) {
			settings.nbr_food--;
			foodGameScript.Start_game();
			kitten_script.Action_eat_game();
			toggle_panel();
		}
		else if (settings.nbr_food <= 0) {
			labelEmpty.text = LanguageScript.get_string(27);
			panelManager.CloseAll();
			tweenScaleEmpty.PlayForward();
		}
		// The ad event is sent whatever the branch taken above, including when stock is empty.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("ADEvent", "SceneVideoAD", "eat");
		Debug.Log ("ask_pet_eat");
	}
	
	public void Game_food_finish() {
		if (!define_kitten())
			return;
		kitten_script.action_eat();
		toggle_panel();
	}
	
	public void ask_pet_poop_game() {
		if (settings.nbr_poop > 0 && define_kitten()) {
			settings.nbr_poop--;
			poopGameScript.Pre_start();
			kitten_script.Action_poop_game();
			toggle_panel();
		}
		else if (settings.nbr_poop <= 0) {
			labelEmpty.text = LanguageScript.get_string(28);
			panelManager.CloseAll();
			tweenScaleEmpty.PlayForward();
		}
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("ADEvent", "SceneVideoAD", "poop_game");
		Debug.Log ("ask_pet_poop_game");
	}
	
	public void ask_pet_poop() {
		if (!define_kitten())
			return;
		kitten_script.action_poop();
		toggle_panel();
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("ADEvent", "SceneVideoAD", "poop");
		Debug.Log ("ask_pet_poop");
	}
	
	public void ask_pet_griffoir() {
		// nbr_day is stored as 1 or more, so this lock branch does not trigger with stored values.
		if (PlayerPrefs.GetInt("nbr_day", 1) < 0) {
			panelLockScript.define_item(3, PanelLockScript.items_lock.griffoir);
		}
		else if (GameObject.FindWithTag("kitten") != null && define_kitten()) {
			griffoirGameScript.Pre_start();
			kitten_script.Start_game_griffoir();
			toggle_panel();
		}
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("ADEvent", "SceneVideoAD", "griffoir");
		Debug.Log ("ask_pet_griffoir");
	}
	
	public void stop_scrape() {
		if (GameObject.FindWithTag("kitten") && define_kitten())
			kitten_script.griffoir_game_over();
	}
	
	public void ask_pet_scrape() {
		if (GameObject.FindWithTag("kitten") != null && define_kitten())
			kitten_script.kitten_scrape_now();
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("ADEvent", "SceneVideoAD", "scrape");
		Debug.Log ("ask_pet_scrape");
	}
	
	public void kitten_sleep(KittenControllerScript kitten_controller) {
		// A non-zero y means the panel is raised, so it is lowered first.
		if (transform.localPosition.y != 0) // if on top of the screen
			toggle_panel();
		last_kitten = kitten_controller;
		// Hides the action button; kitten_panel_sleep later uses last_kitten and needs
		// kitten_sleep to have been called first.
		button_action[0].SetActive(false);
	}
	
	public void show_sleep_button() {
		button_action[0].SetActive(false);
		button_action[1].SetActive(true);
	}
	
	public void reset() {
        Debug.Log("RESET PANEL");
        button_action[0].SetActive(true);
		button_action[1].SetActive(false);
		all_progress.SetActive(true);
		all_games.SetActive(false);
	}
	
	public void kitten_panel_sleep() {
		panel_sleep.toggle(last_kitten, last_kitten.time_to_sleep());
	}
	
	public void Show_games() {
		nbrWoolLabel.text = settings.nbr_wool+"";
		nbrLaserLabel.text = settings.nbr_laser+"";
		all_progress.SetActive(false);
		all_games.SetActive(true);
	}
	
	public void Hide_games() {
		all_progress.SetActive(true);
		all_games.SetActive(false);
	}
	
	public void ask_pet_mirror() {
		// The mirror stays locked before day 10, and the lock panel is given 10 as the unlock day.
		if (PlayerPrefs.GetInt("nbr_day", 1) < 10) {
			panelLockScript.define_item(10, PanelLockScript.items_lock.mirroir);
		}
		else if (GameObject.FindWithTag("kitten") != null && define_kitten()) {
            TaskScript.valid_task(TaskScript.list_task.mirror_game);
			kitten_script.action_mirror();
			toggle_panel();
		}
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("ADEvent", "SceneVideoAD", "mirror");
		Debug.Log ("ask_pet_mirror");
	}
	
	public void ask_pet_sleep() {
		if (GameObject.FindWithTag("kitten") != null && define_kitten()) {
			kitten_script.action_sleep();
			toggle_panel();
		}
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("ADEvent", "SceneVideoAD", "sleep");
		Debug.Log ("ask_pet_sleep");
	}
	
	public void launch_laser_game() {
		if (PlayerPrefs.GetInt("nbr_day", 1) < 0) {
			panelLockScript.define_item(2, PanelLockScript.items_lock.laser);
		}
		else if (settings.nbr_laser > 0 && define_kitten()) {
			settings.nbr_laser--;
			laserGameScript.Start_game();
			laser.define_kitten(kitten_script);
			camera_follow.follow = false;
			laser.gameObject.SetActive(true);
			toggle_panel();
		}
		else if (settings.nbr_laser <= 0) {
			labelEmpty.text = LanguageScript.get_string(29);
			panelManager.CloseAll();
			tweenScaleEmpty.PlayForward();
		}
	}
	
	public void launch_wool_game() {
		if (settings.nbr_wool > 0 && define_kitten()) {
			settings.nbr_wool--;
			camera_follow.follow = false;
			woolGameScript.Start_game(kitten_script);
			toggle_panel();
		}
		else if (settings.nbr_wool <= 0) {
			labelEmpty.text = LanguageScript.get_string(30);
			panelManager.CloseAll();
			tweenScaleEmpty.PlayForward();
		}
	}
	
	public void launch_slot_machine() {
		// loading blocks a second scene load while the fade is running; it is never cleared
		// because the scene changes.
		if (!loading) {
			loading = true;
			StartCoroutine(launch_slot_machine_cour());
		}
	}
	
	IEnumerator launch_slot_machine_cour() {
		// BeginFade returns the fade length, so the scene is loaded only once the screen is fully
		// faded.
		float fadeTime = fadingScript.BeginFade (1);
		yield return new WaitForSeconds(fadeTime);	
		Application.LoadLevel ("slot_machine_level_new");
	}
	
	public void launch_whool_game() {
		
	}
	
	public void launch_shop_new() {
		if (!loading) {
			loading = true;
            TaskScript.valid_task(TaskScript.list_task.visit_outfit);
			StartCoroutine(launch_shop_cour_new());
		}
	}
	
	IEnumerator launch_shop_cour_new() {
		float fadeTime = fadingScript.BeginFade (1);
		yield return new WaitForSeconds(fadeTime);	
		Application.LoadLevel ("shop_new");
	}
	
	public void launch_shop() {
		if (!loading) {
			loading = true;
            TaskScript.valid_task(TaskScript.list_task.visit_outfit);
			StartCoroutine(launch_shop_cour());
		}
	}
	
	IEnumerator launch_shop_cour() {
		float fadeTime = fadingScript.BeginFade (1);
		yield return new WaitForSeconds(fadeTime);	
		Application.LoadLevel ("shop");
	}
	
	public void launch_shop_items() {
		if (!loading) {
			loading = true;
			StartCoroutine(launch_shop_items_cour());
		}
	}
	
	IEnumerator launch_shop_items_cour() {
		float fadeTime = fadingScript.BeginFade (1);
		yield return new WaitForSeconds(fadeTime);	
		Application.LoadLevel ("shop_items");
	}
	
	public void launch_bathroom() {
		if (!loading) {
			loading = true;
			StartCoroutine(launch_bathroom_cour());
		}
	}
	
	IEnumerator launch_bathroom_cour() {
		float fadeTime = fadingScript.BeginFade (1);
		yield return new WaitForSeconds(fadeTime);	
		Application.LoadLevel ("bathroom");
	}
	
	public void close_empty_panel() {
		tweenScaleEmpty.PlayReverse();
	}
	
	public void launch_shop_kitten() {
		// Here loading is set inside the coroutine, on its first frame rather than before it
		// starts.
		if (!loading) {
			StartCoroutine(go_kitten_shop_cour());
		}
	}
	
	IEnumerator go_kitten_shop_cour() {
		loading = true;
		float fadeTime = fadingScript.BeginFade (1);
	    yield return new WaitForSeconds(fadeTime);
        // The pet-store task is validated after the fade, just before the scene change.
        TaskScript.valid_task(TaskScript.list_task.visit_pet_store);
		Application.LoadLevel ("shop_kitten");
	}
	
	public void change_state_button_settings() {
	}
	
	public void in_app_panel_toggle() {
		// A panel counts as open when its x scale is above zero; CloseAll runs first, so the click
		// either closes it or opens it alone.
		bool was_open = false;
		if (tweenScalePanelInApp.transform.localScale.x > 0)
			was_open = true;
		
		panelManager.CloseAll();
		
		if (!was_open)
			tweenScalePanelInApp.Toggle();
	}
	
	public void in_app_panel_gold_toggle() {
		bool was_open = false;
		if (tweenScalePanelInAppGold.transform.localScale.x > 0)
			was_open = true;
		
		panelManager.CloseAll();
		
		if (!was_open)
			tweenScalePanelInAppGold.Toggle();
	}
}
