/*
 * Full-screen history of played moves, laid out as a grid of MoveSet entries built from the
 * GameManager history string and closed by a multi-tap.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoveHistory : FullScreenPanel
{
    public MoveSet movePrefab;

    private List<MoveSet> moveSets = new List<MoveSet>();

    private void Start()
    {
        // The handler is subscribed on each show and removes itself on the first multi-tap, so
        // that tap closes the panel and the next show subscribes again.
        OnShow += delegate
        {
            IT_Gesture.onMultiTapE += OnMultiTap;
        };
    }

    private void OnMultiTap(Tap tap)
    {
        IT_Gesture.onMultiTapE -= OnMultiTap;
        Hide();
    }

    public void UpdateMove(SkillType skill1, SkillType skill2)
    {
        GameManager.getInstance().AddMoveToHistory(skill1, skill2);

        string moveHistory = GameManager.getInstance().GetMoveHistory();
        if (!moveHistory.Equals(string.Empty))
        {
            // Moves are separated by ';' and the skills within a move by ','. The loop starts at
            // moveSets.Count, so only moves not yet drawn get new entries.
            string[] moves = moveHistory.Split(';');
            for(int i = moveSets.Count; i < moves.Length; i++)
            {
                string[] skills = moves[i].Split(',');

                MoveSet moveSet = Instantiate<MoveSet>(movePrefab, movePrefab.transform.position, Quaternion.identity, container.transform);

                int rows = 5;
                int columns = 5;

                // Entries form a 5-column grid centred on the panel: column i%5, row i/5, each
                // shifted by 2. For i = 7 the entry sits at (0, +cellHeight), one row above centre.
                int cellWidth = (int)(transform.GetComponent<RectTransform>().rect.width / columns);
                int cellHeight = (int)(transform.GetComponent<RectTransform>().rect.height / rows);
                moveSet.transform.localPosition = new Vector3((i % columns - 2) * cellWidth, (i / rows - 2) * -cellHeight, 0);

                moveSet.Init(i + 1, Util.ParseEnum<SkillType>(skills[0]), Util.ParseEnum<SkillType>(skills[1]));
                moveSet.gameObject.SetActive(true);

                moveSets.Add(moveSet);
            }
        }
    }

    /// <summary>
    /// This hides FullScreenPanel.Show rather than overriding it, so the click sound plays only
    /// when the call goes through a MoveHistory reference.
    /// </summary>
    public new void Show()
    {
        SoundManager.getInstance().PlayClick();
        base.Show();
    }
}
