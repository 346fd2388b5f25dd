/*
 * A player singleton holding life, ammunition, the equipped gun and sounds; input, hat and spawn
 * scripts call it to aim, spend ammo, reload, switch guns and play sounds. Each frame, Update
 * picks behaviour from the attacker count. With no attackers a controlled player walks, and in a
 * boss fight the animator goes to state 5. While attackers exist a controlled player loses life.
 * Once life drops below zero the death state is set and the game ends.
 */
using UnityEngine;

public class MyPlayer : MonoBehaviour
{
    static public MyPlayer instance;

    public AudioSource reload;
    public AudioSource[] shoot;
    public AudioSource TommyShoot;
    public AudioSource ShotgunShoot;
    public AudioSource AK47Shoot;
    public AudioSource UZIShoot;
    public AudioSource coinCollectSound;
    public AudioSource hatCollectSound;

    public tk2dSprite ShooterHand;
    public bool m_controled = false;
    public Animator PlayerAnimator;
    public int magazine = 8;
    public int maxMagazne = 8;
    public float life = 100.0f;
    public bool reloading = false;
    public bool infinitAmo;

    public GunsType gunEquiped;

    public Vector3 HandPositionBasic;
    public Vector3 HandPositionShootgun;

    void Awake()
    {
        if (instance == null) instance = this;
        else if (instance != null) Destroy(this.gameObject);

        ShooterHand.GetComponent<Renderer>().enabled = false;
    }

    void Start()
    {
        PlayerAnimator.SetInteger("State", 0);
        ControlledPlayer(false);
    }
    /// <summary>
    /// Pause passes false and resume passes true.
    /// </summary>
    public void Pouse(bool resume)
    {
        // StartPlayback puts the Animator into playback mode, which freezes its normal update;
        // StopPlayback returns it to live animation.
        if (resume) PlayerAnimator.StopPlayback();
        else PlayerAnimator.StartPlayback();
    }

    public bool attacked = false;
    public bool autofire = false;
    public float autofireDelay = 0.1f;
    public bool bossFight = false;
	void Update () {
        if (PuseButton.instance.GamePoused) return;
        int attackers = EnemiesManager.instance.Attackers.Count;
        if (attackers <= 0 && m_controled && !bossFight)
        {
            Walk();
        }
        else if (bossFight && attackers <= 0)
        {
            PlayerAnimator.SetInteger("State", 5);
        }
        else if (m_controled && attackers > 0)
        {
            // Drain is a flat 8 per second however many attackers there are; from 100 life it
            // takes 12.5 s to pass zero.
            life -= Time.deltaTime*8.0f;
            GUIManager.instance.SetLife(life);
        }
        
        // This check is not latched, so it runs again on every later unpaused frame while life
        // stays below zero.
        if (life < 0)
        {
            PlayerAnimator.SetInteger("State", 4);
            ShooterHand.GetComponent<Renderer>().enabled = false;
            GameManager.instance.EndGame();
        }
	}

    public void SetShooterHandDirection(Vector3 Direction)
    {
        // Pointing the hand's up axis at the target, then rewriting local z as -z + 141; a z of 30
        // after the first step becomes 111.
        ShooterHand.transform.up = Direction;
        Vector3 vector = ShooterHand.transform.localEulerAngles;
        ShooterHand.transform.localEulerAngles = new Vector3(0, 0, -vector.z + 51 + 90);
    }

    /// <summary>
    /// Called after each fired shot. With the hat's infinitAmo set, nothing is spent. An empty
    /// pistol reloads; any other empty gun reverts to the pistol with 8 rounds.
    /// </summary>
    public void UpdateMagazine()
    {
        if (infinitAmo) return;
        magazine--;
        GUIManager.instance.SetMagazine(magazine);
        if (magazine <= 0 && gunEquiped==GunsType.Pistol)
        {
            Reload();
        }
        else if(magazine<=0)
        {
            instance.SetGun(GunsType.Pistol);
            SetMagazine(8);
        }
    }

    public void Walk()
    {
        attacked = false;
        PlayerAnimator.SetInteger("State", 2);
        BackgroundManager.instance.StartToMove();
    }

    public void ControlledPlayer(bool controled)
    {
        m_controled = controled;
        if (m_controled)
        {
            ShooterHand.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            ShooterHand.GetComponent<Renderer>().enabled = false;
        }
    }

    public void Attack()
    { 
        BackgroundManager.instance.scrollSpeed = 0;
        PlayerAnimator.SetInteger("State", 1);
        attacked = true;
    }

