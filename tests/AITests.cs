/*
 * The battle's scene components on the objects a scene would hold and the shipped
 * prefabs: the battle camera, the range indicator, a tower's defence AI, a unit's AI and the castle
 * shake. The engine's mouse messages and touches are driven with the values the components read.
 */
using System;
using System.Collections.Generic;
using Core.MVC;
using UnityEngine;
using Xunit;
using static BattleTests;

public class AITests : TestBase
{
    private readonly List<KeyValuePair<Enum, object[]>> _raised = new List<KeyValuePair<Enum, object[]>>();
    private readonly List<KeyValuePair<Enum, EventHandle>> _handlers = new List<KeyValuePair<Enum, EventHandle>>();

    void Listen(params Enum[] evts)
    {
        foreach (Enum evt in evts)
        {
            EventHandle h = objs => _raised.Add(new KeyValuePair<Enum, object[]>(evt, objs));
            NotifyManager.AddEventHandler(evt, h);
            _handlers.Add(new KeyValuePair<Enum, EventHandle>(evt, h));
        }
    }

    int Count(Enum evt)
    {
        return _raised.FindAll(r => r.Key.Equals(evt)).Count;
    }

    object Last(Enum evt)
    {
        return _raised.FindLast(r => r.Key.Equals(evt)).Value[0];
    }

    public override void Dispose()
    {
        _handlers.ForEach(h => NotifyManager.RemoveEventHandler(h.Key, h.Value));
        base.Dispose();
    }

    // The scene's indicator manager: its shape prefabs are set before it wakes.
    static IndicatorManager Indicator()
    {
        GameObject go = new GameObject("Indicators");
        go.SetActive(false);
        IndicatorManager ind = Add<IndicatorManager>(go);
        ind.rangeIndicator = Make("Circle").transform;
        ind.rangeIndicatorCone = Make("Cone").transform;
        ind.rangeIndicatorRect = Make("Rect").transform;
        ind.rangeIndicator.gameObject.SetActive(false);
        ind.rangeIndicatorCone.gameObject.SetActive(false);
        ind.rangeIndicatorRect.gameObject.SetActive(false);
        go.SetActive(true);
        return ind;
    }

    static string Anim(ViewUnit unit)
    {
        return unit.myAnimation.state.GetCurrent(0).animation.name;
    }

    // Level 3 started: its archer tower's core fills cells 45-46 of rows 0-3 and fires from (46, 4).
    static ViewArcherTower Field()
    {
        Battle.BuildField(3);
        Indicator();
        Battle.Start(2);
        return GameObject.Find("ArcherTower(Clone)").GetComponent<ViewArcherTower>();
    }

    // A penguin dropped at the point.
    static ViewUnit Drop(float x, float y)
    {
        Battle.Tap(x, y);
        return GameObject.Find("PenguinWarrior(Clone)").GetComponent<ViewUnit>();
    }

    static void Fingers(GameObject cam, string message, params Vector2[] fingers)
    {
        Input.touches.Clear();
        foreach (Vector2 f in fingers)
        {
            Input.touches.Add(new Touch { position = f });
        }
        Input.mousePosition = fingers[0];
        if (message != null)
        {
            cam.SendMessage(message);
        }
    }

    void FramesUntil(Enum evt, int max = 60)
    {
        for (int i = 0; i < max && Count(evt) == 0; i++)
        {
            Frames(1);
        }
    }

