/*
 * Keeps an integer and mirrors it into the sibling TextMesh on each set; the mesh is fetched in
 * OnEnable, so Value should only be set after the component has been enabled.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class UICounter : MonoBehaviour {
    
    private TextMesh text;

    private int val;

    public int Value
    {
        get
        {
            return this.val;
        }
        set
        {
            this.text.text = value.ToString();
            this.val = value;
        }
    }
    
    void OnEnable()
    {
        this.text = GetComponent<TextMesh>();
    }

}
