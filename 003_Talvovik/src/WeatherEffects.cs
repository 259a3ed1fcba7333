using UnityEngine;

/// <summary>
/// Class used for weather-effects like rain or snow
/// </summary>

public class WeatherEffects : MonoBehaviour {
	
	/// <summary>
	/// The snow texture goes into the second material slot, so the renderer needs at least two
	/// materials.
	/// </summary>
	void Start () {
		renderer.materials[1].mainTexture = TextureManager.GetTexture("GameScreen/EffectAnimation/effectSnow");
	}
	
	void Update () {
	
	}
}
