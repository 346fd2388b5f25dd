/*
 * Keeps one MusicManager: the first to wake registers as instance; any later one destroys its own
 * game object.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{

    internal static MusicManager instance;

    void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != null)
            Destroy(gameObject);
    }

    void Start()
    {
    }


    void Update()
    {
        if (PuseButton.instance.GamePoused == true)
            return;
    }
}
