using UnityEngine;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;

public class InformationDisplay : MonoBehaviour {

	// Use this for initialization
	
	public ScrollAreaScript scroller;
	void Start () {
				
		if(EntitySystem.FindEntity("Stats").FindChild("Purchased").Get<IStat>().Value == 0)
			AdManager.ShowAd("InformationScreen");
		
		// Expects objects Info0 to Info5 in the scene; rows are added in that order.
		for(int i =0; i <6; ++i) 
		{
			scroller.AddRow(GameObject.Find("Info" + i).transform);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
