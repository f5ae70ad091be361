/*
 * Shows a countdown icon for one active power-up. copyAnimInfo claims the icon and starts
 * lerpToTargetPoint, which waits for PlayerPowerUpListener, slides the icon to a target point,
 * then flashes and shakes it while the remaining-time fill tracks the listener's percentage. When
 * that percentage reaches zero, the icon slides back horizontally and EndUse frees it and reports
 * to InSceneItemTimeList.
 */
using UnityEngine;
using System.Collections;

public class Inscene_Item_TimeListener : PurchaseButton {

	public UISprite missingTimeTip;
	public UISprite flashEdgeLight;
	/// <summary>
	/// Set by copyAnimInfo and cleared by EndUse, so an icon that is in use ignores further
	/// copyAnimInfo calls.
	/// </summary>
	private bool inUsing = false;
	private bool atTargetPoint = false;
	public float transitionInTime = 0.25f;
	public float transitionOutTime = 0.25f;
	public float flashRate = 0.25f;	
	private CameraHorShake chShake{
		get{ return uiTexture.GetComponent<CameraHorShake>(); }
	}
	
	public bool isUsing{
		get{ return inUsing; }
	}
	
	public bool hasReachedTarget{
		get{ return atTargetPoint; }
	}
	
	protected PowerUpTypes bindPuTypes = PowerUpTypes.None;
	private PlayerPowerUpListener ppuListener{
		get{ return PlayerPowerUpListener.instance; }
	}
	
	public void copyAnimInfo(powerUpTipInfo putInfo, Vector3 targetPoint){
		if (inUsing) return;
		inUsing = true;
		
		folderPath = putInfo.folderPath;
		animSeriaze = putInfo.seriazeNames;
		StartCoroutine(Start());
		flashEdgeLight.alpha = 0;
		StartCoroutine(lerpToTargetPoint(targetPoint, putInfo.puTypes));
	}
	
	public bool isActivePowerUp(PowerUpTypes pTypes){
		return bindPuTypes == pTypes;
	}
	
	IEnumerator lerpToTargetPoint(Vector3 targetPoint, PowerUpTypes pTypes){
		while (!ppuListener) yield return null;
		// The type is bound only after the listener exists, so isActivePowerUp answers false until
		// then.
		bindPuTypes = pTypes;
		
		float msTimePercent = ppuListener.mtPercent (pTypes);
		
		// A power-up with no time left releases the icon at once, without moving it.
		if (msTimePercent == 0) {
			EndUse();
			yield break;
		}
		
		Vector3 position = transform.position;
		position.y = targetPoint.y;
		
		Vector3 fromPoint = position;

		//設定剩餘時間要完全顯示
		missingTimeTip.fillAmount = 1;
		
		float preTime = 0;
		while (preTime < transitionInTime) {
			float lerpValue = preTime/transitionInTime;
			// Each frame moves a growing fraction of the remaining distance, and the snap below
			// guarantees the exact end point.
			position = Vector3.Lerp (position, targetPoint, lerpValue);
			transform.position = position;
			
			preTime += Time.deltaTime;
			yield return null;
		}
		atTargetPoint = true;
		transform.position = targetPoint;
		
		float currentRate = 0;
		while (msTimePercent > 0) {
			//若還未晃動則開始震動
			if (chShake && (!chShake.IsShaking)) {
				ValidDatas vd = ValidDatas.instance;
				float radius = vd.ITEM_ICON_shakeRadius;
				float amplitude = vd.ITEM_ICON_amplitude;
				float time = vd.ITEM_ICON_time;
				chShake.ShakeRandomRadius(radius, amplitude, time);
			}
			
			// The alpha follows a sine of a counter that grows by flashRate each frame; at 0.25
			// one cycle takes about 25 frames, and it goes negative for half of each cycle.
			currentRate += flashRate;
			flashEdgeLight.alpha = Mathf.Sin(currentRate);
			
			msTimePercent = ppuListener.mtPercent (pTypes);
			missingTimeTip.fillAmount = msTimePercent;
			yield return null;
		}
		
		flashEdgeLight.alpha = 0;
		missingTimeTip.fillAmount = 0;
		// The return target keeps the target's y and z and only restores the starting x.
		targetPoint.x = fromPoint.x;
		
		preTime = 0;
		while (preTime < transitionOutTime) {
			float lerpValue = preTime/transitionOutTime;
			position = Vector3.Lerp (position, targetPoint, lerpValue);
			transform.position = position;
			
			preTime += Time.deltaTime;
			yield return null;
		}
		
		EndUse ();
	}
	
	/// <summary>
	/// Clears the binding and flags so the icon can be claimed again, then hands it back to the
	/// list.
	/// </summary>
	public void EndUse(){
		bindPuTypes = PowerUpTypes.None;
		atTargetPoint = false;
		inUsing = false;
		InSceneItemTimeList.instance.EndUse(this);
	}
}