    [Fact]
    public void CameraPansZoomsRaisesTouchEventsAndRunsItsMovesInsideTheBounds()
    {
        Battle.BuildField(3);
        Indicator();
        GameObject cam = Camera.main.gameObject;
        ManagerBattleCamera mbc = Add<ManagerBattleCamera>(cam);
        mbc.scrollFar = -40;
        mbc.scrollNear = -10;
        cam.transform.position = new Vector3(0, 0, -20);
        Listen(EventTypes.ClickMouse, EventTypes.LongPress, EventTypes.MouseStateChange,
            EventTypes.CameraMoveToLeft, EventTypes.CameraMoveToRight, EventTypes.CameraMoveToFarthest);

        // Dragging right pans left (100 px at z -20 is 3.2 units), at most to the box's edge there
        // (x -28.9); a drag is no click.
        Vector2 centre = new Vector2(640, 360);
        Fingers(cam, "OnMouseDown", centre);
        Fingers(cam, "OnMouseDrag", new Vector2(740, 360));
        Assert.Equal(MouseState.Drag, Last(EventTypes.MouseStateChange));
        Assert.InRange(cam.transform.position.x, -3.5f, -3f);
        Fingers(cam, "OnMouseDrag", new Vector2(100000, 360));
        Fingers(cam, "OnMouseUp", new Vector2(100000, 360));
        Assert.Equal(-28.9f, cam.transform.position.x, 3);
        Assert.Equal(0, Count(EventTypes.ClickMouse));
        Assert.Equal(MouseState.None, Last(EventTypes.MouseStateChange));

        // A tap clicks; a finger held past a second clicks once and then repeats long presses.
        Fingers(cam, "OnMouseDown", centre);
        Fingers(cam, "OnMouseUp", centre);
        Assert.Equal((Vector3)centre, Last(EventTypes.ClickMouse));
        Fingers(cam, "OnMouseDown", centre);
        Frames(11);
        Fingers(cam, "OnMouseDrag", centre);
        Assert.Equal(MouseState.LongPress, Last(EventTypes.MouseStateChange));
        Frames(3);
        Fingers(cam, "OnMouseDrag", centre);
        Fingers(cam, "OnMouseUp", centre);
        Assert.Equal(2, Count(EventTypes.ClickMouse));
        Assert.Equal(1, Count(EventTypes.LongPress));

        // Pinching out zooms in to scrollNear, pinching in out to scrollFar, where the box is x +-8.5.
        Fingers(cam, null, new Vector2(600, 360), new Vector2(680, 360));
        Frames(1);
        Fingers(cam, null, new Vector2(500, 360), new Vector2(780, 360));
        Frames(1);
        Assert.Equal(-10f, cam.transform.position.z);
        Fingers(cam, null, new Vector2(600, 360), new Vector2(680, 360));
        Frames(1);
        Input.touches.Clear();
        Assert.Equal(new Vector3(-8.5f, 0, -40), cam.transform.position);

        // The scripted moves, sent by name as the preview and the start send them.
        Camera.main.SendMessage("MoveToRight");
        FramesUntil(EventTypes.CameraMoveToRight);
        Assert.Equal(8.5f, cam.transform.position.x, 3);
        Camera.main.SendMessage("MoveToLeft");
        FramesUntil(EventTypes.CameraMoveToLeft);
        Assert.Equal(-8.5f, cam.transform.position.x, 3);
        Camera.main.SendMessage("MoveToNear");
        Assert.Equal(-10f, cam.transform.position.z);
        Camera.main.SendMessage("MovePreview");
        FramesUntil(EventTypes.CameraMoveToFarthest);
        Assert.Equal(1, Count(EventTypes.CameraMoveToFarthest));
        Assert.Equal(new Vector3(-8.5f, 0, -40), cam.transform.position);
    }

    [Fact]
    public void TappedTowerShowsItsRangeUntilASecondAfterTheTouchEnds()
    {
        ViewArcherTower tower = Field();
        Transform circle = IndicatorManager.GetInstance().rangeIndicator;

        Battle.Tap(46, 1);
        Assert.True(circle.gameObject.activeSelf);
        Assert.Equal(tower.theCore.firePos.position, circle.position);
        Assert.Equal(new Vector3(24, 24, 1), circle.localScale);
        // Tapped within the second, the cannon shows its cone alone, then the archer tower its circle.
        GameObject cone = IndicatorManager.GetInstance().rangeIndicatorCone.gameObject;
        Battle.Tap(55, 5);
        Assert.True(cone.activeSelf);
        Assert.False(circle.gameObject.activeSelf);
        Battle.Tap(46, 1);
        Assert.False(cone.activeSelf);

        NotifyManager.RaiseEvent(EventTypes.MouseStateChange, MouseState.None);
        Frames(9);
        Assert.True(circle.gameObject.activeSelf);
        Frames(2);
        Assert.False(circle.gameObject.activeSelf);
    }

