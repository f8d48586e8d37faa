using UnityEngine;
using DG.Tweening;

/// <summary>
/// One dragon of the battle. The pairing classes (X_vs_Y) play it through the Perform methods, which
/// drive the asset pack's dragon_animationControl (its triggers, and dragonHeight for flying) and move
/// the dragon with DOTween. The dragon's model (the control's target, with its Animator and
/// dragonHeight) sits under this object, so runs move this object while dragonHeight lifts the model.
/// It also shows its Player's round numbers on its PlayerBar, each once: the hit's hp when it is hit,
/// the energy drained when drained, the rest when a pairing class asks (BaseAction) or at the end.
/// </summary>
public class DragonPlayer : MonoBehaviour
{
	private static readonly float ANIMATION_TIME_RUN = 0.5f;
	private static readonly float ANIMATION_TIME_RETURN = 1f;
	private static readonly float ANIMATION_TIME_LUNGE = 0.3f;
	private static readonly float DISTANCE_MELEE = 2f;   // a run stops this far in front of the opponent
	private static readonly float DISTANCE_LUNGE = 1.5f; // how far a flying attack dives forward

	public dragon_animationControl animControl;

	private Player player;
	private PlayerBar playerBar;
	private DragonPlayer opponent;
	private Vector3 posInitial;
	private bool flying;
	private bool dead;
	private int hp;           // the server's hp after the round being played
	private int energyShown;  // what the energy bar shows, as EnergyBar counts it
	private int shown;        // the round's numbers already shown, a bit each

	public void Init(Player player, PlayerBar playerBar, DragonPlayer opponent)
	{
		this.player = player;
		this.playerBar = playerBar;
		this.opponent = opponent;
		posInitial = transform.localPosition;
		hp = player.getHP();
		energyShown = player.getCurrentEnergy();
		dead = false;
		flying = false;
	}

	public Player GetPlayer()
	{
		return player;
	}

	/// <summary>
	/// A new round: the server's hp after it, and nothing of its numbers shown yet.
	/// </summary>
	public void StartRound(int hp)
	{
		this.hp = hp;
		shown = 0;
	}

	public bool IsDead()
	{
		return hp <= 0;
	}

	//----------------------------------------------------------
	// Bars
	//----------------------------------------------------------

	/// <summary>
	/// True the first time a number (its bit) is asked for this round.
	/// </summary>
	private bool First(int bit)
	{
		bool first = (shown & bit) == 0;
		shown |= bit;
		return first;
	}

	public void ShowEnergySpent()
	{
		if (First(1)) ShowEnergy(-player.energySpent);
	}

	public void ShowEnergyGain()
	{
		if (First(2)) ShowEnergy(player.energyGain);
	}

	public void ShowHPGain()
	{
		if (First(4)) playerBar.RefreshHPGain(player.hpGain);
	}

	/// <summary>
	/// The blood overlay plays when my own dragon loses hp.
	/// </summary>
	private void ShowHPLost()
	{
		if (!First(8) || player.hpLost == 0) return;
		playerBar.RefreshHPGain(-player.hpLost);
		if (player == GameManager.getInstance().GetMe())
		{
			CameraManager.getInstance().ShowBlood();
		}
	}

	private void ShowEnergyLost()
	{
		if (First(16)) ShowEnergy(-player.energyLost);
	}

	/// <summary>
	/// Shows what the round's play did not, then puts both bars on the server's numbers (a gain the
	/// bar capped, for example), and keeps the new energy on the Player.
	/// </summary>
	public void ShowRest()
	{
		ShowEnergySpent();
		ShowHPGain();
		ShowHPLost();
		ShowEnergyGain();
		ShowEnergyLost();
		if (hp != playerBar.GetHP()) playerBar.RefreshHPGain(hp - playerBar.GetHP());
		if (player.energy != energyShown) ShowEnergy(player.energy - energyShown);
		player.setCurrentEnergy(player.energy);
		if (IsDead()) Die();
	}

	private void ShowEnergy(int diff)
	{
		if (diff == 0) return;
		playerBar.RefreshEnergy(diff);
		energyShown = Mathf.Min(energyShown + diff, player.getEnergyFull());
	}

	//----------------------------------------------------------
	// Moves
	//----------------------------------------------------------

