/*
 * A singleton that turns touch or mouse input into game actions. Before the player is controlled,
 * any touch or a mouse release starts the game. Afterwards the pointer aims the hand; single-shot
 * guns fire on release and autofire guns fire on a timer while held. Input is ignored while
 * paused, for half a second after Start, and while menuMode is set. Shots are blocked while
 * reloading, and the first shot after leaveOneClick is set is swallowed so UI taps do not fire.
 */
using UnityEngine;

public class PlayerInputmanager : MonoBehaviour
{
    static public PlayerInputmanager instance;
	public tk2dCamera cameraObject;

    public GameObject gun;
    public Vector3 m_aimDirection;
    public float autofireTimer = -1;
    public bool menuMode = true;
    public bool leaveOneClick = false;
    bool mouseDown;
    bool delayOnStart = true;

    void Awake()
    {
        if (instance == null) instance = this;
        else if (instance != null) Destroy(this.gameObject);
    }

	void Start ()
    {
        delayOnStart = true;
        Invoke("DelayOnStart", 0.5f);
	}

    public void DelayOnStart()
    {
        delayOnStart = false;
    }
	void Update ()
    {
        if (PuseButton.instance.GamePoused) return;
        if (delayOnStart) return;
        // The autofire cooldown runs even in menu mode; an autofire shot is allowed once it goes
        // below zero.
        if (autofireTimer >= 0) autofireTimer -= Time.deltaTime;

        if (menuMode) return;
	 	if (!MyPlayer.instance.m_controled)
        {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // Game start waits while the cross ad is shown.
                if (Input.touchCount > 0 && !CrossAd.instance.enabledCrossAd)
                {
                    GameManager.instance.PlayGame();
                }
            }
            else
            {
                if (Input.GetMouseButtonUp(0) && !CrossAd.instance.enabledCrossAd)
                {
                    GameManager.instance.PlayGame();
                }
            }
            
        }
        else
        {
            bool moving = false;
            Vector3 position = Vector3.zero;
            bool shoot = false;
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (Input.touchCount > 0)
                {
                    position = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0);
                    moving = true;

                    // Autofire guns shoot on no release frame; holding a gun with a 0.1 s delay
                    // gives about ten shots per second.
                    if (Input.GetTouch(0).phase == TouchPhase.Ended)
                    {
                        if(!MyPlayer.instance.autofire) shoot = true;
                    }
                    else if (MyPlayer.instance.autofire && autofireTimer<0)
                    {
                        autofireTimer = MyPlayer.instance.autofireDelay;
                        shoot = true;
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonUp(0))
                {
                    // mouseDown carries the held state between frames, since GetMouseButtonDown is
                    // true only on the press frame. Because release is checked first, the held
                    // block does not run on the release frame.
                    mouseDown = false;
                    if(!MyPlayer.instance.autofire) shoot = true;
                }

                if (Input.GetMouseButtonDown(0) || mouseDown)
                {
                    mouseDown = true;
                    if (MyPlayer.instance.autofire && autofireTimer < 0)
                    {
                        autofireTimer = MyPlayer.instance.autofireDelay;
                        shoot = true;
                    }
                    position = Input.mousePosition;
                    moving = true;
                }
            }

            if (moving)
            {
                // Converts the pointer to world space, flattens z, and normalizes the vector from
                // the hand; a pointer exactly on the hand gives a zero direction.
                Vector3 pos = cameraObject.ScreenCamera.ScreenToWorldPoint(position);
                pos.z = 0.0f;
                m_aimDirection = pos - MyPlayer.instance.ShooterHand.transform.position;
                m_aimDirection = new Vector3(m_aimDirection.x, m_aimDirection.y, 0);
                m_aimDirection.Normalize();
                MyPlayer.instance.SetShooterHandDirection(m_aimDirection);
            }

            if (shoot && !MyPlayer.instance.reloading)
            {
                if (!leaveOneClick)
                {
                    Shoot();
                    MyPlayer.instance.UpdateMagazine();
                    shoot = false;
                    MyPlayer.instance.PlayShoot();
                }
                else
                {
                    // The swallowed shot spends no ammo and plays no sound.
                    leaveOneClick = false;
                }

              
            }
        }
	}

    /// <summary>
    /// Picks bullet damage from the equipped gun, with 1 for any value not listed, and fires from
    /// the gun's position along the last aim direction.
    /// </summary>
    void Shoot()
    {
        float damage = 0;
        switch (MyPlayer.instance.gunEquiped)
        {
            case GunsType.Pistol:
                damage = 1;
                break;
            case GunsType.TommyGun:
                damage = 1.5f;
                break;
            case GunsType.Shootgun:
                damage = 3.0f;
                break;
            case GunsType.AK47:
                damage = 2.0f;
                break;
            case GunsType.UZI:
                damage = 1.0f;
                break;
            default:
                damage = 1;
                break;

        }
        BulletManager.instance.Shoot(gun.transform.position, m_aimDirection, 100, damage);
    }
}
