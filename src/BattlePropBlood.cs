/*
 * Drives a rechargeable skill button. updateValue fills a sprite, and once the sprite is full a
 * double tap starts a timed coroutine that keeps the coin magnet power-up active and pulses a
 * floor overlay. StatementEnd resets the visuals, stops the coroutine and ends the power-up. Game
 * pause events are subscribed in Start and removed in OnDestroy, and they freeze the coroutine
 * through isPausing.
 */
using UnityEngine;
using System.Collections;

public class BattlePropBlood : MonoBehaviour
{
    public UITexture skillTexture;
    public string skillName = "magnet_256";
    public Color flashColor = Color.white;
    public float lastTime;
    public float flashDuration = 0.1f;
    public float doubleClickDuration = 0.2f;

    public UISprite A1_03;
    public UISprite flashFloor;
    float firstTapTime = -1;

    float Value;

    public float YellowCoin;
    public float RedCoin;

    bool needWait;

    bool isDouble;
    int tapCount = 0;

    public static BattlePropBlood instance;

    System.Collections.IEnumerator UseSKILL()
    {
        float preTime = 0;
        while (preTime < lastTime)
        {
            
            while(isPausing) yield return null;

            ActiveSkill();

            // alpha is preTime modulo flashDuration, mapped onto half a sine wave. With
            // flashDuration 0.1 and preTime 0.25 the remainder is 0.05, giving sin(π/2) = 1, so
            // each pulse peaks mid-cycle.
            float alpha = preTime - ((int)(preTime / flashDuration)) * flashDuration;
            alpha = Mathf.Sin(alpha / flashDuration * Mathf.PI);
            flashFloor.alpha = alpha;
            // preTime grows by the fixed step once per yielded frame, so lastTime is reached after
            // a count of frames, not a wall-clock span.
            preTime += Time.fixedDeltaTime;
            yield return null;
        }
        StatementEnd();
        System.GC.Collect();
    }

    public void ActiveSkill()
    {
        if (skillName == "magnet_256" && !PlayerPowerUpListener.instance.IsMagneting)
            GameManager.instance.activatePowerUp(PowerUpTypes.CoinMagnet, true);
    }

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        flashFloor.alpha = 0;
        A1_03.fillAmount = 0;
        skillTexture.gameObject.SetActive(false);

        GameManager.instance.onPauseGame += OnGamePause;
    }

    /// <summary>
    /// Passing trip as true resets the button without calling stopPowerUp. Any skill name other
    /// than the magnet stops PowerUpTypes.None.
    /// </summary>
    public void StatementEnd(bool trip  =false)
    {
        flashFloor.alpha = 0;
        A1_03.fillAmount = 0;
        skillTexture.gameObject.SetActive(false);
        StopAllCoroutines();
        PowerUpTypes putype = PowerUpTypes.None;
        if(skillName == "magnet_256")
        {
            putype = PowerUpTypes.CoinMagnet;
        }

        if (!trip)
        {
            PlayerPowerUpListener.instance.stopPowerUp(putype);
        }

        needWait = false;
    }

    public void updateValue(float amount)
    {
        A1_03.fillAmount += amount;
        if (A1_03.fillAmount == 1 && skillTexture)
            skillTexture.gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (A1_03.fillAmount != 1 || needWait) return;

        // A first tap older than doubleClickDuration is dropped before this frame's tap is
        // counted, so a late second tap starts a new pair.
        if (firstTapTime != -1 && Time.time - firstTapTime > doubleClickDuration)
        {
            firstTapTime = -1;
            tapCount = 0;
        }
        if (Input.GetMouseButtonDown(0))
        {
            if (firstTapTime == -1) firstTapTime = Time.time;
            tapCount++;
        }
        if (tapCount == 2)
        {
            needWait = true;
            StartCoroutine(UseSKILL());

            tapCount = 0;
            firstTapTime = -1;
        }
    }

    public bool isPausing;
    public void OnGamePause(bool pause)
    {
        isPausing = pause;
    }

    void OnDestroy()
    {
        GameManager.instance.onPauseGame -= OnGamePause;
    }

    public bool NeedWait
    {
        get
        {
            return needWait;
        }
    }
}
