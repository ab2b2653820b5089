// One test a job of ../shared/jobs.md, through the scenes that play/ builds and the commands that
// a player types, then the rules and branches that the jobs rest on, grouped by job.
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test reads static state shared across the run (kinds, Scenes, Engine, Time.timeScale),
/// which is why the assembly attribute above turns off parallel runs. Each test therefore begins
/// with Game or Program.Begin so it does not see what the previous test left behind.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Monster prefabs copied from the wave spawner's emeys list on each Game call. Spawn clones
    /// entry 0, so Spawn only works after Game has run in the same test.
    /// </summary>
    static GameObject[] kinds;
    static PlayManager P => Scenes.player;
    /// <summary>
    /// Passes each command to Program.Do in order and joins the outputs, so one assertion can
    /// search the text that several commands printed.
    /// </summary>
    static string Do(params string[] lines) => string.Concat(lines.Select(Program.Do));
    static float Hp(Monster m) => m.healthPoint;

    /// <summary>
    /// The fixed seed is set before Begin, so spawn positions and card draws repeat from run to
    /// run. The test fails unless Begin returns null for these args. "start" then loads the game
    /// scene, whose GameGenerate supplies the monster kinds.
    /// </summary>
    static void Game(params string[] args)
    {
        Random.InitState(5);
        Assert.Null(Program.Begin(args));
        Do("start");
        kinds = Object.FindObjectsOfType<GameGenerate>()[0].emeys;
    }

    /// <summary>No waves and no flags: the test places its own monsters.</summary>
    static void Calm(bool flags = false)
    {
        // Deactivating both spawner objects stops their waves. The normal attack's object stays on
        // only when flags is true, so by default nothing but the test's own calls damages the
        // placed monsters.
        Object.FindObjectsOfType<GameGenerate>()[0].gameObject.SetActive(false);
        Object.FindObjectsOfType<GenerRateEnemy>()[0].gameObject.SetActive(false);
        Skill<SkillNormalAttack>().gameObject.SetActive(flags);
    }

    /// <summary>Monsters no longer hurt the player: for long runs.</summary>
    static void Unhurt() => P.GetComponent<PlayBlood>().monster = 0;

    /// <summary>Waves that nothing kills or is hurt by, with or without the 5 s ring.</summary>
    static void Waves(bool ring)
    {
        // Unhurt keeps long runs from ending in death, and turning off the normal attack keeps
        // every wave monster alive so the tests can count them. The ring argument switches the
        // GenerRateEnemy object on or off.
        Game();
        Unhurt();
        Skill<SkillNormalAttack>().gameObject.SetActive(false);
        Object.FindObjectsOfType<GenerRateEnemy>()[0].gameObject.SetActive(ring);
    }

    /// <summary>
    /// Each clone gets 1000 health, so damage reads as 1000 minus the hits: a 7-point hit leaves
    /// 993. Speed is 0 unless the test passes one.
    /// </summary>
    static Monster Spawn(float x, float y, float speed = 0)
    {
        var m = Object.Instantiate(kinds[0], new Vector3(x, y, 0), Quaternion.identity).GetComponent<Monster>();
        m.healthPoint = 1000;
        m.speed = speed;
        return m;
    }

    /// <summary>
    /// Casts the playSkill of the first playSkillMsgs entry that is a T. LINQ's First throws if no
    /// entry matches.
    /// </summary>
    static T Skill<T>() where T : PlaySkill => (T)Scenes.select.playSkillMsgs.First(m => m.playSkill is T).playSkill;
    /// <summary>
    /// Counts live Monster components whose GameObject name equals the argument exactly, so the
    /// spawned objects must carry names such as "Bat" or "Swarm".
    /// </summary>
    static int Count(string name) => Object.FindObjectsOfType<Monster>().Count(m => m.gameObject.name == name);

    [Fact]
    public void MenuStartButtonLoadsTheGame()
    {
        // With no args, Begin leaves the game at the menu. "start" then shows the full 20:00
        // countdown at level 1 and loads scene 1.
        Program.Begin();
        Assert.StartsWith("menu", Program.Status());
        Assert.StartsWith("20:00 Lv1", Do("start"));
        Assert.Equal(1, Engine.scene);
        Do("restart");
        // Calls the menu button's handler directly rather than the "start" command, so the button
        // path is checked on its own.
        Scenes.menu.StartGame();
        Engine.Frame();
        // The scene loaded at the end of that frame; before its Starts run, the UI is already reachable.
        Assert.Same(Scenes.ui, GameUI.gameUI);
    }

    [Fact]
    public void KeysWalkThePlayerAndItsFacingAndAnimationFollow()
    {
        Game();
        Calm();
        // A full right input for one second moves the player about 5 units. The status line names
        // the facing and the current animation.
        Assert.Contains("facing right 走路", Do("keys 1 0", "run 1"));
        Assert.InRange(P.transform.position.x, 4.8f, 5.1f);
        // An input of only -0.01 in x is enough to turn the player left, yet the status shows the
        // idle animation rather than the walking one.
        Do("keys -0.01 0", "run 0.1");
        Assert.Contains("facing left 待机", Program.Status());
        // Setting haveFlag swaps both the walking and the idle animation for their flag variants.
        P.haveFlag = true;
        Do("keys 0 1", "run 0.1");
        Assert.Contains("走路挥旗", Program.Status());
        Do("keys 0 0", "run 0.1");
        Assert.Contains("挥旗子", Program.Status());
    }

    [Fact]
    public void DiagonalsAreNoFasterAndAWallStopsOnlyThePushIntoIt()
    {
        Game();
        Calm();
        // A (1, 1) input still covers about 5 units in a second, so a diagonal moves no faster
        // than a straight line.
        Do("keys 1 1", "run 1");
        Assert.InRange(((Vector2)P.transform.position).magnitude, 4.8f, 5.1f);
        // Pushing (1, 1) from x = 19, x stops near 19.5 while y still gains about 3.4, which is
        // close to 5 × 0.707. The wall cancels only the part of the motion that points into it.
        P.transform.position = new Vector3(19, 0, 0);
        Do("run 1");
        Assert.InRange(P.transform.position.x, 19.3f, 19.6f);
        Assert.InRange(P.transform.position.y, 3.2f, 3.6f);
    }

    [Fact]
    public void FixedJoystickWalksThePlayerAlongTheStick()
    {
        // With the fixed stick, a touch at (250, 200) moves the player about 2.5 units in a
        // second, roughly half the keyboard speed.
        Game("--mobile", "fixed");
        Calm();
        Do("touch 250 200", "run 1");
        Assert.InRange(P.transform.position.x, 2.3f, 2.6f);
        // Dragging far to the right saturates the stick at (1, 0). The base stays at (0, 0), and
        // release zeroes the stick.
        Assert.Contains("stick (1.00, 0.00) base shown at (0.00, 0.00)", Do("drag 600 200"));
        Assert.Contains("stick (0.00, 0.00)", Do("release"));
    }

    [Fact]
    public void FloatingJoystickShowsItsBaseAtTheTouchUntilRelease()
    {
        Game("--mobile", "floating");
        Assert.Contains("base hidden", Program.Status());
        // The floating base is hidden until a touch. It then appears under the finger, reported at
        // (50, 0), and the stick reads zero at that first contact. A drag 100 pixels down is
        // already enough to reach (0, -1).
        Assert.Contains("stick (0.00, 0.00) base shown at (50.00, 0.00)", Do("touch 250 200"));
        Assert.Contains("stick (0.00, -1.00) base shown at (50.00, 0.00)", Do("drag 250 100"));
        Assert.Contains("base hidden", Do("release"));
    }

    [Fact]
    public void DynamicJoystickBaseFollowsTheFingerPastItsThreshold()
    {
        Game("--mobile", "dynamic");
        Do("touch 200 200");
        // Dragging from 200 to 350 keeps the stick at (1, 0) while the reported base moves to (50,
        // 0), following the finger.
        Assert.Contains("stick (1.00, 0.00) base shown at (50.00, 0.00)", Do("drag 350 200"));
        Assert.Contains("base hidden", Do("release"));
    }

    [Fact]
    public void VariableJoystickPlacesItsBaseAsItsTypeSays()
    {
        Game("--mobile", "variable");
        // While the type is still unchanged, a touch at (200, 300) reads (0, 1) with the base at
        // (0, 0). Switching to Floating puts the base under the touch at (0, 100), and release
        // hides it and resets it to (0, 0). Switching to Dynamic makes the base follow a long
        // upward drag.
        var stick = (VariableJoystick)Scenes.joystick;
        Assert.Contains("stick (0.00, 1.00) base shown at (0.00, 0.00)", Do("touch 200 300"));
        Do("release");
        stick.joystickType = JoystickType.Floating;
        Assert.Contains("base shown at (0.00, 100.00)", Do("touch 200 300"));
        Assert.Contains("base hidden at (0.00, 0.00)", Do("release"));
        stick.joystickType = JoystickType.Dynamic;
        Do("touch 200 200");
        Assert.Contains("stick (0.00, 1.00) base shown at (0.00, 50.00)", Do("drag 200 350"));
    }

    [Fact]
    public void AxisOptionsKeepOnlyTheirAxis()
    {
        Game("--mobile", "fixed");
        // With Horizontal, a touch at (250, 300) keeps only the 0.5 in x. With Vertical, the same
        // point reads (0, 1), with x dropped.
        Scenes.joystick.axisOptions = AxisOptions.Horizontal;
        Assert.Contains("stick (0.50, 0.00)", Do("touch 250 300"));
        Scenes.joystick.axisOptions = AxisOptions.Vertical;
        Assert.Contains("stick (0.00, 1.00)", Do("drag 250 300"));
    }

    [Fact]
    public void WavesAndTheRingSpawnAroundThePlayer()
    {
        // After 5.6 s, the ring parent holds 6 monsters and the wave parent holds 4, and all of
        // them are Slime. The count relies on each spawner parenting what it creates.
        Waves(ring: true);
        Do("run 5.6");
        var monsters = Object.FindObjectsOfType<Monster>();
        Assert.Equal(6, monsters.Count(m => m.transform.parent.GetComponent<GenerRateEnemy>() != null));
        Assert.Equal(4, monsters.Count(m => m.transform.parent.GetComponent<GameGenerate>() != null));
        Assert.All(monsters, m => Assert.Equal("Slime", m.gameObject.name));
    }

    [Fact]
    public void TheKindRisesEvery240SecondsAndASwarmComesEvery170()
    {
        // levelTime is seconds elapsed. Starting at 240 and running 5.5 s brings Bats in place of
        // Slimes, plus a swarm of exactly 30.
        Waves(ring: false);
        Engine.levelTime = 240;
        Do("run 5.5");
        Assert.Equal(2, Count("Bat"));
        Assert.Equal(30, Count("Swarm"));
        Assert.Equal(0, Count("Slime"));
    }

    [Fact]
    public void TheChestRingGoesAfterTenSecondsAndTheBossComesOnceFrom960()
    {
        Waves(ring: false);
        // From 961 s, one Boss, 30 Chests and 8 Knights appear within 8 s. Ten seconds later the
        // Chests are gone, the Boss is still single, and more Knights have come.
        Engine.levelTime = 961;
        Do("run 8");
        Assert.Equal(8, Count("Knight"));
        Assert.Equal(30, Count("Chest"));
        Assert.Equal(1, Count("Boss"));
        Do("run 10");
        Assert.Equal(0, Count("Chest"));
        Assert.Equal(1, Count("Boss"));
        Assert.True(Count("Knight") > 8);
    }

    [Fact]
    public void MonstersChaseTurnAndPushApart()
    {
        Game();
        Calm();
        // The two monsters start 0.1 apart at x = -5 with speed 1.5 and the player at the origin.
        // After 1 s, a is about 1.5 closer, faces right with its sprite flipped, and the pair are
        // pushed more than 0.5 apart.
        var a = Spawn(-5, 0.05f, 1.5f);
        var b = Spawn(-5, -0.05f, 1.5f);
        Do("run 1");
        Assert.InRange(a.transform.position.x, -3.7f, -3.3f);
        Assert.True(a.faceRight && a.mainTexture.flipX);
        Assert.True(a.transform.position.y - b.transform.position.y > 0.5f);
    }

    [Fact]
    public void AHitMonsterSlidesBackAndItsDamageNumberGoesWhenItsAnimationEnds()
    {
        Game();
        Calm();
        // Damage(7, right) shows "7" and knocks the monster back to x 5.5–5.8 within 0.3 s,
        // leaving 993 health. By 0.7 s the number is gone and the monster has walked back below
        // 5.5.
        var m = Spawn(5, 0, 1.5f);
        Do("run 0.1");
        m.Damage(7, Vector2.right);
        Assert.Equal("7", Object.FindObjectsOfType<BloodText>().Single().text.text);
        Do("run 0.3");
        Assert.InRange(m.transform.position.x, 5.5f, 5.8f);
        Assert.Equal(993, Hp(m));
        Do("run 0.4");
        Assert.Empty(Object.FindObjectsOfType<BloodText>());
        Assert.True(m.transform.position.x < 5.5f);
    }

    [Fact]
    public void AMonsterKilledByTwoHitsGivesItsExperienceOnce()
    {
        Game();
        Calm();
        // A monster with 1 health takes two hits of 5, but the bar shows 0.17 of the experience
        // once. m == null uses Unity's equality, which is true after the object has been
        // destroyed, here within about 1.1 s.
        var m = Spawn(5, 0);
        m.healthPoint = 1;
        m.Damage(5);
        m.Damage(5);
        Assert.Contains("Lv1 exp 0.17", Program.Status());
        Do("run 1.1");
        Assert.True(m == null);
    }

    [Fact]
    public void TouchingMonstersHurtOnceASecondUntilThePlayerDiesFrozen()
    {
        Game();
        Calm();
        // A dead monster at the player's spot costs no health. A live one takes 0.10 in a second
        // and leaves one damage number. Ten more seconds reach death with the lose panel, and
        // resume then leaves timeScale at 0.
        var dead = Spawn(0, 0);
        dead.Damage(1000);
        Assert.Contains("hp 1.00", Do("run 1"));
        Spawn(0, 0);
        Assert.Contains("hp 0.90", Do("run 1"));
        Assert.Single(Object.FindObjectsOfType<BloodText>());
        var end = Do("run 10");
        Assert.Contains("death", end);
        Assert.Contains("hp 0.00", end);
        Assert.Contains("panel: 你输了", end);
        Do("resume");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TheCountdownShowsPaddedMinutesAndSecondsAndWinsAtItsEnd()
    {
        Game();
        Calm();
        // levelTime 1135 leaves 65 s, which displays zero-padded as 01:05. From 1199.5, one second
        // crosses 1200, which shows the win panel and stops time.
        Assert.StartsWith("19:59", Do("run 1"));
        Engine.levelTime = 1200 - 65;
        Do("run 0.1");
        Assert.StartsWith("01:05", Program.Status());
        Engine.levelTime = 1199.5;
        Assert.Contains("panel: 你赢了", Do("run 1"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void AKillFillsTheExpBarAndALevelUpPausesAndOpensTheCards()
    {
        Game();
        Calm();
        // Killing a monster worth 8 experience raises the level to 2 with 0.17 of the bar left
        // over. It also opens a card row and sets timeScale to 0.
        var m = Spawn(5, 0);
        m.healthPoint = 1;
        m.expPoint = 8;
        m.Damage(1);
        Do("run 0.1");
        Assert.Contains("Lv2 exp 0.17", Program.Status());
        Assert.Contains("cards: 1 ", Program.Status());
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void AtTheMaxLevelTheTextSaysMaxAndExperienceStops()
    {
        Game();
        Calm();
        var manager = GameManager.gameManager;
        // With maxlevel set to 2, AddEXP(6) reaches level 2, and the label reads "Lv2max" with an
        // empty bar. The "card 1" command clears the card row opened by that level-up.
        manager.maxlevel = 2;
        manager.AddEXP(6);
        Assert.Contains("Lv2max exp 0.00", Program.Status());
        Do("card 1");
        manager.AddEXP(13);
        manager.AddEXP(5);
        Assert.Contains("Lv2max exp 0.08", Program.Status());
    }

    [Fact]
    public void ACardUpgradesItsSkillClosesTheCardsAndResumes()
    {
        Game();
        Calm();
        // Six experience points bring the level-up. Each of the three distinct card names and
        // images must match the message entry whose playSkill sits at the same index in
        // select.skills.
        GameManager.gameManager.AddEXP(6);
        Do("run 0.1");
        var select = Scenes.select;
        var names = select.cards.Select(c => c.text.text).ToArray();
        Assert.Equal(3, names.Distinct().Count());
        for (int i = 0; i < 3; i++)
        {
            var msg = select.playSkillMsgs.Single(m => m.playSkill == select.skills[i]);
            Assert.Equal(msg.name, names[i]);
            Assert.Same(msg.head, select.cards[i].image.sprite);
        }
        int level = select.skills[1].currentLevel;
        // The "card 2" command upgrades skills[1], so card numbers count from 1. It also returns
        // selectUI to "default" and timeScale to 1.
        Do("card 2");
        Assert.Equal(level + 1, select.skills[1].currentLevel);
        Assert.Equal("default", Scenes.ui.selectUI.state);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CardsDealOnlySkillsBelowTheirMax()
    {
        Game();
        Calm();
        var msgs = Scenes.select.playSkillMsgs;
        // The first three skills are set to their max, so the dealt cards must name exactly the
        // remaining skills.
        foreach (var m in msgs.Take(3)) m.playSkill.currentLevel = m.playSkill.maxLevel;
        GameManager.gameManager.AddEXP(6);
        Do("run 0.1");
        Assert.Equal(msgs.Skip(3).Select(m => m.name).OrderBy(n => n), Scenes.select.cards.Select(c => c.text.text).OrderBy(n => n));
        Do("card 1");
        msgs[3].playSkill.currentLevel = msgs[3].playSkill.maxLevel;
        GameManager.gameManager.AddEXP(12);
        Do("run 0.1");
        // Distinct lets cards repeat a name. The check is only that the set of dealt names equals
        // the skills still below their max.
        Assert.Equal(msgs.Skip(4).Select(m => m.name).OrderBy(n => n), Scenes.select.cards.Select(c => c.text.text).Distinct().OrderBy(n => n));
    }

    [Fact]
    public void ASkillAtItsMaxLevelStaysThereOnOneMoreUpgrade()
    {
        Game();
        Calm();
        PlaySkill[] skills = { Skill<SkillNormalAttack>(), Skill<GrabAttack>(), Skill<SpellAttack>(), Skill<WeibaAttack>(), Skill<YuanAttack>() };
        foreach (var skill in skills)
        {
            // Starting at max - 1, the first upgrade reaches max and the second leaves the level
            // unchanged.
            skill.currentLevel = skill.maxLevel - 1;
            skill.Upgrade();
            skill.Upgrade();
            Assert.Equal(skill.maxLevel, skill.currentLevel);
        }
    }

    [Fact]
    public void FlagsFlyTheFacingWayHitAndVanish()
    {
        Game();
        Calm(flags: true);
        var m = Spawn(-4, 0);
        // After 1.6 s, one flag flies at -8 in x. Half a second later the monster at x = -4 has
        // lost 5, and a second after that the flag object is destroyed.
        Do("run 1.6");
        var flag = Object.FindObjectsOfType<FlyFlag>().Single();
        Assert.Equal(-8, flag.GetComponent<Rigidbody2D>().velocity.x);
        Do("run 0.5");
        Assert.Equal(995, Hp(m));
        Do("run 1");
        Assert.True(flag == null);
    }

    [Fact]
    public void FromLevelTwoAFlagFliesEachWay()
    {
        Game();
        Calm(flags: true);
        // At level 2, one flag flies each way at 8.4, which is 1.05 times level one's 8.
        Skill<SkillNormalAttack>().Upgrade();
        Do("run 1.6");
        var speeds = Object.FindObjectsOfType<FlyFlag>().Select(f => f.GetComponent<Rigidbody2D>().velocity.x).OrderBy(x => x);
        Assert.Equal(new[] { -8.4f, 8.4f }, speeds);
    }

    [Fact]
    public void GunsShowByLevelAtTheirLayoutAndShootTheNearestMonster()
    {
        Game();
        Calm();
        var guns = Skill<GunAttack>();
        // Two upgrades show two guns placed at gunPosition2. The monster 2.5 away loses 10 within
        // 1.3 s while the one 5 away is not hit, and the gun's aim then lies within 12 degrees of
        // the near target.
        guns.Upgrade();
        guns.Upgrade();
        Assert.Equal(2, guns.gunSingles.Count(g => g.gameObject.activeSelf));
        for (int i = 0; i < 2; i++) Assert.Equal(guns.gunPosition2[i].position, guns.gunSingles[i].transform.position);
        var near = Spawn(0, 2.5f);
        var far = Spawn(0, -5);
        Do("run 1.3");
        Assert.Equal(990, Hp(near));
        Assert.Equal(1000, Hp(far));
        Do("run 0.4");
        var gun = guns.gunSingles[0];
        Assert.InRange(Vector2.SignedAngle(gun.point.right, new Vector2(0, 2.5f) - (Vector2)gun.transform.position), -12, 12);
        // A dead monster lingers a second before it goes; the guns pass it by for the living.
        near.Damage(1000);
        var next = Spawn(0, 4);
        Do("run 1");
        // The killed monster stays at -10, so no further shot lands on it, while the next monster,
        // 4 away, does take damage.
        Assert.Equal(-10, Hp(near));
        Assert.True(Hp(next) < 1000);
    }

    [Fact]
    public void HandsShowByLevelTurnWithinTheirLimitsAndGrabAroundTheirTips()
    {
        Game();
        Calm();
        var grab = Skill<GrabAttack>();
        // One upgrade shows only the first two hands, and three upgrades show four.
        grab.Upgrade();
        Assert.Equal(new[] { true, true, false, false, false, false }, grab.hander.Select(h => h.activeSelf));
        grab.Upgrade();
        grab.Upgrade();
        Assert.Equal(4, grab.hander.Count(h => h.activeSelf));
        // For a monster at (2, 0.8), hand 0 settles near 28 degrees and hand 3 near -61. After
        // 0.65 s the monster has taken 16, and once it is killed, hasMonster clears within 0.1 s.
        var m = Spawn(2, 0.8f);
        Do("run 0.45");
        Assert.InRange(grab.hander[0].GetComponent<GrabFollow>().rotationAngle, 25, 31);
        Assert.InRange(grab.hander[3].GetComponent<GrabFollow>().rotationAngle, -64, -59);
        Do("run 0.2");
        Assert.Equal(984, Hp(m));
        m.Damage(1000);
        Do("run 0.1");
        Assert.False(grab.hander[0].GetComponent<GrabFollow>().hasMonster);
    }

    [Fact]
    public void SpellsCastByLevelAndHitWhatTheyTouchWhileRunning()
    {
        Game();
        Calm();
        var spell = Skill<SpellAttack>();
        var hits = spell.spells.Select(s => s.flySpell.gameObject).ToArray();
        var m = Spawn(2, 0);
        // After two upgrades, the first spell hits for 3 within 0.1 s and ends by 1.7 s. It
        // returns at 2.8 s with the second spell 0.4 s after, for 8 damage in total, and the scale
        // is 1.05.
        spell.Upgrade();
        spell.Upgrade();
        Do("run 0.1");
        Assert.True(hits[0].activeSelf && !hits[1].activeSelf);
        Assert.Equal(997, Hp(m));
        Do("run 1.6");
        Assert.False(hits[0].activeSelf);
        Do("run 1.1");
        Assert.True(hits[0].activeSelf && !hits[1].activeSelf);
        Do("run 0.4");
        Assert.True(hits[1].activeSelf);
        Assert.Equal(992, Hp(m));
        Assert.Equal(1.05f, spell.spells[0].transform.localScale.x);
    }

    [Fact]
    public void TheTailHitsAroundItBurstsFromLevelFourAndFollowsWithHysteresis()
    {
        Game();
        Calm();
        var tail = Skill<WeibaAttack>();
        // At level 1, the monster 1.2 below loses 2 in 2.1 s and the one 2.5 above is untouched.
        // At level 4 the big tail appears and reaches the far one for 15, then hides within a
        // second.
        tail.Upgrade();
        var near = Spawn(0, -1.2f);
        var far = Spawn(0, 2.5f);
        Do("run 2.1");
        Assert.Equal(998, Hp(near));
        Assert.Equal(1000, Hp(far));
        tail.Upgrade();
        tail.Upgrade();
        tail.Upgrade();
        Do("run 8");
        Assert.True(tail.bigWeiba.activeSelf);
        Assert.Equal(985, Hp(far));
        Do("run 1");
        Assert.False(tail.bigWeiba.activeSelf);
        // Walking for 1 s and standing for 2 s leaves the tail between 0.9 and 1 unit from the
        // player.
        Do("keys 1 0", "run 1", "keys 0 0", "run 2");
        Assert.InRange(Vector2.Distance(tail.weiba.transform.position, P.transform.position), 0.9f, 1);
    }

    [Fact]
    public void TheCircleFreezesOnItsTimerAndFromLevelFourDamagesAfter()
    {
        Game();
        Calm();
        Unhurt();
        var freeze = Skill<YuanAttack>();
        // The slow monster starts 3.9 away. At level 4 it is held still from 15.1 s to 18 s, moves
        // again by 18.9 s without having taken damage, and has lost 25 by 27.6 s. Unhurt keeps the
        // player alive for the whole run.
        var m = Spawn(3.9f, 0, 0.2f);
        for (int i = 0; i < 4; i++) freeze.Upgrade();
        Do("run 15.1");
        var at = m.transform.position;
        Do("run 2.9");
        Assert.Equal(at, m.transform.position);
        Do("run 0.9");
        Assert.NotEqual(at, m.transform.position);
        Assert.Equal(1000, Hp(m));
        Do("run 8.7");
        Assert.Equal(975, Hp(m));
    }

    [Fact]
    public void PauseStopsTimeResumeRunsItRestartGoesToTheMenuAndQuitEnds()
    {
        Game();
        Calm();
        // While paused, a run of one second leaves the clock at 20:00. Restart from the pause
        // returns to scene 0 with timeScale back to 1, and "quit" sets Engine.quit.
        Assert.StartsWith("20:00", Do("pause", "run 1"));
        Do("resume");
        Assert.StartsWith("19:59", Do("run 1"));
        Do("pause", "restart");
        Assert.Equal(0, Engine.scene);
        Assert.Equal(1, Time.timeScale);
        Do("start", "quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TheLookTargetIsTheBodyOffsetScaledByItsXScale()
    {
        Program.Begin();
        // A local position of (1, 0, 0) and a body scale of (2, 5, 1) must report the target as
        // (1, 3, 0).
        Scenes.look.transform.localPosition = new Vector3(1, 0, 0);
        Scenes.look.body.localScale = new Vector3(2, 5, 1);
        Assert.Contains("look target (1.00, 3.00, 0.00)", Program.Status());
    }

    [Fact]
    public void TheDemoStickPushesTheBodyAlongTheGround()
    {
        Program.Begin("--joystick-demo");
        // In the joystick demo, a touch at (300, 200) held for 1 s moves the body about 5 units in
        // x. Its z stays exactly 0.
        Do("touch 300 200", "run 1");
        Assert.InRange(Scenes.body.transform.position.x, 4.5f, 5.5f);
        Assert.Equal(0, Scenes.body.transform.position.z);
    }
}
