using UnityEngine;

/// <summary>
/// Sets text on this object's TextMesh.
/// </summary>
public class UIMessage : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetText(string text)
    {
        gameObject.GetComponent<TextMesh>().text = text;
    }
}
