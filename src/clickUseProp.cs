/*
 * Turns a prop button into a power-up: finishing a use activates pTypes for lastTime.
 */
using UnityEngine;

public class clickUseProp : InSceneItemUse {
	public PowerUpTypes pTypes;
	public float lastTime = 60;
	private PlayerPowerUpListener ppuListener{
		get{ return PlayerPowerUpListener.instance; }
	}
	
	protected void Awake () {
		base.Awake ();
		eauClick += p_EndUse;
		ebuClick += USE_ENABLE_EXAM;
	}
	
	protected void USE_ENABLE_EXAM(){
		// Before a use, the button is enabled only if that power-up isn't already running; other
		// types keep their current state.
		if (!ppuListener || count == 0) {
			DisableUsage();
			return;
		}
		
		switch (pTypes) {
		case PowerUpTypes.CoinMagnet:
			if (ppuListener.IsMagneting) DisableUsage();
			else EnableUsage();
			break;
		case PowerUpTypes.Invincibility:
			if (ppuListener.isInvincible) DisableUsage();
			else EnableUsage();
			break;
		}
	}
	
	public void p_EndUse () {
		ppuListener.activatePowerUp (pTypes, lastTime);
	}
}
