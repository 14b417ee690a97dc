/*
 * Plays the box takedown minigame on a scene built in code. Start creates the objects and writes
 * private fields by reflection. It then configures and starts the challenge and returns a Stage.
 * Each test fakes shots: OnShotStart, then collision messages sent to boxes. A message from the
 * ball's collider is a hit, and one from the Ground-tagged collider is a landing. RunFrame and
 * RunFor advance time so delayed checks complete. The assertions cover stars, the points and lives
 * texts, the continue panel, inputs and the ball's position.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Soccer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Rule = BoxTakedownChallengeManager.BoxTakedownRuleType;

public class BoxTakedownTests
{
    // The objects of a career stage with the box takedown minigame, as its scene holds them, in the started game.
    private class Stage : IDisposable
    {
        /// <summary>
        /// Each Stage owns its own EventPages, which Dispose releases, so a using block ends the
        /// game the stage started.
        /// </summary>
        public EventPages Game = new EventPages();
        public BoxTakedownChallengeManager Manager;
        public MiniGameData Data;
        public CareerStageData StageData;
        public GameObject Goal, Container, Panel;
        public BoxTakedownBall Ball;
        public Collider BallCollider, Ground;
        public PlayerInputs Inputs;
        public Text Points, Lifes, Notice, Reason;

        /// <summary>
        /// Read on every access from the container, so it lists the copies the manager placed
        /// there, not the prefab's boxes.
        /// </summary>
        public MinigameBox[] Boxes => Container.GetComponentsInChildren<MinigameBox>();
        /// <summary>
        /// Hit and Land differ only in the collider the collision names, so the box tells a ball
        /// strike from a landing by what touched it.
        /// </summary>
        public void Hit(MinigameBox box) => box.SendMessage("OnCollisionEnter", new Collision(BallCollider, Vector3.forward));
        public void Land(MinigameBox box) => box.SendMessage("OnCollisionEnter", new Collision(Ground, Vector3.down));
        public void Dispose() => Game.Dispose();
    }

    private static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Writes a non-public instance field by name. A misspelled name makes GetField return null,
    /// and SetValue then throws.
    /// </summary>
    private static void Set(object target, string field, object value)
        => target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);

    // Builds the stage (one box set "Set" whose boxes stand side by side 3 units ahead, red where asked),
    // configures the minigame with its rule and lives (none: no life limit) and starts it on the scene's ingame page.
    private static Stage Start(Rule rule, int lifes, int[] stars, params bool[] reds)
    {
        var s = new Stage();
        EngineHost.RethrowExceptions = true;
        var root = new GameObject("Game");
        // The root stays inactive until every component and injected field is in place, so nothing
        // starts half-built.
        root.SetActive(false);

        s.StageData = new CareerStageData { StarsDataList = new List<StarsData>() };
        foreach (int v in stars) s.StageData.StarsDataList.Add(new StarsData { value = v });
        // The manager records starsWon on this object, which is how the tests read the result.
        GameManager.Instance.CurrentCareerStageData = s.StageData;

        GameObject camera = Child(root, "Camera");
        var cameraManager = camera.AddComponent<CameraManager>();
        cameraManager.shake = camera.AddComponent<CameraShake>();
        s.Inputs = root.AddComponent<PlayerInputs>();
        s.Data = new MiniGameData
        {
            boxTakedownConfig = new BoxTakedownChallengeConfig { boxTakedownSets = new List<string> { "set" }, RuleType = rule, boxPoint = 3, redBoxPoints = -5 },
            useLifesLimit = lifes > 0, lifesLimit = lifes, lifesRemaining = lifes
        };
        // The gameplay manager gets the camera, minigame data and inputs through its private state
        // rather than a setter.
        Set(GameplayManager.Instance, "stateData",
            new GameplayStateData { cameraManager = cameraManager, miniGameData = s.Data, playerInputs = s.Inputs });

        UIManager.Instance.GoToPage("IngamePage");
        s.Points = EventPages.Find<Text>("pointsText");
        s.Lifes = EventPages.Find<Text>("lifesText");
        s.Notice = EventPages.Find<Text>("generalNoticeText");
        s.Panel = UIRoot.Instance.IngamePage.continuePlayPanel.gameObject;
        s.Reason = EventPages.Find<Text>("reasonText");

        GameObject game = Child(root, "BoxTakedown");
        s.Manager = game.AddComponent<BoxTakedownChallengeManager>();
        GameObject set = Child(Child(game, "Prefabs", false), "Set"); // a prefab: not in play, its copies are
        for (int i = 0; i < reds.Length; i++)
        {
            GameObject box = Child(set, "Box" + i);
            box.layer = 8;
            // Boxes sit 1.5 apart on x at z 3, so box 0 is at (0, 0, 3) and box 1 is at (1.5, 0,
            // 3).
            box.transform.localPosition = new Vector3(i * 1.5f, 0f, 3f);
            box.AddComponent<BoxCollider>();
            box.AddComponent<Rigidbody>();
            // ShouldntFall is what makes a box red for the rules and the scoring.
            box.AddComponent<MinigameBox>().ShouldntFall = reds[i];
        }
        s.Container = Child(game, "Boxes");
        s.Goal = Child(root, "Goal");
        GameObject ball = Child(root, "Ball");
        s.BallCollider = ball.AddComponent<BoxCollider>();
        ball.AddComponent<Rigidbody>();
        s.Ball = ball.AddComponent<BoxTakedownBall>();
        Set(s.Ball, "ballCollider", s.BallCollider);
        GameObject ground = Child(root, "Ground");
        ground.tag = "Ground";
        s.Ground = ground.AddComponent<BoxCollider>();
        Set(s.Manager, "boxesSetPrefab", new List<GameObject> { set });
        Set(s.Manager, "boxesSetContainer", s.Container.transform);
        Set(s.Manager, "goalObj", s.Goal);
        Set(s.Manager, "playingEntityObj", ball);
        Set(s.Manager, "hitEffect", Child(game, "HitEffect", false).AddComponent<ParticleSystem>());
        root.SetActive(true);

        // Configure comes first so StartChallenge sees the rule, points and lives. The frame after
        // it lets the spawned set start.
        s.Manager.Configure(s.Data);
        s.Manager.StartChallenge();
        EngineHost.RunFrame();
        return s;
    }

    [Fact]
    public void TakeAllDownWithBothBoxesDownInOneShotEndsWithThreeStars()
    {
        using Stage s = Start(Rule.TakeAllDown, 3, new[] { 1, 2 }, false, false);
        Assert.False(s.Goal.activeSelf);
        MinigameBox[] boxes = s.Boxes;
        Assert.Equal(2, boxes.Length);

        // A single shot, so both landings count toward it: 2 boxes × 3 points gives the "6" shown.
        s.Manager.OnShotStart();
        s.Hit(boxes[0]);
        s.Land(boxes[0]);
        s.Land(boxes[1]);

        Assert.Equal(3, s.StageData.starsWon);
        Assert.Equal("6", s.Points.text);
        // Inputs are off because the challenge has ended with every box down.
        Assert.False(s.Inputs.enabled);
    }

    [Fact]
    public void RedBoxDownInKeepRedsUpRanksThePointsAgainstTheStageThresholds()
    {
        // Two ordinary boxes worth 3 each and a red one; thresholds 2, 4 and 6 points.
        for (int fallen = 0; fallen <= 2; fallen++)
        {
            using Stage s = Start(Rule.KeepRedsUp, 0, new[] { 2, 4, 6 }, false, false, true);
            MinigameBox[] boxes = s.Boxes;
            s.Manager.OnShotStart();
            s.Hit(boxes[0]);
            for (int i = 0; i < fallen; i++) s.Land(boxes[i]);
            s.Land(boxes[2]);
            EngineHost.RunFor(1.2f);

            // Points are 3 × fallen, so 0, 3 and 6. Against thresholds 2, 4 and 6 these give 0
            // stars, 1 star (3 reaches 2) and 3 stars (6 reaches 6).
            Assert.Equal(new[] { 0, 1, 3 }[fallen], s.StageData.starsWon);
            // Only the pass that scored nothing is a failure that shows the continue panel and
            // pauses the master clock.
            Assert.Equal(fallen == 0, s.Panel.activeSelf);
            Assert.Equal(fallen == 0, TimeManager.Instance.MasterSource.IsPaused);
            Assert.False(s.Inputs.enabled);
            if (fallen == 0)
            {
                Assert.Equal("Challenge failed", s.Notice.text);
                Assert.Equal("A red box fell", s.Reason.text);
            }
        }
    }

    [Fact]
    public void ShotsFirstHittingARedBoxAreMissesAndTheLastLifeWaitsForTheBoxesToSettle()
    {
        using Stage s = Start(Rule.TakeAllDown, 2, new[] { 1, 2 }, true, false);
        MinigameBox[] boxes = s.Boxes;
        s.Manager.OnShotStart();
        s.Hit(boxes[0]);
        // The shot struck the red box before the ordinary one, so it ends as a miss and costs a
        // life: 2 becomes 1.
        s.Hit(boxes[1]);
        EngineHost.RunFor(1f);
        Assert.Equal(1, s.Data.lifesRemaining);
        Assert.Equal("1", s.Lifes.text);

        s.Manager.OnShotStart();
        s.Hit(boxes[0]);
        // A moving box keeps the shot unsettled, so the last life's outcome is held back.
        boxes[1].GetComponent<Rigidbody>().velocity = Vector3.down;
        EngineHost.RunFor(5f);
        Assert.Equal(0, s.Data.lifesRemaining);
        // The lives reach 0 after 5 s, yet the panel stays hidden while box 1 still has velocity.
        Assert.False(s.Panel.activeSelf);

        boxes[1].GetComponent<Rigidbody>().velocity = Vector3.zero;
        // Once box 1 is still, 0.3 s is enough for the failure panel to appear.
        EngineHost.RunFor(0.3f);
        Assert.True(s.Panel.activeSelf);
        Assert.Equal("No lives left", s.Reason.text);
        Assert.Equal(0, s.StageData.starsWon);
    }

    [Fact]
    public void ARedBoxKnockedDownWhileTheShotSettlesEndsTheShotOnceForOneLife()
    {
        using Stage s = Start(Rule.TakeAllDown, 3, new[] { 1, 2 }, true, false);
        int ended = 0;
        // Counts every OnShotEnded call, to prove the shot ends once and not once for the hit and
        // again for the landing.
        s.Manager.OnShotEnded += () => ended++;
        MinigameBox[] boxes = s.Boxes;
        s.Manager.OnShotStart();
        s.Hit(boxes[0]);
        s.Land(boxes[0]);
        EngineHost.RunFor(3f);
        // After 3 s, one end and one life lost: 3 becomes 2.
        Assert.Equal((1, 2), (ended, s.Data.lifesRemaining));
    }

    [Fact]
    public void PointsModeClampsANegativeRedBoxAtZero()
    {
        using Stage s = Start(Rule.Points, 0, new[] { 1 }, false, true);
        MinigameBox[] boxes = s.Boxes;
        s.Manager.OnShotStart();
        s.Hit(boxes[0]);
        s.Land(boxes[0]);
        Assert.Equal("3", s.Points.text);
        s.Land(boxes[1]);
        // 3 - 5 = -2 is clamped to 0 in the points and their text, so no stars are won against the
        // threshold of 1.
        Assert.Equal(0, s.Manager.Points);
        Assert.Equal("0", s.Points.text);
        Assert.Equal(0, s.StageData.starsWon);

        // Their notices go after their second, though the challenge ends before.
        s.Manager.EndChallenge();
        EngineHost.RunFor(1.1f);
        Assert.Empty(UIRoot.Instance.IngamePage.scorePlusContainer.GetComponentsInChildren<Text>(true));
    }

    [Fact]
    public void TheRaySweepSnapsTheBallOntoTheBoxItPassedThroughOnceAShot()
    {
        using Stage s = Start(Rule.TakeAllDown, 3, new[] { 1, 2 }, false);
        // Box 0 spans z 2.5 to 3.5, so a ball at z 2 is in front of it.
        s.Ball.transform.position = new Vector3(0f, 0f, 2f);
        s.Manager.OnShotStart();
        // OnShotStart turns the ball's collider off, so contact during the shot is found by the
        // sweep rather than by the collider.
        Assert.False(s.BallCollider.enabled);

        s.Ball.transform.position = new Vector3(0f, 0f, 4f);
        EngineHost.RunFrame();
        // Moving from z 2 to z 4 passes through the box, so the ball is put back at its near face,
        // z 2.5, and its collider is turned back on.
        Assert.Equal(new Vector3(0f, 0f, 2.5f), s.Ball.transform.position);
        Assert.True(s.BallCollider.enabled);

        s.Ball.transform.position = new Vector3(0f, 0f, 2f);
        EngineHost.RunFrame();
        s.Ball.transform.position = new Vector3(0f, 0f, 4f);
        EngineHost.RunFrame();
        // The same pass again in the same shot is left alone, since the snap happens once per
        // shot.
        Assert.Equal(new Vector3(0f, 0f, 4f), s.Ball.transform.position);

        // A shot over the box that stops behind it touches nothing and ends as a miss: the ball waits on the kick spot.
        s.Manager.OnShotStart();
        s.Ball.transform.position = new Vector3(0f, 2f, 4f);
        EngineHost.RunFrame();
        s.Ball.transform.position = new Vector3(0f, 0f, 4f);
        EngineHost.RunFrame();
        s.Manager.OnShotMiss();
        EngineHost.RunFrame();
        // The ball was created at the origin, which is where it is put back after the miss.
        Assert.Equal(Vector3.zero, s.Ball.transform.position);
    }
}
