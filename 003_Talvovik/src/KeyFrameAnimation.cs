using UnityEngine;

public class KeyFrameAnimation : MonoBehaviour {
	
	// Number of columns in animation
	public int numeroColumnas;
	// Number of rows in animation
	public int numeroFilas;
	// Total number of frames in animation
	public int numeroFrames;
	// Number of times that animation repeats
	public int numeroRepeticiones;
	// Animation speed
	public float velocidadAnimacion;
	// Index to the target material.
	public int indiceMaterial;
	
	public delegate void AnimationEnded(GameObject gameObject);
	public AnimationEnded onAnimationEnded;
	// Current animation frame
	private int indiceAnimacion;
	// Current animation time
	private float tiempoAnimacion;
	// Previous animation index
	private int indiceAnteriorAnimacion;
	
	public KeyFrameAnimation() {
	}
	
	void OnEnable() {
		indiceAnimacion = 0;
		indiceAnteriorAnimacion = 0;
		tiempoAnimacion = 0.0f;
		UpdateTexture();
	}
	
	void Update() {
		
		// Fires on every frame once the final frame is reached, not just once. Listeners must
		// disable or destroy the object themselves.
		if (indiceAnimacion + 1 >= numeroFrames * numeroRepeticiones) {
			if(onAnimationEnded != null) {
				onAnimationEnded(this.gameObject);
			}
		}
		
		
		
		tiempoAnimacion = tiempoAnimacion + Time.deltaTime * velocidadAnimacion;
		
		indiceAnteriorAnimacion = indiceAnimacion;
		// The frame index is the whole part of the accumulated time. At speed 12, for example, 0.5
		// seconds gives frame 6.
		indiceAnimacion = (int)tiempoAnimacion;
		if(indiceAnimacion != indiceAnteriorAnimacion) {
			UpdateTexture();
		}
		
	}
	
	// Subroutine to update animation texture
	void UpdateTexture() {
		// Calculate scale
		float escalaX = 1.0f / numeroColumnas;
		float escalaY = 1.0f / numeroFilas;
		Vector2 escala = new Vector2(escalaX, escalaY);
		
		// Split into horizontal and vertical index
		int indiceAnimacionSegmento = indiceAnimacion % numeroFrames;
		int indiceAnimacionFila = indiceAnimacionSegmento / numeroColumnas;
		int indiceAnimacionCol = indiceAnimacionSegmento % numeroColumnas;
		
		// Build offset
		// v coordinate is the bottom of the image in opengl so we need to invert.
		float offsetX = indiceAnimacionCol * escala.x;
		// Row 0 sits at the top of the sheet. With 4 rows the scale is 0.25, so row 0 starts at v
		// = 0.75 and row 1 at 0.5.
		float offsetY = 1.0f - escala.y - indiceAnimacionFila * escala.y;
		Vector2 offset = new Vector2(offsetX, offsetY);
		
		// Apply offset and scale to the texture
		renderer.materials[indiceMaterial].SetTextureOffset("_MainTex", offset);
		renderer.materials[indiceMaterial].SetTextureScale("_MainTex", escala);
	} 
	
}
