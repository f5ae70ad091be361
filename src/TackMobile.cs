/*
 * Turns horizontal swipes into one-item scrolls of an EasyScrollView and sets its scroll limits
 * from the item panels' average position and a center marker. Every frame it also runs TackEvent
 * through an event. TackEvent releases the panel the first time, when the "Tack" pref is unset, or
 * whenever the game is not active.
 */
using UnityEngine;

public class TackMobile : MonoBehaviour {
	/// <summary>
	/// -1 marks a press or release that has not been recorded yet.
	/// </summary>
	private float beganx = -1;
	private float endedx = -1;
	
	private Vector3 began;
	private Vector3 ended;

	public GameObject[] itemPanels;
	protected EasyScrollView esView;
	public Transform center;
	protected float unitWidth;
	
	protected delegate void executeCondition();
	protected event executeCondition ecEvent;
	// Use this for initialization
	void Start () {
		startAction();
		ecEvent += TackEvent;
	}

	public void startAction(){
		esView = GetComponent<EasyScrollView> ();
		

		Vector3 totalCenterDis = Vector3.zero;
		for(int i=0;i<itemPanels.Length;i++){
			totalCenterDis += itemPanels[i].transform.position;
		}
		// Leaving before the division and the itemPanels[0] read means an empty list sets no
		// limits or unit width.
		if(itemPanels.Length == 0){// 无子类
			return;
		}
		totalCenterDis /= itemPanels.Length;
		esView.positionMax = transform.position;
		Vector3 selfCenterDis = (transform.position - totalCenterDis);
		// With self at x 0, center at x 0 and items at 2, 4 and 6, the mean is 4, positionMin.x is
		// -8 and unitWidth below is 2.
		esView.positionMin = 2.0f*center.position - totalCenterDis + selfCenterDis;
		
		

		unitWidth = Mathf.Abs((center.position - itemPanels[0].transform.position).x);
	}
	public void TackEvent(){
		int tack = PlayerPrefs.GetInt("Tack");
		// GetInt returns 0 when "Tack" was never saved, so the first run releases the panel and
		// stores 1.
		if(tack == 0 || !GameManager.instance.isGameActive()){
			NGUIDelloc.getMyDelloc().ReleasePanel(transform.root.gameObject);
			tack = 1;
			PlayerPrefs.SetInt("Tack",tack);
		}
	}
	// Update is called once per frame
	void Update () {
		if(ecEvent != null){
			ecEvent();
		}
		// Input is ignored while a scroll is running.
		if(esView.isRanging){
			return;
		}
		// A finished swipe is cleared at the start of the next frame so it scrolls only once.
		if(beganx != -1 && endedx != -1){
			beganx = -1;
			endedx = -1;
		}
		if(Input.GetMouseButtonDown(0)){
			began = Input.mousePosition;
			beganx = began.x;
			endedx = -1;
		}
		if(Input.GetMouseButtonUp(0)){
			ended = Input.mousePosition;
			endedx = ended.x;
		}
		if(beganx == -1 || endedx == -1){
			return;
		}
		if(Mathf.Abs(beganx - endedx) < 0.2f){
			return;
		}
		// Swiping right to left moves by -unitWidth and left to right by +unitWidth, each over 0.5
		// s.
		if(beganx > endedx){
			esView.RangeLR(-unitWidth,0.5f);
		}
		if(beganx < endedx){
			esView.RangeLR(unitWidth,0.5f);
		}
	}
}
