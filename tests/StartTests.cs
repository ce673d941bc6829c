/*
 * Scripted-input tests for starting a round, aiming, the haptic, sound and music settings, the cat
 * theme and the continue offer after a game over. Each test drives the game through Play commands
 * (seed, click, wait, down, move, up) and then checks the Screen text, PlayerPrefs, the
 * singletons' state or what Printed returns. Rolls and StartRoundWithRows set up shared static
 * counters and rows, so the later tests depend on those helpers resetting that state before each
 * use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void PlayStartsARoundWithTheTutorialAndTheBannerOnce()
    {
        // Seed 3 fixes the random draws, so the first row is known to hold a brick with one life.
        Play("seed 3", "click Play", "wait 1");
        Assert.Contains("Score: 1", Screen);
        Assert.False(NGUI_Manager._instance.mainMenu.Window.activeSelf);
        Assert.Contains(RowsManager.instance.rows[0].rowObjects, o => o.objectType == RowObject.ObjectType.BRICK && o.brickComponent.life == 1);
        Assert.Contains("Hand: hold and drag down to aim", Screen);
        Transform cat = GameManager.instance.catTransform;
        Assert.Equal(new Vector3(0, -0.35f, 0), cat.localPosition);
        Assert.Equal(cat.parent, GameManager.instance.ballCounterTransform.parent);

        // The first press on the board is what clears the tutorial hand and counts the round in
        // GameCount.
        Play("down 540 900");
        Assert.DoesNotContain("Hand:", Screen);
        Assert.Equal(1, PlayerPrefs.GetInt("GameCount"));

        // The cat is moved away and a second round is started. It is expected to stay at zero, so
        // the cat is placed beside the ball counter only on the first start.
        cat.localPosition = Vector3.zero;
        GameManager.instance.GameOver(false, false);
        Play("click Play", "wait 1");
        Assert.Equal(Vector3.zero, cat.localPosition);
    }

    [Fact]
    public void NoTutorialAfterFiveRounds()
    {
        PlayerPrefs.SetInt("GameCount", 6);
        // Restart reloads with the saved GameCount of 6. That count is expected to stay 6, so
        // neither the tutorial nor the counter's increment runs at this count.
        Restart();
        Play("click Play", "wait 1");
        Assert.False(Tutorial_Manager._instance.TutorialWindow.activeSelf);
        Assert.Equal(6, PlayerPrefs.GetInt("GameCount"));
    }

    [Fact]
    public void DraggingDownAimsAndTurnsThePointer()
    {
        // The drag goes 100 pixels below the press point. Only a downward drag shows the arrow and
        // sets the help line's 0.85 scale.
        Play("click Play", "wait 1", "down 540 900", "move 540 800", "wait 0.2");
        Assert.True(Arrow.instance.isShowing);
        Assert.Equal(new Vector3(0.85f, 0.85f, 0), HelpLine.instance.transform.localScale);
        Play("move 530 800");
        // With 10 pixels sideways at the same depth, the pointer tips a few degrees, read as 355.8
        // on Unity's 0–360 scale.
        Assert.Equal(355.8f, Pointer.instance.transform.eulerAngles.z, 2);

        // Thirty 10-pixel steps end at x 230, and the sixty steps after them end at x 830. The two
        // end angles, 271.8 and 88.2, mirror each other about zero.
        for (int i = 0; i < 30; i++) Play("move " + (530 - 10 * (i + 1)) + " 800");
        Assert.Equal(271.8f, Pointer.instance.transform.eulerAngles.z, 2);
        for (int i = 0; i < 60; i++) Play("move " + (230 + 10 * (i + 1)) + " 800");
        Assert.Equal(88.2f, Pointer.instance.transform.eulerAngles.z, 2);
    }

    [Fact]
    public void ReleasingAfterAnUpwardDragFiresNothing()
    {
        // The finger moves up before release, so no ball is spawned and shooting never starts.
        Play("click Play", "wait 1", "down 540 900", "move 540 1000", "up 540 1000", "wait 0.5");
        Assert.False(Arrow.instance.isShowing);
        Assert.Equal(0, BallsContainer.instance.childCount());
        Assert.False(ShootHandler.instance.isShooting);
    }

    [Fact]
    public void HapticButtonTogglesAndSavesHaptics()
    {
        Play("click HapticBtn");
        Assert.Contains("HapticOff: haptics off", Screen);
        Assert.Equal(0, PlayerPrefs.GetInt("HapticStatus"));
        // The result is ignored so that the next check sees only what the three trigger calls
        // print.
        Printed();
        CustomHaptic.instance.Trigger_Light();
        CustomHaptic.instance.Trigger_Medium();
        CustomHaptic.instance.Trigger_Heavy();
        Assert.DoesNotContain("haptic:", Printed());

        // Restart reloads from PlayerPrefs, so the saved 0 must come back as the static
        // HapticStatus.
        Restart();
        Assert.Equal(0, CustomHaptic.HapticStatus);
        Play("click HapticBtn");
        Assert.DoesNotContain("HapticOff", Screen);
        CustomHaptic.instance.Trigger_Heavy();
        Assert.Contains("haptic: heavy impact", Printed());
    }

    [Fact]
    public void SoundAndMusicSettings()
    {
        AudioManager audio = AudioManager._instance;
        GameData.isSound = false;
        // Earlier output is taken here because the check below expects exactly an empty string.
        Printed();
        SoundsManager.instance.PlayBrickHitAudio();
        audio.SoundChange();
        audio.Play_PlayBtn();
        // With sound off, SoundChange silences the UI source, and no sound call prints anything.
        Assert.Equal(0f, audio.ngui_AudioSource.volume);
        Assert.Equal("", Printed());
        GameData.isSound = true;
        audio.SoundChange();
        audio.Play_Bonus();
        // Once SoundChange runs with sound on, exactly one line is printed for the bonus at volume
        // 0.4.
        Assert.Equal("sound: bonus at 0.4" + Environment.NewLine, Printed());

        audio.MuteAllClip();
        Assert.Equal(0f, audio.Background_AudioSource.volume);
        audio.UnMuteAllClip();
        Assert.Equal(0.5f, audio.Background_AudioSource.volume);
        GameData.isMusic = false;
        audio.MusicChange();
        // With music off, unmuting must not raise the background volume. Only MusicChange with
        // music on brings it back to 0.5.
        audio.UnMuteAllClip();
        Assert.Equal(0f, audio.Background_AudioSource.volume);
        GameData.isMusic = true;
        audio.MusicChange();
        Assert.Equal(0.5f, audio.Background_AudioSource.volume);

        // With none in the scene, the accessor makes a bare one.
        UnityEngine.Object.Destroy(audio.gameObject);
        // Unity's Destroy takes effect at the end of the frame, so a frame must pass before the
        // accessor sees no manager.
        Player.Frame();
        Assert.NotSame(audio, AudioManager._instance);
    }

    /// <summary>
    /// Returns the name of the sprite the cat renderer shows, which reveals the current animation
    /// frame.
    /// </summary>
    static string CatFrame()
    {
        return ThemeManager._instance.catSpriteRenderer.sprite.name;
    }

    [Fact]
    public void TheChosenCatIsAppliedAndAnimated()
    {
        // The saved selection of 2 picks the Canada theme and the third sidebar, with cat 2.
        PlayerPrefs.SetInt("ScurrentSelected", 2);
        Restart();
        Assert.Equal("canada_background", ThemeManager._instance.BGImgae.sprite.name);
        Assert.True(NGUI_Manager._instance.mainMenu.Sidebars[2].activeSelf);
        Assert.False(NGUI_Manager._instance.mainMenu.Sidebars[0].activeSelf);
        Assert.Equal("canada_cat2_blink", CatFrame());
        // Blink shows at first, idle1 is shown at 1.3 seconds, and idle0 follows 0.4 seconds
        // later.
        Play("wait 1.3");
        Assert.Equal("canada_cat2_idle1", CatFrame());
        Play("wait 0.4");
        Assert.Equal("canada_cat2_idle0", CatFrame());

        // PlayerPrefs survive Restart, so the same Canada cat 2 is loaded again.
        Restart();
        Play("wait 0.85");
        ThemeManager._instance.PlayFrenzy();
        // The frenzy frame is checked 2.9 seconds after the call, and 0.2 seconds later the cat
        // has returned to an idle frame.
        Play("wait 2.9");
        Assert.Equal("canada_cat2_frenzy", CatFrame());
        Play("wait 0.2");
        Assert.StartsWith("canada_cat2_idle", CatFrame());

        ThemeManager._instance.ChangeCat(1, 0);
        Assert.Equal("england_cat0_idle1", CatFrame());
        // Blink is called after Sad, yet the sad frame still shows six seconds later, so a blink
        // does not replace it.
        ThemeManager._instance.PlaySad();
        ThemeManager._instance.PlayBlink();
        Play("wait 6");
        Assert.Equal("england_cat0_sad", CatFrame());

        Play("seed 5");
        ThemeManager._instance.RandomizeTheme();
        // The theme is the background name before its first underscore, and the cat sprite must
        // start with that same prefix.
        string theme = ThemeManager._instance.BGImgae.sprite.name.Split('_')[0];
        Assert.StartsWith(theme + "_cat", CatFrame());
        Assert.EndsWith("_idle1", CatFrame());
    }

    /// <summary>What GetObjectTypeToSpawn gives over many slots, each from the same counters.</summary>
    static HashSet<RowsGenerator.RowObjectType> Rolls(int score, int loop, int bricksInRow, int bricksOnBoard = 0, int tornados = 0, int coins = 0)
    {
        // The counters are reset before each of the 400 draws, so every draw sees the same state.
        // Only the random choice differs, and the set gathers each type seen.
        var seen = new HashSet<RowsGenerator.RowObjectType>();
        for (int i = 0; i < 400; i++)
        {
            GameData.currentScore = score;
            ShootHandler.instance.ammos = score;
            PlusBonus.currentPlusCount = 0;
            RowsGenerator.ballSequenceCount = 0;
            RowsGenerator.loopCount = loop;
            RowsGenerator.brickCount = bricksInRow;
            Brick.CurrentBrickCount = bricksOnBoard;
            Tornado.currentCount = tornados;
            Coin.currentCoinCount = coins;
            seen.Add(RowsGenerator.instance.GetObjectTypeToSpawn());
        }
        return seen;
    }

    [Fact]
    public void RowRulesLimitWhatASlotHolds()
    {
        var generator = RowsGenerator.instance;
        GameData.currentScore = 5;
        ShootHandler.instance.ammos = 1;
        // At score 5 with 1 ammo, three slots in a row give a plus bonus, and each one raises
        // currentPlusCount.
        for (int i = 0; i < 3; i++) Assert.Equal(RowsGenerator.RowObjectType.plusBonus, generator.GetObjectTypeToSpawn());
        Assert.Equal(3, PlusBonus.currentPlusCount);

        // At loop 5 with one brick in the row, every draw is a brick.
        Assert.Equal(new[] { RowsGenerator.RowObjectType.brick }, Rolls(5, 5, 1));
        // These pairs find the limits: bricks stop at 5 in a row, or at 2 with 28 on the board. At
        // score 41, 2 with 28 still allows a brick, but 33 on the board does not.
        Assert.Contains(RowsGenerator.RowObjectType.brick, Rolls(5, 0, 4));
        Assert.DoesNotContain(RowsGenerator.RowObjectType.brick, Rolls(5, 0, 5));
        Assert.Contains(RowsGenerator.RowObjectType.brick, Rolls(5, 0, 1, 28));
        Assert.DoesNotContain(RowsGenerator.RowObjectType.brick, Rolls(5, 0, 2, 28));
        Assert.Contains(RowsGenerator.RowObjectType.brick, Rolls(41, 0, 2, 28));
        Assert.DoesNotContain(RowsGenerator.RowObjectType.brick, Rolls(41, 0, 2, 33));

        // A tornado first appears at score 10 and never while one exists. Coins are allowed with 2
        // on the board but not with 3.
        Assert.DoesNotContain(RowsGenerator.RowObjectType.tornadoobj, Rolls(9, 0, 2));
        Assert.Contains(RowsGenerator.RowObjectType.tornadoobj, Rolls(10, 0, 2));
        Assert.DoesNotContain(RowsGenerator.RowObjectType.tornadoobj, Rolls(10, 0, 2, 0, 1));
        Assert.Contains(RowsGenerator.RowObjectType.coinBonus, Rolls(5, 0, 2, 0, 0, 2));
        Assert.DoesNotContain(RowsGenerator.RowObjectType.coinBonus, Rolls(5, 0, 2, 0, 0, 3));
    }

    void StartRoundWithRows(int rows)
    {
        // The start screen gives one row. The loop adds rows minus one more, so the total equals
        // rows. A score of 10 is the lowest that offers a continue.
        Play("seed 7", "click Play", "wait 1");
        for (int i = 1; i < rows; i++) RowsManager.instance.rows.Add(RowsGenerator.instance.GenerateRow());
        GameData.currentScore = 10;
        Play("wait 0.1");
    }

    [Fact]
    public void CloseOnTheContinueOfferEndsTheRound()
    {
        StartRoundWithRows(1);
        GameManager.instance.GameOver(false, false);
        // Game over at score 10 offers a continue before ending the round.
        Assert.Contains("buttons: ContinueBtn CloseBtn", Screen);
        Play("click CloseBtn");
        Assert.Equal(GameManager.GameState.gameover, GameManager.instance.gameState);
        Assert.EndsWith("_sad", CatFrame());
        Assert.True(NGUI_Manager._instance.mainMenu.Window.activeSelf);
        // A fresh round starts again at score 1 in the game state.
        Play("click Play", "wait 1");
        Assert.Contains("Score: 1", Screen);
        Assert.Equal(GameManager.GameState.game, GameManager.instance.gameState);
    }

    [Fact]
    public void TheContinueOfferClosesItselfAfterFourSeconds()
    {
        StartRoundWithRows(1);
        GameManager.instance.GameOver(false, false);
        // The offer is still open at 3.9 seconds and closed at 4.1, which puts its timeout at four
        // seconds.
        Play("wait 3.9");
        Assert.True(NGUI_Manager._instance.continueSetup.Window.activeSelf);
        Play("wait 0.2");
        Assert.False(NGUI_Manager._instance.continueSetup.Window.activeSelf);
        Assert.True(NGUI_Manager._instance.mainMenu.Window.activeSelf);
    }

    [Fact]
    public void ContinueRemovesTheFiveLowestRowsOnce()
    {
        StartRoundWithRows(8);
        Row newest = RowsManager.instance.rows[7];
        GameManager.instance.GameOver(false, false);
        Play("click ContinueBtn", "wait 0.1");
        Assert.False(NGUI_Manager._instance.continueSetup.Window.activeSelf);
        // Eight rows minus five gives 3. The newest row ends at index 2, so the oldest five at the
        // front of the list are removed and the order is kept.
        Assert.Equal(3, RowsManager.instance.rows.Count);
        Assert.Equal(newest, RowsManager.instance.rows[2]);
        Assert.Equal(GameManager.GameState.game, GameManager.instance.gameState);

        // A second game over in the same round skips the offer and goes straight to the menu.
        GameManager.instance.GameOver(false, false);
        Assert.False(NGUI_Manager._instance.continueSetup.Window.activeSelf);
        Assert.True(NGUI_Manager._instance.mainMenu.Window.activeSelf);
    }

    [Fact]
    public void AVideoThatFailsAfterContinueEndsTheRound()
    {
        StartRoundWithRows(1);
        GameManager.instance.GameOver(false, false);
        // With no rewarded video ready, pressing Continue ends the round instead of reviving it.
        Custom_Heyzap.instance.isRewardedVideoReady = false;
        Play("click ContinueBtn");
        Assert.False(NGUI_Manager._instance.continueSetup.Window.activeSelf);
        Assert.Equal(GameManager.GameState.gameover, GameManager.instance.gameState);
        Assert.True(NGUI_Manager._instance.mainMenu.Window.activeSelf);
    }

    [Fact]
    public void BelowScoreTenTheRoundEndsAtOnce()
    {
        StartRoundWithRows(1);
        // Score 9 is below the threshold of 10, so GameOver ends the round without an offer.
        GameData.currentScore = 9;
        GameManager.instance.GameOver(false, false);
        Assert.False(NGUI_Manager._instance.continueSetup.Window.activeSelf);
        Assert.Equal(GameManager.GameState.gameover, GameManager.instance.gameState);
    }
}