    [Fact]
    public void TowerSearchesAimsAndFiresAtAUnitInRangeAndSearchesAgainWhenItLeaves()
    {
        ViewArcherTower tower = Field();
        DefenseAIArcherAttack attack = tower.theCore.GetComponent<DefenseAIArcherAttack>();
        DefenseAIArcherSearch search = tower.theCore.GetComponent<DefenseAIArcherSearch>();
        // In the archer's reach (12) and, for its first seconds' walk, out of the hailstone tower's above it.
        ViewUnit unit = Drop(35, 2);
        ModelUnit model = (ModelUnit)unit.MyModel;

        for (int i = 0; i < 60 && model._life == 300; i++)
        {
            Frames(1);
        }
        // An arrow of 40 against defence 2.
        Assert.Equal(262, model._life);
        Assert.True(attack.enabled);
        Assert.False(search.enabled);
        Assert.True(Quaternion.Angle(attack.ballista.rotation, Quaternion.identity) > 10);

        unit.transform.position = new Vector3(20, 2, 0);
        Frames(20);
        Assert.False(attack.enabled);
        Assert.True(search.enabled);
    }

    // Artillery, Tornado and Timbo towers shoot to their left, where the attackers come from, at the
    // height of one standing level with their tops, and a Boxer strikes one within its reach. Each in
    // a battle of its own (Timbo on level 0, whose comic an open level 1 skips, Tornado on 1, Artillery
    // on 4, Boxer on 8), on penguins dropped a second apart onto a roof left of it within its range:
    // the tower's own shot leaves its mark (the Timbo's 1.5 s hold, the others' bullet damage, which no
    // other tower there deals), once on each attacker it meets. Units walk depth lanes from z -1.5 on;
    // the shot's line meets those within 0.5 of z 0.
    [Fact]
    public void SideTowersAndTheBoxerHitAnAttackerOnTheRoofBesideThem()
    {
        PlayerPrefs.SetInt("AC_Small_Level", 1);
        Boot();
        Listen(EventTypes.UnitStopMove, EventTypes.UnitBeAttacked);
        var kinds = new (int level, int units, float x, EventTypes evt, object mark)[]
        {
            (0, 1, 50, EventTypes.UnitStopMove, 1.5f), (1, 2, 50, EventTypes.UnitBeAttacked, 30),
            (4, 2, 45.6f, EventTypes.UnitBeAttacked, 80), (8, 3, 50.5f, EventTypes.UnitBeAttacked, 60),
        };
        foreach (var k in kinds)
        {
            NotifyManager.RaiseEvent(EventTypes.EnterLevel, 1000 + k.level);
            Battle.Scene();
            Battle.Start(k.units);
            Predicate<KeyValuePair<Enum, object[]>> hit = r => r.Key.Equals(k.evt) && r.Value[1].Equals(k.mark);
            for (int i = 0; i < 120 && !_raised.Exists(hit); i++)
            {
                if (i % 10 == 0)
                {
                    Battle.Tap(k.x, 12);
                }
                Frames(1);
            }
            Assert.Contains(_raised, hit);
            // A shot marks each attacker once, however many of its rays and frames meet it.
            object struck = _raised.Find(hit).Value[0];
            Frames(10);
            Assert.Single(_raised, r => hit(r) && r.Value[0] == struck);
            NotifyManager.RaiseEvent(EventTypes.ReturnMap);
            Frames(5);
        }
    }

    // Level 2's bomb room (core at 55, 5; reach 3) stands right of a room whose right wall fills x
    // 52-53. With the bomb room's left wall brought down, a penguin in the gap strikes the core: the
    // blast throws it back up to that wall.
    [Fact]
    public void BombRoomBlastThrowsAnAttackerUpToTheWallBehindIt()
    {
        Battle.BuildField(2);
        Battle.Start(2);
        ViewBombRoom bomb = GameObject.Find("BombRoom(Clone)").GetComponent<ViewBombRoom>();
        NotifyManager.RaiseEvent(EventTypes.UnitAttack, bomb.wallLeft.MyModel, 10000);
        ViewUnit unit = Drop(30, 2);
        for (int i = 0; i < 30 && Anim(unit) != "move"; i++)
        {
            Frames(1);
        }
        unit.transform.position = new Vector3(53.5f, 4.5f, 0);
        Listen(EventTypes.UnitBeAttacked);
        NotifyManager.RaiseEvent(EventTypes.UnitAttack, bomb.theCore.MyModel, 1);
        FramesUntil(EventTypes.UnitBeAttacked);
        Assert.Equal(120, _raised[0].Value[1]);
        Assert.Equal(53f, unit.transform.position.x, 3);
    }

