/*
 * Draws a running coin total through OnGUI, one texture per digit. It animates a coin image from
 * the screen point of each collected object toward the end of the digits. addCoin adds the
 * object's child count and starts the animation. GameOver is guarded by a static flag shared by
 * all instances; it clears the spawner and pause objects and sends the total onward.
 */
using UnityEngine;

public class MoneyCountEvent : MonoBehaviour {

    public float offset = -5;
    public Vector2 letterSize = new Vector2(20, 20);
    public Vector2 coinSize = new Vector2(512, 108);
    public int unitLetterCount = 2;
    public static bool gameOver = false;
    public AudioClip Money_DownSound;
    public AudioClip addCointSound;
    public Texture2D unit;
    int sum;
    int coinAdd = -1;
    float upRange;
    Vector2 point = Vector2.zero;
    Vector2 coinTargetPoint = Vector2.zero;
    public float androidScaleKey = 1.5f;
	
	
    void Start()
    {

    }

    void Update()
    {

    }

    void OnGUI()
    {
        Rect letterRect;
        letterRect = new Rect();

        letterRect.width = letterSize.x;
        letterRect.height = letterSize.y;

        string sumString = sum.ToString();
        coinTargetPoint.x = 0;

        for (int i = 0; i < sumString.Length; i++)
        {
            // Each digit steps by width plus offset, so the defaults give x = 0, 15, 30.
            letterRect.x = i * (letterSize.x + offset);
            Texture2D tex = (Texture2D)Resources.Load(sumString[i].ToString());
            GUI.DrawTexture(letterRect, tex);
            // The target advances by the full width, 20 per digit, not by the 15-unit step.
            coinTargetPoint.x += letterRect.width;
        }

        // point stays zero until addCoin runs, so until then only the digits draw.
        if (point == Vector2.zero) return;

        Rect coinRect;
        coinRect = new Rect();
        // Coin size grows with sin(upRange * PI); upRange climbs by 0.02 per GUI call to 0.85,
        // after which the coin drifts toward coinTargetPoint.
        coinRect.width = coinSize.x * Mathf.Sin(upRange * Mathf.PI);
        coinRect.height = coinSize.y * Mathf.Sin(upRange * Mathf.PI);
        coinRect.x = point.x - coinRect.width / 2;
        coinRect.y = point.y - coinRect.height / 2;
        GUI.DrawTexture(coinRect, Resources.Load(coinAdd.ToString() + "W") as Texture2D);

        if (upRange < 0.85f)
        {
            upRange += .02f;
            return;
        }

        // Each call moves the coin a fraction of its remaining distance toward the target.
        point = Vector2.Lerp(point, coinTargetPoint, Time.deltaTime * 1.5f);
    }

    public void addCoin(Transform t)
    {
        audio.clip = Money_DownSound;
        audio.Play();
        coinAdd = t.childCount;
        sum += coinAdd;
        Vector3 posPoint = camera.WorldToScreenPoint(t.position);
        // Screen y is flipped because GUI coordinates start at the top.
        point = new Vector2(posPoint.x, Screen.height - posPoint.y);
    }

    public void GameOver()
    {
        if (gameOver) return;

        Destroy(GameObject.FindGameObjectWithTag("spawn"));
        Destroy(GameObject.Find("pause"));


        SendMessage("MouseUpEvent", SendMessageOptions.DontRequireReceiver);
        SendMessage("addScore", sum, SendMessageOptions.DontRequireReceiver);
        SendMessage("fetchAchievement", sum, SendMessageOptions.DontRequireReceiver);
        gameOver = true;
    }
}
