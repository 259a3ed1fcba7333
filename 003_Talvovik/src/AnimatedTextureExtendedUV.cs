using UnityEngine;

public class AnimatedTextureExtendedUV : MonoBehaviour 
{
	// Positions of the image on the tiled sprite sheet.
	public int rowNumber;
	public int colNumber;
	// Describes number of columns and rows in the tiled sprite sheet.
	public int colCount = 4;
	public int rowCount = 4;
	
	// Offset for UVs.
	Vector2 offset;
	public float lifeTime;
	private float time = 0.0f;
	private int frameId = 0;
	
	// Describes the total number of cells in the animation. Need to supply this since we aren't using all cells.
	public int totalCells = 4;
	// Index is the current cell being displayed in the tiled sprtie sheet.
	public int index;
	
	// Frames per second (duh...).
	public int fps = 10;

	/// <summary>
	/// Resets on every enable so a pooled object replays from the first cell.
	/// </summary>
	void OnEnable ()
	{
		lifeTime = 3;
		time = 0.0f;
		frameId = 0;
		index = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Update our sprite animation..
		SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);
		
		lifeTime -= Time.deltaTime;
		
		// Hides the object once index reaches totalCells, also when a frame jumps past it.
		if (index >= totalCells)
		{
			// Deactivating triggers OnEnable again on reuse, restarting lifeTime and the frame
			// count.
			gameObject.active = false;
		}

	}
	
	// Set the current sprite in the tiled sprite sheet animation.
	void SetSpriteAnimation(int colCount ,int rowCount ,int rowNumber ,int colNumber, int totalCells, int fps)
	{
		// Calculate index.
		index = (int)(time * fps );
		
		// Increase time tracking.
		time += Time.deltaTime;
		
		// Size of every cell, in u,v format.
		float sizeX = 1.0f / colCount;
		float sizeY = 1.0f / rowCount;
		Vector2 size = new Vector2(sizeX,sizeY);
		
		//splitting the textures into rows and columns
		int u = index % colCount;
		// Row index grows every colCount frames; with colCount 4, index 5 gives u 1, v 1.
		int v = index / colCount;
		
		//picking the colNumber and rowNumber
		float colIterations = (u + colNumber) * size.x;
		// UV origin is bottom-left, so rows count down from the top: with 4 rows, row 0 starts at
		// v 0.75.
		float rowIterations = 1.0f - size.y - (v + rowNumber) * size.y;
		Vector2 offset = new Vector2(colIterations,rowIterations );
		
		// Apply offset and scale to shader.
		renderer.material.SetTextureOffset ("_MainTex", offset);
		renderer.material.SetTextureScale("_MainTex", size);
		
	}

}
