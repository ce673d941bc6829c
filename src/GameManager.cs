/*
 * Holds the single game controller, reached through the static instance, and moves the game
 * between the GameState values. StartGame counts sessions, resets every subsystem through
 * ResetGame and zeroes the static counters, then enters game. GameOver either offers a continue or
 * ends the run through GameLogic, and ignores repeat calls once the state is gameover. The static
 * SessionCount and isContinueGameOver outlive a single run, while oneMoreChanceUsed is cleared for
 * each run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class GameManager : MonoBehaviour
{
    public static GameManager instance = null;

    public int hideHelpLineAfterXScore;
    public GameManager.GameState gameState;

    public bool oneMoreChanceUsed;
    public static int SessionCount;
    public static bool isContinueGameOver;
    public Transform catTransform, ballCounterTransform;

    private void Awake()
    {
        // Caps rendering at 60 frames per second, and publishes this component as the shared
        // instance that every other script in the game reads.
        Application.targetFrameRate = 60;
        instance = this;
    }

    // Use this for initialization
    private void Start()
    {
        NGUI_Manager._instance._3d.AvailText.SetActive(false);
        NGUI_Manager._instance._3d.MainBall.SetActive(false);
        NGUI_Manager._instance._3d.Pointer.SetActive(false);
    }

    public void BannerLoading_Repostion()
    {
        catTransform.localPosition = new Vector3(0, -0.35f, 0);
        // Reparenting to the cat's parent makes the localPosition set on the next line relative to
        // that same parent.
        ballCounterTransform.parent = catTransform.parent;
        ballCounterTransform.localPosition = new Vector3(0, 0.41f, 0);
    }

    private IEnumerator Continue_Sequence()
    {
        // Removes up to five rows from the front of RowsManager.rows, one per frame.
        // DestroyThisRow also takes the row out of the list, while a null entry is removed
        // directly. Once the list is empty, the remaining iterations pass without waiting.
        for (int i = 0; i < 5; i++)
        {
            if (RowsManager.instance.rows.Count != 0)
            {
                if (RowsManager.instance.rows[0] != null)
                {
                    RowsManager.instance.rows[0].DestroyThisRow();
                }
                else
                {
                    RowsManager.instance.rows.RemoveAt(0);
                }

                yield return new WaitForEndOfFrame();
            }
        }

        this.gameState = GameManager.GameState.game;
    }

    // ReSharper disable once ArrangeStaticMemberQualifier
    public void ContinueGame()
    {
        RowsManager.instance.Continue_SuccessFull();
    }

    public void GameOver(bool isFromContinue, bool isHomeButton)
    {
        // A continue is offered only when one is available, none was used this run, the score is
        // at least 10 and the call is not from the home button. This check runs before the
        // gameover guard below, and it returns without calling GameLogic.GameOver.
        if (ContinueManager._instance.isContinueAvailable() && !ContinueManager.isContinueDone &&
            GameData.currentScore >= 10 && !isHomeButton)
        {
            SoundsManager.instance.PlayGameOverAudio();
            ContinueManager._instance.ShowContinue();
            DragHandler.instance.Reset();
            Arrow.instance.Reset();
            this.gameState = GameManager.GameState.gameover;
            return;
        }

        if (isFromContinue)
        {
            isContinueGameOver = true;
        }

        // Repeated calls while already in gameover, such as from several bricks reaching the
        // bound, stop here unless they come from the continue flow.
        if (this.gameState == GameManager.GameState.gameover && !isFromContinue)
        {
            return;
        }

        Debug.Log("Gameover gamemanager");

        ThemeManager._instance.PlaySad();
        DragHandler.instance.Reset();
        Arrow.instance.Reset();
        this.gameState = GameManager.GameState.gameover;

        SoundsManager.instance.PlayGameOverAudio();

        GameLogic._instance.GameOver();
    }

    public void StartGame()
    {
        // The banner is requested only on the first StartGame, while the static session counter is
        // still zero.
        if (SessionCount == 0)
        {
            Custom_Heyzap.instance.ShowHeyZapBanner();
        }

        SessionCount++;

        this.ResetGame();
        Brick.CurrentBrickCount = 0;

        // ReSharper disable once ArrangeStaticMemberQualifier
        Tornado.currentCount = 0;
        PlusBonus.currentPlusCount = 0;
        ContinueManager.isContinueDone = false;

        ThemeManager._instance.PlayIdle();
        Custom_Heyzap.instance.fetchHeyZapRewardedVideo();

        // The hold gesture tutorial is shown while GameCount is 5 or less, and the count is raised
        // and saved each time it is shown.
        if (Tutorial_Manager.GameCount <= 5)
        {
            Tutorial_Manager._instance.Show_Hold_Gesture();
            Tutorial_Manager.GameCount++;
            Tutorial_Manager.Write_Achievement_Data();
        }

        DragHandler.instance.Reset();
        this.gameState = GameManager.GameState.game;

    }

    private void ResetGame()
    {
        isContinueGameOver = false;

        GameLogic._instance.ResetData();
        this.oneMoreChanceUsed = false;

        Character.instance.ResetPosition();
        RowsManager.instance.Reset();
        ShootHandler.instance.Reset();
        BallsContainer.instance.Reset();
        GraphicEffectsContainer.instance.Reset();
        MainBall.instance.Reset();
    }

    public enum GameState
    {
        menu,
        game,
        gameover,
        shop,
    }
}
