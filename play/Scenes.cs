// The project's scenes, built in code out of the real classes with plain inspector values, because
// the engine's scene files are not part of the project. Art is blank. No game rule lives here.
using System;
using System.Linq;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Masks below are built as 1 &lt;&lt; layer, so the monster mask is 256 and the wall mask is
    /// 512.
    /// </summary>
    public const int MonsterLayer = 8, WallLayer = 9;
    /// <summary>Set by the options: the game's joystick class, and whether PlayerInput uses it.</summary>
    public static Type joystickType = typeof(FixedJoystick);
    public static bool mobile;

    // What play/ reads and drives in the scene that stands.
    public static GameMenu menu;
    public static CustomLookAt look;
    public static GameUI ui;
    public static SelectUI select;
    public static PlayManager player;
    public static SkeletonAnimation skeleton;
    public static AudioSource audio;
    public static Joystick joystick;
    public static Rigidbody body;
    /// <summary>
    /// Parent of every template. Because it is inactive, nothing under it is active in the
    /// hierarchy, and the engine never wakes, starts or updates those templates.
    /// </summary>
    static GameObject prefabs;

    /// <summary>
    /// The index is the scene number that Engine.Load and Program use: 0 menu, 1 game, 2 joystick
    /// demo. A builder runs again on every load and replaces the statics above.
    /// </summary>
    public static void Register()
    {
        SceneManager.scenes[0] = Menu;
        SceneManager.scenes[1] = Game;
        SceneManager.scenes[2] = Demo;
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent, and rect
    /// gives the object a RectTransform. Activation comes last: components added to an object made
    /// inactive are not woken until it is activated.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, bool active = true, bool rect = false)
    {
        var go = new GameObject(name, rect ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    static TextMeshProUGUI Text(string name, Transform parent, string text)
    {
        var t = Make(name, parent).AddComponent<TextMeshProUGUI>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// events are (seconds, method name) pairs sent to every component on the animator's object;
    /// show is switched on while the clip plays and off when it ends or another state begins.
    /// </summary>
    static AnimationClip Clip(float length, bool loop, GameObject show = null, params (float, string)[] events)
    {
        var clip = new AnimationClip { length = length, loop = loop, show = show };
        clip.events.AddRange(events);
        return clip;
    }

    /// <summary>
    /// entry is the state played at Start, with none when null. unscaled ticks the clip by the raw
    /// frame time, so it keeps advancing while Time.timeScale is 0.
    /// </summary>
    static Animator Anim(GameObject go, string entry = null, bool unscaled = false, params (string, AnimationClip)[] clips)
    {
        var a = go.AddComponent<Animator>();
        a.entry = entry;
        a.updateMode = unscaled ? AnimatorUpdateMode.UnscaledTime : AnimatorUpdateMode.Normal;
        foreach (var (state, clip) in clips) a.clips[state] = clip;
        return a;
    }

    /// <summary>
    /// Reads the player static, so it can run only after Player has set it; every skill is capped
    /// at level 6.
    /// </summary>
    static T Skill<T>(string name, int level) where T : PlaySkill
    {
        var s = Make(name, player.transform).AddComponent<T>();
        s.player = player;
        s.maxLevel = 6;
        s.currentLevel = level;
        return s;
    }

    /// <summary>
    /// Point i of n spaced evenly on a circle of radius r, starting on +x and going anticlockwise.
    /// Example: i 1, n 4, r 2 gives about (0, 2).
    /// </summary>
    static Vector2 Around(int i, int n, float r) =>
        new Vector2(Mathf.Cos(Mathf.PI * 2 * i / n) * r, Mathf.Sin(Mathf.PI * 2 * i / n) * r);

    static void Menu()
    {
        menu = Make("StartButton").AddComponent<GameMenu>();
        look = Make("LookTarget").AddComponent<CustomLookAt>();
        look.body = Make("Body", look.transform, 0, 1.5f).transform;
        look.body.localScale = new Vector3(2, 2, 1);
    }

    static void Game()
    {
        // Must exist before Player and Monster run, since both put templates under it.
        prefabs = Make("Prefabs", active: false);
        var canvas = Make("Canvas", rect: true);

        // GameManager's Start reads the static that GameUI sets in its Awake.
        ui = Make("GameUI", canvas.transform, rect: true).AddComponent<GameUI>();
        ui.slider = Make("ExpBar", ui.transform).AddComponent<Slider>();
        ui.bloodSlider = Make("HealthBar", ui.transform).AddComponent<Slider>();
        ui.bloodSlider.value = 1;
        ui.text = Text("Level", ui.transform, "Lv1");
        ui.timeText = Text("Time", ui.transform, "20:00");
        var panel = Make("DeadPanel", ui.transform, active: false);
        ui.deadText = Text("DeadText", panel.transform, "你输了");
        ui.deadUI = Anim(Make("DeadAnimation", panel.transform), null, true, ("dead", Clip(1, false)));
        // The card animator starts in default. Its appear clip sends GenerateCards at time 0, on
        // the first tick of appear, to the components of this same object, which is why SelectUI
        // is added here. Program treats appear as the cards being on screen.
        ui.selectUI = Anim(Make("Cards", ui.transform), "default", true,
            ("appear", Clip(0.5f, false, null, (0, "GenerateCards"))), ("default", Clip(0.5f, false)));
        select = ui.selectUI.gameObject.AddComponent<SelectUI>();
        // Three cards, each keeping its text and image on the card's own object.
        select.cards = Enumerable.Range(1, 3).Select(i =>
        {
            var card = Make("Card" + i, select.transform).AddComponent<Card>();
            card.text = card.gameObject.AddComponent<TextMeshProUGUI>();
            card.image = card.gameObject.AddComponent<Image>();
            return card;
        }).ToArray();

        var manager = Make("GameManager").AddComponent<GameManager>();
        manager.maxlevel = 20;
        manager.receiceEXP = true;
        var sound = Make("Sound").AddComponent<PlaySound>();
        audio = sound.gameObject.AddComponent<AudioSource>();
        sound.audioClips = new[] { "gun", "flag", "grab", "monster", "tail", "spell", "hit", "freeze", "star", "death" }
            .Select(n => new AudioClip { name = n }).ToArray();

        // Must come before the manager, spawner and joystick wiring below, which all read the
        // player static.
        Player();
        manager.playManager = player;

        var generate = Make("GameGenerate").AddComponent<GameGenerate>();
        generate.radius = 12;
        // Monster takes hit points, speed, experience and collider size: Boss, for example, has
        // 500 hit points, speed 1.2, 50 experience and a 1.2 collider.
        generate.emeys = new[]
        {
            Monster("Slime", 5, 1.5f, 1, 0.4f), Monster("Bat", 10, 2, 2, 0.4f), Monster("Ghost", 20, 2, 3, 0.5f),
            Monster("Knight", 30, 1.8f, 4, 0.6f), Monster("Boss", 500, 1.2f, 50, 1.2f),
        };
        generate.emey_sub = new[] { Monster("Swarm", 5, 2.5f, 1, 0.3f), Monster("Chest", 10, 0, 5, 0.5f) };
        var ring = Make("GenerRateEnemy").AddComponent<GenerRateEnemy>();
        ring.prefab = generate.emeys[0];
        ring.target = player.transform;
        ring.radius = 10;
        ring.count = 6;

        // Four walls, each 1 thick and 42 long, centred 20.5 from the origin. Their inner faces
        // lie at ±20, enclosing the square from -20 to 20, and their ends reach ±21, past the
        // corners, so no gap is left.
        foreach (var (x, y, w, h) in new[] { (-20.5f, 0f, 1f, 42f), (20.5f, 0f, 1f, 42f), (0f, 20.5f, 42f, 1f), (0f, -20.5f, 42f, 1f) })
        {
            var wall = Make("Wall", null, x, y);
            wall.layer = WallLayer;
            wall.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        }

        // The joystick is built in every game scene: isMobile alone decides whether PlayerInput
        // reads it, and Program's touch commands reach it either way.
        joystick = Stick(canvas.transform, joystickType);
        var input = player.GetComponent<PlayerInput>();
        input.isMobile = mobile;
        input.dynamicJoystick = joystick;
    }

    static void Player()
    {
        var p = Make("Player");
        player = p.AddComponent<PlayManager>();
        // One chained assignment sets all five percentages to 100.
        player.speed = player.damagePercent = player.damageRange = player.flySpeedPercent = player.castTimePercent = 100;
        player.health = 100;
        var input = p.AddComponent<PlayerInput>();
        var move = p.AddComponent<PlayerMovement>();
        move.playManager = player;
        move.playerInput = input;
        move.speed = 5;
        move.wallCheck = 1 << WallLayer;
        move.width = move.height = 0.5f;
        move.depth = 0.1f;
        var flip = Make("Flip", p.transform);
        skeleton = Make("Spine", flip.transform).AddComponent<SkeletonAnimation>();
        // Track 0 loops the animation named after this HuohuoState member from the start, so the
        // status has a current animation name from the first frame.
        skeleton.AnimationState.SetAnimation(0, nameof(HuohuoState.待机), true);
        var animator = p.AddComponent<PlayAnimator>();
        animator.playManager = player;
        animator.skeletonAnimation = skeleton;
        // flipx is the Flip object between the player and the Spine object, not the player itself.
        animator.flipx = flip.transform;
        var hurt = p.AddComponent<PlayBlood>();
        hurt.canBlood = true;
        hurt.monster = 1 << MonsterLayer;
        hurt.radius = 0.6f;
        hurt.blood1 = Blood(p.transform);

        // The flag throw is the only skill created above level 0.
        var flag = Skill<SkillNormalAttack>("FlagThrow", 1);
        flag.flyTime = 1.5f;
        flag.speed = 8;
        flag.coldTime = 1.5f;
        flag.flagPrefab = Make("Flag", prefabs.transform);
        flag.flagPrefab.AddComponent<FlyFlag>();
        flag.flagPrefab.AddComponent<Rigidbody2D>();
        var flagCollider = flag.flagPrefab.AddComponent<CircleCollider2D>();
        flagCollider.isTrigger = true;
        flagCollider.radius = 0.4f;

        var guns = Skill<GunAttack>("Guns", 0);
        // Six inactive guns. Each has a Point child that carries the sprite and a muzzle placed
        // 0.5 along Point's x axis.
        guns.gunSingles = Enumerable.Range(0, 6).Select(i =>
        {
            var gun = Make("Gun" + i, guns.transform, active: false).AddComponent<GunSingle>();
            gun.gunTime = 1;
            gun.radius = 6;
            gun.monster = 1 << MonsterLayer;
            gun.roatSpeeed = 360;
            gun.dFoward = Vector2.right;
            gun.point = Make("Point", gun.transform).transform;
            gun.spriteRenderer = gun.point.gameObject.AddComponent<SpriteRenderer>();
            gun.gunfire = Make("Muzzle", gun.point, 0.5f).AddComponent<GunFore>();
            gun.gunfire.gameObject.AddComponent<Animator>();
            gun.gunfire.ps = gun.gunfire.gameObject.AddComponent<ParticleSystem>();
            return gun;
        }).ToArray();
        // layouts[k] holds k + 1 points at radius 1.2, one layout for each gun count; layouts[1],
        // for example, is (1.2, 0) and (-1.2, 0). gunPosition1 to gunPosition6 receive them in
        // order.
        var layouts = Enumerable.Range(1, 6).Select(n => Enumerable.Range(0, n).Select(i =>
        {
            var at = Around(i, n, 1.2f);
            return Make($"Layout{n}.{i}", guns.transform, at.x, at.y).transform;
        }).ToArray()).ToArray();
        (guns.gunPosition1, guns.gunPosition2, guns.gunPosition3) = (layouts[0], layouts[1], layouts[2]);
        (guns.gunPosition4, guns.gunPosition5, guns.gunPosition6) = (layouts[3], layouts[4], layouts[5]);

        var grab = Skill<GrabAttack>("GrabHands", 0);
        grab.monster = 1 << MonsterLayer;
        // Six inactive hands at radius 0.5. Hand i sits at 60i degrees and is turned by 60i - 90,
        // which points its up axis outward: hand 0 at (0.5, 0) is turned -90, so its up becomes
        // +x, and dFoward stores that outward direction.
        grab.hander = Enumerable.Range(0, 6).Select(i =>
        {
            var at = Around(i, 6, 0.5f);
            var hand = Make("Hand" + i, grab.transform, at.x, at.y, false);
            hand.transform.localEulerAngles = new Vector3(0, 0, 60 * i - 90);
            var pivot = Make("Pivot", hand.transform);
            var grabber = hand.AddComponent<Grabhander>();
            grabber.point = Make("Tip", pivot.transform, 0, 1.5f).transform;
            var follow = hand.AddComponent<GrabFollow>();
            follow.radius = 3;
            follow.point = pivot.transform;
            follow.monster = 1 << MonsterLayer;
            follow.dFoward = hand.transform.rotation * Vector3.up;
            follow.roatSpeeed = 180;
            follow.maxAngle = 60;
            follow.minAngle = -60;
            // With no entry state, the looping 1 s runing clip plays only once something starts
            // it, and then sends Grab to the hand's components halfway through each loop.
            follow.grabAnimator = Anim(hand, null, false, ("runing", Clip(1, true, null, (0.5f, "Grab"))));
            return hand;
        }).ToArray();
        // Same order as hander, one Grabhander per hand.
        grab.grabhanders = grab.hander.Select(h => h.GetComponent<Grabhander>()).ToArray();

        var spell = Skill<SpellAttack>("Spells", 0);
        spell.cooderTime = 3;
        spell.runTime = 1.5f;
        // Each spell has three parts: a Spell object, an Orbit child at radius 2 and an inactive
        // Hit child with a trigger of radius 0.8.
        spell.spells = Enumerable.Range(0, 6).Select(i =>
        {
            var rotation = Make("Spell" + i, spell.transform).AddComponent<SpellRotation>();
            rotation.spellAttack = spell;
            var at = Around(i, 6, 2);
            var orbit = Make("Orbit", rotation.transform, at.x, at.y);
            var hit = Make("Hit", orbit.transform, active: false);
            rotation.flySpell = hit.AddComponent<FlySpell>();
            var hitCollider = hit.AddComponent<CircleCollider2D>();
            hitCollider.isTrigger = true;
            hitCollider.radius = 0.8f;
            rotation.rotat = Anim(rotation.gameObject, null, false, ("run", Clip(1, true)));
            // The orbit's run clip shows Hit while it plays, so the hit trigger is active only
            // during that state; neither animator has an entry state.
            rotation.spell = Anim(orbit, null, false, ("run", Clip(1, true, hit)));
            return rotation;
        }).ToArray();

        var tail = Skill<WeibaAttack>("Tail", 0);
        tail.monster = 1 << MonsterLayer;
        tail.radius1 = 1.5f;
        tail.radius2 = 3;
        // The tail is made at the scene root rather than under the player, and starts inactive, as
        // does its BigWeiba child.
        tail.weiba = Make("Weiba", null, 0, 0, false).AddComponent<Weiba>();
        tail.weiba.speed = 4;
        tail.weiba.maxDistance = 2;
        tail.weiba.minDistance = 1;
        tail.weiba.facePoint = Make("Face", tail.weiba.transform).transform;
        tail.bigWeiba = Make("BigWeiba", tail.weiba.transform, active: false);

        var freeze = Skill<YuanAttack>("FreezeCircle", 0);
        freeze.monster = 1 << MonsterLayer;
        freeze.radius = 4;
        // These animators have no clips, so a state played on them is only recorded by name;
        // nothing is shown and no event fires.
        freeze.yuan1 = Anim(Make("Circle", freeze.transform));
        freeze.beng1 = Anim(Make("Burst", freeze.transform));

        // Names and skills pair by position, which also becomes each entry's index; Program prints
        // these entries with each skill's current level.
        var names = new[] { "Flag throw", "Guns", "Grab hands", "Spells", "Tail", "Freeze circle" };
        PlaySkill[] skills = { flag, guns, grab, spell, tail, freeze };
        select.playSkillMsgs = names.Select((n, i) => new PlaySkillMsg { name = n, playSkill = skills[i], index = i, head = new Sprite() }).ToArray();
    }

    /// <summary>A damage-number spawner whose numbers go when their entry clip ends.</summary>
    static Blood Blood(Transform parent)
    {
        // The spawner sits 1 above its parent, and its two number templates, at -0.3 and 0.3, sit
        // under Prefabs.
        var blood = Make("Blood", parent, 0, 1).AddComponent<Blood>();
        blood.bloodleft = Number("NumberLeft", -0.3f);
        blood.bloodRight = Number("NumberRight", 0.3f);
        return blood;
    }

    static GameObject Number(string name, float x)
    {
        var go = Make(name, prefabs.transform, x);
        go.AddComponent<BloodText>().text = go.AddComponent<TextMeshProUGUI>();
        // The rise clip sends AnimeDone at 0.6 s, its own length. A clip that does not loop fires
        // events up to just past its end, so an event at exactly that length still runs.
        Anim(go, "rise", false, ("rise", Clip(0.6f, false, null, (0.6f, "AnimeDone"))));
        return go;
    }

    static GameObject Monster(string name, float hp, float speed, int exp, float size)
    {
        var go = Make(name, prefabs.transform);
        go.layer = MonsterLayer;
        // The collider is the given size and radius is 0.1 larger: Slime's 0.4 gives 0.5.
        go.AddComponent<CircleCollider2D>().radius = size;
        var m = go.AddComponent<Monster>();
        m.healthPoint = hp;
        m.speed = speed;
        m.expPoint = exp;
        m.damage = 1;
        m.canMove = true;
        m.repulseSpeed = 4;
        m.repulseTime = 0.2f;
        m.monsterMask = 1 << MonsterLayer;
        m.radius = size + 0.1f;
        m.maxforce = 2;
        m.maxSpeed = 2;
        // Art carries the main sprite and the root animator, with Base and Hit children for the
        // others; each monster also gets its own damage-number spawner.
        var art = Make("Art", go.transform);
        m.mainTexture = art.AddComponent<SpriteRenderer>();
        m.attackTexture = Make("Hit", art.transform).AddComponent<SpriteRenderer>();
        m.rootAnimator = art.AddComponent<Animator>();
        m.baseAnimator = Make("Base", art.transform).AddComponent<Animator>();
        m.beAttackAnimator = m.attackTexture.gameObject.AddComponent<Animator>();
        m.blood = Blood(go.transform);
        return go;
    }

    /// <summary>The on-screen joystick: a touch area on the canvas with its background, 200 pixels wide.</summary>
    static Joystick Stick(Transform canvas, Type type)
    {
        // The joystick sits at (200, 200) with its 200-wide background centred on it. As Joystick
        // computes it, a touch at (300, 200) is an offset of (100, 0) over radius 100, which gives
        // input (1, 0).
        var go = Make("Joystick", canvas, 200, 200, rect: true);
        var background = (RectTransform)Make("Background", go.transform, rect: true).transform;
        background.sizeDelta = new Vector2(200, 200);
        // The component is added before background is set; VariableJoystick reads background only
        // in Start, which runs on a later frame.
        var stick = (Joystick)go.AddComponent(type);
        stick.background = background;
        return stick;
    }

    static void Demo()
    {
        // The demo's VariableJoystick keeps its default Fixed type, and JoystickPlayerExample gets
        // the stick, the 3D Rigidbody and speed 10.
        var stick = (VariableJoystick)Stick(Make("Canvas", rect: true).transform, typeof(VariableJoystick));
        joystick = stick;
        body = Make("Body").AddComponent<Rigidbody>();
        var example = body.gameObject.AddComponent<JoystickPlayerExample>();
        example.speed = 10;
        example.variableJoystick = stick;
        example.rb = body;
    }
}
