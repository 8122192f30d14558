/*
 * Tests the zombie state machine, read through StateOf and Brain: starting state, chase and
 * attack, damage and stun, grab, timed hand-overs, death with a medkit drop and rising again. It
 * also covers the simpler Zombie1CharacterController. Most facts load floor 1 and spawn a zombie
 * at a set distance from Jack. They force tuning fields on its StateMachineZombie to 0 or 100 so
 * chance-based branches become certain, and may jump to a state with Enter. Then they step with
 * Run before checking state names, clips and hp.
 */
using UnityEngine;
using Xunit;

public class ZombieTests : GameTest
{
    [Fact]
    public void ZombieBehaviour_StartsInItsStateThenChasesAndAttacksInBurstsThePlayerItSees()
    {
        PlayFloor(1);
        Assert.Equal("zombieIdleState", StateOf(GameObject.Find("Zombie3")));
        GameObject z = Zombie(1.0f);
        // A grab chance of 0 rules out grabbing, so the chase ends in attack.
        Brain(z).chancetoGrab = 0;
        Enter(z, "zombieIdleState");
        Run(3);
        Assert.Equal("zombieChaseState", StateOf(z));
        Run(40);
        Assert.Equal("zombieAttackState", StateOf(z));
        Assert.True(Brain(z).amIAttacking());
        // Hero hp is still 270 thirty steps into the attack and drops only later, so the attack
        // lands in bursts.
        Run(30);
        Assert.Equal(270, Hero.getHP());
        Run(70);
        Assert.True(Hero.getHP() < 270);
    }

    [Fact]
    public void ZombieStates_AHitGivesLowDamageThenChaseOrStunWhenWeakAndStunRecovers()
    {
        PlayFloor(1);
        GameObject z = Zombie(5);
        Character c = z.GetComponent<Character>();
        // Zeroing this chance stops the zombie from returning to idle, so after low damage it
        // chases.
        Brain(z).chancedeVoltaraIdleAposPerderJackDeVista = 0;
        Enter(z, "zombieHoldState");
        c.Hit(new ComboData { damage = Damage.Normal, damagepoints = 10 });
        Run();
        Assert.Equal("zombieLowDamageState", StateOf(z));
        Assert.Equal(Damage.Normal, Brain(z).lastDamage);
        Run(20);
        Assert.Equal("zombieChaseState", StateOf(z));
        // At hp 25, even a 1-point hit sends the zombie to stun, with the Stun clip and a damage
        // factor of 1.5.
        c.hp = 25;
        c.Hit(new ComboData { damage = Damage.Normal, damagepoints = 1 });
        Run(20);
        Assert.Equal("zombieStunState", StateOf(z));
        Assert.Equal("Stun", Clip(z));
        Assert.Equal(1.5f, c.fator_dano);
        // A tiny recovery interval lets the stun end within 8 steps and return to hold.
        Brain(z).tempopararecuperar1dehpquandoTonto = 0.01f;
        Run(8);
        Assert.Equal("zombieHoldState", StateOf(z));
    }

    [Fact]
    public void ZombieStates_AGrabBitesOnceThenRestsThenIdles()
    {
        PlayFloor(1);
        GameObject z = Zombie(0.8f);
        // A grab chance of 100 turns chase into grab on the first step.
        Brain(z).chancetoGrab = 100;
        Enter(z, "zombieChaseState");
        Run();
        Assert.Equal("zombieGrabState", StateOf(z));
        z.transform.position = Jack.transform.position + new Vector3(0.5f, 0, 0);
        Run(20);
        Assert.Equal("zombieHoldNotAlertState", StateOf(z));
        // A single bite leaves the hero at 285 hp, then the zombie rests in hold-not-alert.
        Assert.Equal(285, Hero.getHP());
        // Moved 6 units away, the zombie lets the rest time out into idle.
        z.transform.position = Jack.transform.position + new Vector3(6, 0, 0);
        Run(46);
        Assert.Equal("zombieIdleState", StateOf(z));
    }

