/*
 * Per-player side bar with health and energy gauges. EnergyBar keeps its own value and caps gains
 * at full, while HealthBar draws the values it is given. Both animate a change as a fast bar
 * followed one second later by a trailing bar. PlayerBar slides in on Start, tracks hp, shows
 * floating damage or heal numbers over the dragon, and passes on energy changes and turn flashing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Guirao.UltimateTextDamage;

public class EnergyBar : MonoBehaviour
{
    public Image imageFill;
    public Image imageDiff;
    public Text textValue;

    private int current;
    private int full;

    private Sequence sequence;

    /// <summary>
    /// Both images start at current/full; for example, 30 of 120 fills a quarter.
    /// </summary>
    public void Init(int current, int full)
    {
        this.current = current;
        this.full = full;

        textValue.text = current.ToString();

        float amount = ((float)current / full);
        imageFill.fillAmount = amount;
        imageDiff.fillAmount = amount;
    }

    public void Refresh(int gain)
    {
        if(gain != 0)
        {
            int diff = gain;
            // Only the upper bound is capped: with current 8, full 10 and gain 5, diff becomes 2
            // and current becomes 10. A loss is applied in full.
            if (current + diff > full)
            {
                diff = full - current;
            }
            current += diff;

            textValue.text = current.ToString();
            float amount = ((float)current / full);

            // A running animation is completed first, so both images start from its end values.
            if (sequence != null && !sequence.IsComplete())
            {
                sequence.Complete();
            }

            sequence = DOTween.Sequence();
            // On a gain, the orange diff image leads and the fill catches up after 1 s. On a loss,
            // the fill drops and the gold diff image trails. A capped diff of 0 leaves an empty
            // sequence.
            if (diff > 0)
            {
                imageDiff.color = new Color32(255, 140, 0, 255);
                sequence.Append(imageDiff.DOFillAmount(amount, 0.1f));
                sequence.AppendInterval(1);
                sequence.Append(imageFill.DOFillAmount(amount, 0.3f));
            }
            else if(diff < 0)
            {
                imageDiff.color = new Color32(255, 215, 0, 255);
                sequence.Append(imageFill.DOFillAmount(amount, 0.1f));
                sequence.AppendInterval(1);
                sequence.Append(imageDiff.DOFillAmount(amount, 0.3f));
            }
        }
    }
}

public class HealthBar : MonoBehaviour
{
    public Image imageFill;
    public Image imageDiff;
    public Text textValue;

    private Sequence sequence;

    /// <summary>
    /// Current is taken as already clamped. Diff only selects the red loss or green gain animation,
    /// and a diff of 0 skips the update.
    /// </summary>
    public void Refresh(int current, int full, int diff)
    {
        if (diff != 0)
        {
            textValue.text = current.ToString();
            float amount = ((float)current / full);

            if (sequence != null && !sequence.IsComplete())
            {
                sequence.Complete();
            }

            sequence = DOTween.Sequence();

            if (diff < 0)
            {
                imageDiff.color = Color.red;
                sequence.Append(imageFill.DOFillAmount(amount, 0.1f));
                sequence.AppendInterval(1);
                sequence.Append(imageDiff.DOFillAmount(amount, 0.3f));
            }
            else if (diff > 0)
            {
                imageDiff.color = Color.green;
                sequence.Append(imageDiff.DOFillAmount(amount, 0.1f));
                sequence.AppendInterval(1);
                sequence.Append(imageFill.DOFillAmount(amount, 0.3f));
            }
        }
    }
}


public class PlayerBar : MonoBehaviour
{
    public static readonly float ANIMATION_TIME_ENERGY = 0.8f;
    public static readonly float ANIMATION_TIME_SHOW = 0.8f;
    public static readonly float ANIMATION_TIME_HIDE = 0.5f;
    private static readonly float TIME_PER_TICK = 0.8f;

    public DialogPanel dialog;
    public HealthBar healthBar;
    public EnergyBar energyBar;
    public Image imageRune;
    public Text textHP;
    public Text textEnergy;

    public Text textPlayerName;

    public TextMesh textNumberPrefab;
    public DragonPlayer dragon;

    public Camera myCamera;

    public PlayChart playChart;
    public TurnTypePanel turnTypePanel;

    public UltimateTextDamageManager textDamageManager;
    private float posInitial;
    private int hpFull;
    private int hp;
    private Player player;

    private bool tick;
    private float timeCounter;

    /// <summary>
    /// posInitial is the off-screen start. The bar slides 402 units toward the centre, leftward
    /// when it starts right of zero, and Hide slides it back there.
    /// </summary>
    private void Start()
    {
        posInitial = transform.localPosition.x;

        int distance = 402;
        if ( posInitial > 0)
        {
            distance *= -1;
        }
        transform.DOLocalMoveX(posInitial + distance, ANIMATION_TIME_SHOW); //show bar
        dialog.gameObject.SetActive(true);
        // A loop count of -1 repeats the fade to 25% alpha and back indefinitely.
        imageRune.DOFade(0.25f, 1.5f).SetLoops(-1, LoopType.Yoyo);
    }

    public void Init(Player player)
    {
        this.player = player;
        StopTick();
        // hp starts full from player.getHP() and is then tracked locally by RefreshHPGain.
        hpFull = player.getHP();
        hp = hpFull;
        energyBar.Init(player.getCurrentEnergy(), player.getEnergyFull());
        textHP.text = hp.ToString();

        playChart.Init(player.GetOffensivePattern(), player.GetDefensivePattern(), player.getLevel());
        textPlayerName.text = player.getName();
    }

    public void RefreshEnergyGain()
    {
        RefreshEnergy(player.energyGain);
    }

    public void RefreshEnergySpent()
    {
        // Spent energy is negated so that EnergyBar treats it as a loss.
        RefreshEnergy(-player.energySpent);
    }

    public void RefreshEnergy(int diff)
    {
        energyBar.Refresh(diff);
    }

    public void RefreshHPGain(int hpGain)
    {
        if (hpGain != 0)
        {
            Color color = Color.green;

            if(hpGain < 0)
            {
                color = Color.red;
            }

            // The floating number is placed one unit above the dragon and styled by the "hp_gain"
            // or "hp_lost" key of the text manager.
            Vector3 pos = new Vector3(dragon.transform.position.x, dragon.transform.position.y + 1, dragon.transform.position.z);

            if(hpGain > 0)
            {
                textDamageManager.Add("" + hpGain, pos, "hp_gain");
            }
            else if(hpGain < 0)
            {
                textDamageManager.Add("" + hpGain, pos, "hp_lost");
            }

            // hp is clamped to 0..hpFull, but the bar still receives the raw gain as diff. With hp
            // 10, full 100 and gain -30, hp becomes 0 and "-30" is shown.
            hp += hpGain;
            if (hp > hpFull)
            {
                hp = hpFull;
            }
            else if (hp < 0)
            {
                hp = 0;
            }
            healthBar.Refresh(hp, hpFull, hpGain);
        }
    }

    public int GetHP()
    {
        return hp;
    }

    public void ShowMessage(int index)
    {
        dialog.Show(index);
    }

    public void StopTick()
    {
        tick = false;
        turnTypePanel.StopFlashing();
    }

    public void ShowThinking()
    {
        tick = true;
        turnTypePanel.StartFlashing();
    }

    public void Hide()
    {
        transform.DOLocalMoveX(posInitial, ANIMATION_TIME_HIDE);
    }
}
