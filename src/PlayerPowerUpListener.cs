/*
 * Runs the player's timed power-ups (speed, shield and magnet), double coins and the trip state.
 * activatePowerUp(type) adds a level bonus stored in PlayerPrefs to a base time for each type,
 * then passes that duration to the two-argument overload. The overload sets the effect's flag,
 * starts its timer coroutine and claims an InSceneItemTimeList panel, or waits until a panel is
 * free. Each timer keeps its passed and total time in fields, so mtPercent can report the fraction
 * left and a repeat pickup can add to the running total. Timers stall while the game is paused or
 * not active.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 功能解析
///     吐槽：
///         当一个一个监听事件涉及到策划修改协程需要计时的时候，无可避免的需要把别的游戏属性加到策划的修改启动之间
///         尤其是power Up的时候，只有真正到能吃powerUp的时候开始累加剩余时间
///         PlayerControllerHelper 是一个比 PlayerController 管理更加细致的一个instance
/// </summary>
public class PlayerPowerUpListener : MonoBehaviour
{
    #region 变量属性
    //负责记录每种功能的使用总时间和时间点
    private float speedUp_Total_Time;
    /// <summary>
    /// For each effect, Total grows by every activation's duration and Passed is the timer's
    /// progress. Both go back to 0 when the timer finishes.
    /// </summary>
    private float speedUp_Passed_Time;
    private float define_Total_Time;
    private float define_Passed_Time;
    private float magnet_Total_Time;
    private float magnet_Passed_Time;

    //在点击左边障碍金币类物体的时候不生效
    [HideInInspector]
    public bool freezeSpeedUp;

    //负责记录经验值加成
    private int CharacterId;

    /// <summary>
    /// Part of the PlayerPrefs level key, built as item name + refferKey + selected character id.
    /// </summary>
    public string refferKey = "Character";
    /// <summary>
    /// Duration used when the type matches no case, as for None.
    /// </summary>
    public float lastTime = 10;

    public float speedUpTime = 10;
    public string speedUpItem = "skill_speed0";
    /// <summary>
    /// Seconds added per level. With speedUpTime 10 and level 2, the boost lasts 10 + 1.5 * 2 = 13
    /// seconds.
    /// </summary>
    public float speedLvupKey = 1.5f;

    public float defineTime = 10;
    public string defineItem = "skill_shield0";
    public float defineLvupKey = 1.5f;

    public float magnetTime = 10;
    public string magnetItem = "skill_magnet0";
    public float magnetLvupKey = 1.5f;

    // 摔倒持续时间
    public float tripTime = 60.0f;

    public float dangerousDistance = 4.0f;

    public float speedUpKey = 1.1f;
    public static PlayerPowerUpListener instance;


    public float mtPercent(PowerUpTypes pTypes)
    {
        // Fraction of time left, from 1 down to 0. A total of 12 with 3 passed gives 0.75. It
        // returns 0 for other types or when no timer is running (total 0), which avoids dividing
        // by zero.
        if (pTypes == PowerUpTypes.CoinMagnet && magnet_Total_Time != 0)
            return (magnet_Total_Time - magnet_Passed_Time) / magnet_Total_Time;
        else if (pTypes == PowerUpTypes.Invincibility && define_Total_Time != 0)
            return (define_Total_Time - define_Passed_Time) / define_Total_Time;
        else if (pTypes == PowerUpTypes.SpeedIncrease && speedUp_Total_Time != 0)
            return (speedUp_Total_Time - speedUp_Passed_Time) / speedUp_Total_Time;
        else
            return 0;
    }

    // 金币双倍加成
    private bool isSpeedIncreasing = false, isDefining = false,
            isMagneting = false, isCoinDouble = false, isTripping = false, gameOver = false;
    /// <summary>
    /// Set through GameManager's pause event. Every timer loop waits while it is true.
    /// </summary>
    private bool isPausing;
    public bool coinDouble { get { return isCoinDouble; } }
    public bool IsTripping { get { return isTripping; } } 

    /// <summary>
    /// Grows by tripTime for each Trip made during a trip. tripProc runs until its counter reaches
    /// this value, so a second trip lengthens the same run.
    /// </summary>
    private float tripDuration;
    private float tripTotalTime = 1.0f; // 禁止移动后缓冲的时间
    public bool isSpeedingUp { get { return isSpeedIncreasing; } }
    public bool isInvincible { get { return isDefining; } }
    public bool IsMagneting { get { return isMagneting; } }

    private PlayerControllerHelper pcHelper { get { return PlayerControllerHelper.instance; } }
    #endregion

    #region MON函数
    //负责唯一单例
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start () 
    {
        // Relive runs on CharacterReliveListener's rEvent, and OnPauseGame runs on GameManager's
        // pause event.
        CharacterReliveListener.instance.rEvent += Relive;
        GameManager.instance.onPauseGame += OnPauseGame;

        CharacterId = DataManager.instance.getSelectedCharacter();
	}

    /// <summary>
    /// 当吃了加速道具时，又trip了，发生什么？？
    /// </summary>
    void Update()
    {
        if (ChaseController.instance != null)
        {
            // The chaser runs only while the player is above a platform and not jumping.
            ChaseController.instance.enabled = PlayerControllerHelper.instance.AbovePlat && !PlayerControllerHelper.instance.IsJumping;
        }

        if (isSpeedIncreasing && isTripping)
        {
            // The untyped stop ends only the trip, because stopPowerUp returns early then.
            // Activating speed again takes the already-boosting branch and adds a fresh full
            // duration to the boost's running total.
            this.stopPowerUp();
            this.activatePowerUp(PowerUpTypes.SpeedIncrease);
        }
    }
    #endregion

    //activate the power up to this player, type of power is defined by powerType property.
    public void activatePowerUp(PowerUpTypes pTypes)
    {
        float lTime = lastTime;
        // Defaults for types with no case below, such as None.
        string itemKey = "skill_speed0";
        float lvupKey = 1.5f;
        switch (pTypes)
        {
            case PowerUpTypes.CoinMagnet:
                lTime = this.magnetTime;
                itemKey = this.magnetItem;
                lvupKey = this.magnetLvupKey;
                break;

            case PowerUpTypes.Invincibility:
                lTime = this.defineTime;
                itemKey = this.defineItem;
                lvupKey = this.defineLvupKey;
                break;

            case PowerUpTypes.SpeedIncrease:
                lTime = this.speedUpTime;
                itemKey = this.speedUpItem;
                lvupKey = this.speedLvupKey;
                break;
        }
        
        // Level defaults to 0, so an item that was never levelled gets only its base time.
        int level = PlayerPrefs.GetInt(itemKey + this.refferKey + DataManager.instance.getSelectedCharacter(), 0);
        
        lTime += lvupKey * level;

        this.activatePowerUp(pTypes, lTime);
    }

    /// <summary>
    /// 检测当前存在的道具数量，不能在道具个数充足的情况下激活道具
    /// </summary>
    public void activatePowerUp(PowerUpTypes pTypes, float lTime)
    {
        // PlayerController is told before the panel check, so the effect is switched on even when
        // no InSceneItemTimeList exists and this method returns early.
        PlayerController.instance.activatePowerUp(pTypes, true);
        InSceneItemTimeList iitList = InSceneItemTimeList.instance;
        if (iitList == null)
            return;

        ////当发现拿吃的和原先的双buff一直的时候，发现继承有问题
        if (pTypes == PowerUpTypes.SpeedIncrease)
        {
            if (!isSpeedIncreasing)
            {
                // With no free panel, lateActivePowerUp waits and tries again. The flag stays
                // unset meanwhile, so another pickup in that time queues a second retry.
                if (iitList.CanUseItem)
                {
                    isSpeedIncreasing = true;
                    StartCoroutine(speedInCrease(lTime));
                    iitList.addItem(pTypes);
                }
                else
                    StartCoroutine(lateActivePowerUp(pTypes, lTime));
            }
            else
            {
                // A repeat boost: stopPowerUp clears the flag but not the speed times, and the new
                // coroutine adds lTime to the total, so the boost lasts longer. No new panel is
                // claimed.
                stopPowerUp(pTypes);
                isSpeedIncreasing = true;
                PlayerController.instance.activatePowerUp(pTypes, true);
                StartCoroutine(speedInCrease(lTime));
            }
        }

        if (pTypes == PowerUpTypes.Invincibility)
        {
            if (!isDefining)
            {
                if (iitList.CanUseItem)
                {
                    isDefining = true;
                    StartCoroutine(define(lTime));
                    iitList.addItem(pTypes);
                }
                else
                    StartCoroutine(lateActivePowerUp(pTypes, lTime));
            }
            else
            {
                // Stopping clears the shield's time; it is kept, so the new shield adds to it.
                float passed = define_Passed_Time, total = define_Total_Time;
                stopPowerUp(pTypes);
                define_Passed_Time = passed;
                define_Total_Time = total;
                isDefining = true;
                PlayerController.instance.activatePowerUp(pTypes, true);
                StartCoroutine(define(lTime));
            }
        }

        if (pTypes == PowerUpTypes.CoinMagnet)
        {
            if (!isMagneting)
            {
                if (iitList.CanUseItem)
                {
                    isMagneting = true;
                    StartCoroutine(magnet(lTime));
                    iitList.addItem(pTypes);
                }
                else
                    StartCoroutine(lateActivePowerUp(pTypes, lTime));
            }
            else
            {
                // As with speed, stopping the magnet leaves its times in place, so the new timer
                // adds lTime to the remaining total.
                stopPowerUp(pTypes);
                isMagneting = true;
                PlayerController.instance.activatePowerUp(pTypes, true);
                StartCoroutine(magnet(lTime));
            }
        }

        // Type None turns on double coins once. They stay on until an untyped stop arrives while
        // not tripping.
        if (pTypes == PowerUpTypes.None && !isCoinDouble)
        {
            isCoinDouble = true;
            DataManager.instance.DoubleCoin();
        }
    }

    /// <summary>
    ///当UI上目前没有足够的道具时候，延时平滑添加
    /// </summary>
    IEnumerator lateActivePowerUp(PowerUpTypes pTypes, float lTime)
    {
        InSceneItemTimeList iitList = InSceneItemTimeList.instance;
        // Ends either when a panel frees up or when the list object is gone. Unity's overloaded
        // null check also treats a destroyed list as gone.
        while (iitList && !iitList.CanUseItem)
            yield return null;

        if (iitList == null)
            yield break;

        activatePowerUp(pTypes, lTime);
    }

    /// <summary>
    /// 对人物加速
    /// </summary>
    IEnumerator speedInCrease(float lTime)
    {
        DataManager.instance.SpeedUp();

        float preTime = this. speedUp_Passed_Time;
        this.speedUp_Total_Time += lTime;
        float fv_Switch_Time = ValidDatas.instance.timeTo_FV_SU;
        float fv_Back_Time = ValidDatas.instance.timeBackFromSpeedUp;

        Camera004Listener c4Listener = Camera004Listener.instance_004;

        // The camera goes into speed-up mode only for a fresh boost. An extended boost starts with
        // preTime above 0 and keeps its current camera.
        if (preTime == 0)
            c4Listener.EnterSpeedUp(fv_Switch_Time);

        // Each coroutine counts with its own local preTime but compares it against the shared
        // total, which later pickups can raise.
        while (preTime < this.speedUp_Total_Time)
        {
            while (isPausing) yield return null;
            while (!GameManager.instance.isGameActive()) yield return null;

            // While freezeSpeedUp is set, preTime does not advance, so frozen frames do not use up
            // boost time.
            if (!freezeSpeedUp)
            {
                pcHelper.maxForwardSpeed = pcHelper.powerUpSpeed;

                this.speedUp_Passed_Time = preTime;
                pcHelper.autoAction = true;
                preTime += Time.deltaTime;
                // The camera starts to exit once the time left drops under fv_Back_Time. With a
                // total of 13 and a back time of 2, that is after 11 seconds, and the call repeats
                // every frame from then on while the listener is enabled.
                if (preTime > speedUp_Total_Time - fv_Back_Time && c4Listener.enabled)
                {
                    c4Listener.exitSpeedUpCamera(fv_Back_Time);
                }
            }
            yield return null;
        }
        // Clearing the times lets the next pickup start a fresh total and pass the preTime == 0
        // check for the camera.
        speedUp_Passed_Time = 0;
        speedUp_Total_Time = 0;
        stopPowerUp(PowerUpTypes.SpeedIncrease);
    }

    //恢复初始速度
    public void exitSpeedUp()
    {
        // Does nothing without an active boost. It clears both times so that a later pickup starts
        // from zero.
        if (!isSpeedingUp) return;
        Camera004Listener.instance_004.exitSpeedUpCamera(ValidDatas.instance.timeTo_FV_SU);
        this.speedUp_Passed_Time = 0;
        this.speedUp_Total_Time = 0;
        stopPowerUp(PowerUpTypes.SpeedIncrease);
    }

    /// <summary>
    /// 对人物进行加护盾
    /// </summary>
    IEnumerator define(float lTime)
    {
        DataManager.instance.Invincible();
        
        float preTime = this.define_Passed_Time;
        this.define_Total_Time += lTime;
        while (preTime < define_Total_Time)
        {
            while (isPausing) yield return null;
            while (!GameManager.instance.isGameActive()) yield return null;
            
            // The stored progress is written before the increment, so it trails preTime by one
            // frame.
            define_Passed_Time = preTime;
            preTime += Time.deltaTime;
            
            yield return null;
        }

        // If a boost is running, the stop below does nothing and the shield stays on with zero
        // time left.
        define_Passed_Time = 0;
        define_Total_Time = 0;
        stopPowerUp(PowerUpTypes.Invincibility);
    }

    /// <summary>
    /// 给人物加磁铁
    /// </summary>
    /// <param name="lTime"></param>
    /// <returns></returns>
    IEnumerator magnet(float lTime)
    {
        DataManager.instance.Magnet();

        float preTime = this.magnet_Passed_Time;
        this.magnet_Total_Time += lTime;

        while (preTime < magnet_Total_Time)
        {
            while (isPausing) yield return null;
            while (!GameManager.instance.isGameActive()) yield return null;

            magnet_Passed_Time = preTime;
            preTime += Time.deltaTime;
            yield return null;
        }

        magnet_Passed_Time = 0;
        magnet_Total_Time = 0;
        stopPowerUp(PowerUpTypes.CoinMagnet);
    }

    public void stopPowerUp(PowerUpTypes pType = PowerUpTypes.None)
    {
        // After game over every stop is ignored, so effects stay on until Relive clears gameOver.
        if (gameOver) return;
        if (isSpeedIncreasing && pType == PowerUpTypes.SpeedIncrease)
        {
            pcHelper.autoAction = false;
            isSpeedIncreasing = false;
            pcHelper.FixSpeed();
            PlayerController.instance.activatePowerUp(PowerUpTypes.SpeedIncrease, false);
            // A shield whose time ran out during the boost ends with it.
            if (isDefining && define_Total_Time == 0) stopPowerUp(PowerUpTypes.Invincibility);
        }

        if (isTripping)
        {
            DragonAutoMove.dam_Instance.resetSpeed();
            AudioManager.instance.playSoundEffect(SoundEffects.DragonScream, false);
            isTripping = false;
            pcHelper.FixSpeed();
            // Stopping with no type while tripping ends the trip alone, and keeps double coins.
            if (pType == PowerUpTypes.None) return;
        }
        // The shield cannot be removed while a boost is running.
        if (isDefining && pType == PowerUpTypes.Invincibility && !isSpeedingUp)
        {
            define_Passed_Time = 0;
            define_Total_Time = 0;
            isDefining = false;
            PlayerController.instance.activatePowerUp(PowerUpTypes.Invincibility, false);
        }

        if (isMagneting && pType == PowerUpTypes.CoinMagnet)
        {
            isMagneting = false;
            PlayerController.instance.activatePowerUp(PowerUpTypes.CoinMagnet, false);
        }

        // Double coins are cleared only by an untyped stop made while not tripping.
        if (isCoinDouble && pType == PowerUpTypes.None)
        {
            isCoinDouble = false;
        }
    }

    void OnPauseGame(bool paused)
    {
        isPausing = paused;
    }

    void OnDestroy()
    {
        GameManager.instance.onPauseGame -= OnPauseGame;
    }


    public void Trip()
    {
        // The shield takes the hit and is removed, unless a boost is also running. In that case
        // the stop is ignored and the trip is still cancelled.
        if (isDefining)
        {
            stopPowerUp(PowerUpTypes.Invincibility);
            return;
        }


        // A boost ignores trips entirely.
        if (isSpeedIncreasing)
        {
            return;
        }

        CameraController.instance.shakeHorizontal();
        // Slows the player to tripSpeed for the length of the trip.
        pcHelper.maxForwardSpeed = pcHelper.tripSpeed;

        tripDuration += tripTime;
        if (!isTripping)
        {
            isTripping = true;
            // The first trip resets the dragon and starts the timer. Further trips during it only
            // add time and speed the dragon up.
            DragonAutoMove.dam_Instance.ResetDragon();
            StartCoroutine(tripProc());
        }
        else
        {
            DragonAutoMove.dam_Instance.speedUp();
        }
    }

    IEnumerator tripProc()
    {
        float preTime = 0;
        // tripDuration is read each frame, so extensions from repeated trips count. This loop
        // waits only on pause, not on isGameActive.
        while (preTime < tripDuration)
        {
            while (isPausing) yield return null;
            preTime += Time.deltaTime;
            yield return null;
        }

        while (gameOver) yield return null;
        // Ends the trip through the untyped stop, which returns early, so double coins stay on.
        // tripDuration is then cleared for the next trip.
        if (isTripping) stopPowerUp();
        tripDuration = 0;
    }

    #region character death

    public void GameOverTrigger()
    {
        StartCoroutine(GameOver());
    }

    IEnumerator GameOver()
    {
        // Set first so that stops coming from running timers are ignored from here on.
        gameOver = true;
        InputController.instance.enabled = false;
        InputController.instance.StopAllCoroutines();
        PlayerControllerHelper.instance.enabled = false;
        CameraController.instance.enabled = false;
        GetComponent<PlayerAnimation>().gameOver(GameOverType.DuckObstacle);
        if (Application.platform == RuntimePlatform.Android)
            Handheld.Vibrate();

        if (ChaseController.instance != null)
        {
            ChaseController.instance.gameOver(GameOverType.DuckObstacle);
            ChaseController.instance.enabled = false;
        }

        // Waits one second before calling restartGame(true).
        yield return new WaitForSeconds(1.0f);

        GameManager.instance.restartGame(true);
    }


    public void Relive()
    {
        gameOver = false;
        InputController.instance.enabled = true;
        PlayerControllerHelper.instance.enabled = true;

        // A player with no parent transform resumes running. A parented player goes idle.
        if (transform.parent == null)
            GetComponent<PlayerAnimation>().run();
        else
            GetComponent<PlayerAnimation>().idle();

        if (ChaseController.instance != null)
        {
            // The chaser is given the Quit type, then switched back on.
            ChaseController.instance.gameOver(GameOverType.Quit);
            ChaseController.instance.enabled = true;
        }
    }
    

    #endregion
}
