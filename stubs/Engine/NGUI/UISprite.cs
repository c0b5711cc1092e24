// Stand-in for NGUI's UISprite: the sprite name and the atlas it comes from.
public class UISprite : UIWidget
{
    public UIAtlas atlas { get; set; }

    public string spriteName { get; set; }
}
