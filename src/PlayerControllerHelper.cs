/*
 * Moves the player each physics step along guide transforms of the platform below, layering a
 * sideways offset and jump height on top. FixedUpdate casts down against the Protect layer and
 * finds the PlatformLink. It blends the platform's current guide toward PlatformLink.cmpPoint
 * through the acceleration event (HorMoveEvent), then eases the transform toward that target
 * through the final-position event (setFinalPos). With no platform or no guide it falls back to
 * fixTransform, which levels the heading and pushes forward by forwardSpeed. Jumps follow a
 * parabola whose start speed Start derives from the controller's jump height and gravity, so Start
 * must run before any jump.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
///  修复 Player 的难过，包括 横移，主动跳跃，自动跳跃
/// </summary>
public class PlayerControllerHelper : MonoBehaviour 
{
	public bool continueWalkWhileTargetNull = true;
	
	public float turnAngle = 5;
	
	/// <summary>
	/// Used by Regression: a target link qualifies only when its first walk guide point is closer
	/// to the player than this.
	/// </summary>
	public float regressionDistance = 10;
	
	public bool isGirl;
	
	/// <summary>
	/// Breakpoints for moveHorizontalByAcceleration, expected in ascending absAccelerate order;
	/// each pairs an acceleration magnitude with a sideways range, and values between neighbours
	/// are interpolated linearly.
	/// </summary>
	public HormoveSettings[] hmSettings;
	
	/// <summary>
	/// Hook signatures; the ref parameters let each handler rewrite the position and rotation that
	/// FixedUpdate later applies.
	/// </summary>
	public delegate void AccelerateEvent(ref Vector3 targetPosition,ref Quaternion targetRot); 
	public delegate void TripEvent(bool right);
	public delegate void JumpEvent();
	public delegate void TransformFixEvent(ref Vector3 position,ref Quaternion rotation);
	public delegate void FinalPositionEvent(ref Vector3 position,ref Quaternion rotation,ref Vector3 targetPosition,ref Quaternion targetRotation);
	
	/// <summary>
	/// Awake subscribes HorMoveEvent, Trip, JUMP, fixTransform and setFinalPos to these in order;
	/// being protected, subclasses can attach further handlers.
	/// </summary>
	protected event AccelerateEvent aclEvent;
	protected event TripEvent tpEvent;
	protected event JumpEvent jpEvent;
	protected event TransformFixEvent tfEvent;
	protected event FinalPositionEvent fpEvent;
	
	/// <summary>
	/// True only when a platform is current, the target is among its exit links, and the target's
	/// first walk guide point is within regressionDistance; with no current platform it returns
	/// false.
	/// </summary>
	public bool Regression(PlatformLink targetPlatform){
		if(!CurrentPlatform){return false;}
		List<PlatformLink> exitLinks = new List<PlatformLink>();
		exitLinks.AddRange(CurrentPlatform.exitLinks);
        if (!exitLinks.Contains(targetPlatform))
        {
            return false;
        }
		return Vector3.Distance(targetPlatform.walkGuidarPoints[0].position,transform.position) < regressionDistance; 
	}
	
	
	/// <summary>
	/// Bound on horizontalMove in both directions; changeSlot(bool) shifts by exactly this amount,
	/// so with 2 the lanes are -2, 0 and 2.
	/// </summary>
	public float MaxRange = 2;
	/// <summary>
	/// Candidate values for maxForwardSpeed, the speed forwardSpeed eases toward: FixSpeed chooses
	/// among maxSpeed, tripSpeed and bossLevelSpeed, bounceJump among the two bounce speeds, Start
	/// begins at minSpeed.
	/// </summary>
	public float maxSpeed = 0.6f;
	public float minSpeed = 0.3f;
	public float tripSpeed = 0.3f;
	public float powerUpSpeed = 1.1f;
	public float dropDownSpeed = 0.1f;
	public float turnSpeed = 0.5f;
	public float cablePlatformSpeed = 0.6f;
	public float bounceJumpSpeed = 0.11f;
	public float bounceFarJumpSpeed = 0.35f;
	/// <summary>
	/// Added to the jump arc; JUMP() sets it to moveOffHeight, JUMP(float) to its argument, and a
	/// landing happens once jumpHeight plus this falls to moveOffHeight.
	/// </summary>
	[HideInInspector]public float baseJumpValue;
	public float bossLevelSpeed = 0.6f;
	
	/// <summary>
	/// Selects the message FixedUpdate sends when the platform has no guide: AutoAction when set,
	/// OnTargetNull otherwise.
	/// </summary>
	[HideInInspector]public bool autoAction;
	
	/// <summary>
	/// Gravity multiplier during a jump while slideDown is set and aboveSqurrel is not; the default
	/// 2 doubles gravity.
	/// </summary>
	public float slideDownValue = 2;
	
	/// <summary>
	/// Gravity multiplier while slotChange is set, overriding slideDownValue; a bounce overrides
	/// both back to 1.
	/// </summary>
	public float slotValue = 2;
	
	/// <summary>
	/// Multiplies the jump start speed while bounce is set.
	/// </summary>
	public float bouncePower = 2;
	
	/// <summary>
	/// Per-step change of realHorMove in free horizontal mode, and per-step growth of the lerp ramp
	/// in lane mode.
	/// </summary>
	public float horMoveSpeed = 0.1f;
	private float realHorMoveSpeed = 0;
	
	[HideInInspector]public bool slideDown;
	
	[HideInInspector]public bool aboveSqurrel;

    /// <summary>
    /// Gap kept between the guide point and the player along the guide's forward axis, which acts
    /// as the player's up; also the height a jump lands at.
    /// </summary>
    [HideInInspector]
    public float moveOffHeight;

    /// <summary>
    /// forwardSpeed eases toward this each step, and setFinalPos scales its blend factor by it.
    /// </summary>
    [HideInInspector]
    public float maxForwardSpeed;
	[HideInInspector]public bool slotChange;
	[HideInInspector]public bool bounce;

    public bool InTheTube
    {
        get
        {
            // True when no platform is current or the current platform's object is tagged
            // TubeRoad.
            return !CurrentPlatform || CurrentPlatform.gameObject.tag == "TubeRoad";
        }
    }

    private bool isJumping;
    private float pauseTime = -1;
    private bool startTransition;
    private bool onGround = true;
    private float forwardSpeed;
    private RaycastHit hit;
    private PlayerAnimation pAnimation;
    private float maxHeightTime;
    private float startSpeed;
    /// <summary>
    /// Multiplier on the 0.15 easing factor that pulls forwardSpeed toward maxForwardSpeed.
    /// </summary>
    protected float key = 1;
    private GameManager gameManager;
    /// <summary>
    /// Set by the first instance to Awake; later instances leave it unchanged.
    /// </summary>
    public static PlayerControllerHelper instance;
    private PlatformLink tappingPlat;

    public bool IsJumping
    {
        get
        {
            return isJumping;
        }
    }
    public float MaxHeightTime
    {
        get
        {
            return maxHeightTime;
        }
    }

    #region horizontal movement

    /// <summary>
    /// Requested sideways offset, kept in [-MaxRange, MaxRange]; realHorMove is the offset actually
    /// applied, which FixedUpdate walks toward this value.
    /// </summary>
    private float horizontalMove;
    private float realHorMove;
    
    public float HorMove
    {
        get
        {
            return horizontalMove;
        }
    }
    public float RealHorMove
    {
        get
        {
            return realHorMove;
        }
    }
    
    Vector3 targetGuidarPosition = Vector3.zero;
    
    public bool continueWalking;
    
    public bool AbovePlat
    {
        get
        {
            // Casts straight down from the collider centre against the Protect layer only, and
            // overwrites the shared hit field as a side effect.
            Ray ray = new Ray(collider.bounds.center, -transform.up);
            return Physics.Raycast(ray, out hit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("Protect"));
        }
    }
    public PlatformLink CurrentPlatform
    {
        get
        {
            return tappingPlat;
        }
    }

    /// <summary>
    /// Clears isJumping first so JUMP is not ignored, ends sliding and any power-up, and freezes
    /// speed-up. It sets the bounce speed and jumps with the camera height unlocked, then waits for
    /// HorMoveEvent to land the player. Finally it re-enables the dragon, relocks the camera and
    /// restores speed through FixSpeed.
    /// </summary>
    IEnumerator bounceUp(bool nearJump)
    {
        isJumping = false;
        PlayerController.instance.slideBreak();
        PlayerPowerUpListener.instance.stopPowerUp(PowerUpTypes.None);
        PlayerPowerUpListener.instance.freezeSpeedUp = true;
        bounceJump(nearJump);
        JUMP();
        CameraController.instance.lockHeight = false;
        AudioManager.instance.playSoundEffect(SoundEffects.BOUNCE_EFFECT,false);
        while (isJumping)
            yield return null;
        DragonAutoMove.dam_Instance.enableDragon = true;
        CameraController.instance.lockHeight = true;
        FixSpeed();
        bounce = false;
    }

    public void bounceJump(bool nearJump)
    {
        // Marks the jump as a bounce, which makes HorMoveEvent use bouncePower and plain gravity.
        bounce = true;
        if (nearJump)
        {
            maxForwardSpeed = bounceJumpSpeed;
        }
        else
        {
             maxForwardSpeed = bounceFarJumpSpeed;
        }
    }

    #endregion horizontal movement

    void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
        aclEvent += HorMoveEvent;
        tpEvent += Trip;
        jpEvent += JUMP;
        tfEvent += fixTransform;
        fpEvent += setFinalPos;
    }

    PlayerController pController;

    void Start()
    {
        // Time to apex is sqrt(2h / -g) and the start speed is -g times that; with jumpHeight 2
        // and gravity -20 this gives about 0.447 s and 8.94, so gravity must be negative.
        maxForwardSpeed = minSpeed;
        pController = PlayerController.instance;
        pAnimation = GetComponent<PlayerAnimation>();

        gameManager = GameManager.instance;
        gameManager.onPauseGame += OnPauseGame;
        maxHeightTime = Mathf.Sqrt(2 * pController.jumpHeight / -pController.gravity);
        startSpeed = -pController.gravity * maxHeightTime;
    }
    public void OnPauseGame(bool pause)
    {
        // A disabled component gets no FixedUpdate, and attackProc stops counting time until it is
        // enabled again.
        enabled = !pause;
    }
    public void GameOver()
    {
        gameManager.onPauseGame -= OnPauseGame;
    }

    public void startGame()
    {
        // FixedUpdate does nothing until this flag is set.
        startTransition = true;
        Example.instance.StartLevel();
    }

    /// <summary>
    /// Leaves rotation unchanged if either point or normal is zero, and never changes position.
    /// Otherwise it flattens both wall normals and turns each into a horizontal direction along its
    /// wall. Each is flipped to agree with the current facing, and the player faces their average.
    /// </summary>
    public void FixPlayer(Vector3 pointLeft, Vector3 pointRight, Vector3 normalLeft, Vector3 normalRight, ref Vector3 position, ref Quaternion rotation)
    {
        if (pointLeft == Vector3.zero || pointRight == Vector3.zero)
        {
            return;
        }
        if (normalLeft == Vector3.zero || normalRight == Vector3.zero)
        {
            return;
        }
        normalLeft.y = 0;
        normalRight.y = 0;
        Vector3 forwardLeft = Vector3.Cross(Vector3.up, normalLeft);
        forwardLeft = Vector3.Dot(transform.forward, forwardLeft) > 0 ? forwardLeft : -forwardLeft;
        Vector3 forwardRight = Vector3.Cross(Vector3.up, normalRight);
        forwardRight = Vector3.Dot(transform.forward, forwardRight) > 0 ? forwardRight : -forwardRight;
        rotation = Quaternion.LookRotation((forwardLeft + forwardRight) / 2);
    }

    /// <summary>
    /// Order matters: boss mode is checked last, so bossLevelSpeed beats tripSpeed, which beats
    /// maxSpeed.
    /// </summary>
    public void FixSpeed()
    {
        maxForwardSpeed = maxSpeed;
        PlayerPowerUpListener.instance.freezeSpeedUp = false;
        if (PlayerPowerUpListener.instance.IsTripping)
        {
            maxForwardSpeed = tripSpeed;
        }
        if (BossModeExit.bossBattle)
        {
            maxForwardSpeed = bossLevelSpeed;
        }
    }

    public void pullDown()
    {
        // Only acts during a jump; pullDownProc then takes over the descent.
        if (!isJumping)
        {
            return;
        }
        StartCoroutine(pullDownProc());
    }

    float jumpTime;
    bool abovePlatform;
    Transform targetTransform;

    public bool SlideDownUp(float timePassed)
    {
        return timePassed > maxHeightTime && slideDown && !aboveSqurrel;
    }

    float jumpHeight;
    public float jpHeight
    {
        get
        {
            return jumpHeight;
        }
    }

    IEnumerator pullDownProc()
    {
        // Casts down on all layers; with nothing below, the jump simply ends.
        Ray ray = new Ray(collider.bounds.center, -transform.up);
        if (!Physics.Raycast(ray, out hit))
        {
            isJumping = false;
            yield break;
        }
        float gravityKey = slideDown && !aboveSqurrel ? slideDownValue : 1;
        // Continues the current arc from jumpTime and places the player along the hit normal at
        // jumpHeight minus moveOffHeight above the hit point, until the height drops to
        // moveOffHeight.
        jumpHeight = startSpeed * jumpTime + 0.5f * pController.gravity * gravityKey * jumpTime * jumpTime;
        while (jumpHeight > moveOffHeight)
        {
            transform.position = hit.point + hit.normal * (jumpHeight - moveOffHeight);
            jumpTime += Time.fixedDeltaTime;
            jumpHeight = startSpeed * jumpTime + 0.5f * pController.gravity * jumpTime * jumpTime;
            yield return null;
        }
        jumpHeight = 0;
        slideDown = false;
        // Snaps to exactly the ride height before clearing the jump.
        transform.position = hit.point + hit.normal * moveOffHeight;
        isJumping = false;
    }

   public void HorMoveEvent(ref Vector3 targetPosition, ref Quaternion targetRot)
   {
        // With no comparison point, both targets stay as FixedUpdate set them.
        Transform cmp = PlatformLink.cmpPoint;
        if (!cmp)
        {
            return;
        }
        if (!directionTip)
        {
            directionTip = new GameObject("directionTip");
        }
		// PointOff / pointStep is the blend fraction between the current guide and cmpPoint; 0.25
		// places the target a quarter of the way along.
		float pointFraction = tappingPlat.PointOff / tappingPlat.pointStep;
        targetRot = Quaternion.Lerp(targetTransform.rotation, cmp.rotation, pointFraction);
        targetPosition = Vector3.Lerp(targetTransform.position, cmp.position, pointFraction);
        // directionTip holds the blended rotation so its axes can be read; the rotation is then
        // rebuilt so the guide's up becomes the player's forward and the guide's forward the
        // player's up.
        directionTip.transform.rotation = targetRot;
		targetRot = Quaternion.LookRotation(directionTip.transform.up, directionTip.transform.forward);
        // Shifts sideways by realHorMove and lifts the target by moveOffHeight along the player's
        // up.
        targetPosition = targetPosition - realHorMove * directionTip.transform.right + directionTip.transform.forward * moveOffHeight;
        if (isJumping)
        {
            // Gravity multiplier precedence: slideDownValue while sliding, then slotValue while
            // slotChange is set, then 1 for a bounce.
            float gravityKey = slideDown && !aboveSqurrel ? slideDownValue : 1;
			gravityKey = this.slotChange? slotValue:gravityKey;
			gravityKey = bounce? 1.0f:gravityKey;
			float power = bounce ? bouncePower : 1;
            jumpTime += Time.fixedDeltaTime;
            // h = v0 * power * t + 0.5 * g * gravityKey * t²; with v0 8.94, g -20 and t 0.5 this
            // is 4.47 - 2.5 = 1.97.
            jumpHeight = startSpeed * power * jumpTime + 0.5f * pController.gravity * gravityKey * jumpTime * jumpTime;
            if (jumpHeight + baseJumpValue > moveOffHeight)
            {
                // Since JUMP() sets baseJumpValue to moveOffHeight, the rise is just jumpHeight in
                // the usual case.
                targetPosition += directionTip.transform.forward * (jumpHeight - moveOffHeight + baseJumpValue);
            }
            else
            {
                // Landing resets every jump modifier and returns the animation to running.
                jumpHeight = 0;
			    slideDown = false;
				slotChange = false;
				bounce = false;
                pAnimation.run();
                isJumping = false;
            }
        }
    }

    public void setFinalPos(ref Vector3 position, ref Quaternion rotation, ref Vector3 targetPosition, ref Quaternion targetRot)
    {
        // Blend factor is 0.3 * maxForwardSpeed / 0.6: 0.3 at speed 0.6 and 0.15 at 0.3. Outside
        // free horizontal mode, position snaps to the target and only rotation is smoothed.
        position = Vector3.Lerp(position, targetPosition, 0.3f * maxForwardSpeed / 0.6f); 
        rotation = Quaternion.Lerp(rotation, targetRot, 0.3f * maxForwardSpeed / 0.6f);
        if (!InputController.instance.freeHorizontalMovement)
        {
            position = targetPosition;
        }
    }

    public void SetPlatform(PlatformLink plat)
    {
        tappingPlat = plat;
    }
		
	public void changeSlot(bool right)
	{
		// With a tutorial UI present, only the prompted input passes. Jump or Slide prompts block
		// slot changes, a side prompt blocks the other direction, and an accepted change lets the
		// tutorial continue.
		if(TrainUIManager.instance)
		{
			if(TrainUIManager.instance.playerInputEvent == "Jump"){return;}
			if(TrainUIManager.instance.playerInputEvent == "Slide"){return;}
			if(TrainUIManager.instance.playerInputEvent == "RightSlot" && right == false){return;}
			if(TrainUIManager.instance.playerInputEvent == "LeftSlot" && right == true){return;}
			TrainUIManager.instance.canContinue = true;
		}
		moveHorizontally(right ? MaxRange : -MaxRange);
		realHorMoveSpeed = 0;
	}

    public void changeSlot(float horValue)
    {
        // Sets the requested offset directly, clamped to the lane range.
        horizontalMove = Mathf.Clamp(horValue, -MaxRange, MaxRange);
        realHorMoveSpeed = 0;
    }

    public bool IsAttacking
    {
        get
        {
            return isAttacking;
        }
    }

    public void Attack()
    {
        // Ignored while sliding or while an attack is already running; attackProc clears the flag.
        if (pController.IsSliding)
        {
            return;
        }
        if (isAttacking)
        {
            return;
        }
        isAttacking = true;
        pAnimation.attack();
        StartCoroutine(attackProc());
    }
	 
    IEnumerator attackProc()
    {
        // Duration is clip length over playback speed, so a 1 s clip at speed 2 lasts 0.5 s.
        // Time.fixedDeltaTime is added once per frame and not while disabled, so pauses extend the
        // attack.
        float duration = animation[pAnimation.attackAnimationName].length / pAnimation.attackSpeed;
        float preTime = 0;
        while (preTime < duration)
        {
            while (!enabled)
                yield return null;
            preTime += Time.fixedDeltaTime;
            yield return null;
        }
        pAnimation.run();
        isAttacking = false;
    }

    /// <summary>
    /// Signed lerp factor for lane mode; hmcValue exposes it clamped to [-1, 1] and stores the
    /// clamped value.
    /// </summary>
    float hormoveCompleteValue;
    float hormoveSpeedValue;
    public float hmcValue
    {
        get
        {
            hormoveCompleteValue = Mathf.Clamp(hormoveCompleteValue, -1, 1);
            return hormoveCompleteValue;
        }
    }

    void FixedUpdate()
    {
        // Nothing moves until the game is active and startGame has run.
        if (!GameManager.instance.isGameActive() || !startTransition)
        {
            return;
        }
        forwardSpeed = Mathf.Lerp(forwardSpeed, maxForwardSpeed, 0.15f * key);
        Vector3 targetPosition = transform.position;
        Quaternion targetRot = transform.rotation;
        Ray ray = new Ray(collider.bounds.center, -transform.up);
        // A cliff platform keeps the player following guides even when nothing on the Protect
        // layer lies below.
        if (Physics.Raycast(ray, out hit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("Protect")) || tappingPlat && tappingPlat.cliff)
        {
            abovePlatform = true;
            // A platform is picked up from the hit object's root only when none is current.
            if (hit.transform && !tappingPlat)
            {
                tappingPlat = hit.transform.root.GetComponent<PlatformLink>();
            }
            targetTransform = tappingPlat.getCurrentGuidar();
            if (targetTransform)
            {
                if (InputController.instance.freeHorizontalMovement)
                {
                    // Free mode steps realHorMove toward the target by horMoveSpeed, zeroing tiny
                    // values and clamping overshoot; target 2 at 0.1 is reached in 20 steps.
                    if (Mathf.Abs(realHorMove) < horMoveSpeed)
                        realHorMove = 0;
                    realHorMove += realHorMove < horizontalMove ? horMoveSpeed : realHorMove > horizontalMove ? -horMoveSpeed : 0;
                    if (Mathf.Abs(realHorMove) > Mathf.Abs(horizontalMove) && realHorMove * horizontalMove > 0)
                        realHorMove = horizontalMove;
                }
                else if (horizontalMove != realHorMove)
                {
                    // Lane mode ramps the lerp factor by horMoveSpeed / MaxRange each step: with 2
                    // and 0.1 it goes 0, 0.05, 0.1 and so on. At 1 the lerp lands exactly and the
                    // ramp restarts; the sign term only records direction for hmcValue.
                    hormoveCompleteValue = hormoveSpeedValue / MaxRange * (horizontalMove - realHorMove) / Mathf.Abs(horizontalMove - realHorMove);
                    realHorMove = Mathf.Lerp(realHorMove, horizontalMove, Mathf.Abs(hormoveCompleteValue));
                    hormoveSpeedValue += horMoveSpeed;
                    if (Mathf.Abs(hormoveCompleteValue) >= 1)
                    {
                        hormoveSpeedValue = 0;
                    }
                }
                Vector3 position = targetTransform.position;
                // Default target is the guide itself, used when HorMoveEvent finds no comparison
                // point.
                Quaternion rot = Quaternion.LookRotation(targetTransform.up, targetTransform.forward);
                if (aclEvent != null)
                {
                    aclEvent(ref position, ref rot);
                }
                if (fpEvent != null)
                {
                    fpEvent(ref targetPosition, ref targetRot, ref position, ref rot);
                }
            } else
            {
                // Without a guide, the platform is notified and the player moves freely through
                // fixTransform.
                if (!autoAction)
                {
                    tappingPlat.SendMessage("OnTargetNull", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    tappingPlat.SendMessage("AutoAction", SendMessageOptions.DontRequireReceiver);
                }
                if (tfEvent != null)
                {
                    tfEvent(ref targetPosition,ref targetRot);
                }
            }
		}else
		{
            // Off every platform, movement falls back to fixTransform and the current platform is
            // forgotten.
            abovePlatform = false;
            if (tfEvent != null)
            {
                tfEvent(ref targetPosition,ref targetRot);
            }
            tappingPlat = null;
        }
        transform.position = targetPosition;
        transform.rotation = targetRot;
    }

    public void moveHorizontally(float amount)
    {
        horizontalMove += amount;
        horizontalMove = Mathf.Clamp(horizontalMove, -MaxRange, MaxRange);
    }
	
	public void moveHorizontalByAcceleration(float acclerate)
	{
        // A platform with freezeHorMove treats input as zero acceleration.
        if (CurrentPlatform && CurrentPlatform.freezeHorMove)
        {
            acclerate = 0;
        }
		// Piecewise-linear lookup keeping the sign: below the first breakpoint horizontalMove
		// keeps its old value, and at or past the last it jumps to full MaxRange. With breakpoints
		// (0.1, 0) and (0.3, 2), acceleration -0.2 gives 1, then -1.
		float sign = acclerate < 0? -1:1;
		for(int i = 0;i < hmSettings.Length;i++)
		{
            if (i == hmSettings.Length - 1 && Mathf.Abs(acclerate) >= hmSettings[i].absAccelerate)
            {
                horizontalMove = MaxRange * sign;
                break;
            }
			if(Mathf.Abs(acclerate) >= hmSettings[i].absAccelerate && Mathf.Abs(acclerate) < hmSettings[i + 1].absAccelerate)
			{
				horizontalMove = (Mathf.Abs(acclerate) - hmSettings[i].absAccelerate) * (hmSettings[i + 1].absRange - hmSettings[i].absRange) / (hmSettings[i + 1].absAccelerate - hmSettings[i].absAccelerate) + hmSettings[i].absRange;
				horizontalMove *= sign;
			}
		}
		horizontalMove = Mathf.Clamp(horizontalMove, -MaxRange, MaxRange);
	}
	
	public float sensitiveAngle
	{
		get
		{
			// Maps the offset to 15 degrees per unit and truncates toward zero to a multiple of
			// 10; 1.2 gives 18, then 10, and -1 gives -15, then -10.
			int angle=Mathf.RoundToInt(horizontalMove * 15);
			angle -= angle % 10;
			return angle;
		}
	}

    public void fixTransform(ref Vector3 position,ref Quaternion rotation)
    {
        // Rebuilds a level forward from the right axis, flips it to the current facing, and eases
        // 15% toward that level rotation each step.
        Vector3 flatForward = Vector3.Cross(Vector3.up, transform.right);
        if (Vector3.Dot(flatForward, transform.forward) < 0)
        {
            flatForward *= -1;
        }
        Quaternion rot = Quaternion.LookRotation(flatForward, Vector3.up);
        rotation = Quaternion.Lerp(rotation, rot, 0.15f);
        // Advances along the current facing by forwardSpeed.
        position += transform.forward * forwardSpeed;
    }

    public void ExecuteJump()
    {
        if (jpEvent != null)
        {
            jpEvent();
        }
    }

    public void JUMP()
    {
        // Ignored mid-jump; baseJumpValue set to moveOffHeight starts the arc from the normal ride
        // height.
        if (isJumping)
        {
            return;
        }
        isJumping = true;
        jumpTime = 0;
        pAnimation.jump();
		baseJumpValue = moveOffHeight;
		AudioManager.instance.playSoundEffect(SoundEffects.JumpSoundEffect,isGirl);
    }

    public void JUMP(float bj_Value)
    {
        if (isJumping)
        {
            return;
        }
        isJumping = true;
        jumpTime = 0;
        pAnimation.jump();
        // Same as JUMP() but with the given base height added to the arc.
        baseJumpValue = bj_Value;
        AudioManager.instance.playSoundEffect(SoundEffects.JumpSoundEffect, isGirl);
    }

    public void JumpBreak()
    {
        // Clears only the flag; slideDown, slotChange, bounce and jumpHeight keep their values.
        isJumping = false;
    }

    /// <summary>
    /// Works only on a current platform carrying a TurnTrigger, and returns that trigger's own
    /// answer.
    /// </summary>
    public bool turn(bool rotateRight)
    {
        if (!tappingPlat)
        {
            return false;
        }
        TurnTrigger trigger = tappingPlat.GetComponent<TurnTrigger>();
        if (!trigger)
        {
            return false;
        }
        bool result = trigger.turn(rotateRight);
        float remainTime = trigger.acceptTurnAward * maxForwardSpeed / Time.deltaTime;
        Transform tmpT = tappingPlat.walkGuidarPoints[tappingPlat.walkGuidarPoints.Count - 1];
        return result;
    }
    bool dtNeedWait;
    /// <summary>
    /// Allowed only in free horizontal mode, outside a jump, and while no dodge is running;
    /// dtNeedWait blocks re-entry until doTrip ends.
    /// </summary>
    public void Trip(bool right)
    {
        if (!InputController.instance.freeHorizontalMovement)
        {
            return;
        }
        if (isJumping || dtNeedWait)
        {
            return;
        }
        dtNeedWait = true;
        StartCoroutine(doTrip(right));
    }
    public float tripDistance = 3;
    IEnumerator doTrip(bool right)
    {

        // A sideways cast against the Protect layer finds the target wall; with no hit the dodge
        // is dropped.
        Ray ray = new Ray(collider.bounds.center, transform.right * (right ? 1 : -1));
        if (!Physics.Raycast(ray, out hit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("Protect")))
        {
            dtNeedWait = false;
            yield break;
        }
        Vector3 targetPosition = hit.point + (collider.bounds.extents.x) * hit.normal;

        // Steps tripDistance toward the wall per frame while it is farther than tripDistance plus
        // half the collider width; a wall 10 away with 3 and 0.5 takes three steps.
        while (tripDistance + collider.bounds.extents.x < Vector3.Distance(hit.point, collider.bounds.center))
        {
            ray = new Ray(collider.bounds.center, transform.right * (right ? 1 : -1));
            if (!Physics.Raycast(ray, out hit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("Protect")))
            {
                dtNeedWait = false;
                yield break;
            }
            targetPosition = hit.point + (collider.bounds.extents.x) * hit.normal;
            transform.position += ray.direction * tripDistance;

            yield return null;
        }
        // Keeps the transform's offset from the collider centre, so the collider's side ends
        // touching the wall.
        Vector3 direction = transform.position - collider.bounds.center;
        transform.position = targetPosition + direction;

        PlayerPowerUpListener.instance.Trip();
        dtNeedWait = false;
    }
	
	/// <summary>
	/// Created on demand by HorMoveEvent and used only to read the axes of the blended rotation.
	/// </summary>
	GameObject directionTip;

	bool isAttacking;
	
	public float speedReliveDuration = 15;
}
