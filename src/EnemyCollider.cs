/*
 * Turns bullet hits on one body-part trigger into damage, reactions and kill bookkeeping for the
 * enemy it is attached to. Several of these colliders can reference the same ZombieBasic, so they
 * share its healt value and its Died flag. On a hit, the bullet's m_damage is scaled by the part.
 * A surviving enemy plays a hit animation and sound. A killed one is switched to a death state,
 * told to Die and counted in GUIManager, whose kill total drives the achievement milestones
 * reported through Social.
 */
using UnityEngine;

public class EnemyCollider : MonoBehaviour {

    /// <summary>
    /// Must be set in the inspector, because OnTriggerEnter reads it on every bullet contact.
    /// </summary>
    public ZombieBasic zombie;

    /// <summary>
    /// Selects the damage branch: Head triples damage, Body takes it as is, and any other value
    /// also takes it as is but plays the HitLegs trigger.
    /// </summary>
    public BodyPartCollider ColliderType;

    void Start()
    {

    }

    void Update()
    {
        // The per-frame hook only checks the pause flag; OnTriggerEnter below does not consult it.
        if (PuseButton.instance.GamePoused == true)
            return;
    }

    void OnTriggerEnter(Collider other)
    {
        // Only objects tagged "Bullet" count, and each must carry a Bullet component or the
        // GetComponent call throws. A zombie that has already died, shot or wiped, takes no further
        // hit, so no kill is counted twice.
        if(other.gameObject.tag == "Bullet" && !zombie.Died)
        {
            float damage = other.gameObject.transform.GetComponent<Bullet>().m_damage;
            // Head hits cost three times the bullet damage. With m_damage 10 and healt 25, one
            // head hit leaves -5 and kills, while a body hit leaves 15 and only plays the hit
            // reaction.
            if(ColliderType == BodyPartCollider.Head)
            {
                zombie.healt -= 3 * damage;
                // The test is strictly greater than zero, so a hit that lands exactly on 0 health
                // counts as a kill.
                if (zombie.healt > 0)
                {
                    zombie.anim.SetTrigger("Hit");
                    zombie.sounds.PlayHit();
                }
                else
                {
                    // Headshot kills add the particle burst and pass 3 to ChangeStateMachine,
                    // whereas the other two branches pass 4.
                    zombie.headshotParticle.Play();
                    zombie.ChangeStateMachine(3);
                    zombie.sounds.PlayDie();
                    // Only head kills raise the headshot tally; the kill total below rises in
                    // every kill branch.
                    GUIManager.instance.GUIHeadshots++;
                    zombie.Die();
                    // The total is raised before the milestone checks, so the kill that reaches 10
                    // reports the 10-kill achievement on this same hit.
                    GUIManager.instance.GUIZombiesKills++;

                    //Achivments check
                    if (GUIManager.instance.GUIZombiesKills == 10)
                    {
                        // Each milestone uses ==, so it reports only on the kill that lands
                        // exactly on it.
                        Social.ReportProgress("ACHIEVEMENT_ID_ZOMBIES_10", 100, success => { });
                    }
                    if (GUIManager.instance.GUIZombiesKills == 50)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_ZOMBIES_50", 100, success => { });
                    }
                    if (GUIManager.instance.GUIZombiesKills == 100)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_ZOMBIES_100", 100, success => { });
                    }

                    if (GUIManager.instance.GUIZombiesKills == 200)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_ZOMBIES_200", 100, success => { });
                    }

                    if (GUIManager.instance.GUIZombiesKills == 500)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_ZOMBIES_500", 100, success => { });
                    }

                    if (GUIManager.instance.GUIZombiesKills == 1000)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_ZOMBIES_1000", 100, success => { });
                    }

                    if (GUIManager.instance.GUIZombiesKills == 5000)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_ZOMBIES_5000", 100, success => { });
                    }
                }

                // Runs after any head hit on a Croul-type enemy, fatal or not, and zeroes its
                // jumpTimer. The as-cast relies on every Croul-typed zombie being a ZombieCraul,
                // since a null result would throw here.
                if (zombie.type == EnemyType.Croul)
                {
                    (zombie as ZombieCraul).jumpTimer = 0;
                }
            }
            else if(ColliderType == BodyPartCollider.Body)
            {
                // Body damage is unscaled. With healt 30 and m_damage 10, one head hit kills (30 -
                // 30 = 0), while the body needs three hits.
                zombie.healt -= 1 * damage;
                if (zombie.healt > 0)
                {
                    zombie.anim.SetTrigger("Hit");
                    zombie.sounds.PlayHit();
                }
                else
                {
                    // This is the same kill sequence as the head branch, minus the headshot
                    // particle and counter.
                    zombie.ChangeStateMachine(4);
                    zombie.sounds.PlayDie();
                    zombie.Die();
                    // Kills from every branch feed the same GUIZombiesKills counter, so the
                    // milestone checks are repeated in each branch and must stay in step.
                    GUIManager.instance.GUIZombiesKills++;

                    //Achivments check
                    if (GUIManager.instance.GUIZombiesKills == 10)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_ZOMBIES_10", 100, success => { });
                    }
                    if (GUIManager.instance.GUIZombiesKills == 50)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_ZOMBIES_50", 100, success => { });
                    }
                    if (GUIManager.instance.GUIZombiesKills == 100)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_ZOMBIES_100", 100, success => { });
                    }

                    if (GUIManager.instance.GUIZombiesKills == 200)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_ZOMBIES_200", 100, success => { });
                    }

                    if (GUIManager.instance.GUIZombiesKills == 500)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_ZOMBIES_500", 100, success => { });
                    }

                    if (GUIManager.instance.GUIZombiesKills == 1000)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_ZOMBIES_1000", 100, success => { });
                    }

                    if (GUIManager.instance.GUIZombiesKills == 5000)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_ZOMBIES_5000", 100, success => { });
                    }
                }
            }
            else
            {
                // Any ColliderType other than Head or Body lands here. Damage is unscaled like the
                // body, but a survivor plays the HitLegs trigger instead of Hit.
                zombie.healt -= 1 * damage;
                if (zombie.healt > 0)
                {
                    zombie.anim.SetTrigger("HitLegs");
                    zombie.sounds.PlayHit();
                }
                else
                {
                    zombie.ChangeStateMachine(4);
                    zombie.sounds.PlayDie();
                    zombie.Die();
                    // Counted the same way as body kills, with no headshot credit.
                    GUIManager.instance.GUIZombiesKills++;

                    //Achivments check
                    if (GUIManager.instance.GUIZombiesKills == 10)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_ZOMBIES_10", 100, success => { });
                    }
                    if (GUIManager.instance.GUIZombiesKills == 50)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_ZOMBIES_50", 100, success => { });
                    }
                    if (GUIManager.instance.GUIZombiesKills == 100)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_ZOMBIES_100", 100, success => { });
                    }

                    if (GUIManager.instance.GUIZombiesKills == 200)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_ZOMBIES_200", 100, success => { });
                    }

                    if (GUIManager.instance.GUIZombiesKills == 500)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_ZOMBIES_500", 100, success => { });
                    }

                    if (GUIManager.instance.GUIZombiesKills == 1000)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_ZOMBIES_1000", 100, success => { });
                    }

                    if (GUIManager.instance.GUIZombiesKills == 5000)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_ZOMBIES_5000", 100, success => { });
                    }
                }
            }
        }
        
        
    }

    

}
