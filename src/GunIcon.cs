/*
 * Gun pickup revealed by a broken GunBox. A tap either adds one to WiplerButton's Wiplers count
 * and refreshes it, or equips the gun through MyPlayer. The icon then hides its renderer and
 * collider, so it can be collected once.
 */
using UnityEngine;

public class GunIcon : MonoBehaviour {

    public GunsType gunType;

    public AudioSource GunCollected;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    internal void OnMouseDown()
    {
        PlayerInputmanager.instance.leaveOneClick = true;
        if (gunType == GunsType.Wipler)
        {
            WiplerButton.instance.Wiplers++;
            WiplerButton.instance.updateWiplersCount();
        }
        else
            MyPlayer.instance.SetGun(gunType);

        this.GetComponent<Renderer>().enabled = false;
        this.GetComponent<Collider>().enabled = false;

        GunCollected.Play();
    }

    public void SetGunType(GunsType iconGunType)
    {
        // Called by GunBox.SetBox to match the icon to its box.
        gunType = iconGunType;
    }
}
