/*
 * A singleton plane. StartKorwinAir flies it linearly in local space from startPos to endPos over
 * four seconds while its sound plays, and the ResetKorwin callback snaps it back to startPos.
 */
using UnityEngine;

public class KorwinAir : MonoBehaviour
{
    static public KorwinAir instance;

    public Vector3 startPos;
    public Vector3 endPos;

    public AudioSource planeSound;
	
    void Awake()
    {
        // The first instance is kept; any later copy destroys its whole GameObject.
        if (instance == null) instance = this;
        else if (instance != null) Destroy(this.gameObject);
    }
	
	void Start ()
    {
        ResetKorwin();
	}
	
	
	void Update()
    {
        
	}

    public void StartKorwinAir()
    {
        iTween.MoveTo(transform.gameObject, iTween.Hash("position", endPos, "time", 4, "EaseType", "linear", "onComplete", "ResetKorwin",
            "islocal", true));
        planeSound.Play();
    }

    public void ResetKorwin()
    {
        transform.localPosition = startPos;
    }
}