    public void Hit(int damage)
    {
        // Life drops by a fixed 10 per hit.
        life -= 10.0f;
        GUIManager.instance.SetLife(life);
        PlayerAnimator.SetTrigger("Hit");
    }

    public void EndHit()
    {
      
    }

    public void Control(bool on)
    {
        if (on)
        {
            ControlledPlayer(true);
            PlayerAnimator.SetInteger("State", 2);
            GUIManager.instance.SetMagazine(maxMagazne);
            magazine = maxMagazne;
        }
        else
        {
            ControlledPlayer(true);
            PlayerAnimator.SetInteger("State", 0);
        }
        
    }

    

    /// <summary>
    /// Hides the hand and sets reloading, which blocks shots in PlayerInputmanager. The sound comes
    /// after a fixed 1 s, and the refill after 3.5/gameSpeed seconds; at gameSpeed 2 that is 1.75
    /// s.
    /// </summary>
    public void Reload()
    {
        Invoke("PlaySoundRelad", 1.0f);
        ShooterHand.GetComponent<Renderer>().enabled = false;
        PlayerAnimator.SetTrigger("Reload");
        reloading = true;
        Invoke("Reloaded", 3.5f/GameManager.instance.gameSpeed);
    }

    public void Reloaded()
    {
        ShooterHand.GetComponent<Renderer>().enabled = true;
        // Refills to the capacity of the currently equipped gun.
        switch (gunEquiped){
            case GunsType.Pistol:
                magazine = 8;
                break;
            case GunsType.TommyGun:
                magazine = 20;
                break;
            case GunsType.Shootgun:
                magazine = 15;
                break;
            case GunsType.AK47:
                magazine = 24;
                break;
            case GunsType.UZI:
                magazine = 20;
                break;
      
        }
        GUIManager.instance.SetMagazine(magazine);
        reloading = false;
    }

    public void SetMagazine(int i)
    {
        magazine = i;
        GUIManager.instance.SetMagazine(i);
    }

    public void PlaySoundRelad()
    {
        reload.Play();
    }

    public void PlayShoot()
    {
        switch (gunEquiped)
        {
            case GunsType.Pistol:
                // The integer Random.Range excludes its upper bound, so any pistol clip from index
                // 0 to Length-1 can play.
                shoot[Random.Range(0,shoot.GetLength(0))].Play();
                break;
            case GunsType.TommyGun:
                TommyShoot.Play();
                break;
            case GunsType.Shootgun:
                ShotgunShoot.Play();
                break;
            case GunsType.AK47:
                AK47Shoot.Play();
                break;
            case GunsType.UZI:
                UZIShoot.Play();
                break;
            
        }

     
    }

    public void PlayCoinCollect()
    {
        coinCollectSound.Play();
    }

    public void PlayHatCollect()
    {
        hatCollectSound.Play();
    }

    /// <summary>
    /// Switching guns sets the hand sprite, the autofire mode and delay, a full magazine, the
    /// animator's "Gun" value and the hand position. Only the shotgun uses HandPositionShootgun.
    /// </summary>
    public void SetGun(GunsType gunType)
    {
        gunEquiped = gunType;
        switch (gunEquiped)
        {
            case GunsType.Pistol:
                ShooterHand.SetSprite("reka_prawa");
                autofire = false;
                SetMagazine(8);
                PlayerAnimator.SetInteger("Gun", 0);
                ShooterHand.transform.localPosition = HandPositionBasic;
                break;
            case GunsType.AK47:
                ShooterHand.SetSprite("reka_prawaAK");
                autofire = true;
                autofireDelay = 0.2f;
                SetMagazine(20);
                PlayerAnimator.SetInteger("Gun", 3);
                ShooterHand.transform.localPosition = HandPositionBasic;
                break;
            case GunsType.Shootgun:
                ShooterHand.SetSprite("reka_prawaShootgun");
                autofire = false;
                SetMagazine(15);
                PlayerAnimator.SetInteger("Gun", 2);
                ShooterHand.transform.localPosition = HandPositionShootgun;
                break;
            case GunsType.TommyGun:
                ShooterHand.SetSprite("reka_prawaTommy");
                autofire = true;
                autofireDelay = 0.15f;
                SetMagazine(24);
                PlayerAnimator.SetInteger("Gun", 1);
                ShooterHand.transform.localPosition = HandPositionBasic;
                break;
            case GunsType.UZI:
                ShooterHand.SetSprite("reka_prawaUZI");
                autofire = true;
                autofireDelay = 0.1f;
                SetMagazine(20);
                PlayerAnimator.SetInteger("Gun", 4);
                ShooterHand.transform.localPosition = HandPositionBasic;
                break;

        }
    }
}