    [Fact]
    public void ZombieStates_TimersAndDistanceHandOver()
    {
        PlayFloor(1);
        GameObject z = Zombie(6);
        Enter(z, "zombieHoldState");
        // Hold times out to idle after 46 steps, and super chase falls back to hold after 122.
        Run(46);
        Assert.Equal("zombieIdleState", StateOf(z));
        Enter(z, "zombieSuperChase");
        Run(122);
        Assert.Equal("zombieHoldState", StateOf(z));
        z.transform.position = Jack.transform.position + new Vector3(0.5f, 0, 0);
        // Half a unit from Jack, moving to the back ends in attack.
        Enter(z, "zombieMoveToBackState");
        Run(62);
        Assert.Equal("zombieAttackState", StateOf(z));
        z.transform.position = Jack.transform.position + new Vector3(6, 0, 0);
        // The off state holds at 6 units from Jack but wakes to idle at 3.5.
        Enter(z, "zombieOffState");
        Run(3);
        Assert.Equal("zombieOffState", StateOf(z));
        z.transform.position = Jack.transform.position + new Vector3(3.5f, 0, 0);
        Run();
        Assert.Equal("zombieIdleState", StateOf(z));
    }

    [Fact]
    public void ZombieDeathAndReturn_DropsAKitRegainsHpAndRisesBackIntoHold()
    {
        PlayFloor(1);
        GameObject z = Zombie(5);
        StateMachineZombie brain = Brain(z);
        Character c = z.GetComponent<Character>();
        // Every chance is set to 100 and recovery is nearly instant, so death, the kit drop and
        // rising are certain and quick.
        brain.chanceDeVirItemDeVidaQuandoHPJacMaiorQue70 = 100;
        brain.tempopararecuperar1dehpquandoMorto = 0.01f;
        brain.tantoDeHpParaTentarVoltarDosMortos = 5;
        brain.chancedenascer = 100;
        // 5 hp against a 10-point hit kills the zombie.
        c.hp = 5;
        c.Hit(new ComboData { damage = Damage.Normal, damagepoints = 10 });
        Run();
        Assert.Equal("zombieDeadState", StateOf(z));
        Assert.True(brain.amIDead());
        Assert.NotNull(GameObject.Find("kitMedico(Clone)"));
        Run(14);
        Assert.Equal("zombieRisingState", StateOf(z));
        Assert.Equal("Revive", Clip(z));
        // Rising re-enables the Hitarea collider, so the zombie can be hit again.
        Assert.True(z.transform.Find("Hitarea").collider.enabled);
        Run(20);
        Assert.Equal("zombieHoldState", StateOf(z));
        Assert.False(brain.FirstRise);
    }

    [Fact]
    public void ZombieDeath_TheKitChanceFollowsTheHerosHpBand()
    {
        PlayFloor(1);
        GameObject z = Zombie(5);
        // Only the low-hp band has a kit chance. A hero at full hp gets no kit; after reviving the
        // zombie into hold, a hero at 50 hp does.
        Brain(z).chanceDeVirItemDeVidaQuandoHPJackMenorQue20PorCento = 100;
        Brain(z).chanceDeVirItemDeVidaQuandoHPJacMaiorQue70 = 0;
        z.GetComponent<Character>().Die();
        Run();
        Assert.Null(GameObject.Find("kitMedico(Clone)"));
        Enter(z, "zombieHoldState");
        Hero.hp = 50;
        z.GetComponent<Character>().Die();
        Run();
        Assert.NotNull(GameObject.Find("kitMedico(Clone)"));
    }

    [Fact]
    public void SimpleZombie_WalksTowardItsTargetAndPunchesInRange()
    {
        PlayFloor(1);
        GameObject z = Zombie(1.5f, false);
        // The state machine is removed, so only Zombie1CharacterController drives the zombie.
        UnityEngine.Object.DestroyImmediate(Brain(z));
        z.GetComponent<Character>().velocity = 1;
        z.AddComponent<Zombie1CharacterController>();
        Run(120);
        Assert.True(z.transform.position.x < Jack.transform.position.x + 1.5f);
        Assert.True(Hero.getHP() < 300);
        // Moved 3 units away, the zombie is back on the Walk clip.
        z.transform.position = Jack.transform.position + new Vector3(3, 0, 0);
        Run(35);
        Assert.Equal("Walk", Clip(z));
        // After Die, the zombie's x stays fixed.
        z.GetComponent<Character>().Die();
        float x = z.transform.position.x;
        Run(10);
        Assert.Equal(x, z.transform.position.x);
    }
}
