/*
 * Ends the game as a pit death when the player enters this box or drops below it, and saves a
 * point to revive them at.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]

public class DeathTrigger : MonoBehaviour {

	public static DeathTrigger dTrigger = null;

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
		{
			GameOverEvent();
		}
	}

	public void GameOverEvent()
	{
		dTrigger = this;
		GameManager.instance.gameOver(GameOverType.Pit, true);
		
		// 创建复活点
		if (!relivePoint)
		{
			// Only the first death creates the point, so later deaths keep the original position.
			relivePoint = new GameObject("RELIVEPOINT").transform;
			relivePoint.transform.position = PlayerController.instance.transform.position;
			relivePoint.transform.parent = this.transform;
		}
		
	}

    void Update()
    {
        // 判断玩家是否在物体范围内
        Transform player = PlayerController.instance.transform;
        Vector3 playerPos = player.position;
        // Setting the player's height to the box centre makes Contains test only the horizontal
        // footprint, so a player far below still counts.
        playerPos.y = collider.bounds.center.y;
        if (player && collider.bounds.Contains(playerPos) )
        {
            if (player.position.y < collider.bounds.min.y)
            {
                GameOverEvent();
            }
        }
    }

	
	private Transform relivePoint;
	// 角色复活
	public void Relive()
	{
		Transform rp = this.transform.Find("RELIVEPOINT");
		if (!rp)
			return;
		
		// Places the player two units ahead of the saved point along their current facing.
		PlayerController.instance.transform.position = rp.position + PlayerController.instance.transform.forward*2.0f;
	}
}