	public void ReturnToPosition()
	{
		if (flying)
		{
			PerformLandToPosition();
			return;
		}
		animControl.WalkBackward();
		transform.DOLocalMove(posInitial, ANIMATION_TIME_RETURN).OnComplete(PerformIdle);
	}

	/// <summary>
	/// Runs up to the opponent, stopping in front of it.
	/// </summary>
	public void PerformRun()
	{
		animControl.Run();
		Vector3 target = opponent.transform.position - transform.forward * DISTANCE_MELEE;
		transform.DOMove(target, ANIMATION_TIME_RUN);
	}

	public void PerformAttack(SkillType skill)
	{
		if (skill == SkillType.CRITICAL_ATTACK || skill == SkillType.CRIPPLE_ATTACK || skill == SkillType.VAMPIRE_ATTACK)
		{
			animControl.Attack2();
		}
		else
		{
			animControl.Attack1();
		}
	}

	/// <summary>
	/// The hit shows this round's hp loss; a hit that leaves no hp plays the death instead.
	/// </summary>
	public void PerformGotHit(SkillType skill)
	{
		ShowHPLost();
		if (IsDead())
		{
			Die();
		}
		else
		{
			bool hard = skill == SkillType.POWER_FIRE || skill == SkillType.TAIL_STRIKE || skill == SkillType.TAIL_WHIP;
			GotHit(hard);
		}
	}

	public void PerformFire()
	{
		animControl.HeadFire1();
	}

	public void PerformPowerFire()
	{
		animControl.BreathFire();
	}

	public void PerformBreathFire()
	{
		animControl.FlyBreathFire();
	}

	/// <summary>
	/// Takes off and hovers at the given height until it lands.
	/// </summary>
	public void PerformFlyIdle(float height)
	{
		flying = true;
		animControl.target.GetComponent<dragonHeight>().flyHeight = height;
		animControl.SwitchToFlying();
	}

	public void PerformFlyAttack()
	{
		animControl.FlyAttack();
		Lunge();
	}

	public void PerformFlyStrike()
	{
		animControl.FlyDive();
		Lunge();
	}

	public void PerformLandToPosition()
	{
		flying = false;
		animControl.SwitchToGround();
		transform.DOLocalMove(posInitial, ANIMATION_TIME_RETURN);
	}

	public void PerformIdle()
	{
		if (dead) return;
		if (flying)
		{
			animControl.FlyIdle();
		}
		else
		{
			animControl.Idle();
		}
	}

	public void PerformCounter()
	{
		animControl.Attack2();
	}

	/// <summary>
	/// Swings the tail toward the opponent's side.
	/// </summary>
	public void PerformTailStrike()
	{
		if (transform.forward.z > 0)
		{
			animControl.TailWhipRight();
		}
		else
		{
			animControl.TailWhipLeft();
		}
	}

	public void PerformCastSpell()
	{
		animControl.HeadFire2();
	}

	/// <summary>
	/// Charging looks back to gather energy; the other power-ups roar.
	/// </summary>
	public void PerformPowerUp(SkillType skill)
	{
		if (skill == SkillType.CHARGE)
		{
			animControl.LookBackLeft();
		}
		else
		{
			animControl.IdleBreak();
		}
	}

	public void PerformGotEnergyDrain()
	{
		ShowEnergyLost();
		GotHit(false);
	}

	/// <summary>
	/// onGround is false when the spell reaches the dragon in the air; on the ground it shakes it.
	/// </summary>
	public void PerformGotGroundBreak(bool onGround)
	{
		GotHit(onGround);
		if (onGround)
		{
			transform.DOShakePosition(0.5f, 0.3f);
		}
	}

	public void PerformGotWeaken()
	{
		GotHit(false);
	}

	public void PerformGotParalyzed()
	{
		GotHit(true);
	}

	public void PerformGotPoisonHit()
	{
		GotHit(false);
	}

	private void GotHit(bool hard)
	{
		if (dead) return;
		if (flying)
		{
			animControl.FlyGotHit();
		}
		else if (hard)
		{
			animControl.GotHit2();
		}
		else
		{
			animControl.GotHit1();
		}
	}

	private void Die()
	{
		if (dead) return;
		dead = true;
		if (flying)
		{
			animControl.FlyDie();
		}
		else
		{
			animControl.Die();
		}
	}

	private void Lunge()
	{
		transform.DOMove(transform.position + transform.forward * DISTANCE_LUNGE, ANIMATION_TIME_LUNGE);
	}
}
