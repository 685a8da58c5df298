// Stand-in for 2D Toolkit's sprite: it only holds its color; nothing is drawn.
using UnityEngine;

public class tk2dSprite : Component {
	public Color color;
}