    // Level 32's two Boxers share the pooled bullet. The upper one (fire point 54, 20) punches a
    // penguin off the roof to its left; it falls past the lower one (46, 8), is held there by a Timbo's
    // hold, and that one's punch, with the same bullet back from the pool, pushes it away to the right.
    [Fact]
    public void ABoxerPunchPushesAwayFromItsOwnTowerWithAPooledBullet()
    {
        Battle.BuildField(32);
        Battle.Start(3);
        Listen(EventTypes.UnitBeRepel);
        Battle.Tap(50.5f, 23);
        ViewUnit unit = GameObject.Find("PenguinWarrior(Clone)").GetComponent<ViewUnit>();
        FramesUntil(EventTypes.UnitBeRepel);
        Assert.Equal(-1, _raised[0].Value[2]);
        for (int i = 0; i < 20 && unit.transform.position.y > 8.7f; i++)
        {
            Frames(1);
        }
        NotifyManager.RaiseEvent(EventTypes.UnitStopMove, unit.MyModel, 3f);
        Until(() => Count(EventTypes.UnitBeRepel) > 1, 40);
        Assert.Equal(1, _raised[1].Value[2]);
    }

    [Fact]
    public void UnitFallsWalksToTheTowerAttacksItPosesAtGameOverAndDies()
    {
        ModelBlock core = (ModelBlock)Field().theCore.MyModel;
        ViewUnit unit = Drop(40, 2);

        Frames(1);
        Assert.Equal("drop", Anim(unit));
        Assert.True(unit.transform.position.y < 2);
        for (int i = 0; i < 30 && Anim(unit) == "drop"; i++)
        {
            Frames(1);
        }
        Assert.Equal("move", Anim(unit));
        Assert.Equal(0.5f, unit.transform.position.y, 3);
        for (int i = 0; i < 60 && core.crtLife == 600; i++)
        {
            Frames(1);
        }
        Assert.Equal("attack", Anim(unit));
        Assert.InRange(core.crtLife, 600 - 27, 599);
        Assert.InRange(unit.transform.position.x, 42f, 44f);
        // Slowed by 30%, its next blow comes 1.3 intervals after the last.
        NotifyManager.RaiseEvent(EventTypes.UnitSubAttackSpeed, unit.MyModel, 30, 10f);
        int life = core.crtLife;
        float struck = Time.time;
        for (int i = 0; i < 60 && core.crtLife == life; i++)
        {
            Frames(1);
        }
        Assert.InRange(Time.time - struck, 1.3f, 1.6f);

        ManagerBattlefield.Instance.NextState = GameState.GS_Game_Over;
        Frames(1);
        Assert.Equal("idle", Anim(unit));
        Assert.False(unit.GetComponent<UnitAIMeleeAttack>().enabled);
        Assert.False(unit.GetComponent<UnitAIMove>().enabled);

        Vector3 pos = unit.transform.position;
        NotifyManager.RaiseEvent(EventTypes.UnitBeAttacked, unit.MyModel, 1000);
        Assert.False(unit.isAlive);
        Assert.False(unit.gameObject.activeSelf);
        GameObject eff = GameObject.Find("DeathEff(Clone)");
        Assert.Equal(pos, eff.transform.position);
    }

    // A unit of the level's list (picked with the first two) sent at the point.
    static ViewUnit Send(int level, int pick, int id, string prefab, float x, float y)
    {
        Battle.BuildField(level);
        Transform list = Battle.Game().attackItemSelect.itemGrid.transform;
        Click(list.GetChild(pick).gameObject);
        Battle.Start(2);
        NotifyManager.RaiseEvent(EventTypes.ChangeAttackID, id);
        Battle.Tap(x, y);
        return GameObject.Find(prefab + "(Clone)").GetComponent<ViewUnit>();
    }

