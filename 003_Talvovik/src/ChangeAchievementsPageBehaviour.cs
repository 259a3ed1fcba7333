using System.Collections.Generic;

using UnityEngine;

using Talvovik;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;

/**
 *  List of the arrow change achievements page.
 */
public class ChangeAchievementsPageBehaviour : MonoBehaviour {

    // Value of increase or decrease the achievements list position.
    public int increasement;

    // Textures of the arrow button.
	Texture2D botonPulsado, botonNoPulsado;

    // Achievements's list structure object.
	UIAchievementsListDisplay achievements;

    // Left and right arrow objects.
    public GameObject leftArrow, rightArrow;
	
	void Start () {
        // Achievements's list structure object.
		achievements = GameObject.Find("PowerUpWindowManager").GetComponent<UIAchievementsListDisplay>();
		
		// Textures of the arrow button.
		botonPulsado = TextureManager.GetTexture("MainScreen/Buttons/AchievArrowPress");
		botonNoPulsado = TextureManager.GetTexture("MainScreen/Buttons/AchievArrow");
		this.renderer.material.mainTexture = botonNoPulsado;

		// Disables left arrow if list is in the first page.
		if (gameObject.name == "ArrowButtonLeft") {
			// This assumes the list starts on page 1, where there is nothing to the left.
			this.gameObject.SetActiveRecursively(false);
		}
	}

    /**
     *  Enables listerners.
     */
	void OnEnable()
    {
		// Resets to the unpressed look each time the arrow is shown again. OnDown can hide an
		// arrow while it is still held, and once OnDisable removes the handler its OnUp never
		// arrives.
		this.renderer.material.mainTexture = botonNoPulsado;
		this.GetComponent<InputBehaviour>().onDown += this.OnDown;
		this.GetComponent<InputBehaviour>().onUp += this.OnUp;
    }
    /**
     *  Disables listeners.
     */
	void OnDisable()
    {
		this.GetComponent<InputBehaviour>().onDown -= this.OnDown;
		this.GetComponent<InputBehaviour>().onUp -= this.OnUp;
    }

	void Update () {
	
	}
    /**
     *  On screen touched call this function.
     */
	public void OnDown(int i){

        // Plays a sound and change button texture.
		GameObject.Find("PowerUpWindowManager").GetComponent<SoundPlayer>().PlayOneSound();
		renderer.material.mainTexture = botonPulsado;

        // Check what page is the list in order to show or hide the left and right arrow.
        // If list is in the first or last page:.
		if ((achievements.currentPage == 1) && (increasement > 0) || 
            (achievements.currentPage == achievements.lastPage) && (increasement < 0)) {
			// && binds tighter than ||, so on page 1 only a positive increasement moves the list
			// and on the last page only a negative one. Example: page 1 of 3 with increasement 1
			// becomes page 2.
			achievements.currentPage = achievements.currentPage + increasement;
			achievements.SetAchievementsPage(achievements.currentPage);
		}// If list is between first and last pages.
		else if ((achievements.currentPage != 1) && (achievements.currentPage != achievements.lastPage)) {
			// Between the first and last pages either direction moves.
			achievements.currentPage = achievements.currentPage + increasement;
			achievements.SetAchievementsPage(achievements.currentPage);
		}

        // If list is on the first page.
		if(achievements.currentPage == 1) {
			// Arrow visibility is recomputed from the new page. For example, page 2 of 3 shows
			// both arrows.
			rightArrow.SetActiveRecursively(true);
			leftArrow.SetActiveRecursively(false);
		}// If list is on the last page.
		else if (achievements.currentPage == achievements.lastPage) {
			leftArrow.SetActiveRecursively(true);
			rightArrow.SetActiveRecursively(false);
		}
        else {
            leftArrow.SetActiveRecursively(true);
            rightArrow.SetActiveRecursively(true);
        }
	}

    /**
     *  Change arrow button texture function.
     */
	public void OnUp(int i){
		renderer.material.mainTexture = botonNoPulsado;
	}
}
