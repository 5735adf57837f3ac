using UnityEngine;

/// <summary>
/// Tracks NPC health: 6 life, one lost per Attack trigger entered, so six hits kill it.
/// </summary>
public class NpcCombat
{
    public int life;
    public bool alive;

    public NpcCombat()
    {
        this.life = 6;
        this.alive = true;
    }

    public void WatchLife()
    {
        // alive only ever goes false. It changes only when WatchLife is called.
        if (life <= 0)
        {
            alive = false;
        }
    }

    //the npc loses one life when hit by an attack trigger
    public void ReceiveDamage(Collider other)
    {
        if (other.tag == "Attack")
        {
            life--;
        }
    }
}
