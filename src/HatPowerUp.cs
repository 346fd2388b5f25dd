/*
 * A hidden hat waits on a stick object and appears after a random countdown. When tapped, it flies
 * onto the player's head and grants infinite ammunition for timerStarter seconds. It then flies
 * off and resets. The single timer field serves both phases: ResetHat loads a random spawn delay,
 * onHead loads the buff duration, and Update counts down whenever canBeSpawned or HatEnable is
 * set. iTween onComplete callbacks chain Collect to onHead and HatOff to ResetHat, so the buff
 * starts and the reset happens only after each two-second flight ends.
 */
using UnityEngine;

public class HatPowerUp : MonoBehaviour
{
    
    public bool HatEnable = false;
    public bool spawned = false;
    public GameObject PlayerHead;
    public GameObject Stick;
    public tk2dSprite HatSprite;
    public float timerStarter = 10;
    public float SpawnTimerMin = 20;
    public float SpawnTimerMax = 120;
    public float timer= 10;
    
    public bool canBeSpawned = true;

	void Start () {
        ResetHat();
	}
	
	void Update () {
        if (PuseButton.instance.GamePoused) return;
        // Once spawned but not yet collected, and during both flights, neither flag is set, so the
        // timer stands still and a visible hat waits for a tap indefinitely.
        if (HatEnable || canBeSpawned)
        {
            timer -= Time.deltaTime;
            if (timer < 0.0f)
            {
                if (canBeSpawned)
                {
                    // Pinning the timer at -1 keeps it expired, so the spawn check below retries
                    // every frame until its condition holds.
                    timer = -1;
                    // The hat only appears once the stick's world x has passed left of -10.
                    if(Stick.transform.position.x<-10) Spawn();
                }
                else
                {
                    GUIManager.instance.HideHatIndicator();
                    HatOff();
                }
                
            }
        }
	}

    void OnMouseDown()
    {
        // Makes PlayerInputmanager swallow its next shot, so the tap that collects the hat does
        // not also fire the gun.
        PlayerInputmanager.instance.leaveOneClick = true;
        Collect();
    }


    void Collect()
    {
        transform.GetComponent<Collider>().enabled = false;
        HatSprite.GetComponent<Renderer>().sortingLayerName = "Player";
        MyPlayer.instance.PlayHatCollect();
        Vector3[] spawnhatpath = new Vector3[3];
        spawnhatpath[0] = new Vector3(this.transform.position.x, this.transform.position.y, transform.position.z);
        // The arc's control point sits midway between hat and head and 2 units higher; a hat at
        // x=4 and a head at x=-2 give TargetX=1.
        float TargetX = (PlayerHead.transform.position.x + transform.position.x) / 2.0f;
        spawnhatpath[1] = new Vector3(TargetX, this.transform.position.y+2f, this.transform.position.z);
        spawnhatpath[2] = new Vector3(PlayerHead.transform.position.x-0.21f, PlayerHead.transform.position.y + 0.4f, PlayerHead.transform.position.z);
        
        Vector3 RotateBy = new Vector3(0.0f, 0.0f, 1.9f);
        iTween.RotateBy(this.gameObject, RotateBy, 2.0f);
        iTween.MoveTo(this.gameObject, iTween.Hash("path", spawnhatpath, "time", 2.0f, "EaseType", "easeOutQuad", "onComplete", "onHead"));

        // Parenting to the head lets the hat follow the player; onHead then snaps it to a fixed
        // local offset.
        transform.parent = PlayerHead.transform;
    }

    /// <summary>
    /// iTween onComplete target; the buff only starts once the hat has landed, and the collider, off
    /// since the tap, stays disabled so it cannot be collected again.
    /// </summary>
    void onHead()
    {
        HatEnable = true;
        timer = timerStarter;
        GUIManager.instance.ShowHatIndicator();
        MyPlayer.instance.infinitAmo = true;
       
        transform.GetComponent<Collider>().enabled = false;
        transform.localPosition = new Vector3(0.44f, -0.05f, transform.localPosition.z);
    }

    /// <summary>
    /// Ends the buff at once, then throws the hat in an arc 4 units right and 2 up from where it
    /// sits; ResetHat runs when the arc finishes.
    /// </summary>
    void HatOff()
    {
        HatEnable = false;
       
        MyPlayer.instance.infinitAmo = false;
        Vector3[] spawnhatpath = new Vector3[3];
        spawnhatpath[0] = new Vector3(this.transform.position.x, this.transform.position.y, transform.position.z);
        spawnhatpath[1] = new Vector3(this.transform.position.x+2f, this.transform.position.y + 2f, transform.position.z);
        spawnhatpath[2] = new Vector3(this.transform.position.x + 4f, this.transform.position.y, transform.position.z);

        Vector3 RotateBy = new Vector3(0.0f, 0.0f, 1.9f);
        iTween.RotateBy(this.gameObject, RotateBy, 2.0f);
        iTween.MoveTo(this.gameObject, iTween.Hash("path", spawnhatpath, "time", 2.0f, "EaseType", "easeOutQuad", "onComplete", "ResetHat"));
    }

    /// <summary>
    /// Called from Start and as HatOff's onComplete. It hides the hat, disables its collider,
    /// parents it back to the stick in a fixed pose, and draws a delay between SpawnTimerMin and
    /// SpawnTimerMax (20–120 s by default).
    /// </summary>
    public void ResetHat()
    {
        transform.GetComponent<Collider>().enabled = false;
        HatSprite.transform.GetComponent<Renderer>().enabled = false;
        spawned = false;
        HatSprite.GetComponent<Renderer>().sortingLayerName = "BackroundDecals";
        transform.rotation = Quaternion.Euler(new Vector3(0.0f, 360.0f, 36.73f));
        transform.parent = Stick.transform;
        transform.localPosition = new Vector3(-0.22f, 0.46f, 5.0f);
        HatEnable = false;
        canBeSpawned = true;
        timer = Random.Range(SpawnTimerMin, SpawnTimerMax);
    }

    void Spawn()
    {
        // Clearing canBeSpawned stops the countdown; enabling the collider lets OnMouseDown
        // receive the tap.
        canBeSpawned = false;
        transform.GetComponent<Collider>().enabled = true;
        HatSprite.transform.GetComponent<Renderer>().enabled = true;
        spawned = true;
    }
}
