// Stand-in for NGUI's UILabel: a widget holding a text.
public class UILabel : UIWidget {

	public string text;
}
