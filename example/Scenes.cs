/*
 * Builds the two scenes in code. Each builder makes named objects in the order that later lookups
 * by name rely on, and wires the references between scripts by hand. It then calls Fill, which
 * gives each public reference field still null an object made or found by the field's name and
 * type. Value makes that choice: arrays sized from lengths, new child objects or widgets, named
 * clips, or the single instance of a script.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CompleteProject;
using UnityEngine;

/// <summary>
/// Unity's part of the game's two scenes: makes the objects that the scripts find by name or tag and
/// sets the references a scene would hold. All behaviour stays in the scripts.
/// </summary>
public static class Scenes
{
    /// <summary>How many entries the scripts index in each array field.</summary>
    static readonly Dictionary<string, int> lengths = new Dictionary<string, int>
    {
        ["button_action"] = 2, ["all_slider"] = 5, ["kittens_icon"] = 2, ["all_label"] = 6,
        ["all_items_sprite"] = 5, ["all_items_go"] = 5, ["all_ears"] = 6, ["mid_go"] = 2, ["notifDream"] = 2,
        ["kitten_tween_pos"] = 2, ["sprite_side"] = 2, ["stuff"] = 24, ["all_day"] = 40,
    };

    /// <summary>
    /// For these types Value makes a new child object holding a new component, and a TweenScale
    /// child starts at scale zero.
    /// </summary>
    static readonly Type[] widgets = { typeof(UILabel), typeof(UISprite), typeof(UISlider), typeof(TweenScale), typeof(TweenPosition), typeof(TweenAlpha) };

    public static void Register()
    {
        // "level" is the scene that Program loads by default.
        EngineLoop.RegisterScene("level", 1, BuildLevel);
        EngineLoop.RegisterScene("shop", 2, BuildShop);
    }

    static void BuildLevel()
    {
        // GenerateKittenScript shares this object because its Awake reads kitten_count through
        // GetComponent<GameSettingsScript>(). Other scripts find this object by the name
        // _GameSettings.
        GenerateKittenScript generate = Make<GameSettingsScript>("_GameSettings").gameObject.AddComponent<GenerateKittenScript>();
        PanelManagerScript manager = Make<PanelManagerScript>("UI Root");
        // Panel_bot must exist before Activate runs, because Activate finds it by name to parent
        // the day buttons.
        PanelBotScript bot = Make<PanelBotScript>("Panel_bot");
        bot.gameObject.AddComponent<TweenPosition>().to = new Vector3(0, 200, 0);
        bot.gameObject.AddComponent<FadingScript>();
        Make<CountStarsScript>("stars", bot.transform);
        Make<FoodGameScript>("MiniGames");
        Make<PoopGameScript>("Poop_game");
        Make<GriffoirGameScript>("Griffoir_game");
        Make<LaserGameScript>("Laser_game");
        Make<WoolGameScript>("Wool_game").transform.localPosition = new Vector3(0, -1, 4);
        Panel<PanelLockScript>("Panel_lock");
        PanelInAppScript inApp = Panel<PanelInAppScript>("Panel_InApp");
        inApp.freeEmeraldIcon = Make("FreeEmeraldIcon");
        Make<Purchaser>("Purchaser");
        PanelDayScript day = Make<PanelDayScript>("Panel_day");
        // ButtonActivateScript hides the lock once nbr_day reaches day, so the mirror button
        // unlocks at day 10 and the other two are never locked.
        day.griffoir_activate = Activate("griffoir_button", 0);
        day.mirror_activate = Activate("mirror_button", 10);
        day.laser_activate = Activate("laser_button", 0);
        Make<PanelMapDayScript>("Panel_map_day").gameObject.AddComponent<TweenAlpha>();
        PanelNewDayScript newDay = Panel<PanelNewDayScript>("Panel_new_day");
        Panel<PanelInfoScript>("Panel_info").color_state = new[]
        {
            new Color(0, 0.8f, 0), new Color(1, 0.9f, 0), new Color(1, 0.5f, 0), new Color(0.9f, 0, 0),
        };
        Panel<PanelPotionScript>("Panel_potion");
        PanelNoMoneyScript noMoney = Panel<PanelNoMoneyScript>("Panel_NoMoney");
        Panel<PanelSleepScript>("Panel_sleep");
        PanelShowPriceScript showPrice = Panel<PanelShowPriceScript>("Panel_show_price");
        Panel<PanelFightKubScript>("Panel_fight_kub");
        PanelTigerScript tiger = Panel<PanelTigerScript>("Panel_tiger");
        PanelCloseScript close = Panel<PanelCloseScript>("Panel_close");
        Panel<PanelButtonScript>("Panel_button");
        Make<PanelScreenScript>("Panel_screen");
        Make<PanelScoreScript>("Panel_score").gameObject.AddComponent<TweenPosition>();
        HFScript hf = Make<HFScript>("Panel_HF");
        // There are three rows, one per value of HFScript.list_hf, and refresh labels them with
        // text ids 146 to 148.
        hf.all_hf = Enumerable.Range(0, 3).Select(i => Make<OneHFScript>("hf_" + i, hf.transform)).ToArray();
        for (int i = 0; i < 3; i++)
            hf.all_hf[i].reference = i;
        Make<AdsManagerScript>("Ads_manager_google");
        Make<NotificationScript>("Notification");
        Make<NotifDreamScript>("Notif_dream");

        Camera camera = Make<Camera>("Main Camera");
        // Camera.main looks up the MainCamera tag, and LaserScript and CameraInterfaceScript cast
        // their rays from it.
        camera.gameObject.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(0, 0, 10);
        camera.transform.forward = new Vector3(0, 0, -1);
        camera.gameObject.AddComponent<PinchZoomScript>();
        camera.gameObject.AddComponent<CameraFollowScript>();
        // Both kittens are always made, because GenerateKittenScript reads kittens[1] even when
        // the player owns one kitten.
        generate.kittens = new[] { Kitten(0, camera.transform), Kitten(1, camera.transform) };
        Collider floor = Make<Collider>("floor");
        // Layer 8 is the mask that LaserScript raycasts against, so the laser dot lands on this
        // floor.
        floor.gameObject.layer = 8;
        floor.transform.localPosition = new Vector3(0, 0, 2);
        floor.size = new Vector3(1000, 1000, 0.1f);
        Make<LaserScript>("laser_dot").gameObject.SetActive(false);

        // This list is collected before Fill, so it holds the panels' own TweenScales but not the
        // TweenScale children that Fill adds later.
        manager.allTween = EngineLoop.objects.Select(o => o.GetComponent<TweenScale>()).Where(t => t != null).ToArray();
        bot.tweenScalePanelInApp = noMoney.tweenScaleInApp = inApp.GetComponent<TweenScale>();
        bot.tweenPanelClose = close.GetComponent<TweenScale>();
        showPrice.tweenScaleNoMoney = noMoney.GetComponent<TweenScale>();
        newDay.tiger_alpha = tiger.GetComponent<TweenScale>();
        // Fill runs last and only sets nulls, so the references wired above are kept.
        Fill();
    }

    static void BuildShop()
    {
        GenerateKittenScript generate = Make<GameSettingsScript>("_GameSettings").gameObject.AddComponent<GenerateKittenScript>();
        // In the shop the kittens are inactive children of _GameSettings, and references 0 and 1
        // key their saved values.
        generate.kittens = Enumerable.Range(0, 2).Select(i => Make<KittenControllerScript>("kitten_holder_" + i, generate.transform)).ToArray();
        for (int i = 0; i < 2; i++)
        {
            generate.kittens[i].reference = i;
            generate.kittens[i].gameObject.SetActive(false);
        }
        PanelManagerScript manager = Make<PanelManagerScript>("UI Root");
        Make<KittenCustomizeScript>("kitten");
        PanelShopScript shop = Make<PanelShopScript>("Panel_shop");
        shop.gameObject.AddComponent<FadingScript>();
        // The KittenCustomizeScript object named kitten was made just above, so Find can resolve
        // it here.
        shop.kitten = GameObject.Find("kitten");
        shop.panelInApp = Panel<PanelInAppScript>("Panel_InApp");
        shop.panelInAppGold = Panel<PanelInAppScript>("Panel_InApp_gold");
        Make<Purchaser>("Purchaser");
        manager.allTween = new[] { shop.panelInApp.GetComponent<TweenScale>(), shop.panelInAppGold.GetComponent<TweenScale>() };
        Fill();
    }

    /// <summary>
    /// A null parent leaves the object at the root.
    /// </summary>
    static GameObject Make(string name, Transform parent = null)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        return gameObject;
    }

    static T Make<T>(string name, Transform parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    /// <summary>A panel that its own TweenScale opens; it starts closed.</summary>
    static T Panel<T>(string name) where T : Component, new()
    {
        T script = Make<T>(name);
        script.gameObject.AddComponent<TweenScale>();
        // Scale zero is the closed state that the panel's TweenScale opens from.
        script.transform.localScale = Vector3.zero;
        return script;
    }

    static ButtonActivateScript Activate(string name, int day)
    {
        ButtonActivateScript button = Make<ButtonActivateScript>(name, GameObject.Find("Panel_bot").transform);
        button.day = day;
        return button;
    }

    static KittenControllerScript Kitten(int reference, Transform cameraTransform)
    {
        // Both kittens share the name kitten; reference keys their saved values and also places
        // them 3 apart on x.
        KittenControllerScript kitten = Make<KittenControllerScript>("kitten");
        kitten.reference = reference;
        kitten.gameObject.tag = "kitten";
        kitten.gameObject.layer = 9;
        kitten.transform.localPosition = new Vector3(3 * reference, 0, 0);
        kitten.gameObject.AddComponent<Collider>();
        kitten.gameObject.AddComponent<KittenStatsScript>();
        kitten.gameObject.AddComponent<AudioSource>().volume = 0;
        LookAtScript head = Make<LookAtScript>("head", kitten.transform);
        head.cam_transform = cameraTransform;
        kitten.gameObject.AddComponent<MoveHeadKittenScript>().all_lookat = new[] { head };
        return kitten;
    }

    /// <summary>Fills the public fields still null, as a scene's serialized references would.</summary>
    static void Fill()
    {
        // The scripts are copied to a list first, so objects that Value creates are not filled
        // themselves. Value-type fields never read as null and are left alone.
        foreach (MonoBehaviour script in EngineLoop.objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (field.GetValue(script) == null)
                    field.SetValue(script, Value(script, field.Name, field.FieldType));
    }

    static object Value(MonoBehaviour script, string name, Type type)
    {
        if (type.IsArray)
        {
            if (!lengths.TryGetValue(name, out int length))
                return null;
            Array array = Array.CreateInstance(type.GetElementType(), length);
            for (int i = 0; i < length; i++)
            {
                object item = Value(script, name + "_" + i, type.GetElementType());
                // Day markers sit 60 apart on x, from all_day_0 at 0 to all_day_39 at 2340.
                if (item is Transform node && name == "all_day")
                    node.localPosition = new Vector3(60 * i, 0, 0);
                // A null element, such as a script type without a single instance, leaves its slot
                // empty.
                if (item != null)
                    array.SetValue(item, i);
            }
            return array;
        }
        if (type == typeof(GameObject))
        {
            // A mini-game's board starts hidden until the game shows it.
            GameObject child = Make(name, script.transform);
            child.SetActive(name != "game");
            return child;
        }
        if (type == typeof(Transform))
            return Make(name, script.transform).transform;
        if (type == typeof(AudioClip))
            return new AudioClip { name = name };
        // A field named tweenScale reuses the TweenScale that Panel put on the script's own object
        // instead of making a child.
        if (type == typeof(TweenScale) && name == "tweenScale" && script.GetComponent<TweenScale>() != null)
            return script.GetComponent<TweenScale>();
        if (widgets.Contains(type))
        {
            GameObject child = Make(name, script.transform);
            if (type == typeof(TweenScale))
                child.transform.localScale = Vector3.zero;
            // AddComponent is generic, so it is called through reflection with the type known only
            // at run time.
            return typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(child, null);
        }
        if (typeof(MonoBehaviour).IsAssignableFrom(type))
        {
            // A script type is used only when exactly one instance exists. The level scene holds
            // two KittenControllerScripts, so GameSettingsScript.kitten_selected stays null.
            List<Component> found = EngineLoop.objects.SelectMany(o => o.components).Where(type.IsInstanceOfType).ToList();
            return found.Count == 1 ? found[0] : null;
        }
        // Any other type, such as Camera, stays null.
        return null;
    }
}
