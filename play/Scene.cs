// The start's scene: what Unity would load from the scene and prefab files, built in code in the
// order the game's Awakes need, with every inspector value the scripts read. Art is blank
// placeholder sprites; sounds are named placeholder clips.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's objects and templates in code, in Build's fixed order; every template made
/// through Prefab is registered with Resources under its name.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Layer of the four walls and of each brick's three food pieces.
    /// </summary>
    public const int WallLayer = 11;
    /// <summary>
    /// Layer of each ball's body; Load turns off collisions inside this layer, so the balls of one
    /// volley pass through one another.
    /// </summary>
    public const int BallLayer = 8;
    /// <summary>
    /// One shared texture that every sprite cuts its rectangle from; Art reads it at 100 pixels per
    /// unit.
    /// </summary>
    static readonly Texture2D blank = new Texture2D(100, 100);

    /// <summary>Destroys the previous scene, builds this one, starts the player and runs the first frame.</summary>
    public static void Load()
    {
        Player.Clear();
        // Ball-to-ball collision is a global layer setting, not part of any object, so it is set
        // here rather than inside Build.
        Physics2D.IgnoreLayerCollision(BallLayer, BallLayer);
        Build();
        Player.Start();
        Player.Frame();
    }

    /// <summary>
    /// Cuts a width by height rectangle from the blank texture at 100 pixels per unit with a
    /// centred pivot, so the sprite measures width by height units: Art(name, 0.6f, 0.4f) takes 60
    /// by 40 pixels and shows 0.6 by 0.4 units around its object's position.
    /// </summary>
    public static UnityEngine.Sprite Art(string name, float width = 1, float height = 1)
    {
        UnityEngine.Sprite s = UnityEngine.Sprite.Create(blank, new Rect(0, 0, width * 100, height * 100), new Vector2(0.5f, 0.5f), 100);
        s.name = name;
        return s;
    }

    /// <summary>
    /// Parents first and positions after, so x and y are local to the parent, or world coordinates
    /// when there is none: Arrow, made at (0, 0.5) under Pointer at (0, -3.3), stands at world y
    /// -2.8.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Each call makes a new sprite of its own named after the art; the renderer is returned so
    /// callers can hand it to the script that needs it.
    /// </summary>
    static SpriteRenderer Sprite(GameObject go, string art, float width = 1, float height = 1)
    {
        var sr = go.AddComponent<SpriteRenderer>();
        sr.sprite = Art(art, width, height);
        return sr;
    }

    /// <summary>
    /// A trigger box only reports overlaps and does not stop a ball, so pick-ups and the game-over
    /// strip pass true while walls, ball bodies and food pieces collide.
    /// </summary>
    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// Each source gets its own named clip; AudioManager and SoundsManager put several sources on
    /// one object, one per call.
    /// </summary>
    static AudioSource Audio(GameObject go, string clip)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = AudioClip.Create(clip);
        return source;
    }

    /// <summary>
    /// Left disabled so the tween waits until a script plays it; the given delegates are appended
    /// to onFinished and run when it ends. A caller that needs it running at once enables it again.
    /// </summary>
    static T Tween<T>(GameObject go, float duration, params EventDelegate[] onFinished) where T : UITweener
    {
        var tween = go.AddComponent<T>();
        tween.duration = duration;
        tween.enabled = false;
        tween.onFinished.AddRange(onFinished);
        return tween;
    }

    /// <summary>
    /// The object is activated or deactivated before the widget is added, so a widget made inactive
    /// sits on an inactive object and stays hidden until something activates it.
    /// </summary>
    static T Widget<T>(string name, Transform parent, bool active = true) where T : UIWidget
    {
        GameObject go = Make(name, parent);
        go.SetActive(active);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Routes the button's click to the named method on target. Script's click command looks
    /// buttons up by this object name among active objects, so a button under a hidden window
    /// cannot be clicked until the window is shown.
    /// </summary>
    static GameObject Button(string name, Transform parent, MonoBehaviour target, string handler)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, handler));
        return go;
    }

    /// <summary>
    /// Names the frames by appending 0 to count minus one: Frames("tornado", 4) gives tornado0 to
    /// tornado3, each one unit square.
    /// </summary>
    static Sprite[] Frames(string name, int count)
    {
        var frames = new Sprite[count];
        for (int i = 0; i < count; i++) frames[i] = Art(name + i);
        return frames;
    }

    /// <summary>
    /// The same string becomes both the object's name and its lookup key in Resources.
    /// </summary>
    static GameObject Prefab(string name)
    {
        var go = new GameObject(name);
        Resources.Register(name, go);
        return go;
    }

    /// <summary>
    /// Unity runs a component's Awake inside AddComponent when its object is active, so fields
    /// assigned after an AddComponent here are not yet set during that Awake.
    /// </summary>
    static void Build()
    {
        // Managers that others reach in their Awake or through their instance.
        var audioManager = Make("AudioManager").AddComponent<AudioManager>();
        // Three sources on one object: effects, interface sounds and music, the last at half
        // volume.
        audioManager.effect_AudioSource = Audio(audioManager.gameObject, "effects");
        audioManager.ngui_AudioSource = Audio(audioManager.gameObject, "ui");
        audioManager.Background_AudioSource = Audio(audioManager.gameObject, "music");
        audioManager.Background_AudioSource.volume = 0.5f;
        // These are bare clips with no source of their own.
        audioManager.Effect_CharacterSwipe = AudioClip.Create("swipe");
        audioManager.Effect_Bonus = AudioClip.Create("bonus");
        audioManager.Effect_Point = AudioClip.Create("point");
        audioManager.Effect_Tick = AudioClip.Create("tick");
        audioManager.Effect_Gameover = AudioClip.Create("gameover");
        audioManager.Effect_CharacterUnlock = AudioClip.Create("unlock");
        audioManager.Effect_CharacterError = AudioClip.Create("error");
        audioManager.Effect_PlayBtn = AudioClip.Create("play");
        audioManager.Effect_Swirl = AudioClip.Create("swirl");
        audioManager.Effect_VideoSuccess = AudioClip.Create("video");
        audioManager.Effect_ReceivePing = AudioClip.Create("ping");
        audioManager.Effect_NewCharEffect = AudioClip.Create("newchar");

        // SoundsManager keeps seven sources of its own on one object, one clip each.
        GameObject soundsObject = Make("SoundsManager");
        var sounds = soundsObject.AddComponent<SoundsManager>();
        sounds.bounceAudio = Audio(soundsObject, "bounce");
        sounds.brickHitAudio = Audio(soundsObject, "brickhit");
        sounds.buttonAudio = Audio(soundsObject, "button");
        sounds.coinAudio = Audio(soundsObject, "coin");
        sounds.gameOverAudio = Audio(soundsObject, "gameover");
        sounds.laserAudio = Audio(soundsObject, "laser");
        sounds.plusOneAudio = Audio(soundsObject, "plusone");

        // Placed at z -10 so the sprites, all made at z 0, lie in front of it.
        var cam = Make("GameCamera", null, 0, 0).AddComponent<Camera>();
        // Camera.main finds the camera by this tag; Script.Show reads its size, aspect and
        // position to draw the screen.
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);

        // The board: four walls under GameBounds, on the layer the pointer's ray looks at.
        GameObject boundsObject = Make("GameBounds");
        boundsObject.tag = "GameBounds";
        // Each wall gets a sprite and a solid box of the same size, on WallLayer and under
        // GameBounds.
        GameObject Wall(string name, float x, float y, float w, float h)
        {
            GameObject wall = Make(name, boundsObject.transform, x, y);
            wall.layer = WallLayer;
            Sprite(wall, "wall", w, h);
            Box(wall, w, h);
            return wall;
        }
        var gameBounds = boundsObject.AddComponent<GameBounds>();
        // Walls 0.4 thick at x ±2.9 leave inner faces at ±2.7, a field 5.4 wide; the top and
        // bottom walls at y ±4.2 leave inner faces at ±4.0.
        gameBounds.leftBound = Wall("WallLeft", -2.9f, 0, 0.4f, 12);
        gameBounds.rightBound = Wall("WallRight", 2.9f, 0, 0.4f, 12);
        gameBounds.uppderBound = Wall("WallTop", 0, 4.2f, 6, 0.4f);
        gameBounds.bottomBound = Wall("WallBottom", 0, -4.2f, 6, 0.4f);
        gameBounds.bottomBound.AddComponent<BottomBound>();

        // A trigger 5.4 by 1 at y -3.5 spans the full width between the walls and y -4.0 to -3.0,
        // right on top of the bottom wall.
        GameObject overBound = Make("GameOverBound", boundsObject.transform, 0, -3.5f);
        Box(overBound, 5.4f, 1, true);
        // Unity sends trigger messages only when one side has a Rigidbody2D; kinematic keeps
        // physics from moving the strip.
        overBound.AddComponent<Rigidbody2D>().isKinematic = true;
        overBound.AddComponent<GameOverBound>();

        // UI: labels, the menu with its side bars, the continue window, the tutorial.
        GameObject ui = Make("UIRoot");
        // NGUI_Manager and GameLogic share the UI root object.
        var ngui = ui.AddComponent<NGUI_Manager>();
        ui.AddComponent<GameLogic>();
        ngui.scoreLabel = Widget<UILabel>("Score", ui.transform);
        ngui.coinLabel = Widget<UILabel>("Coins", ui.transform);
        // Handed to ThemeManager below as the image that shows the theme background.
        var background = Make("Background", ui.transform).AddComponent<Image>();

        GameObject menu = Make("MainMenu", ui.transform);
        // Four sidebar slots, one per theme colour below.
        ngui.mainMenu = new NGUI_Manager.MainMenu { Window = menu, Sidebars = new GameObject[4] };
        var sideBarSprites = new UISprite[4];
        Color[] themeColors = { new Color(0.9f, 0.3f, 0.4f), new Color(0.2f, 0.4f, 0.8f), new Color(0.8f, 0.2f, 0.2f), new Color(0.9f, 0.7f, 0.2f) };
        for (int i = 0; i < 4; i++)
        {
            // Sidebars are made under the UI root, not under MainMenu, so hiding the menu window
            // leaves them visible.
            sideBarSprites[i] = Widget<UISprite>("Sidebar" + i, ui.transform);
            sideBarSprites[i].color = themeColors[i];
            // The same sprite array goes to ContinueManager below, so both scripts work on one set
            // of sidebars.
            ngui.mainMenu.Sidebars[i] = sideBarSprites[i].gameObject;
        }
        // Named Play, so the input line "click Play" starts a round.
        Button("Play", menu.transform, ngui, "PlayButton_Click");
        // This button gets its UIButton only after CustomHaptic exists, because the click delegate
        // needs it as target; "HapticBtn" is the name click uses.
        GameObject hapticButton = Make("HapticBtn", menu.transform);
        GameObject hapticOff = Widget<UILabel>("HapticOff", hapticButton.transform).gameObject;
        hapticOff.GetComponent<UILabel>().text = "haptics off";
        var haptic = Make("CustomHaptic").AddComponent<CustomHaptic>();
        haptic.OffLine = hapticOff;
        hapticButton.AddComponent<UIButton>().onClick.Add(new EventDelegate(haptic, "HapticButton_Click"));

        GameObject continueWindow = Make("ContinueWindow", ui.transform);
        // Hidden at build time, so its background, dummy sprite, loading label and buttons are
        // inactive in the hierarchy: Show lists none of them and click cannot reach ContinueBtn or
        // CloseBtn until the window is shown.
        continueWindow.SetActive(false);
        ngui.continueSetup = new NGUI_Manager.ContinueSetup
        {
            Window = continueWindow,
            bgSprite = Widget<UISprite>("ContinueBg", continueWindow.transform),
            dummySprite = Widget<UISprite>("ContinueDummy", continueWindow.transform),
        };
        var continueManager = Make("ContinueManager").AddComponent<ContinueManager>();
        continueManager.sideBars = sideBarSprites;
        // Inactive itself as well, so showing the window still leaves the loading label hidden
        // until it is activated on its own.
        continueManager.LoadingObject = Widget<UILabel>("Loading", continueWindow.transform, false).gameObject;
        continueManager.LoadingObject.GetComponent<UILabel>().text = "loading video";
        continueManager.ContinueBtn = Button("ContinueBtn", continueWindow.transform, continueManager, "ContinueButton_Click");
        continueManager.CloseBtn = Button("CloseBtn", continueWindow.transform, continueManager, "Cancel_Click");

        var tutorial = Make("Tutorial_Manager").AddComponent<Tutorial_Manager>();
        GameObject tutorialWindow = Make("TutorialWindow", ui.transform);
        tutorialWindow.SetActive(false);
        tutorial.TutorialWindow = tutorialWindow;
        GameObject hand = Widget<UILabel>("Hand", tutorialWindow.transform).gameObject;
        hand.GetComponent<UILabel>().text = "hold and drag down to aim";
        // The hand grows from nothing to its tween's target scale in half a second and then calls
        // HandTweenOver.
        tutorial.handTS = Tween<TweenScale>(hand, 0.5f, new EventDelegate(tutorial, "HandTweenOver"));
        tutorial.handTS.from = Vector3.zero;
        // Re-enabled after Tween disabled it, so the grow-in can play once the window is active;
        // the circle tweens stay off.
        tutorial.handTS.enabled = true;
        GameObject circleParent = Make("CircleParent", tutorialWindow.transform);
        // circleParent holds the parent's TweenScale, not the object itself.
        tutorial.circleParent = Tween<TweenScale>(circleParent, 0.3f);
        GameObject circle = Widget<UISprite>("Circle", circleParent.transform, false).gameObject;
        // The circle starts inactive; its fade calls CircleTweenOver when done, and cirlceTS
        // scales the same circle.
        tutorial.circleTA = Tween<TweenAlpha>(circle, 0.5f, new EventDelegate(tutorial, "CircleTweenOver"));
        tutorial.cirlceTS = Tween<TweenScale>(circle, 0.5f);

        // The cat's themes: four backgrounds, each theme's cats with five frames.
        var theme = Make("ThemeManager").AddComponent<ThemeManager>();
        theme.BGImgae = background;
        theme.Backgrounds = new Sprite[4];
        string[] themeNames = { "japan", "england", "canada", "thailand" };
        // Background index follows themeNames, so Backgrounds[2] is canada_background.
        for (int t = 0; t < 4; t++) theme.Backgrounds[t] = Art(themeNames[t] + "_background");
        theme.japanTheme = new ThemeManager.JapanTheme { cats = new ThemeManager.JapanTheme.Cat[4] };
        // England has three cats, the other themes four.
        theme.englandTheme = new ThemeManager.EnglandTheme { cats = new ThemeManager.EnglandTheme.Cat[3] };
        theme.canadaTheme = new ThemeManager.CanadaTheme { cats = new ThemeManager.CanadaTheme.Cat[4] };
        theme.thailandTheme = new ThemeManager.ThailandTheme { cats = new ThemeManager.ThailandTheme.Cat[4] };
        for (int c = 0; c < 4; c++)
        {
            theme.japanTheme.cats[c] = new ThemeManager.JapanTheme.Cat { sprites = CatFrames("japan", c) };
            // The c < 3 check keeps the loop inside England's three-slot array.
            if (c < 3) theme.englandTheme.cats[c] = new ThemeManager.EnglandTheme.Cat { sprites = CatFrames("england", c) };
            theme.canadaTheme.cats[c] = new ThemeManager.CanadaTheme.Cat { sprites = CatFrames("canada", c) };
            theme.thailandTheme.cats[c] = new ThemeManager.ThailandTheme.Cat { sprites = CatFrames("thailand", c) };
        }

        GameObject characters = Make("Characters");
        var catList = new List<catElement>();
        for (int t = 0; t < 4; t++)
        {
            var element = Make("CatElement" + t, characters.transform).AddComponent<catElement>();
            element.BackgroundIndex = t;
            // t % 3 gives 0, 1, 2, 0, always below 3 and so valid for England's three cats as well
            // as the four-cat themes; CatElement3 picks Thailand's cat 0.
            element.CatIndex = t % 3;
            element.catTexture = element.gameObject.AddComponent<UITexture>();
            catList.Add(element);
        }
        // Characters_cls.Start reads char_Element[ScurrentSelected] with the index loaded from
        // PlayerPrefs, so a saved value must stay within 0 to 3.
        characters.AddComponent<Characters_cls>().char_Element = catList.ToArray();

        // Aiming: the hand that fires must see the arrow before the arrow hides on release.
        var shootHandler = Make("ShootHandler").AddComponent<ShootHandler>();
        shootHandler.BallPrefab = BallPrefab();
        Make("DragHandler").AddComponent<DragHandler>();
        Make("StuckFixer").AddComponent<StuckFixer>();
        Make("BallsContainer").AddComponent<BallsContainer>();
        Make("GraphicEffectsContainer").AddComponent<GraphicEffectsContainer>();

        // The pointer stands at y -3.3, 0.7 above the bottom wall's inner face; its LineRenderer
        // is added before Pointer, so it is there from Pointer's Awake on.
        GameObject pointerObject = Make("Pointer", null, 0, -3.3f);
        pointerObject.AddComponent<LineRenderer>();
        var pointer = pointerObject.AddComponent<Pointer>();
        // ExtendedLine sits at the scene root, not under the pointer, and starts hidden; Pointer
        // reaches it only through this field.
        GameObject extendedLine = Make("ExtendedLine");
        Sprite(extendedLine, "extended_line", 0.2f, 0.2f);
        extendedLine.SetActive(false);
        pointer.ExtendedLine = extendedLine.transform;
        GameObject arrow = Make("Arrow", pointerObject.transform, 0, 0.5f);
        Sprite(arrow, "arrow", 0.2f, 0.6f);
        arrow.AddComponent<Arrow>().ts = Tween<TweenScale>(arrow, 0.15f);
        GameObject helpLine = Make("HelpLine", pointerObject.transform);
        // The visible line is a child raised 2.5 and 3.5 tall, so it runs from 0.75 to 4.25 above
        // the pointer, world y -2.55 to 0.95.
        Sprite(Make("line", helpLine.transform, 0, 2.5f), "help_line", 0.25f, 3.5f);
        helpLine.AddComponent<HelpLine>();

        // A child of the pointer at its exact point, so it moves wherever the pointer is moved.
        GameObject mainBall = Make("MainBall", pointerObject.transform);
        Sprite(mainBall, "ball", 0.2f, 0.2f);
        mainBall.AddComponent<MainBall>();

        // y -4 is the bottom wall's inner face; the cat child's renderer goes to ThemeManager as
        // catSpriteRenderer.
        GameObject character = Make("Character", null, 0, -4f);
        character.AddComponent<Character>();
        GameObject cat = Make("cat", character.transform);
        theme.catSpriteRenderer = Sprite(cat, "cat", 0.6f, 0.4f);
        GameObject availText = Make("AvailText", null, 0, -3.6f);
        // Scaled to a tenth; Show still draws it, since it skips only text with zero scale.
        availText.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        availText.AddComponent<TextMesh>();
        availText.AddComponent<AvailableBallsText>().ts = Tween<TweenScale>(availText, 0.2f);

        // Rows: RowsGenerator parents each row to this object, where RowsManager finds them.
        GameObject rows = Make("Rows");
        // RowsManager and RowsGenerator share the Rows object.
        rows.AddComponent<RowsManager>();
        var generator = rows.AddComponent<RowsGenerator>();
        // Brick and HalfBrick are built by the same steps and differ only in name.
        BrickPrefab("Brick");
        BrickPrefab("HalfBrick");
        // The row template carries only a Row component; bricks and bonuses are registered
        // separately.
        generator.RowPrefab = Prefab("Row");
        generator.RowPrefab.AddComponent<Row>();
        BonusPrefabs();

        var gameManager = Make("GameManager").AddComponent<GameManager>();
        gameManager.catTransform = cat.transform;
        gameManager.ballCounterTransform = availText.transform;
        gameManager.hideHelpLineAfterXScore = 10;

        ngui._3d = new NGUI_Manager.Setup3D
        {
            AvailText = availText,
            MainBall = mainBall,
            Pointer = pointerObject,
            FoodExpo_par = Particle("FoodExpo").gameObject,
            ball_Bezier = Trail("BallTrail", BezierTween.ObjectType.BALL, pointerObject.transform.position),
            coin_Bezier = Trail("CoinTrail", BezierTween.ObjectType.COIN, new Vector3(2.3f, 4.7f, 0)),
            ballParticle = Particle("BallParticle"),
            coinParticle = Particle("CoinParticle"),
            gameCam = cam,
        };

        CrossPromo(ui.transform);
    }

    /// <summary>
    /// Five poses in fixed order, so index 3 is always frenzy: CatFrames("japan", 2) gives
    /// japan_cat2_idle0 up to japan_cat2_sad, each 0.6 by 0.4 like the cat sprite.
    /// </summary>
    static Sprite[] CatFrames(string themeName, int cat)
    {
        string[] poses = { "idle0", "idle1", "blink", "frenzy", "sad" };
        var frames = new Sprite[5];
        for (int i = 0; i < 5; i++) frames[i] = Art(themeName + "_cat" + cat + "_" + poses[i], 0.6f, 0.4f);
        return frames;
    }

    /// <summary>
    /// The root carries the Ball tag and the tweens; the collider and body sit on the child "ball"
    /// on BallLayer.
    /// </summary>
    static GameObject BallPrefab()
    {
        GameObject ball = Prefab("Ball");
        ball.tag = "Ball";
        GameObject body = Make("ball", ball.transform);
        body.layer = BallLayer;
        Sprite(body, "ball", 0.2f, 0.2f);
        Box(body, 0.2f, 0.2f);
        // Mass so the shot's force of 50 gives about 8 units a second: the board in a second.
        body.AddComponent<Rigidbody2D>().mass = 0.125f;
        body.AddComponent<BallCollisionListener>();
        var component = ball.AddComponent<Ball>();
        // ts shrinks the ball to nothing and then calls ScaleOver; tp plays ts forward when its
        // move ends, so the order is move, shrink, ScaleOver.
        component.ts = Tween<TweenScale>(ball, 0.2f, new EventDelegate(component, "ScaleOver"));
        component.ts.to = Vector3.zero;
        component.tp = Tween<TweenPosition>(ball, 0.2f, new EventDelegate(component.ts, "PlayForward"));
        return ball;
    }

    static void BrickPrefab(string name)
    {
        // The brick's root has no collider; the three food pieces below carry the boxes.
        GameObject brick = Prefab(name);
        brick.tag = "Brick";
        brick.AddComponent<RowObject>();
        var component = brick.AddComponent<Brick>();
        component.spriteRenderer = Sprite(brick, "brick");
        string[] foods = { "sushi", "burger", "cake" };
        component.foodAnimator = new Food[foods.Length];
        component.foodColor = new Color[foods.Length];
        for (int i = 0; i < foods.Length; i++)
        {
            // Each food piece is a one-unit solid box on WallLayer named food_ plus the food, so
            // Show marks it with f.
            GameObject food = Make("food_" + foods[i], brick.transform);
            food.layer = WallLayer;
            Box(food, 1, 1);
            SpriteRenderer sr = Sprite(food, foods[i]);
            // Drawn below the brick's own sprite; Show also sorts by sortingOrder, so on screen
            // the brick's letter covers its foods.
            sr.sortingOrder = -1;
            component.foodAnimator[i] = food.AddComponent<Food>();
            component.foodAnimator[i].foodSprites = Frames(foods[i] + "_hit", 4);
            component.foodColor[i] = Color.white;
        }
        // Show draws this text after all sprites, centred on the brick.
        component.lifeText = Make("Life", brick.transform).AddComponent<TextMesh>();
    }

    /// <summary>
    /// Sprite and trigger box on one object: a ball passes through and only reports touching it.
    /// </summary>
    static GameObject RowObjectPrefab(string name, string art)
    {
        GameObject go = Prefab(name);
        Sprite(go, art);
        Box(go, 1, 1, true);
        return go;
    }

    static void BonusPrefabs()
    {
        GameObject plus = RowObjectPrefab("PlusBonus", "plus");
        plus.AddComponent<PlusBonus>();
        plus.AddComponent<RowObject>();
        plus.AddComponent<PlusBonusEffect>();

        GameObject coin = RowObjectPrefab("Coin", "coin");
        coin.AddComponent<Coin>();
        coin.AddComponent<RowObject>();

        GameObject horizontal = RowObjectPrefab("HorizontalBonus", "horizontal");
        // The horizontal laser is 8 by 0.2 units and the vertical one 0.2 by 12, each on a child
        // named laser.
        horizontal.AddComponent<LaserEffect>().laserSprite = Sprite(Make("laser", horizontal.transform), "laser", 8, 0.2f);
        horizontal.AddComponent<HorizontalBonus>();
        horizontal.AddComponent<RowObject>();

        GameObject vertical = RowObjectPrefab("VerticalBonus", "vertical");
        vertical.AddComponent<LaserEffect>().laserSprite = Sprite(Make("laser", vertical.transform), "laser", 0.2f, 12);
        vertical.AddComponent<VerticalBonus>();
        vertical.AddComponent<RowObject>();

        // The bounce bonus has no sprite on its root; its art is on the child spring.
        GameObject bounce = Prefab("BounceBonus");
        Box(bounce, 1, 1, true);
        Sprite(Make("spring", bounce.transform), "spring");
        bounce.AddComponent<RowObject>();
        bounce.AddComponent<BounceBonus>();

        // Registered as Torando, and it is looked up by that spelling.
        GameObject tornadoObject = RowObjectPrefab("Torando", "tornado");
        var tornado = tornadoObject.AddComponent<Tornado>();
        tornadoObject.AddComponent<RowObject>();
        // The tornado receives the renderer RowObjectPrefab added, plus the four frames tornado0
        // to tornado3.
        tornado.foodSpriteRenderer = tornadoObject.GetComponent<SpriteRenderer>();
        tornado.foodSprites = Frames("tornado", 4);
        // Shrinks from 0.714 of full size to nothing in 0.6 seconds, then calls ScaleTweenOver.
        tornado.ts = Tween<TweenScale>(tornadoObject, 0.6f, new EventDelegate(tornado, "ScaleTweenOver"));
        tornado.ts.from = Vector3.one * 0.714f;
        tornado.ts.to = Vector3.zero;

        // Three templates all reading +1; only their names differ.
        PlusText("BallPlus1", "+1");
        PlusText("CoinPlus1", "+1");
        PlusText("CoinPlus2", "+1");
    }

    // A "+1" that shrinks away where a pick-up was taken.
    static void PlusText(string name, string text)
    {
        GameObject go = Prefab(name);
        go.AddComponent<TextMesh>().text = text;
        // Added directly rather than through Tween, so it stays enabled and has no finish handler.
        var shrink = go.AddComponent<TweenScale>();
        shrink.duration = 0.6f;
        shrink.to = Vector3.zero;
    }

    /// <summary>
    /// Particle and trail templates are marked through Player instead of registered with Resources,
    /// and stay at the scene root.
    /// </summary>
    static ParticleSystem Particle(string name)
    {
        GameObject go = new GameObject(name);
        Player.MarkPrefab(go);
        return go.AddComponent<ParticleSystem>();
    }

    /// <summary>
    /// Trails get speed 2 and two half-second tweens, one fading and one scaling to half size.
    /// </summary>
    static BezierTween Trail(string name, BezierTween.ObjectType type, Vector3 target)
    {
        GameObject go = new GameObject(name);
        Player.MarkPrefab(go);
        Sprite(go, name, 0.3f, 0.3f);
        var trail = go.AddComponent<BezierTween>();
        trail.objectType = type;
        trail.targetPos = target;
        trail.speed = 2;
        trail.ta = Tween<TweenAlpha>(go, 0.5f);
        trail.ts = Tween<TweenScale>(go, 0.5f);
        trail.ts.to = Vector3.one * 0.5f;
        return trail;
    }

    /// <summary>
    /// The panel and its Yes and No buttons start hidden; BlockCollider is an empty, active object
    /// under the UI root, and PromoTexture's BoxCollider is a 3D one.
    /// </summary>
    static void CrossPromo(Transform ui)
    {
        Make("Data_CrossPromo").AddComponent<Data_CrossPromo>();
        GameObject panel = Make("CrossPromoPanel", ui);
        panel.SetActive(false);
        GameObject picture = Make("PromoTexture", panel.transform);
        picture.AddComponent<BoxCollider>();
        var promo = Make("CustomCrossPromo").AddComponent<CustomCrossPromo>();
        promo.croospromoTweenAlpha = Tween<TweenAlpha>(panel, 0.3f);
        // Alpha starts from 0, so the panel fades in when played forward.
        promo.croospromoTweenAlpha.from = 0;
        promo.promoTexture = picture.AddComponent<UITexture>();
        promo.YesButton = Button("YesButton", panel.transform, promo, "YesClick");
        promo.NoButton = Button("NoButton", panel.transform, promo, "NoClick");
        promo.BlockCollider = Make("BlockCollider", ui);
    }
}
