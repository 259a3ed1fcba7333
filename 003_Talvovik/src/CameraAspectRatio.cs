using UnityEngine;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;
using BrareRix;
using BrareRix.Components;

public class CameraAspectRatio : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
