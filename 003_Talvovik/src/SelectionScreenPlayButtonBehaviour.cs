/*
 * Starts the game from the selection screen. The press asks the SceneManager on PersistentObject
 * to start GameSceneWithBrareRix, then shows the pressed texture and plays a sound; the release
 * restores the normal texture.
 */
using UnityEngine;
using BrareRix;
using Talvovik.EntitySystem;

public class SelectionScreenPlayButtonBehaviour : MonoBehaviour {
    private Texture2D botonPulsado;
    private Texture2D botonNoPulsado;
	// Use this for initialization
	void Start () {
        // Start loads both play textures, which OnDown and OnUp then swap between.
        botonPulsado = TextureManager.GetTexture("MainScreen/Buttons/MainButtonPlayPressed");
        botonNoPulsado = TextureManager.GetTexture("MainScreen/Buttons/MainButtonPlay");
        renderer.material.mainTexture = botonNoPulsado;
	}

    void OnEnable() {
        GetComponent<InputBehaviour>().onDown += OnDown;
        GetComponent<InputBehaviour>().onUp += OnUp;
    }
    void OnDisable() {
        GetComponent<InputBehaviour>().onDown -= OnDown;
        GetComponent<InputBehaviour>().onUp -= OnUp;
    }
    // Update is called once per frame
    void Update () {
	}

    public void OnDown(int i) {

        // The scene request is made before the texture swap and the sound on the same press.
        GameObject.Find("PersistentObject").GetComponent<SceneManager>().StartScene("GameSceneWithBrareRix");


        renderer.material.mainTexture = botonPulsado;
        GetComponent<SoundPlayer>().PlayOneSound();


    }
    public void OnUp(int i) {
        renderer.material.mainTexture = botonNoPulsado;
    }
}
