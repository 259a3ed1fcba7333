/*
 * Closes a pause dialog. The press sets Time.timeScale back to 1 and plays a sound, and the
 * release hides the exit dialog and shows the pause button again.
 */
using UnityEngine;
using BrareRix;

public class ResumeButtonBehaviour : MonoBehaviour
{
    private Texture2D botonPulsado;
    private Texture2D botonNoPulsado;
    public GameObject exitDialog;
    public GameObject pauseButton;

    void Start()
    {
        // Only an object named ResumeButton loads and swaps the play textures. Under any other
        // name the textures stay unset and are never applied.
        if (gameObject.name == "ResumeButton")
        {
            botonPulsado = TextureManager.GetTexture("MainScreen/Buttons/MainButtonPlayPressed");
            botonNoPulsado = TextureManager.GetTexture("MainScreen/Buttons/MainButtonPlay");
            renderer.material.mainTexture = botonNoPulsado;
        }
    }

    void OnEnable()
    {
        GetComponent<InputBehaviour>().onDown += OnDown;
        GetComponent<InputBehaviour>().onUp += OnUp;
    }
    void OnDisable()
    {
        GetComponent<InputBehaviour>().onDown -= OnDown;
        GetComponent<InputBehaviour>().onUp -= OnUp;
    }
    void Update()
    {
    }

    public void OnDown(int i)
    {
        if (gameObject.name == "ResumeButton")
            renderer.material.mainTexture = botonPulsado;

        // Time resumes on the press, one step before the dialog is closed on the release.
        Time.timeScale = 1;

        GetComponent<SoundPlayer>().PlayOneSound();
      

    }
    public void OnUp(int i)
    {
        if (gameObject.name == "ResumeButton")
            renderer.material.mainTexture = botonNoPulsado;

        exitDialog.SetActiveRecursively(false);
        pauseButton.SetActiveRecursively(true);
    }
}
