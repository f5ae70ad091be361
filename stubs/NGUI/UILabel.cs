// stand-in for NGUI's text label widget
public class UILabel : UIWidget
{
	public string text = "";
}