    // A fly hovers over the roof below it (its attack range, 6, above) and shoots it every second
    // without going back to its search; a shot still being readied when it dies is not fired. Level 18's
    // towers are brought down first so that it lives long enough.
    [Fact]
    public void FlyHoversShootingItsTargetAndADeadFlyShootsNoMore()
    {
        ViewUnit fly = Send(18, 7, 10010008, "Fly", 51, 16);
        List<ModelDefense> defenses = ModelBattlefield.Instance.modelCastle.modelDefenseList;
        for (int i = 0; i < 5; i++)
        {
            NotifyManager.RaiseEvent(EventTypes.UnitAttack, defenses[i].theCore, 5000);
        }
        ModelBlock roof = defenses[6].theCore;
        Until(() => Anim(fly) == "attack", 20);
        for (int i = 0; i < 25; i++)
        {
            Frames(1);
            Assert.Equal("attack", Anim(fly));
        }
        int life = roof.crtLife;
        Until(() => roof.crtLife < life, 20);
        life = roof.crtLife;
        NotifyManager.RaiseEvent(EventTypes.UnitBeAttacked, fly.MyModel, 1000);
        Frames(20);
        Assert.Equal(life, roof.crtLife);
    }

    // A hedgehog sent in from the right breaks the room's right wall, whose ceiling falls with it, then
    // keeps striking the obstacle wall there (the fallen ceiling no longer ends its attack); a blow it is
    // winding up at game over does not land.
    [Fact]
    public void HedgehogGoesOnToTheNextWallAndItsBlowStopsAtGameOver()
    {
        ViewUnit hog = Send(8, 3, 10010004, "Hedgehog", 62, 3);
        ModelBlock obstacle = ModelBattlefield.Instance.modelCastle.modelDefenseList[3].theCore;
        Until(() => obstacle.crtLife < obstacle.maxLife, 150);
        for (int i = 0; i < 25; i++)
        {
            Frames(1);
            Assert.Equal("attack", Anim(hog));
        }
        int life = obstacle.crtLife;
        Until(() => obstacle.crtLife < life, 20);
        Frames(3);
        ManagerBattlefield.Instance.NextState = GameState.GS_Game_Over;
        life = obstacle.crtLife;
        Frames(12);
        Assert.Equal(life, obstacle.crtLife);
    }

    // A Bear Boxer dropped in front of level 2's castle walks to its wall and punches it: the punch
    // lands on the wall point as its attack ends, and the blocks there lose life.
    [Fact]
    public void BearBoxerWalksToTheCastleAndItsPunchLandsOnTheWall()
    {
        Battle.BuildField(2);
        Battle.Start(2);
        NotifyManager.RaiseEvent(EventTypes.ChangeAttackID, 10010002);
        Listen(EventTypes.UnitPunchAttack);
        Battle.Tap(38, 2);
        FramesUntil(EventTypes.UnitPunchAttack, 60);
        Assert.Equal(1, Count(EventTypes.UnitPunchAttack));
        SingleGridInfo cell = ModelBattlefield.Instance.modelGrid.GetGridInfoByPos((Vector3)Last(EventTypes.UnitPunchAttack));
        ModelBlock block = (ModelBlock)cell.ItemList[0].ItemModel;
        Assert.True(block.crtLife < block.maxLife);
    }

    [Fact]
    public void CastleShakesAndSettlesBackEvenWhenHitAgainMidShake()
    {
        ManagerBattlefield field = Battle.BuildField(3);
        Vector3 rest = new Vector3(1, 2, 0);
        field.transform.localPosition = rest;
        Transform tower = GameObject.Find("ArcherTower(Clone)").transform;
        Vector3 standing = tower.position;
        Battle.Start(3);
        Battle.Tap(20, 5);
        Transform unit = GameObject.Find("PenguinWarrior(Clone)").transform;
        Frames(5);

        field.EnableShake();
        Frames(2);
        Assert.NotEqual(rest, field.transform.localPosition);
        Assert.InRange(Vector3.Distance(rest, field.transform.localPosition), 0f, 0.7f);
        Assert.NotEqual(standing, tower.position);
        field.EnableShake();
        Frames(40, 0.02f);
        Assert.Equal(rest, field.transform.localPosition);
        Assert.Equal(standing, tower.position);
        // The attacker still stands on the ground, which is at y 2.
        Assert.Equal(2.5f, unit.position.y, 3);
    }
}
