/*
 * Owns the in-game HUD as a scene singleton. Awake makes the HUD texts and bars invisible, and
 * Update blinks the play prompt while waiting. After HideStartGUI, Update runs a one-second
 * crossfade that fades the start-screen sprites out and the HUD in. It also keeps the run counters
 * that other components write and read. On request it refreshes the distance label, coin label,
 * magazine strip, life bar and hat indicator. Coin milestones are reported to Social in the same
 * way as kill milestones.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GUIManager : MonoBehaviour {

    /// <summary>
    /// Set by the first instance to wake; other scripts reach the HUD and its counters through it.
    /// </summary>
    internal static GUIManager instance;

    public tk2dSprite[] GuiSprites;

    public tk2dSprite playSprite;
    
    /// <summary>
    /// Phase for the play-prompt blink; it grows three units per second and feeds Mathf.Sin.
    /// </summary>
    float blinkTimer = 0;

    /// <summary>
    /// Direction of the crossfade: true fades the start sprites in and the HUD out, false does the
    /// reverse. HideStartGUI sets it to false.
    /// </summary>
    private bool ShowGUI = true;
    float HideTimer = 0;

    public tk2dSprite tableButton;
    public tk2dSprite achivementsButton;
    public tk2dSprite facebookButton;

    public tk2dTextMesh DistanceText;
    public tk2dTextMesh CoinsText;
    public tk2dSprite CoinGUI;

    public tk2dTiledSprite magazineSprite;
    public tk2dSprite hatIndicator;

    public tk2dSprite zaoraneEffect;

    public tk2dSprite Life;
    public tk2dSprite LifeBarDown;
    public tk2dTiledSprite LifeBarUp;

    /// <summary>
    /// While false, Update only blinks the prompt. HideStartGUI sets it to true, and Update clears
    /// it once HideTimer passes 1.
    /// </summary>
    bool updateGUI = false;

    /// <summary>
    /// True once the HUD is fading or faded in; GameManager reads it to choose what Escape does.
    /// </summary>
    public bool StartGUIon = false;

    public int GUICoinsNumber = 0;
    public int GUIDistance = 0;
    public int GUIHeadshots = 0;
    public int GUIBirdsKills = 0;
    /// <summary>
    /// Raised by EnemyCollider on each kill; exact values of it trigger the kill achievements.
    /// </summary>
    public int GUIZombiesKills = 0;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            // Destroy takes effect at the end of the frame, so a duplicate still runs the alpha
            // resets below on its own fields.
            Destroy(this.gameObject);
        }

        // Only alpha is zeroed, so each label keeps its own colours for the fade-in; both color
        // and color2 are faded in step.
        DistanceText.color = new Color(DistanceText.color.r, DistanceText.color.g, DistanceText.color.b, 0);
        CoinsText.color = new Color(CoinsText.color.r, CoinsText.color.g, CoinsText.color.b, 0);

        DistanceText.color2 = new Color(DistanceText.color2.r, DistanceText.color2.g, DistanceText.color2.b, 0);
        CoinsText.color2 = new Color(CoinsText.color2.r, CoinsText.color2.g, CoinsText.color2.b, 0);

        CoinGUI.color = new Color(1, 1, 1, 0);

        magazineSprite.color = new Color(1, 1, 1, 0);

        Life.color = new Color(1, 1, 1, 0);
        LifeBarDown.color = new Color(1, 1, 1, 0);
        LifeBarUp.color = new Color(1, 1, 1, 0);

        // The hat indicator is hidden by its renderer rather than by alpha, so the crossfade does
        // not reveal it; ShowHatIndicator turns it on.
        hatIndicator.transform.GetComponent<Renderer>().enabled = false;
    }
    
    void Start()
    {
        CoinsText.Init();

        if (GameManager.instance.lng == SystemLanguage.Polish)
            DistanceText.text = "Dystans: 0m";
        else
            DistanceText.text = "Distance: 0m";
        CoinsText.text = "0 ";
        ShowStartGUI();

        PuseButton.instance.HideButton();
    }

    public void ShowZaorane()
    {
        zaoraneEffect.GetComponent<Renderer>().enabled = true;

        // Shakes the effect for one second. Invoke hides it after two seconds by calling
        // HideZaorane by name, so renaming that method breaks the hide.
        iTween.PunchRotation(zaoraneEffect.gameObject, iTween.Hash("amount", new Vector3(2, 2, 25), "time",1));
        Invoke("HideZaorane", 2);
    }

    public void HideZaorane()
    {
        zaoraneEffect.GetComponent<Renderer>().enabled = false;
    }

    public void hideButtons()
    {
        //table button off
        tableButton.GetComponent<Renderer>().enabled = false;
        // Both renderer and collider are turned off, so the hidden buttons cannot still be
        // clicked.
        tableButton.GetComponent<Collider>().enabled = false;

        achivementsButton.GetComponent<Renderer>().enabled = false;
        achivementsButton.GetComponent<Collider>().enabled = false;

        facebookButton.GetComponent<Renderer>().enabled = false;
        facebookButton.GetComponent<Collider>().enabled = false;

    }
    /// <summary>
    /// i is the number of rounds to draw. The tiled sprite is 30 units wide per round, so 6 rounds
    /// give a 180 by 60 strip. Guns not listed, such as Wipler, keep the previous tile.
    /// </summary>
    public void SetMagazine(int i)
    {
        switch (MyPlayer.instance.gunEquiped)
        {
            case GunsType.Pistol:
                magazineSprite.SetSprite("PistolBulletsBig");
                break;
            case GunsType.TommyGun:
                magazineSprite.SetSprite("MachinegunBulletsBig");
                break;
            case GunsType.Shootgun:
                magazineSprite.SetSprite("ShotgunBulletsBig");
                break;
            case GunsType.AK47:
                magazineSprite.SetSprite("MachinegunBulletsBig");
                break;
            case GunsType.UZI:
                magazineSprite.SetSprite("PistolBulletsBig");
                break;
            default:
                break;
        }
        magazineSprite.dimensions = new Vector2(i * 30, 60);
    }
    
    void Update()
    {
        // While paused, the blink and any crossfade freeze, since neither timer advances.
        if (PuseButton.instance.GamePoused == true)
            return;

        //Play Flash
        if (!updateGUI)
        {
            if (ShowGUI)
            {
                // Alpha follows sin(3t), which repeats about every 2.1 seconds and goes below zero
                // for half of each cycle.
                blinkTimer += Time.deltaTime * 3;
                playSprite.color = new Color(1, 1, 1, Mathf.Sin(blinkTimer));
            }
            return;
        }

        if (ShowGUI)
        {
            foreach (var item in GuiSprites)
            {
                item.color = new Color(1, 1, 1, Mathf.Lerp(0, 1, HideTimer / 1));
            }
            DistanceText.color = new Color(DistanceText.color.r, DistanceText.color.g, DistanceText.color.b, Mathf.Lerp(1, 0, HideTimer / 1));
            CoinsText.color = new Color(CoinsText.color.r, CoinsText.color.g, CoinsText.color.b, Mathf.Lerp(1, 0, HideTimer / 1));

            DistanceText.color2 = new Color(DistanceText.color2.r, DistanceText.color2.g, DistanceText.color2.b, Mathf.Lerp(1, 0, HideTimer / 1));
            CoinsText.color2 = new Color(CoinsText.color2.r, CoinsText.color2.g, CoinsText.color2.b, Mathf.Lerp(1, 0, HideTimer / 1));

            CoinGUI.color = new Color(1, 1, 1, Mathf.Lerp(1, 0, HideTimer / 1));

            magazineSprite.color = new Color(1, 1, 1, Mathf.Lerp(1, 0, HideTimer / 1));
            Life.color = new Color(1, 1, 1, Mathf.Lerp(1, 0, HideTimer / 1));
            LifeBarDown.color = new Color(1, 1, 1, Mathf.Lerp(1, 0, HideTimer / 1));
            LifeBarUp.color = new Color(1, 1, 1, Mathf.Lerp(1, 0, HideTimer / 1));

            PuseButton.instance.HideButton();
            StartGUIon = false;
        }
        else
        {

            // Fade-in direction: at HideTimer 0.25 the start sprites sit at alpha 0.75 and each
            // HUD element at 0.25.
            foreach (var item in GuiSprites)
            {
                item.color = new Color(1, 1, 1, Mathf.Lerp(1, 0, HideTimer / 1));
            }
            DistanceText.color = new Color(DistanceText.color.r, DistanceText.color.g, DistanceText.color.b, Mathf.Lerp(0, 1, HideTimer / 1));
            CoinsText.color = new Color(CoinsText.color.r, CoinsText.color.g, CoinsText.color.b, Mathf.Lerp(0, 1, HideTimer / 1));

            DistanceText.color2 = new Color(DistanceText.color2.r, DistanceText.color2.g, DistanceText.color2.b, Mathf.Lerp(0, 1, HideTimer / 1));
            CoinsText.color2 = new Color(CoinsText.color2.r, CoinsText.color2.g, CoinsText.color2.b, Mathf.Lerp(0, 1, HideTimer / 1));

            CoinGUI.color = new Color(1, 1, 1, Mathf.Lerp(0, 1, HideTimer / 1));

            magazineSprite.color = new Color(1, 1, 1, Mathf.Lerp(0, 1, HideTimer / 1));
            Life.color = new Color(1, 1, 1, Mathf.Lerp(0, 1, HideTimer / 1));
            LifeBarDown.color = new Color(1, 1, 1, Mathf.Lerp(0, 1, HideTimer / 1));
            LifeBarUp.color = new Color(1, 1, 1, Mathf.Lerp(0, 1, HideTimer / 1));
            PuseButton.instance.ShowButton();
            StartGUIon = true;

        }

        HideTimer += Time.deltaTime;

        // The fade stops after just over a second, and the values written on the last frame remain
        // as the final alphas.
        if (HideTimer > 1)
        {
            HideTimer = 0;
            updateGUI = false;

        }

        
        

    }

    public void ShowStartGUI()
    {

    }

    public void HideStartGUI()
    {
        ShowGUI = false;
        updateGUI = true;
        HideTimer = 0;
    }

    public void SetDistance(int distance)
    {
        // Stores the value that GameManager later shows on the end board, then rebuilds the label
        // in Polish or English from GameManager.lng.
        GUIDistance = distance;
        if (GameManager.instance.lng == SystemLanguage.Polish)
            DistanceText.text = "Dystans: " + GUIDistance.ToString() + "m";
        else
            DistanceText.text = "Distance: " + GUIDistance.ToString() + "m";
    }

    public void AddCoin()
    {
        GUICoinsNumber++;

        // The counter rises before the checks, so the 10th, 50th and 100th coin each report one
        // achievement at full progress.
        if (GUICoinsNumber == 10)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_COINS_10", 100, success => { });
        }
        if (GUICoinsNumber == 50)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_COINS_50", 100, success => { });
        }
        if (GUICoinsNumber == 100)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_COINS_100", 100, success => { });
        }


        CoinsText.text = GUICoinsNumber.ToString();
    }

    public void SetLife(float life)
    {
        // Uses 2.97 units per life point, truncated: life 100 gives 297, and life 50 gives 148.
        int lifeUIValue = (int)(life * 2.97f);
        LifeBarUp.dimensions = new Vector2(lifeUIValue, 35);
    }

    public void ShowHatIndicator()
    {
        switch (MyPlayer.instance.gunEquiped)
        {
           case GunsType.Pistol:
                hatIndicator.SetSprite("hat_infinit");
                break;
           case GunsType.TommyGun:
                hatIndicator.SetSprite("hat_infinit_machinegun");
                break;
           case GunsType.Shootgun:
                hatIndicator.SetSprite("hat_infinit_shootgun");
                break;
           case GunsType.AK47:
                hatIndicator.SetSprite("hat_infinit_machinegun");
                break;
           case GunsType.UZI:
                hatIndicator.SetSprite("hat_infinit");
                break;
            default:
                break;
        
                
     
        }
        // Swaps the magazine strip for the hat icon; HideHatIndicator swaps them back.
        hatIndicator.transform.GetComponent<Renderer>().enabled = true;
        magazineSprite.transform.GetComponent<Renderer>().enabled = false;
    }

    public void HideHatIndicator()
    {
        hatIndicator.transform.GetComponent<Renderer>().enabled = false;
        magazineSprite.transform.GetComponent<Renderer>().enabled = true;
    }
}
