using UnityEngine;
using System.Collections.Generic;

public class LayoutManager : MonoBehaviour {
	public bool verticalAlign = true; /// Indica si se alinearán elementos en la parte superior e inferior
	public bool horizontalAlign; 	/// Indica si se alinearán elementos en la parte derecha e izquierda
	public float topMargin = 1;		/// Margen superior de la pantalla
	public float bottomMargin = 2; 	/// Margen inferior de la pantalla
	public float leftMargin = 1;		/// Margen izquierdo de la pantalla
	public float rightMargin = 1;		/// Margen derecho de la pantalla
	public Rect layoutRect;		/// Área de la pantalla en coordenadas de juego
	
	// Lista de GameObjects situados en el limite superior de la pantalla
	public List<GameObject> Top; 
	// Lista de GameObjects situados en el limite inferior de la pantalla
	public List<GameObject> Bottom; 
	// Lista de GameObjects situados en el limite izquierdo de la pantalla
	public List<GameObject> Left;
	// Lista de GameObjects situados en el limite derecho de la pantalla
	public List<GameObject> Right;
	
	/// Se invoca al crear la instancia del componente
	void Start () {

		
		// Screens taller than 1.6 times their width get 25% larger top and bottom margins. For
		// example, a default bottom margin of 2 becomes 2.5.
		if ((float)Screen.height / (float)Screen.width >= 1.6f) {
			topMargin = topMargin * 1.25f;
			bottomMargin = bottomMargin * 1.25f;
		}
		
		Vector3 rightcornerpixels = new Vector3(Screen.width, 0, 0);
		Vector3 topcornerpixels = new Vector3(0, Screen.height, 0);
		
		// The last two fields are the world x of the right edge and the world y of the top edge,
		// not a width and height. The placements below rely on those values.
		layoutRect = new Rect(
			Camera.mainCamera.ScreenToWorldPoint(Vector3.zero).x,
			Camera.mainCamera.ScreenToWorldPoint(Vector3.zero).y,
			Camera.mainCamera.ScreenToWorldPoint(rightcornerpixels).x,
			Camera.mainCamera.ScreenToWorldPoint(topcornerpixels).y
			);
		
		// Elements are placed once, in Start; a later change to the screen size does not move
		// them.
		if (verticalAlign) {
			foreach (GameObject go in Top) {
				go.transform.position = new Vector3(go.transform.position.x, -layoutRect.yMin-topMargin, go.transform.position.z);
			}
			foreach (GameObject go in Bottom) {
				go.transform.position = new Vector3(go.transform.position.x, -layoutRect.height+bottomMargin, go.transform.position.z);
			}
		}
		if (horizontalAlign) {
			foreach (GameObject go in Left) {
				go.transform.position = new Vector3(layoutRect.xMin+leftMargin, go.transform.position.y, go.transform.position.z);
			}
			foreach (GameObject go in Right) {
				go.transform.position = new Vector3(layoutRect.width-rightMargin, go.transform.position.y, go.transform.position.z);
			}
		}
	}
	
	/// Método llamado en cada frame del juego
	void Update () {
	
	}
}
