/*
 * A destructible crate that scrolls across the screen with the background and drops a collectible
 * gun. SetBox picks its sorting layer and sets the icon's sprite and GunIcon type. Bullets then
 * wear down boxEnergy, and each hit spawns a particle effect. Once energy drops below zero,
 * Explode shows the icon, which GunIcon handles when tapped. Update moves the box right at
 * BackgroundManager's scrollSpeed and destroys it past x = 10.
 */
using UnityEngine;

public class GunBox : MonoBehaviour {

    public StartLayerName startingLayerName;
    public StartLayerName myLayerName;

    public AudioSource BoxHit;
    public AudioSource BoxDestroyed;

    public GunsType gunType;

    public tk2dSprite BoxSprite;
    public tk2dSprite GunSprite;

    public ParticleSystem hitParticle;
    public ParticleSystem explodeParticle;

    /// <summary>
    /// Remaining hit points. The box breaks only when this goes below zero, so 10 energy survives
    /// one 10-damage bullet at 0 and breaks on the next.
    /// </summary>
    public float boxEnergy;
    // Use this for initialization
	void Start () 
    {
	
	}

    public void SetBox(GunsType boxGunType, StartLayerName layerName)
    {
        SetSoritngLayer(layerName);
        gunType = boxGunType;

        switch (gunType)
        {
            // Pistol changes neither the icon sprite nor its GunIcon type, leaving whatever the
            // prefab holds.
            case GunsType.Pistol:
                break;
            case GunsType.TommyGun:
                GunSprite.SetSprite("gun1");
                GunSprite.transform.GetComponent<GunIcon>().SetGunType(GunsType.TommyGun);
                break;
            case GunsType.Shootgun:
                GunSprite.SetSprite("gun3");
                GunSprite.transform.GetComponent<GunIcon>().SetGunType(GunsType.Shootgun);
                break;
            case GunsType.AK47:
                GunSprite.SetSprite("gun4");
                GunSprite.transform.GetComponent<GunIcon>().SetGunType(GunsType.AK47);
                break;
            case GunsType.UZI:
                GunSprite.SetSprite("gun2");
                GunSprite.transform.GetComponent<GunIcon>().SetGunType(GunsType.UZI);
                break;
            case GunsType.Wipler:
                GunSprite.SetSprite("wipler_icon");
                GunSprite.transform.GetComponent<GunIcon>().SetGunType(GunsType.Wipler);
                break;
            default:
                break;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (PuseButton.instance.GamePoused == true)
            return;

        if (this.enabled == false)
            return;

        UpdateMove();
	}

    public void Explode()
    {
        BoxSprite.SetSprite("boxDestroyed");
        // Disabling the box collider stops further bullets from reaching OnTriggerEnter, so the
        // explosion runs only once.
        this.GetComponent<Collider>().enabled = false;

        GunSprite.GetComponent<Renderer>().enabled = true;
        GunSprite.GetComponent<Collider>().enabled = true;

        Vector3 startPos = new Vector3(-0.9f, 0.52f, 0);
        // The icon ping-pongs between its current local position and this one, taking two seconds
        // each way with quadratic easing.
        Vector3 endPos = new Vector3(-0.9f, 0.64f, 0);
        //gun slides up
        iTween.MoveTo(GunSprite.transform.gameObject, iTween.Hash("position", endPos, "time", 2, "EaseType", "easeInOutQuad", "looptype", "pingPong ", "islocal", true));
    }

    public void UpdateMove()
    {
        // Moves right by scrollSpeed units per second; at speed 5 the box gains 0.1 per frame at
        // 50 fps.
        Vector3 p = transform.position + Vector3.right * Time.deltaTime * BackgroundManager.instance.scrollSpeed;

        transform.position = p;

        if (transform.position.x > 10)
        {
            Destroy(this.gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Bullet")
        {
            float damage = other.gameObject.transform.GetComponent<Bullet>().m_damage;

            boxEnergy -= damage;
            if( boxEnergy < 0)
            {
                BoxDestroyed.Play();
                Explode();

                // The particle copy is parented to the box so it scrolls with it, and it gets the
                // box's sorting layer with order 5.
                ParticleSystem ps = (ParticleSystem)Instantiate(explodeParticle, Vector3.zero, Quaternion.identity);
                ps.transform.parent = this.transform;
                ps.transform.localPosition = new Vector3(-0.85f, 0.57f, 2);
                ps.transform.GetComponent<Renderer>().sortingLayerName = myLayerName.ToString();
                ps.GetComponent<Renderer>().sortingOrder = 5;
            }
            else
            {
                BoxHit.Play();
                ParticleSystem ps = (ParticleSystem)Instantiate(hitParticle, Vector3.zero, Quaternion.identity);
                ps.transform.parent = this.transform;
                ps.transform.localPosition = new Vector3(0f, 0.59f, 2);
                ps.transform.GetComponent<Renderer>().sortingLayerName = myLayerName.ToString();
                ps.GetComponent<Renderer>().sortingOrder = 5;
            }
                
        }
    }
    /// <summary>
    /// Records the layer for later particle spawns and applies it to both the box and gun sprites.
    /// </summary>
    public void SetSoritngLayer(StartLayerName layerName)
    {
        myLayerName = layerName;
        BoxSprite.transform.GetComponent<Renderer>().sortingLayerName = layerName.ToString();
        GunSprite.transform.GetComponent<Renderer>().sortingLayerName = layerName.ToString();
    }
}
