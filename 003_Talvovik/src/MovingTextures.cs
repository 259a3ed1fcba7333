/*
 * Scrolls the texture on the second material each frame, using the negated x offset and the
 * positive y offset at the set speeds.
 */
using UnityEngine;

public class MovingTextures : MonoBehaviour {
    
	public float scrollSpeedx = 0.05f;
    public float scrollSpeedy = 0.05f;
	
	private float offsetx;
	private float offsety;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Pulling each offset back by 1 once it passes 1 keeps the values small, and whole-unit
		// shifts of a repeating texture look the same.
		if(offsetx > 1)
			offsetx--;
		if(offsety > 1)
			offsety--;
		
		offsetx += Time.deltaTime * scrollSpeedx;
		offsety += Time.deltaTime * scrollSpeedy;
		
		renderer.materials[1].mainTextureOffset = new Vector2(-offsetx,
												offsety);
	}
}
