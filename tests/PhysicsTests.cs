/*
 * Checks ball flight, bonuses and round rules in a running round. VolleyTest starts a round after
 * GameTest has loaded the scene. Lay replaces a row's contents with chosen objects at the slot
 * positions, Fire drags and releases to shoot, and Until and EndVolley step frames until a
 * condition holds. Tests read the game through singleton instances, static fields and named scene
 * objects, and each test's Restart resets the writable statics.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>A round with its first row on the board; the cat fires from x 0.</summary>
public abstract class VolleyTest : GameTest
{
    protected VolleyTest()
    {
        // The seed is given before Play. A second of game time then brings the first row onto the
        // board.
        Play("seed 1", "click Play", "wait 1");
    }

    protected static Row Row0 { get { return RowsManager.instance.rows[0]; } }
    protected static Ball[] Balls { get { return Object.FindObjectsOfType<Ball>(); } }
    /// <summary>
    /// The TextMesh named AvailText, whose text is x followed by the number of balls not yet fired.
    /// </summary>
    protected static TextMesh Counter { get { return Find<TextMesh>("AvailText"); } }

    /// <summary>Empties the row and fills its seven slots as GenerateRow does: B brick, P PlusBonus,
    /// C Coin, H HorizontalBonus, V VerticalBonus, S BounceBonus, T tornado, '.' nothing.</summary>
    protected static RowObject[] Lay(string slots, Row row = null)
    {
        row = row ?? Row0;
        // Iterates over a copy so that removals from rowObjects cannot disturb the loop.
        foreach (RowObject o in row.rowObjects.ToArray()) o.DestroySelf();
        RowsGenerator g = RowsGenerator.instance;
        var laid = new RowObject[7];
        for (int i = 0; i < 7; i++)
        {
            // Any character outside the key, such as '.', leaves that slot empty and null in the
            // returned array. slots needs at least seven characters.
            int k = "BPCHVST".IndexOf(slots[i]);
            if (k < 0) continue;
            string name = new[] { "Brick", "PlusBonus", "Coin", "HorizontalBonus", "VerticalBonus", "BounceBonus", "Torando" }[k];
            var o = ((GameObject)Object.Instantiate(Resources.Load(name))).GetComponent<RowObject>();
            o.transform.localScale = g.calculatedBrickScale;
            // Slot i is centred at the board's left edge plus half a brick and one gap, plus one
            // brick and one gap for each slot before it. For example, slot 3 lies three such steps
            // right of slot 0.
            o.transform.position = new Vector2(GameBounds.instance.topLeftCorner().x + g.brickSideSize() / 2 + g.spaceBetweenEachBrick
                + (g.brickSideSize() + g.spaceBetweenEachBrick) * i, row.transform.position.y);
            row.rowObjects.Add(o);
            o.transform.SetParent(row.transform);
            laid[i] = o;
        }
        Player.Frame();
        return laid;
    }

    /// <summary>Drags down, sideways by dx pixels (10 px left aims 4.2° right), and releases.</summary>
    protected void Fire(int dx = 0)
    {
        // At 4.2° per 10 px, Fire(-100) aims 42° right of straight up and Fire(-50) aims 21°
        // right.
        Play("down 540 900", "move " + (540 + dx) + " 700", "up " + (540 + dx) + " 700");
    }

    protected static void Until(System.Func<bool> done, float seconds = 10)
    {
        for (int frame = 0; !done(); frame++)
        {
            // The limit counts 60 frames per second, so the default 10 s allows 600 frames.
            Assert.True(frame < seconds * 60, "timed out");
            Player.Frame();
        }
    }

    /// <summary>Waits for the volley's last ball and the move down that follows.</summary>
    protected static void EndVolley()
    {
        Until(() => Balls.Length == 0);
        // One more second covers the move down after the last ball has gone.
        Player.Run(1);
    }

    protected static Vector2 At(Ball b) { return b.rigidBody.transform.position; }

    protected static void Near(Vector2 expected, Vector2 actual)
    {
        Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);
    }
}

public class PhysicsJobTests : VolleyTest
{
    [Fact]
    public void ReleaseFiresTheAmmosAlongTheAimATenthOfASecondApartAndTheyBounce()
    {
        Lay("BBBBBBB");
        ShootHandler.instance.ammos = 3;
        Fire(-100);
        // Right after release one of the three balls is out, so the counter reads x2.
        Assert.Single(Balls);
        Assert.Equal("x2", Counter.text);
        Play("wait 0.25");
        Vector2 v = Balls[0].rigidBody.velocity;
        // A 42° aim gives a direction of (sin 42°, cos 42°), scaled by a speed of 8.
        Near(new Vector2(Mathf.Sin(42 * Mathf.Deg2Rad), Mathf.Cos(42 * Mathf.Deg2Rad)) * 8, v);
        // The second ball trails the first by a tenth of a second of the same flight.
        Near(v * 0.1f, At(Balls[0]) - At(Balls[1]));
        Assert.Equal("x0", Counter.text);
        Play("wait 0.4");
        Assert.Equal(0, Counter.transform.localScale.y);
        // By now the first ball has struck the right wall, which turned its x velocity negative.
        Assert.True(Balls[0].rigidBody.velocity.x < 0 && Balls[0].rigidBody.velocity.y > 0, "off the right wall");
        Play("wait 0.5");
        Assert.True(Balls[0].rigidBody.velocity.y < 0, "off a brick");
        // Bounces keep the speed at 8, to four decimal places.
        Assert.Equal(8, Balls[0].rigidBody.velocity.magnitude, 4);
    }

    [Fact]
    public void AHideWithNoBallOutLetsTheCounterHideDuringTheNextVolley()
    {
        AvailableBallsText.instance.Hide();
        Play("wait 0.5");
        // Half a second after a Hide with no ball out, the counter's y scale is still 0.1. It
        // reaches 0 only once the next volley is under way.
        Assert.Equal(0.1f, Counter.transform.localScale.y);
        Fire();
        Play("wait 0.6");
        Assert.Single(Balls);
        Assert.Equal(0, Counter.transform.localScale.y);
    }

    [Fact]
    public void EachHitTakesALifeAndTheLastBreaksTheBrickWithItsParticle()
    {
        // The score is set before the brick is laid. One hit leaves the brick at 1, and a later
        // hit breaks it.
        GameData.currentScore = 2;
        Brick brick = Lay("...B...")[3].brickComponent;
        ShootHandler.instance.ammos = 2;
        Fire();
        Play("wait 0.8");
        Assert.Equal("1", brick.lifeText.text);
        Until(() => brick == null);
        Assert.True(At(Balls[1]).y > 2, "the second ball passed the first");
        Assert.Empty(Row0.rowObjects);
        Assert.NotNull(Find<ParticleSystem>("FoodExpo(Clone)"));
    }

    [Fact]
    public void TheFifthBrickBrokenInAVolleyPutsTheCatInFrenzy()
    {
        Lay("BBBBBBB");
        ShootHandler.instance.ammos = 6;
        Fire(-60);
        SpriteRenderer cat = Find<SpriteRenderer>("cat");
        // sequenceDestory counts bricks broken in this volley. The sprite must stay unchanged at
        // four breaks and change at five.
        Until(() => Brick.sequenceDestory == 4);
        Assert.DoesNotContain("frenzy", cat.sprite.name);
        Until(() => Brick.sequenceDestory == 5);
        Assert.Contains("frenzy", cat.sprite.name);
    }

    [Fact]
    public void TheFirstBallBackMovesThePointerTheOthersFlyToItThenTheNextRowComes()
    {
        Lay("BBBBBBB");
        float y = Row0.transform.position.y;
        ShootHandler.instance.ammos = 2;
        Fire(-50);
        Play("wait 0.25");
        Assert.False(MainBall.instance.gameObject.activeSelf);
        Ball first = Balls[0], second = Balls[1];
        // Once the first ball back is destroyed, the pointer stands where it landed and the
        // character matches it.
        Until(() => first == null);
        float x = Pointer.instance.transform.position.x;
        Assert.True(x > 0.5f, "landed right of the middle");
        Assert.Equal(x, Find<Character>("Character").transform.position.x);
        Assert.True(MainBall.instance.gameObject.activeSelf);
        Vector2 last = Vector2.zero;
        // Records the second ball's position each frame until it is gone, to show that it ended on
        // the pointer.
        while (second != null) { last = At(second); Player.Frame(); }
        Near(Pointer.instance.transform.position, last);
        Play("wait 0.6");
        // After the move down, the first row sits lower and a new row stands at its old height.
        Assert.Equal(y - 0.7643f, Row0.transform.position.y, 3);
        Assert.Equal(y, RowsManager.instance.rows[1].transform.position.y, 3);
        Assert.Equal("2", Find<UILabel>("Score").text);
    }

    [Fact]
    public void APlusBonusGivesABallThatTheCounterShowsNextTurn()
    {
        RowObject plus = Lay("...P...")[3];
        Fire();
        Play("wait 0.8");
        Assert.True(plus == null);
        // The extra ball counts at once, but the counter shows it only after the volley.
        Assert.Equal(2, ShootHandler.instance.ammos);
        Assert.NotNull(Find<TextMesh>("BallPlus1(Clone)"));
        EndVolley();
        Assert.Equal("x2", Counter.text);
    }

    [Fact]
    public void ACoinInTrailMode0CountsAndIsSavedWhenItsFlightEnds()
    {
        Lay("...C...");
        Fire();
        Play("wait 0.8");
        // In trail mode 0 the label stays at 0 while the CoinTrail flies. It counts and saves
        // coinCount once the flight ends.
        Assert.Equal("0", Find<UILabel>("Coins").text);
        Assert.NotNull(Find<BezierTween>("CoinTrail(Clone)"));
        Play("wait 0.5");
        Assert.Equal("1", Find<UILabel>("Coins").text);
        Assert.Equal(1, PlayerPrefs.GetInt("coinCount", 0));
    }

    [Fact]
    public void ACoinInTrailMode1CountsAtOnceWithAPlusOne()
    {
        GameData.Set_TrailEffect = 1;
        Lay("...C...");
        Fire();
        Play("wait 0.8");
        Assert.Equal("1", Find<UILabel>("Coins").text);
        Assert.NotNull(Find<TextMesh>("CoinPlus1(Clone)"));
        // Mode 1 counts on the label at once but has not saved coinCount by this point.
        Assert.Equal(0, PlayerPrefs.GetInt("coinCount", 0));
    }

    [Fact]
    public void AHorizontalBonusTakesALifeFromEachBrickOfItsRowAndGoesAtTheNextMoveDown()
    {
        GameData.currentScore = 2;
        RowObject[] row = Lay("BBPHBBB");
        Fire();
        Play("wait 0.75");
        // Only bricks are checked, since slot 2 holds a plus bonus.
        Assert.All(row.Where(o => o != null && o.brickComponent != null), o => Assert.Equal("1", o.brickComponent.lifeText.text));
        Assert.True(row[3].GetComponent<LaserEffect>().laserSprite.enabled);
        Until(() => Balls.Length == 0);
        // With every ball gone, only the plus and horizontal bonuses are left. The move down then
        // removes the horizontal bonus and keeps the plus bonus.
        Assert.Equal(new[] { row[2], row[3] }, Row0.rowObjects);
        EndVolley();
        Assert.True(row[3] == null && row[2] != null);
    }

    [Fact]
    public void AVerticalBonusTakesALifeFromEachBrickOfItsColumn()
    {
        // A generated row is added and given a frame, then Lay clears it and places bricks in
        // slots 3 and 4.
        Row top = RowsGenerator.instance.GenerateRow();
        RowsManager.instance.rows.Add(top);
        Player.Frame();
        RowObject[] far = Lay("...BB..", top);
        RowObject[] near = Lay("B..V...");
        Fire();
        Play("wait 0.75");
        // Only the brick in the vertical bonus's column, slot 3, breaks. The slot 4 brick above
        // and the slot 0 brick in the near row survive.
        Assert.True(far[3] == null && far[4] != null && near[0] != null);
        Assert.True(near[3].GetComponent<LaserEffect>().laserSprite.enabled);
        EndVolley();
        Assert.True(near[3] == null);
    }

    [Fact]
    public void ABounceBonusSendsTheBallANewWayAndGoesAtTheNextMoveDown()
    {
        RowObject spring = Lay("...S...")[3];
        Fire();
        Play("wait 0.8");
        // A straight shot flies at (0, 8); after the spring the velocity must differ from that.
        Assert.NotEqual(new Vector2(0, 8), Balls[0].rigidBody.velocity);
        EndVolley();
        Assert.True(spring == null);
    }

    [Fact]
    public void ATornadoTakesABallShrinksAndGoesAndTheNextRoundHasOneBallFewer()
    {
        RowObject tornado = Lay("...T...")[3];
        ShootHandler.instance.ammos = 2;
        Fire();
        Play("wait 0.8");
        Ball taken = tornado.GetComponentInChildren<Ball>();
        // The tornado holds the taken ball as a child and makes its body kinematic.
        Assert.True(taken.rigidBody.isKinematic);
        Play("wait 0.6");
        Assert.True(taken == null && tornado == null);
        Assert.Equal(1, Tornado.BallsToDecrese);
        EndVolley();
        // Two balls minus the one taken leaves x1 for the next round.
        Assert.Equal("x1", Counter.text);
    }

    [Fact]
    public void ABallHittingOnlyWallsTenTimesGetsABouncerRowAtItsHeight()
    {
        // Fire(-209) aims about 87.8° right, so the ball flies almost flat between the walls.
        Fire(-209);
        Ball ball = Balls[0];
        Until(() => RowsManager.instance.rows.Count == 2);
        RowObject bouncer = RowsManager.instance.rows[1].rowObjects.Single();
        Assert.Equal(RowObject.ObjectType.BOUNCEBONUS, bouncer.objectType);
        Assert.Equal(At(ball).y, bouncer.transform.position.y, 2);
    }

    [Fact]
    public void ABallFlyingNearlyFlatIsLiftedAfter18Hits()
    {
        // Raising maxOnlyBoundHits to 100 keeps the bouncer row from appearing first, so only the
        // lift is seen.
        StuckFixer.instance.maxOnlyBoundHits = 100;
        Fire(-209);
        Play("wait 0.1");
        Ball ball = Balls[0];
        float vy = ball.rigidBody.velocity.y;
        Until(() => ball.rigidBody.velocity.y > vy, 15);
        Assert.Equal(18, ball.boundOnlyHits);
        // The lift adds exactly 1.1 to the y velocity.
        Assert.Equal(vy + 1.1f, ball.rigidBody.velocity.y, 4);
    }

    [Fact]
    public void WhileAimingTheExtendedLineShowsWhereThePointersRayMeetsAWallOrABrick()
    {
        Lay("...B...");
        Transform line = Pointer.instance.ExtendedLine;
        // Moving to x 440 is 100 px left, which aims 42° right.
        Play("down 540 900", "move 440 700", "wait 0.3");
        Assert.True(line.gameObject.activeSelf);
        Near(new Vector2(2.7f, -3.3f + 2.7f / (float)System.Math.Tan(42 * Mathf.Deg2Rad)), line.position);
        Assert.Equal(132, line.eulerAngles.z, 0);
        Play("move 540 700", "wait 0.1");
        // Aimed straight up, the ray stops below the brick in slot 3 instead of reaching the wall.
        Near(new Vector2(0, Row0.transform.position.y - 0.357f), line.position);
        Assert.Equal(270, line.eulerAngles.z, 0);
        Play("up 540 700", "wait 0.05");
        Assert.False(line.gameObject.activeSelf);
    }

    [Fact]
    public void ABrickReachingTheGameOverBoundShakesTheCameraAndEndsTheRound()
    {
        // Placing the row low lets a move down bring its bricks to the game-over bound.
        Row0.transform.position = new Vector3(0, -2, 0);
        RowObject[] row = Lay("P....BB");
        Fire();
        Until(() => GameManager.instance.gameState == GameManager.GameState.gameover);
        Player.Frame();
        // Exactly one printed line must be the heavy haptic.
        Assert.Single(Printed().Split('\n'), l => l == "haptic: heavy impact");
        Assert.NotNull(Camera.main.GetComponent<iTween>());
        // At game over the plus bonus in slot 0 is gone, while the bricks in slots 5 and 6 remain.
        Assert.True(row[0] == null && row[6] != null);
        // The score here is under 10, so the main menu opens rather than the continue window.
        Assert.True(NGUI_Manager._instance.mainMenu.Window.activeSelf);
    }
}

public class ReturnAndAimRuleTests : VolleyTest
{
    [Fact]
    public void ABallThatHitsNothingForFiveSecondsIsRemovedAndTheNextRowComes()
    {
        Fire();
        Play("wait 0.05");
        // The stopped ball hits nothing. It must still be there 4.95 s after firing and gone by
        // 5.25 s.
        Balls[0].rigidBody.velocity = Vector2.zero;
        Play("wait 4.9");
        Assert.Single(Balls);
        Play("wait 0.3");
        Assert.Empty(Balls);
        // Removing the ball ends the volley, so a second row comes.
        Assert.Equal(2, RowsManager.instance.rows.Count);
    }

    [Fact]
    public void ABallBackWhileTheVolleyIsStillFiringFliesToThePointerWithoutMovingIt()
    {
        Lay("BBBBBBB");
        // Twenty balls keep the volley firing after the first ball can already return.
        ShootHandler.instance.ammos = 20;
        Fire(-50);
        Play("wait 0.05");
        Ball first = Balls[0];
        Until(() => first.returningToPointer);
        Assert.True(ShootHandler.instance.isShooting);
        Until(() => first == null);
        // A ball returning while isShooting is true leaves the pointer at x 0.
        Assert.Equal(0, Pointer.instance.transform.position.x);
    }

    [Fact]
    public void TheRayLooksOnlyAtLayer11()
    {
        Lay("...P...");
        Play("down 540 900", "move 540 700", "wait 0.3");
        // The plus bonus in slot 3 does not stop the ray, which goes on to (0, 4).
        Near(new Vector2(0, 4), Pointer.instance.ExtendedLine.position);
    }
}

public class BonusAndGameOverRuleTests : VolleyTest
{
    [Fact]
    public void ABounceBonusNoBallTouchedStillGoesAtTheNextMoveDown()
    {
        // Slot 0 lies off the straight shot's path, so no ball touches the spring.
        RowObject spring = Lay("S......")[0];
        Fire();
        EndVolley();
        Assert.True(spring == null);
    }

    [Fact]
    public void AVolleyGetsNoSixthBouncer()
    {
        Fire(-209);
        // With the count set to 5 after firing, Totalspring keeps rising, yet no bouncer row is
        // added.
        ShootHandler.Totalspring = 5;
        Play("wait 7");
        Assert.True(ShootHandler.Totalspring > 5);
        Assert.Single(RowsManager.instance.rows);
    }

    [Fact]
    public void AtScore10ABrickAtTheBoundOffersTheContinue()
    {
        GameData.currentScore = 10;
        Row0.transform.position = new Vector3(0, -2, 0);
        Lay("B......");
        Fire();
        Until(() => GameManager.instance.gameState == GameManager.GameState.gameover);
        // At score 10 the continue window opens instead of the main menu.
        Assert.True(NGUI_Manager._instance.continueSetup.Window.activeSelf);
        Assert.False(NGUI_Manager._instance.mainMenu.Window.activeSelf);
    }
}
