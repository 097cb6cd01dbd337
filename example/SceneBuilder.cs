// The start's scenes: Unity's part of the game, built in code from the game's own components (no scene files).
// Scene 0 is the menu with the persistent objects, scene 1 the run. Art is blank named placeholders.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Registers one builder per scene index with EngineHost. Every component is created through Add,
/// which runs its setup and then Fill. Fill gives each UI field still left null a named child
/// object, so only data and cross-references need to be set by hand.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// These are the field types Fill creates objects for. Matching is by exact type, so arrays,
    /// lists and subclasses of these types are left as they are.
    /// </summary>
    static readonly Type[] Fillable =
    {
        typeof(GameObject), typeof(Transform), typeof(RectTransform), typeof(Text), typeof(Image), typeof(Button),
        typeof(Toggle), typeof(Dropdown), typeof(Scrollbar), typeof(Outline), typeof(SpriteRenderer),
        typeof(AudioSource), typeof(ParticleSystem), typeof(PolygonCollider2D)
    };

    /// <summary>
    /// Gives 24 ids: surf_default at index 0, surf_gold_1 to surf_gold_18 at indexes 1 to 18, and
    /// surf_diamond_1 to surf_diamond_5 at indexes 19 to 23.
    /// </summary>
    static readonly string[] SurfIds = Ids("surf_default", "surf_gold_", 18, "surf_diamond_", 5);
    static readonly string[] HatIds = { "hat_1", "hat_2" };
    static readonly string[] ScarfIds = { "scarf_1", "scarf_2" };
    /// <summary>
    /// QuestScreen sets the reward from the position in this array: even indexes give 100 gold, odd
    /// ones 10 diamonds. For example, ACHIEVEMENT_ID_MATCH_3 (index 0) gives 100 gold and
    /// ACHIEVEMENT_ID_MATCH_10 (index 1) gives 10 diamonds.
    /// </summary>
    static readonly string[] MissionIds =
    {
        "ACHIEVEMENT_ID_MATCH_3", "ACHIEVEMENT_ID_MATCH_10", "ACHIEVEMENT_ID_MATCH_50",
        "ACHIEVEMENT_ID_HIGHEST_POINT_500", "ACHIEVEMENT_ID_HIGHEST_POINT_1000",
        "ACHIEVEMENT_ID_BUY_SURF_2", "ACHIEVEMENT_ID_BUY_SURF_5", "ACHIEVEMENT_ID_BUY_IN_APP"
    };

    /// <summary>
    /// A fresh world on the data folder, with scene 0 loaded.
    /// </summary>
    public static void Launch(string dataFolder)
    {
        // The world is reset before the scenes are registered, so a second Launch starts on an
        // empty host with the new data folder.
        EngineHost.Reset(dataFolder);
        EngineHost.RegisterScene(0, BuildMenu);
        EngineHost.RegisterScene(1, BuildRun);
        EngineHost.LoadScene(0);
    }

    #region Scene 0: menu and persistent objects
    static void BuildMenu()
    {
        // Creation order is Start order: sign-in comes before the profile is loaded.
        Scene<KG_GS>("KG_GS", x => { });
        Scene<KG_Admob>("KG_Admob", x => { });
        Scene<KG_InApp>("KG_InApp", x => x.products = new List<InAppProduct>
        {
            new InAppProduct { id = "diamond_100", description = "100 diamonds", value = 100 },
            new InAppProduct { id = "diamond_500", description = "500 diamonds", value = 500 },
            new InAppProduct { id = "full_pack", description = "All surfboards", value = 0 }
        });
        Scene<SavedGames>("SavedGames", x => { });
        Scene<SoundManager>("SoundManager", x =>
        {
            // Every public AudioClip field gets a placeholder clip named after the field. getFish
            // is an array, not an AudioClip, so the loop skips it and it is set on its own.
            foreach (var f in typeof(SoundManager).GetFields())
            {
                if (f.FieldType == typeof(AudioClip))
                    f.SetValue(x, new AudioClip { name = f.Name });
            }
            x.getFish = new[] { new AudioClip { name = "getFish" } };
        });

        // The holder stays inactive while Environment is wired and is switched on afterwards, so
        // the holder's components first run with their fields already set.
        var holder = Scene<ObjectHolder>("ObjectHolder", x => { }, false);
        var environment = Obj("Environment", holder.transform, false);
        Add<Environment>(environment, x =>
        {
            // Renderers gives each of the two penguins its own head and scarf SpriteRenderer. The
            // arrays are in penguin order, so index 0 of sprHeadItem belongs to penguin_0.
            x.penguins = new[] { Obj("penguin_0", environment.transform), Obj("penguin_1", environment.transform) };
            x.sprSurfs = Art(SurfIds);
            x.sprHeadItems = Art(HatIds);
            x.sprScarfs = Art(ScarfIds);
            x.sprHeadItem = Renderers(x.penguins, "head");
            x.sprScarf = Renderers(x.penguins, "scarf");
        });
        holder.gameObject.SetActive(true);

        Scene<UIsManager>("UIsManager", x =>
        {
            // Every screen is an inactive prefab under the host's prefab holder.
            x.m_ScreenDatas = new List<GameObject>
            {
                Splash(), MainScreen(), ShopScreen(), QuestScreen(), RankScreen(), BagScreen(), GamePlayScreen(),
                TopBarScreen(), Dialogues()
            };
            // Loading is the one entry here created active, though it still sits under the
            // inactive holder.
            x.m_LoadPre = Prefab("Loading", true);
            Add<Loading>(x.m_LoadPre, l => l.sprites = Art("loading_1", "loading_2").ToArray());
            x.m_Environment = environment;
        });
    }

    static GameObject Splash()
    {
        var go = Prefab(Screens.splash);
        // A half-second splash lets the start reach the main screen after about one simulated
        // second.
        Add<SplashScreen>(go, x => x.duration = 0.5f);
        return go;
    }

    static GameObject MainScreen()
    {
        var go = Prefab(Screens.main);
        Add<MainMenu>(go, x =>
        {
            x.goButtons = Art("go_0", "go_1").ToArray();
            x.txtGoColors = new[] { Color.white, Color.red };
            x.txtGoOutLineColors = new[] { Color.red, Color.white };
        });
        // txtGo exists only because Add's Fill created it as a child with a Text. Translated
        // reuses that Text, so it must come after Add.
        Translated(go.GetComponent<MainMenu>().txtGo.gameObject, "Đi", "Go");
        Add<ChestTimer>(Obj("Chest", go.transform), x =>
        {
            // One hour between two chests.
            x.msToWait = 3600000;
            x.m_TreasureSprite = Art("treasure_close", "treasure_open").ToArray();
        });
        Add<GiftBoxTimer>(Obj("GiftBox", go.transform), x => { });
        Add<TimeRemaining>(Obj("TimeRemaining", go.transform), x => { });
        Add<LoadVersion>(Obj("Version", go.transform), x => { });
        return go;
    }

    static GameObject ShopScreen()
    {
        var go = Prefab(Screens.shop);
        // Shop items go under Content, a child of ItemList, which ShopItemList receives as
        // m_content.
        var list = Obj("ItemList", go.transform);
        var content = Obj("Content", list.transform);
        Add<ShopItemList>(list, x => x.m_content = content.transform);
        Add<Shop>(go, x =>
        {
            x.shopItemList = list.GetComponent<ShopItemList>();
            Slide(x.rectTran = (RectTransform)go.transform, out x.direction);
        });
        Translated(Obj("Title", go.transform), "Cửa hàng", "Shop");
        // The arguments are id, what is received, what is paid with, the price and the quantity.
        // For example, gold_1000 gives 1000 gold for a price of 10 diamonds.
        ShopItem(content, "surf_gold_6", ItemType.Items, ItemType.Gold, "500", "1");
        ShopItem(content, "surf_gold_7", ItemType.Items, ItemType.Diamond, "50", "1");
        ShopItem(content, "hat_1", ItemType.Accessories, ItemType.Gold, "200", "1");
        ShopItem(content, "scarf_1", ItemType.Accessories, ItemType.Gold, "200", "1");
        ShopItem(content, "pack_1", ItemType.Pack_1, ItemType.Gold, "800", "5");
        ShopItem(content, "pack_2", ItemType.Pack_2, ItemType.Diamond, "90", "5");
        ShopItem(content, "gold_1000", ItemType.Gold, ItemType.Diamond, "10", "1000");
        ShopItem(content, "diamond_100", ItemType.Diamond, ItemType.Money, "1", "100");
        ShopItem(content, "full_pack", ItemType.Full_Pack, ItemType.Money, "5", "23");
        return go;
    }

    static void ShopItem(GameObject content, string id, ItemType receive, ItemType buy, string price, string quantity)
    {
        // Add runs this setup and then Fill. The price, quantity and name Texts and m_Bought only
        // exist after Fill, so they are set once Add has returned.
        var item = Add<Item>(Obj(id, content.transform), x =>
        {
            x.m_Id = id;
            x.receiveType = receive;
            x.buyType = buy;
            x.m_IconItemDetail = new Sprite { name = id };
        });
        item.m_TxtPrice.text = price;
        item.m_TxtQuantity.text = quantity;
        item.m_TxtItemName.text = id;
        // m_Bought is created active by Fill; it is hidden so every item starts as not bought.
        item.m_Bought.SetActive(false);
    }

    static GameObject QuestScreen()
    {
        var go = Prefab(Screens.quest);
        Add<Quest>(go, x =>
        {
            x.listMissions = new List<Mission>();
            for (int i = 0; i < MissionIds.Length; i++)
            {
                // The lambda reads the loop's i, but Add calls it at once within the same pass, so
                // each mission sees its own index.
                x.listMissions.Add(Add<Mission>(Obj(MissionIds[i], go.transform), m =>
                {
                    m.id = MissionIds[i];
                    m.type = i % 2 == 0 ? ItemType.Gold : ItemType.Diamond;
                    m.reward = i % 2 == 0 ? 100 : 10;
                }));
            }
            Slide(x.rectTran = (RectTransform)go.transform, out x.direction);
        });
        return go;
    }

    static GameObject RankScreen()
    {
        var go = Prefab(Screens.rank);
        // The row is created active under the inactive holder. rankPre and rankInfoPre point to
        // the same object.
        var row = Prefab("RankRow", true);
        Add<RankInfo>(row, x => { });
        Add<Ranking>(go, x =>
        {
            x.rankPre = row;
            x.rankInfoPre = row.GetComponent<RankInfo>();
            Slide(x.rectTran = (RectTransform)go.transform, out x.direction);
        });
        return go;
    }

    static GameObject BagScreen()
    {
        var go = Prefab(Screens.bag);
        Add<Bag>(go, x =>
        {
            // userInfo is created before Add's Fill runs. Fill then goes into this serializable
            // object and creates its null UI fields under the Bag object. The gender array is not
            // a fillable type, so it is set here.
            x.userInfo = new UserInfo();
            var genders = new PenguinGender[2];
            for (int i = 0; i < 2; i++)
            {
                // Add runs the setup immediately, so gender_0 gets gender 0 and gender_1 gets
                // gender 1.
                genders[i] = Add<PenguinGender>(Obj("gender_" + i, go.transform), g => g.gender = i);
            }
            x.userInfo.gender = genders;
            Slide(x.rectTran = (RectTransform)go.transform, out x.direction);
        });
        var entry = Prefab("ItemInBag", true);
        Add<SurfItems>(entry, x => { });
        Add<Bag_ItemsList>(Obj("ItemsList", go.transform), x =>
        {
            x.itemsInBag = new List<GameObject>();
            x.itemInBagPre = entry;
            // icons holds 24 surfs, then 2 hats, then 2 scarfs, 28 entries in all, so hat_1 sits
            // at index 24. Each Art call creates new lists and sprites, so icons shares no sprite
            // with imgSurfs.
            x.icons = Art(SurfIds);
            x.icons.AddRange(Art(HatIds));
            x.icons.AddRange(Art(ScarfIds));
            x.imgSurfs = Art(SurfIds);
            x.imgHeadItems = Art(HatIds);
            x.imgScarfs = Art(ScarfIds);
        });
        return go;
    }

    static GameObject GamePlayScreen()
    {
        var go = Prefab(Screens.gamePlay);
        Add<GamePlay>(go, x => { });
        return go;
    }

    static GameObject TopBarScreen()
    {
        var go = Prefab(Screens.topBar);
        Add<TopBar>(go, x => { });
        return go;
    }
    #endregion

    #region Dialogues
    static GameObject Dialogues()
    {
        var go = Prefab(Screens.dialogue_Manager);
        // The same two reward prefabs serve both the treasure dialogue and the lucky chest
        // dialogue.
        var rewards = new List<GameObject> { Reward("reward_gold", ItemType.Gold, "100"), Reward("reward_diamond", ItemType.Diamond, "10") };
        Add<DialogueManager>(go, x => x.m_DialogueData = new List<GameObject>
        {
            Dialogue<DialogWarningBuy>(DialogueString.warningBuyDlg, (d, panel) => d.child = panel),
            Dialogue<DialogBuy>(DialogueString.buyDlg, (d, panel) => d.child = panel),
            Dialogue<DialogQuitApp>(DialogueString.quitDlg, (d, panel) => Translated(Obj("Title", panel), "Thoát trò chơi?", "Quit the game?")),
            Dialogue<DialogGameOver>(DialogueString.gameOverDlg, (d, panel) => d.child = panel),
            Dialogue<DialogItemDetail>(DialogueString.itemDetailDlg, (d, panel) => d.child = panel),
            Dialogue<Setting>(DialogueString.settingDlg, (d, panel) =>
            {
                d.child = panel;
                // flags and languages are parallel: index 0 is England, index 1 Vietnam.
                d.flags = Art("flag_england", "flag_vietnam").ToArray();
                d.languages = new[] { "England", "Vietnam" };
                // Both sound toggles share one ToggleGroup with m_On starting on. Controls reaches
                // them as Sound/m_On and Sound/m_Off.
                var group = Obj("Sound", panel).AddComponent<ToggleGroup>();
                d.m_On = Obj("m_On", group.transform).AddComponent<Toggle>();
                d.m_Off = Obj("m_Off", group.transform).AddComponent<Toggle>();
                d.m_On.group = group;
                d.m_Off.group = group;
                d.m_On.isOn = true;
                Translated(Obj("Title", panel), "Cài đặt", "Settings");
            }),
            Dialogue<Treasure>(DialogueString.treasureDlg, (d, panel) =>
            {
                d.child = panel;
                d.rewardPrefabsList = rewards;
                d.posList = new List<Transform>();
                // The six positions are listed in order: one for a single item, then a pair, then
                // a triple.
                foreach (var pos in new[] { "pos_1item", "pos_2item_1", "pos_2item_2", "pos_3item_1", "pos_3item_2", "pos_3item_3" })
                    d.posList.Add(Obj(pos, panel).transform);
            }),
            Dialogue<DialogWarningTreasure>(DialogueString.warningTreasureDlg, (d, panel) => d.child = panel),
            Dialogue<DialogPause>(DialogueString.pauseGame, (d, panel) => d.child = panel),
            Dialogue<DialogContinuePlay>(DialogueString.continuePlay, (d, panel) => d.child = panel),
            Dialogue<DialogLuckyChest>(DialogueString.luckyChestGame, (d, panel) =>
            {
                d.child = panel;
                d.rewardPrefabsList = rewards;
                d.m_ListBtnChest = new List<Button>();
                d.m_ListObjChestOpen = new List<GameObject>();
                d.posList = new List<Transform>();
                // The three lists are parallel, with index i - 1 for chest i. The open objects
                // start inactive, and each chest has its own button and position.
                for (int i = 1; i <= 3; i++)
                {
                    d.m_ListBtnChest.Add(Obj("chest_" + i, panel).AddComponent<Button>());
                    d.m_ListObjChestOpen.Add(Obj("open_" + i, panel, false));
                    d.posList.Add(Obj("pos_chest_" + i, panel).transform);
                }
            })
        });
        return go;
    }

    /// <summary>
    /// A dialogue prefab named as DialogueString names it, with its animated panel as the first child, closed.
    /// </summary>
    static GameObject Dialogue<T>(string name, Action<T, Transform> setup) where T : MonoBehaviour
    {
        var go = Prefab(name);
        var panel = Obj("Panel", go.transform).transform;
        // A zero scale keeps the panel closed until the dialogue opens it. The panel comes first
        // so it is the prefab's first child.
        panel.localScale = Vector3.zero;
        Add<T>(go, x => setup(x, panel));
        return go;
    }

    static GameObject Reward(string name, ItemType type, string quantity)
    {
        var go = Prefab(name, true);
        // m_txtQuantity is created by Fill inside Add, so the quantity text can only be set on the
        // component Add returns.
        Add<ItemTreasure>(go, x => x.receiveType = type).m_txtQuantity.text = quantity;
        return go;
    }
    #endregion

    #region Scene 1: the run
    static void BuildRun()
    {
        // The camera is tagged MainCamera while still inactive. An orthographic size of 10 means
        // half the visible height is 10 world units.
        var camera = Obj("Main Camera", null, false);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().orthographicSize = 10;
        camera.SetActive(true);

        var sea = Scene<OffsetMovement>("Sea", x =>
        {
            x.mat = new Material();
            x.offsets = new[] { -1, 1 };
        });
        var obstacles = new List<Obstacle>
        {
            ObstaclePrefab("Ice", ObstacleName.Ice, Level.Normal),
            ObstaclePrefab("Meteorite", ObstacleName.Meteorite, Level.Small)
        };
        Scene<WavesManager>("WavesManager", x =>
        {
            x.offsetMovement = sea;
            x.m_Datalist = new List<ObstacleData>();
            // All ten waves are the same: both obstacle prefabs, speed 5 and total 3.
            // Game.GetSpawnTime turns speed 5 into 5 × 0.2 = 1 second between spawns.
            for (int i = 1; i <= 10; i++)
            {
                var data = ScriptableObject.CreateInstance<ObstacleData>();
                data.name = "wave_" + i;
                data.m_List = obstacles;
                data.m_Speed = 5;
                data.m_Total = 3;
                x.m_Datalist.Add(data);
            }
        });
        // Obstacles come down on the left and fish on the right, so a drag decides between them.
        Scene<ObstaclesManager>("ObstaclesManager", x =>
        {
            x.m_Obstacles = new List<Obstacle>();
            // Obstacles and fish start at y = 12. The player sits at y = -12 and the bottom
            // detector at y = -14.
            x.transform.position = new Vector3(-2, 12, 0);
        });
        var fish = Prefab("Fish", true);
        // A trigger collider is needed because Foods counts touches in OnTriggerEnter2D, whether
        // from the player or from the bottom detector.
        fish.AddComponent<CircleCollider2D>().isTrigger = true;
        Add<Foods>(fish, x => { });
        Scene<FoodsManager>("FoodsManager", x =>
        {
            x.m_Foods = new List<Foods>();
            x.m_ListObjFoods = new List<GameObject> { fish };
            x.transform.position = new Vector3(2, 12, 0);
        });
        // The box is 40 units wide and lies just below the player. Foods that reach it are removed
        // without being counted.
        var bottom = Scene<DetectObstacleForDelete>("DetectObstacleForDelete", x => x.transform.position = new Vector3(0, -14, 0));
        bottom.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(40, 1);

        // The player is built first so it can be handed to Game in its setup.
        var player = PlayerObject(camera.GetComponent<Camera>());
        Scene<Game>("Game", x => x.m_Player = player);
    }

    static Obstacle ObstaclePrefab(string name, ObstacleName type, Level level)
    {
        var go = Prefab(name, true);
        // The obstacle's circle collider is not a trigger, unlike the fish's.
        go.tag = Tags.obstacle;
        go.AddComponent<CircleCollider2D>();
        return Add<Obstacle>(go, x =>
        {
            x.m_Type = type;
            x.m_Level = level;
        });
    }

    static Player PlayerObject(Camera camera)
    {
        // Built inactive and tagged Player. Foods.IsPlayer walks up from the Surf's collider to
        // find this tag.
        var go = Obj("Player", null, false);
        go.tag = "Player";
        go.transform.position = new Vector3(0, -12, 0);
        var rigidbody = go.AddComponent<Rigidbody2D>();
        var penguin = Add<Penguin>(Obj("Penguin", go.transform), x =>
        {
            x.penguins = new[] { Obj("penguin_0", x.transform, false), Obj("penguin_1", x.transform, false) };
            x.control_body = new[] { x.penguins[0].transform, x.penguins[1].transform };
            x.sprHeadItems = Art(HatIds);
            x.sprScarfs = Art(ScarfIds);
            x.sprHeadItem = Renderers(x.penguins, "head");
            x.sprScarf = Renderers(x.penguins, "scarf");
        });
        var surf = Add<Surf>(Obj("Surf", go.transform), x =>
        {
            x.images = Art(SurfIds);
            x.m_Transform = x.transform;
            // collider and render are set to components on the Surf object itself, so Fill, which
            // skips non-null fields, does not make separate children for them.
            x.collider = x.gameObject.AddComponent<PolygonCollider2D>();
            x.render = x.gameObject.AddComponent<SpriteRenderer>();
        });
        var player = Add<Player>(go, x =>
        {
            x.m_ThisTransform = go.transform;
            // These fields are non-public on Player. Set finds only instance non-public fields, so
            // a name that does not match makes GetField return null and SetValue throw.
            Set(x, "penguin", penguin);
            Set(x, "surf", surf);
            Set(x, "m_Rigibody", rigidbody);
            Set(x, "m_Camera", camera);
        });
        // Fill created m_Shield as an active child, so it is hidden before the player is switched
        // on.
        player.m_Shield.SetActive(false);
        go.SetActive(true);
        return player;
    }
    #endregion

    #region Helpers
    /// <summary>
    /// The active state is set before parenting. SetParent with false keeps the child's local
    /// position, rotation and scale.
    /// </summary>
    static GameObject Obj(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        if (parent != null)
            go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// Prefabs sit under the host's inactive holder; screens and dialogues are kept inactive themselves.
    /// </summary>
    static GameObject Prefab(string name, bool active = false)
    {
        return Obj(name, EngineHost.PrefabHolder.transform, active);
    }

    /// <summary>
    /// A scene object, wired while inactive and then activated, so Awake and OnEnable see its fields.
    /// </summary>
    static T Scene<T>(string name, Action<T> setup, bool activate = true) where T : MonoBehaviour
    {
        // Created inactive so the setup and Fill finish before activation. With activate set to
        // false the caller switches the object on.
        var go = Obj(name, null, false);
        var component = Add(go, setup);
        go.SetActive(activate);
        return component;
    }

    /// <summary>
    /// setup runs before Fill, so anything it assigns is kept, because Fill only replaces null
    /// fields.
    /// </summary>
    static T Add<T>(GameObject go, Action<T> setup) where T : Component
    {
        var component = go.AddComponent<T>();
        setup(component);
        Fill(component, go);
        return component;
    }

    /// <summary>
    /// Fills each null UI field (Button, Text, Image, GameObject, Transform, ...) with a fresh child named after the
    /// field, also inside serializable classes such as UserInfo.
    /// </summary>
    static void Fill(object target, GameObject owner)
    {
        // Only public fields and fields marked SerializeField count. A serializable class from the
        // game's assembly is searched recursively, with its children placed under owner, unless
        // that field is null. Other fields must be of a Fillable type and still null. A GameObject
        // field gets the new child itself, a Transform or RectTransform its transform, and any
        // other type a new component on it. For example, a null Button field named btnPlay gets a
        // child named btnPlay that carries a Button.
        foreach (var f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                continue;
            var value = f.GetValue(target);
            if (f.FieldType.Assembly == typeof(MainMenu).Assembly && f.FieldType.GetCustomAttribute<SerializableAttribute>() != null)
            {
                if (value != null)
                    Fill(value, owner);
                continue;
            }
            if (Array.IndexOf(Fillable, f.FieldType) < 0 || (value as UnityEngine.Object) != null)
                continue;
            var child = Obj(f.Name, owner.transform);
            if (f.FieldType == typeof(GameObject))
                f.SetValue(target, child);
            else if (f.FieldType == typeof(Transform) || f.FieldType == typeof(RectTransform))
                f.SetValue(target, child.transform);
            else
                f.SetValue(target, child.AddComponent(f.FieldType));
        }
    }

    /// <summary>
    /// Looks up only instance non-public fields of the target's own runtime type.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static void Slide(RectTransform rect, out int direction)
    {
        // Both the screen's horizontal anchored position and its direction are set to 720.
        direction = 720;
        rect.anchoredPosition = new Vector2(direction, 0);
    }

    static void Translated(GameObject go, string vietnamese, string english)
    {
        // An existing Text is reused, else one is added. ConvertLanguage gets the Vietnamese text
        // first, then the English.
        var text = go.GetComponent<Text>() ?? go.AddComponent<Text>();
        var convert = go.AddComponent<ConvertLanguage>();
        convert.contents = text;
        convert.languages = new Language(vietnamese, english);
    }

    /// <summary>
    /// Each name gets a new Sprite that carries only that name.
    /// </summary>
    static List<Sprite> Art(params string[] names)
    {
        var sprites = new List<Sprite>();
        foreach (var name in names)
            sprites.Add(new Sprite { name = name });
        return sprites;
    }

    static SpriteRenderer[] Renderers(GameObject[] owners, string name)
    {
        return Array.ConvertAll(owners, o => Obj(name, o.transform).AddComponent<SpriteRenderer>());
    }

    static string[] Ids(string first, string gold, int golds, string diamond, int diamonds)
    {
        // For example, Ids("a", "g", 2, "d", 1) gives a, g1, g2, d1.
        var ids = new List<string> { first };
        for (int i = 1; i <= golds; i++)
            ids.Add(gold + i);
        for (int i = 1; i <= diamonds; i++)
            ids.Add(diamond + i);
        return ids.ToArray();
    }
    #endregion
}
