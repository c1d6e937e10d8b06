// The game's scenes as their Unity scenes would hold them, built in code: each screen's controller
// and the objects its public fields name (an empty field gets a new child object carrying the
// field's component, and so on down), and the prefabs under the Resources paths the scripts load.
// Art and sounds are named blank placeholders; button labels come in Russian and English.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// World x of the main road, where the stop points, gifts and town things on it stand.
    /// </summary>
    private const float Road = -30.1f;
    /// <summary>
    /// World y that Thing gives everything it places.
    /// </summary>
    private const float Ground = -1.5f;

    /// <summary>
    /// Story and StoryEnd share one builder and differ in the episode component and the end flag.
    /// </summary>
    private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>
    {
        { "Menu", Menu },
        { "Story", () => Story<MorozStoryStart>(false) },
        { "Level", Level },
        { "StoryEnd", () => Story<MorozStoryEnd>(true) },
        { "Map", Map },
        { "Editor", Editor },
    };

    /// <summary>
    /// Button labels in Russian and English, by "Owner.Field" or by field.
    /// </summary>
    private static readonly Dictionary<string, string[]> _labels = new Dictionary<string, string[]>
    {
        { "PlayBtn", new[] { "Играть", "Play" } },
        { "PanelPauseUI.PlayBtn", new[] { "Продолжить", "Continue" } },
        { "BuyBtn", new[] { "Купить", "Buy" } },
        { "NextBtn", new[] { "Далее", "Next" } },
        { "RestartBtn", new[] { "Заново", "Restart" } },
        { "ExitBtn", new[] { "Выход", "Exit" } },
        { "CloseBtn", new[] { "Закрыть", "Close" } },
        { "AcceptBtn", new[] { "Принять", "Accept" } },
        { "SoundBtn", new[] { "Звук", "Sound" } },
        { "TutorialBtn", new[] { "Обучение", "Tutorial" } },
        { "Check1Btn", new[] { "Динамичное", "Dynamic" } },
        { "Check2Btn", new[] { "Ручное", "Manual" } },
        { "PrizeTime5Txt", new[] { "+5 сек", "+5 sec" } },
        { "PrizeTime15Txt", new[] { "+15 сек", "+15 sec" } },
        { "PrizeTime30Txt", new[] { "+30 сек", "+30 sec" } },
    };

    /// <summary>
    /// Scenes 0 to 3 under GameLifeScreenIndexes, Map and Editor by name; and the prefabs.
    /// </summary>
    public static void Register()
    {
        foreach (KeyValuePair<string, Action> scene in _scenes)
        {
            // A name that parses as a GameLifeScreenIndexes member registers under that member's
            // number; Map and Editor get -1, so they can only be reached by name.
            SceneManager.Register(scene.Key, Enum.TryParse(scene.Key, out GameLifeScreenIndexes index) ? (int)index : -1, scene.Value);
        }
        // Prefabs are built once, before any scene, so scripts that load them find them in every
        // scene.
        Engine.Build(Prefabs);
    }

    public static void Build(string sceneName)
    {
        // An unknown name throws KeyNotFoundException from the dictionary.
        _scenes[sceneName]();
    }

    /// <summary>
    /// The music, which outlives the scenes.
    /// </summary>
    public static void Music()
    {
        GameObject music = new GameObject("Music") { tag = "Music" };
        AudioSource source = music.AddComponent<AudioSource>();
        source.clip = Asset<AudioClip>("Music");
        // The music source is marked playing from the start, without a Play call.
        source.isPlaying = true;
        music.AddComponent<MusicLogic>();
    }

    /// <summary>
    /// The position is set after parenting, so x, y and z are relative to the parent; with no
    /// parent the object is a root.
    /// </summary>
    private static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent);
        }
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// A bare asset whose only content is its name, which is what the screen command prints for
    /// sprites and clips.
    /// </summary>
    private static T Asset<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }

    /// <summary>
    /// A component on an object, with its empty fields filled as a scene's are.
    /// </summary>
    public static T Add<T>(GameObject go) where T : Component
    {
        // The component is added before filling, so the children Fill makes go under go.
        T component = go.AddComponent<T>();
        Fill(component);
        return component;
    }

    /// <summary>
    /// The screen's controller, with the sound source it plays its clicks on.
    /// </summary>
    private static T Screen<T>(Action<T> preset = null) where T : MonoBehaviour
    {
        // The root object is named after the controller type, and the AudioSource is already on it
        // when the controller is added.
        GameObject go = Obj(typeof(T).Name);
        go.AddComponent<AudioSource>();
        T controller = go.AddComponent<T>();
        // The preset runs before Fill, and Fill skips fields that are already set, so whatever the
        // preset assigns is kept.
        preset?.Invoke(controller);
        Fill(controller);
        return controller;
    }

    /// <summary>
    /// Fills each empty public field of a script that names an object, a component or an asset.
    /// </summary>
    private static void Fill(Component owner)
    {
        // Only public instance fields are considered; anything not matched below, such as strings
        // or arrays, stays null.
        foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            // Value-type fields are never null when boxed, so ints, floats and bools are always
            // skipped; fields declared by the engine's own types are skipped too, so only the game
            // scripts' fields are filled.
            if (field.GetValue(owner) != null || field.DeclaringType.Assembly == typeof(GameObject).Assembly)
            {
                continue;
            }
            if (type == typeof(GameObject))
            {
                GameObject go = Obj(field.Name, owner.transform);
                // E.g. a field PlayBtn gets a child named PlayBtn with an Image whose sprite is
                // also named PlayBtn.
                if (field.Name.EndsWith("Btn") || field.Name == "CheckMark")
                {
                    go.AddComponent<Image>().sprite = Asset<Sprite>(field.Name);
                }
                field.SetValue(owner, go);
            }
            else if (type == typeof(Transform))
            {
                // A Transform field gets the transform of a new empty child named after the field.
                field.SetValue(owner, Obj(field.Name, owner.transform).transform);
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                // Component fields recurse through Part, which calls Fill again on the new part.
                field.SetValue(owner, Part(owner, field));
            }
            else if (typeof(UnityEngine.Object).IsAssignableFrom(type))
            {
                // Any other engine asset, such as a sprite, clip or texture, is made with its
                // parameterless constructor and given the field's name.
                UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
                asset.name = field.Name;
                field.SetValue(owner, asset);
            }
            else if (type == typeof(GUIStyle))
            {
                field.SetValue(owner, new GUIStyle { name = field.Name });
            }
        }
    }

    /// <summary>
    /// A child for a field: a button is an image with its labels; a panel is inactive until shown.
    /// </summary>
    private static Component Part(Component owner, FieldInfo field)
    {
        GameObject go = Obj(field.Name, owner.transform);
        Component part = go.AddComponent(field.FieldType);
        if (part is ImageButtonUI button)
        {
            go.AddComponent<Image>();
            // The owner-specific key wins, e.g. PanelPauseUI.PlayBtn gives Продолжить/Continue
            // while any other PlayBtn gives Играть/Play; with neither key both texts stay null.
            string[] label = _labels.GetValueOrDefault(owner.GetType().Name + "." + field.Name) ?? _labels.GetValueOrDefault(field.Name);
            // Index 0 holds the Russian text and index 1 the English.
            button.TextRus = label?[0];
            button.TextEng = label?[1];
        }
        if (part is LoadingImgUI)
        {
            go.AddComponent<Image>().sprite = Asset<Sprite>("LoadingScreen");
        }
        if (part is AudioSource source)
        {
            source.clip = Asset<AudioClip>(field.Name);
        }
        // Any type with an IsShowed property starts hidden, so panels appear only when their
        // script shows them.
        if (field.FieldType.GetProperty("IsShowed") != null)
        {
            go.SetActive(false);
        }
        // The part's own empty fields become its children, and so on down as long as the field
        // types lead.
        Fill(part);
        return part;
    }

    private static void Prefabs()
    {
        // Each key must match the path string that a script passes to Resources.Load;
        // GameLife.Init loads the loading screen texture this way.
        Resources.Register("Images/LoadingScreen", Asset<Texture2D>("LoadingScreen"));

        GameObject hero = Obj("HeroRichPref");
        // The hero's collider is 1 by 4 by 1, the same box Thing gives the level's things.
        hero.AddComponent<Collider>().size = new Vector3(1f, 4f, 1f);
        // The Animator is on the hero's own object and is wired to HeroMan.Anim here.
        hero.AddComponent<HeroMan>().Anim = hero.AddComponent<Animator>();
        Resources.Register("Prefabs/HeroRichPref", hero);

        GameObject arrow = Obj("morozArrowPref");
        arrow.AddComponent<RectTransform>();
        arrow.AddComponent<Animator>();
        arrow.AddComponent<Image>().sprite = Asset<Sprite>("MorozArrow");
        // The arrow's CanvasGroupRef points at a CanvasGroup on the same prefab object.
        arrow.AddComponent<MorozArrow>().CanvasGroupRef = arrow.AddComponent<CanvasGroup>();
        Resources.Register("Prefabs/Moroz/morozArrowPref", arrow);

        GameObject step = Obj("morozStepPref");
        step.AddComponent<CanvasGroup>();
        // Add fills MorozStep's empty fields, so their objects are children of the prefab.
        Add<MorozStep>(step);
        Resources.Register("Prefabs/Moroz/morozStepPref", step);

        Resources.Register("Prefabs/Effects/efWizardMagicPref", Obj("efWizardMagicPref"));
        Resources.Register("Prefabs/Effects/ConfettiBlastRainbow", Obj("ConfettiBlastRainbow"));

        GameObject stone = Obj("rollstonePref");
        stone.AddComponent<Collider>().size = new Vector3(1f, 4f, 1f);
        stone.AddComponent<RollstoneLogic>();
        Resources.Register("Prefabs/Traps/rollstonePref", stone);
    }

    private static void Menu()
    {
        MainController main = Screen<MainController>();
        // Both language buttons start hidden.
        main.LngRusBtn.SetActive(false);
        main.LngEngBtn.SetActive(false);

        MorozStatsUI stats = main.MorozStats;
        // Fill made these texts direct children of the stats object; moving them only after Fill
        // puts them under Wrapper.
        foreach (Text text in new[] { stats.GiftsTitle, stats.GiftsCount, stats.GamesTitle, stats.GamesCount, stats.CompletedTitle, stats.CompletedCount })
        {
            text.transform.SetParent(stats.Wrapper.transform);
        }
        // The wrapper is moved first, and its title and count then go under it, giving
        // Wrapper/MaxCollectedWrapper/MaxCollectedTitle.
        stats.MaxCollectedWrapper.transform.SetParent(stats.Wrapper.transform);
        stats.MaxCollectedTitle.transform.SetParent(stats.MaxCollectedWrapper.transform);
        stats.MaxCollectedCount.transform.SetParent(stats.MaxCollectedWrapper.transform);
    }

    private static void Story<T>(bool isEndStory) where T : StoryEpisode
    {
        Screen<StoryController>(story =>
        {
            story.IsEndStory = isEndStory;
            // The episode sits on a child object named Story, with its own fields filled, and is
            // set before Fill runs on the controller.
            story.Story = Add<T>(Obj("Story", story.transform));
        });
    }

    private static void Map()
    {
        MapController map = Screen<MapController>();
        // Range(1, 5) gives 1 to 5, so the sprites are Friend1 to Friend5.
        map.PanelFriend.FriendPics = Enumerable.Range(1, 5).Select(i => Asset<Sprite>("Friend" + i)).ToArray();
    }

    private static void Editor()
    {
        Screen<ObjectBuilderScript>(builder =>
        {
            // Every public field whose name ends in Pref gets an empty prefab named after it, and
            // those whose names start with Sprite also get a SpriteRenderer; setting them in the
            // preset keeps Fill from filling them.
            foreach (FieldInfo field in typeof(ObjectBuilderScript).GetFields().Where(f => f.Name.EndsWith("Pref")))
            {
                GameObject prefab = Obj(field.Name);
                if (field.Name.StartsWith("Sprite"))
                {
                    prefab.AddComponent<SpriteRenderer>().sprite = Asset<Sprite>(field.Name);
                }
                Engine.MakePrefab(prefab);
                field.SetValue(builder, prefab);
            }
            // The stop, jumper and door prefabs get their logic only after the loop has made all
            // prefabs.
            builder.StopPref.AddComponent<Collider>();
            builder.StopPref.AddComponent<StopLogic>();
            builder.JumperPref.AddComponent<JumperLogic>();
            builder.DoorPref.AddComponent<DoorLogic>();
        });
    }

    private static void Level()
    {
        // The tag is set before Fill; EnemyRunLogic finds the level controller by this tag.
        LevelContoller level = Screen<LevelContoller>(controller => controller.gameObject.tag = "LevelController");
        level.PanelMorozTutorial.AddComponent<Image>().sprite = Asset<Sprite>("MorozTutorial");
        level.PanelMorozTutorial.SetActive(false);
        // The tutorial panel gets two page sprites.
        level.PanelTutorial.Pages = new[] { Asset<Sprite>("TutorialPage0"), Asset<Sprite>("TutorialPage1") };

        PanelActionUI action = level.PanelAction;
        // The three time-prize labels start hidden.
        foreach (ImageButtonUI prize in new[] { action.PrizeTime5Txt, action.PrizeTime15Txt, action.PrizeTime30Txt })
        {
            prize.gameObject.SetActive(false);
        }
        foreach (GameObject arrow in new[] { action.Arrows.ArrowUp, action.Arrows.ArrowRight, action.Arrows.ArrowDown, action.Arrows.ArrowLeft })
        {
            // Each arrow gets a sprite named after itself and starts hidden;
            // ActionArrowUI.TouchMove later shows at most one of them.
            arrow.AddComponent<Image>().sprite = Asset<Sprite>(arrow.name);
            arrow.SetActive(false);
        }

        // The camera follows the hero from 30 units down the screen, looking down at 45 degrees.
        GameObject cameraGo = level.CameraLogic.gameObject;
        cameraGo.AddComponent<Camera>();
        cameraGo.transform.localPosition = new Vector3(0f, 28.5f, 0f);
        cameraGo.transform.localRotation = Quaternion.Euler(45f, -90f, 0f);

        Town(level);
        // The banner object is a root, outside the controller's hierarchy.
        Obj("BannerAds").AddComponent<BannerAds>();
    }

    private static T Thing<T>(string name, Transform parent, float x, float z) where T : Component
    {
        // Things stand at Ground height, with the same 1 by 4 by 1 collider the hero has, and Add
        // fills their empty fields.
        GameObject go = Obj(name, parent, x, Ground, z);
        go.AddComponent<Collider>().size = new Vector3(1f, 4f, 1f);
        return Add<T>(go);
    }

    private static StopLogic Stop(Transform stops, string name, float x, float z, bool up, bool right, bool down, bool left)
    {
        // The four flags give the ways a runner may leave this point, in the order up, right,
        // down, left.
        StopLogic stop = Thing<StopLogic>(name, stops, x, z);
        stop.CanMoveUp = up;
        stop.CanMoveRight = right;
        stop.CanMoveDown = down;
        stop.CanMoveLeft = left;
        return stop;
    }

    /// <summary>
    /// A small town. Screen up is -x and right is +z. The road runs right from the hero's start past
    /// a crossing, a time prize and the 100 gift points to its end; left past a trap, a gold key, a
    /// coin and a tutorial point to a door; up from the crossing, a side road with a rolling-stone
    /// starter at its top and a stopping starter near the crossing.
    /// </summary>
    private static void Town(LevelContoller level)
    {
        Transform stops = Obj("Stops").transform;
        // The crossing at z = -78 opens every way but down; SideEnd lies up the side road at x =
        // -50 and opens only down; RoadEnd at z = 130 and the two left points at z = -104 and -108
        // each open only back toward the crossing.
        StopLogic crossing = Stop(stops, "Crossing", Road, -78f, true, true, false, true);
        Stop(stops, "SideEnd", -50f, -78f, false, false, true, false);
        Stop(stops, "RoadEnd", Road, 130f, false, false, false, true);
        StopLogic leftEnd = Stop(stops, "LeftEnd", Road, -104f, false, true, false, false);
        Stop(stops, "DeadEnd", Road, -108f, false, true, false, false);

        Transform gifts = level.MorozManager.MorozContainer.transform;
        // Gift i sits at z = -70 + 2i, so with the 100 of the town's summary gift 0 is at -70 and
        // gift 99 at 128, just short of RoadEnd at 130.
        for (int i = 0; i < LevelContoller.BalanceTotalMorozCollected; i++)
        {
            MorozDotLogic gift = Thing<MorozDotLogic>("Gift_" + i, gifts, Road, -70f + 2f * i);
            gift.GetComponent<Collider>().size = new Vector3(1.2f, 4f, 1.2f);
            gift.TaskIndexNum = i;
            // Each gift names the next index, and the last gets an empty array.
            gift.Next = i + 1 < LevelContoller.BalanceTotalMorozCollected ? new[] { i + 1 } : new int[0];
        }

        Transform town = Obj("Town").transform;
        // The prize at z = -74 lies between the crossing at -78 and the first gift at -70.
        Thing<PrizeTimeLogic>("PrizeTime", town, Road, -74f).AddTime = PrizeTimes.Second15;
        // Going left from the crossing: trap at -86, key at -92, coin at -96, tutorial point at
        // -100, then LeftEnd at -104.
        Thing<TrapHlopLogic>("Trap", town, Road, -86f);
        Thing<GoldKeyLogic>("GoldKey", town, Road, -92f);
        Thing<MoneyLogic>("Coin", town, Road, -96f);
        Thing<TutorialPointLogic>("TutorialPoint", town, Road, -100f).TutorialNum = 1;

        Obj("Enemies");
        // The starter at x = -52 lies beyond SideEnd at -50 and rolls down; the stopper at x = -34
        // lies between the crossing and SideEnd, with direction Idle.
        RollstoneStarterLogic starter = Thing<RollstoneStarterLogic>("RollstoneStarter", town, -52f, -78f);
        starter.PreStartTime = 1f;
        starter.TimeStart = 3f;
        starter.RollDir = HeroMoveDirection.Down;
        Thing<RollstoneStarterLogic>("RollstoneStopper", town, -34f, -78f).RollDir = HeroMoveDirection.Idle;

        // The side door stands at x = -32, just up the side road from the crossing, and starts
        // open; its checkpoint is the crossing, with direction Up.
        Door2Logic sideDoor = Obj("SideDoor", town, -32f, 0f, -78f).AddComponent<Door2Logic>();
        sideDoor.Anim = sideDoor.gameObject.AddComponent<Animator>();
        sideDoor.CheckpointRef1 = crossing;
        sideDoor.Checkpoint1DirOpen = LevelCheckpointDirection.Up;
        sideDoor.IsOpen = true;
        // The left door at z = -106 lies between LeftEnd at -104 and DeadEnd at -108; its
        // checkpoint is LeftEnd, with direction Left.
        Door3Logic leftDoor = Obj("LeftDoor", town, Road, 0f, -106f).AddComponent<Door3Logic>();
        leftDoor.Anim = leftDoor.gameObject.AddComponent<Animator>();
        leftDoor.CheckpointRef1 = leftEnd;
        leftDoor.Checkpoint1DirOpen = LevelCheckpointDirection.Left;
    }
}
