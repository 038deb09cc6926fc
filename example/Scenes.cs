// The host's part of the game: it builds the Loading and Game scenes in code, with the objects,
// components and inspector values a Unity scene would hold, and blank placeholder sprites for the art.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Supplies Host.build: each call fills Host.objects, which Host.load has just cleared, with one
/// scene's objects. The list order of those objects then sets the order in which every frame
/// reaches their scripts.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Number of fish species. Sprites, fish prefabs and tags all use indexes 0 to species - 1.
    /// </summary>
    public const int species = 38;

    /// <summary>
    /// Runs once, before the first build. It registers two blank 1x1 sprites per species,
    /// interleaved, so Resources.LoadAll("Sprites/fish") returns fish0, shadow0, fish1, shadow1 and
    /// so on, 76 in all: species i has its fish at index 2i and its shadow at 2i + 1.
    /// </summary>
    static Scenes()
    {
        for (int i = 0; i < species; i++)
        {
            Resources.add("Sprites/fish", new Sprite("fish" + i, 1, 1));
            Resources.add("Sprites/fish", new Sprite("shadow" + i, 1, 1));
        }
    }

    public static void build(string scene)
    {
        // Any other scene name builds nothing and leaves an empty scene.
        if (scene == "Loading")
        {
            // Shell.start looks this object up by the name LoadGame, so the name must stay as it
            // is.
            make("LoadGame").AddComponent<LoadGame>();
        }
        else if (scene == "Game")
        {
            game();
        }
    }

    /// <summary>
    /// Inspector fields are assigned right after AddComponent, before any frame runs, so every
    /// script already holds its values when its own Awake comes.
    /// </summary>
    static void game()
    {
        // Creation order is the order of Awake and Start: PlayerPrefsManager comes first.
        make("PlayerPrefsManager").AddComponent<PlayerPrefsManager>();
        GameObject soundObject = make("SoundController");
        // Each source goes into its own field because GetComponent<AudioSource>() on this object
        // would only return the first one added, backgroundAudio.
        SoundController sound = soundObject.AddComponent<SoundController>();
        sound.backgroundAudio = soundObject.AddComponent<AudioSource>();
        sound.waterAudio = soundObject.AddComponent<AudioSource>();
        sound.coinAudioSource = soundObject.AddComponent<AudioSource>();
        sound.coinRewardAudioSource = soundObject.AddComponent<AudioSource>();
        sound.bubbleAudioSource = soundObject.AddComponent<AudioSource>();
        sound.clickAudioSource = soundObject.AddComponent<AudioSource>();

        GameObject cameraObject = make("Main Camera");
        // Camera.main matches this tag. With orthographicSize 10 on the 720x1280 screen, the view
        // reaches 10 units above and below the camera and 5.625 to each side.
        cameraObject.tag = "MainCamera";
        cameraObject.AddComponent<Camera>().orthographicSize = 10;
        CameraController cameraController = cameraObject.AddComponent<CameraController>();

        sprite(make("Background"), "background", 9, 16).gameObject.AddComponent<ScaleBackground>();
        sprite(make("Wave", null, 0, 5), "wave", 10, 1).gameObject.AddComponent<WaveScale>();
        // Two passes, left then right. Grass keeps its side in a private field, set by name
        // through set(), while Reef has a public field. Reefs sit at y = -40 and -80 on each side.
        foreach (bool right in new[] { false, true })
        {
            set(make(right ? "GrassRight" : "GrassLeft").AddComponent<Grass>(), "right", right);
            for (int i = 1; i <= 2; i++)
            {
                make((right ? "ReefRight" : "ReefLeft") + i, null, 0, -40 * i).AddComponent<Reef>().right = right;
            }
        }

        GameObject textSlot = make("TextAnimation");
        textSlot.AddComponent<Text>();
        textSlot.AddComponent<TextAnimation>();
        // The slot is deactivated before it becomes a prefab. Instantiate copies activeSelf, so
        // every copy starts hidden until playAnimationWithText activates it.
        textSlot.SetActive(false);
        // Host.prefab takes the slot out of Host.objects, so it gets no Awake or Update and Find
        // cannot reach it; only its copies live in the scene.
        make("TextAnimationGroup").AddComponent<TextAnimationGroup>().textAnimationPrefab = Host.prefab(textSlot);

        // The hook starts at y = 4 with a default 1 by 1 box, which is the box that meets the fish
        // triggers.
        GameObject hookObject = make("Hook", null, 0, 4);
        hookObject.AddComponent<BoxCollider2D>();
        HookController hook = hookObject.AddComponent<HookController>();
        hook.slowSpeed = 3;
        hook.pullClip = new AudioClip();
        hook.cameraController = cameraController;
        hookObject.AddComponent<AudioSource>();
        // The net is a child half a unit below the hook, at world y = 3.5, so it moves with the
        // hook. Hooked fish are reparented to it.
        GameObject net = make("Net", hookObject.transform, 0, -0.5f);
        net.AddComponent<NetController>();
        hook.net = net.transform;
        cameraController.hook = hookObject.transform;
        // The rope's anchor is at y = 5. RopeController sets its y scale to the anchor's y minus
        // the hook's y, which gives 1 while the hook rests at y = 4.
        GameObject rope = make("Rope", null, 0, 5);
        rope.AddComponent<Animator>();
        rope.AddComponent<RopeController>().hook = hookObject.transform;

        FishSpawn spawn = make("FishSpawn").AddComponent<FishSpawn>();
        spawn.fishPrefabs = new GameObject[species];
        for (int i = 0; i < species; i++)
        {
            GameObject fish = make("Fish" + i);
            // The tag is the species index as text, the same index as the prefab's slot in
            // fishPrefabs.
            fish.tag = i.ToString();
            // The reward grows by 20 per species: index 0 pays 20 and index 37 pays 760.
            FishController controller = fish.AddComponent<FishController>();
            // Deeper species are worth more.
            controller.reward = 20 * (i + 1);
            controller.anim = fish.AddComponent<Animator>();
            controller.anim.enabled = false;
            // The trigger box, 1.5 by 0.8, sits on a child rather than on the fish, so
            // FishController finds it with GetComponentInChildren. It must exist before
            // Host.prefab runs, because that call also removes children from the scene.
            make("Trigger", fish.transform).AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 0.8f);
            spawn.fishPrefabs[i] = Host.prefab(fish);
        }

        // The top bar holds the money, the fishing button and the buttons of the two rooms.
        GameObject uiTop = make("UITop");
        UITopController top = make("UITopController").AddComponent<UITopController>();
        top.uiTop = uiTop;
        top.moneyText = text("MoneyText", uiTop.transform);
        Fishing fishing = make("Fishing").AddComponent<Fishing>();
        // The fishing button is a child of UITop, and a tap only reaches it while UITop and all
        // its parents are active.
        button("FishingButton", uiTop.transform, fishing.beginFishing);

        UIUpgradeController upgrade = make("UIUpgradeController").AddComponent<UIUpgradeController>();
        upgrade.moneyText = top.moneyText;
        // The three upgrade buttons are made at the root, not under UITop, so deactivating UITop
        // leaves them untouched. Each button holds its label and price texts as children.
        upgrade.netSize = button("NetSizeButton", null, upgrade.upgradeNetSize);
        upgrade.countFishText = text("CountFishText", upgrade.netSize.transform);
        upgrade.moneyUpgradeNetSize = text("NetSizePriceText", upgrade.netSize.transform);
        upgrade.depthButton = button("DepthButton", null, upgrade.upgradeDepth);
        upgrade.metText = text("DepthText", upgrade.depthButton.transform);
        upgrade.moneyUpgradeDepth = text("DepthPriceText", upgrade.depthButton.transform);
        upgrade.offlineEarning = button("OfflineEarnButton", null, upgrade.upgradeOfflineEarn);
        upgrade.earnText = text("EarnText", upgrade.offlineEarning.transform);
        upgrade.moneyUpgradeEarn = text("EarnPriceText", upgrade.offlineEarning.transform);
        upgrade.audioSource = upgrade.gameObject.AddComponent<AudioSource>();
        upgrade.upgradeClip = new AudioClip();

        MoneyEarnedDialog earned = make("MoneyEarnedDialogController").AddComponent<MoneyEarnedDialog>();
        earned.moneyEarnedDialog = make("MoneyEarnedDialog");
        earned.moneyEarnText = text("MoneyEarnedText", earned.moneyEarnedDialog.transform);
        button("CollectButton", earned.moneyEarnedDialog.transform, earned.hideDialog);
        button("DoubleButton", earned.moneyEarnedDialog.transform, earned.doubleIt);
        // The dialog is deactivated only after its children are built. Until it is shown, its
        // buttons cannot be tapped and show skips them.
        earned.moneyEarnedDialog.SetActive(false);

        OfflineEarnDialog offline = make("OfflineEarnDialogController").AddComponent<OfflineEarnDialog>();
        offline.offlineEarnDialog = make("OfflineEarnDialog");
        offline.moneyEarnText = text("OfflineEarnText", offline.offlineEarnDialog.transform);
        button("OfflineCollectButton", offline.offlineEarnDialog.transform, offline.hideDialog);
        button("OfflineDoubleButton", offline.offlineEarnDialog.transform, offline.doubleIt);
        offline.offlineEarnDialog.SetActive(false);

        TrophyRoomController trophy = make("TrophyRoomController").AddComponent<TrophyRoomController>();
        trophy.trophyRoom = make("TrophyRoom");
        GameObject listFish = make("ListFish", trophy.trophyRoom.transform);
        // ListFish gets a 700 by 1100 rect and 20-unit spacing; cellSize keeps its default of
        // zero.
        listFish.AddComponent<RectTransform>().rect = new Rect { width = 700, height = 1100 };
        listFish.AddComponent<GridLayoutGroup>().spacing = new Vector2(20, 20);
        listFish.AddComponent<ResizeItem>();
        trophy.listFish = listFish.transform;
        GameObject row = make("FishItem");
        make("FishImage", row.transform).AddComponent<Image>();
        text("NewText", row.transform).text = "NEW";
        trophy.fishItemPrefab = Host.prefab(row);
        button("TrophyButton", uiTop.transform, trophy.showTrophyRoom);
        // Only the badge's GameObject is kept, for the trophy controller to turn on or off.
        trophy.imageNew = image("NewBadge", uiTop.transform, new Sprite("new", 1, 1)).gameObject;
        button("TrophyCloseButton", trophy.trophyRoom.transform, trophy.hideTrophyRoom);
        trophy.trophyRoom.SetActive(false);

        SettingDialogController setting = make("SettingDialogController").AddComponent<SettingDialogController>();
        setting.settingDialog = make("SettingDialog");
        Transform dialog = setting.settingDialog.transform;
        setting.enable = new Sprite("enable", 1, 1);
        setting.disable = new Sprite("disable", 1, 1);
        setting.textSound = text("SoundText", dialog);
        // Both switch images start with no sprite, so show prints an empty name for them until the
        // controller assigns enable or disable.
        setting.imgSound = image("SoundImage", dialog, null);
        button("SoundButton", dialog, setting.setSound);
        setting.textMusic = text("MusicText", dialog);
        setting.imgMusic = image("MusicImage", dialog, null);
        button("MusicButton", dialog, setting.setMusic);
        button("SettingButton", uiTop.transform, setting.showDialog);
        button("SettingCloseButton", dialog, setting.hideDialog);
        setting.settingDialog.SetActive(false);

        make("ApplicationFocus").AddComponent<ApplicationFocus>();
        make("AdmobContronller").AddComponent<AdmobContronller>();
    }

    /// <summary>
    /// The object is parented without keeping its world position, and then its local position is
    /// set. So x and y are relative to the parent, or world coordinates when parent is null.
    /// </summary>
    static GameObject make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static SpriteRenderer sprite(GameObject go, string name, float width, float height)
    {
        // The size given here is what SpriteRenderer.bounds reports, multiplied by localScale.
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = new Sprite(name, width, height);
        return renderer;
    }

    static Text text(string name, Transform parent)
    {
        Text t = make(name, parent).AddComponent<Text>();
        // The text starts empty rather than null, so show prints a blank value.
        t.text = "";
        return t;
    }

    static Image image(string name, Transform parent, Sprite sprite)
    {
        Image i = make(name, parent).AddComponent<Image>();
        i.sprite = sprite;
        return i;
    }

    static Button button(string name, Transform parent, Action onClick)
    {
        Button b = make(name, parent).AddComponent<Button>();
        // The listener is a delegate bound to a target that already exists, so each target must be
        // made before its button.
        b.onClick.AddListener(onClick);
        return b;
    }

    // A private [SerializeField] value, set as the inspector would.
    static void set(object target, string field, object value)
    {
        // Only non-public instance fields are searched. A public field, or a private one declared
        // in a base class, gives null from GetField, and SetValue then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
