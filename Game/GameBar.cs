/*
 * Top bar for a match: a per-turn countdown, the round number, and the offense and defense skill
 * panels for both players. Init binds the two players to the panels. Reset begins each turn by
 * refreshing the panels, re-arming the timer and starting it one second later. Update then counts
 * whole seconds down, with a red marker and a pulsing stomp in the last five, and StopTick halts
 * and clears the timer.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameBar : MonoBehaviour
{
    private static readonly float TIME_PER_TICK = 1f;
    private static readonly float ANIMATION_TIME_TURN_IMAGE = 1.5f;

    public Text textTimer;
    public Text textRound;
    public Image imageTimerRed;

    public SkillBoxPanel offensePanelLeft;
    public SkillBoxPanel defensePanelLeft;

    public SkillBoxPanel offensePanelRight;
    public SkillBoxPanel defensePanelRight;

    public TurnTypePanel turnTypePanelLeft;
    public TurnTypePanel turnTypePanelRight;

    private Player playerLeft;
    private Player playerRight;

    private float timeCounter;
    private float timeRemain;
    private bool tick;

    private Sequence sequenceTextTimer;
    private void Start()
    {
        // Built once and kept paused so that every late tick can Restart the same pulse: scale to
        // 2x over 0.3 s, then back over 0.2 s.
        sequenceTextTimer = DOTween.Sequence().SetAutoKill(false);
        sequenceTextTimer.Append(textTimer.transform.DOScale(Vector3.one * 2f, 0.3f));
        sequenceTextTimer.Append(textTimer.transform.DOScale(Vector3.one, 0.2f));
        sequenceTextTimer.Pause();
    }

    /// <summary>
    /// The sequence is never killed on its own (SetAutoKill(false)), so it is killed with the bar.
    /// </summary>
    void OnDestroy()
    {
        sequenceTextTimer.Kill();
    }

    public void Init(Player playerLeft, Player playerRight)
    {
        this.playerLeft = playerLeft;
        this.playerRight = playerRight;

        offensePanelLeft.Init(playerLeft, SkillBarType.OFFENSE);
        defensePanelLeft.Init(playerLeft, SkillBarType.DEFENSE);

        offensePanelRight.Init(playerRight, SkillBarType.OFFENSE);
        defensePanelRight.Init(playerRight, SkillBarType.DEFENSE);

        Refresh();
    }

    void Update()
    {
        if (tick && timeRemain > 0)
        {
            timeCounter += Time.deltaTime;
            if (timeCounter >= TIME_PER_TICK)
            {
                // Subtracting rather than zeroing keeps the leftover fraction, so uneven frame
                // times do not stretch the countdown.
                timeCounter -= TIME_PER_TICK;
                timeRemain -= TIME_PER_TICK;

                textTimer.text = timeRemain.ToString();

                // With whole-second values starting at 10, the text reads 9, 8 and so on. The
                // marker appears at 5, stomps play from 4 down to 0, and then Update stops
                // ticking.
                if(timeRemain == 5)
                {
                    imageTimerRed.gameObject.SetActive(true);
                }
                else if(timeRemain < 5)
                {
                    SoundManager.getInstance().PlayStomp();
                    sequenceTextTimer.Restart();
                }
            }
        }
    }

    public void ShowActiveSkills(SkillType skill1, SkillType skill2)
    {
        offensePanelLeft.ShowActiveSkills(skill1);
        defensePanelLeft.ShowActiveSkills(skill1);

        offensePanelRight.ShowActiveSkills(skill2);
        defensePanelRight.ShowActiveSkills(skill2);
    }

    public void Reset(bool all = true)
    {
        offensePanelLeft.Refresh();
        defensePanelLeft.Refresh();
        offensePanelRight.Refresh();
        defensePanelRight.Refresh();

        // The panels are refreshed at once, and their show/hide state follows 0.5 s later. That
        // call is made by method name, so renaming the private Refresh breaks it.
        Invoke("Refresh", 0.5f);

        if (all)
        {
            timeRemain = GameManager.getInstance().GetTimePerTurn();
            timeCounter = 0;
            textTimer.text = GameManager.getInstance().GetTimePerTurn().ToString();

            textRound.text = Util.GetGreenText("#" + GameManager.getInstance().GetTurn());

            // StopTick cancels this delayed start, so stopping within that second keeps the timer
            // from restarting.
            Invoke("StartTick", 1);
        }
    }

    public void StartTick()
    {
        tick = true;
    }

    public void StopTick()
    {
        CancelInvoke("StartTick");
        tick = false;
        textTimer.text = string.Empty;
        imageTimerRed.gameObject.SetActive(false);
    }

    public void Hide()
    {
        transform.DOLocalMoveY(transform.localPosition.y + 200, 0.5f);
    }

    /// <summary>
    /// Needs Init first. Each side shows its offense panel when its player is the offense player
    /// and its defense panel otherwise, and each turn-type panel is told whether its side attacks.
    /// </summary>
    private void Refresh()
    {
        offensePanelLeft.Show(playerLeft == GameManager.getInstance().GetOffensePlayer());
        defensePanelLeft.Show(playerLeft != GameManager.getInstance().GetOffensePlayer());

        offensePanelRight.Show(playerRight == GameManager.getInstance().GetOffensePlayer());
        defensePanelRight.Show(playerRight != GameManager.getInstance().GetOffensePlayer());

        turnTypePanelLeft.Refresh(GameManager.getInstance().GetOffensePlayer() == playerLeft);
        turnTypePanelRight.Refresh(GameManager.getInstance().GetOffensePlayer() == playerRight);
    }
}
