// Stand-in for NGUI's UISprite: a widget showing a sprite by name.
public class UISprite : UIWidget {

	public string spriteName;
}
