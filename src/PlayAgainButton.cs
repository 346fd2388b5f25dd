/*
 * Clicking unpauses first, which restores Time.timeScale, then reloads scene 1.
 */
using UnityEngine;

public class PlayAgainButton : MonoBehaviour
{
	
	void Start () {
	
	}
	
	void Update ()
    {
	
	}

    void OnMouseDown()
    {
        PuseButton.instance.Pause(false);
        Application.LoadLevel(1);
    }
}
