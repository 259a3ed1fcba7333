	/*
	 * Counts a TextMesh number from one value toward another over about one second, using a lerp
	 * factor that advances with frame time. Start leaves the object in AWAKE, where nothing
	 * happens. Another caller must invoke setIniState to begin. Once the factor passes its end,
	 * setEndState zeroes both limits, and the text keeps its last value.
	 */
	using UnityEngine;
using Talvovik;
using Talvovik.EntitySystem;
using BrareRix;


public class CountDownUpDisplacement : MonoBehaviour
{
	/// <summary>
	/// Only COUNT_UP and COUNT_DOWN do any work in Update. The other states call empty methods.
	/// </summary>
	public enum CountDownStates : int{
		AWAKE = 0,
		INIT = 1,
		COUNT_DOWN = 2,
		COUNT_UP = 3,
		END = 4,
	};
	
	private const CountDownStates AWAKE_STATE = CountDownStates.AWAKE;
	private const CountDownStates INIT_STATE = CountDownStates.INIT;
	private const CountDownStates COUNT_DOWN_STATE = CountDownStates.COUNT_DOWN;
	private const CountDownStates COUNT_UP_STATE = CountDownStates.COUNT_UP;
	private const CountDownStates END_STATE = CountDownStates.END;
	
	public GameObject objectCountDown;

	public CountDownStates state;
	
	public float ScaleMin;
	public float ScaleMax;
	public float amountScaleU;
	public float amountScaleD;
	/// <summary>
	/// Interpolation factor between ScaleMin and ScaleMax. It rises from 0 when counting up and
	/// falls from 1 when counting down.
	/// </summary>
	private float lerp;
	
		// Use this for initialization
	void Start ()
	{
		objectCountDown = this.gameObject;
		setAwakeState ();
	}
		
	// Update is called once per frame
	void Update () 
	{
	

		switch (state)
		{
			case CountDownStates.AWAKE:
			{
				awakeBehaviour();
				break;
			}
			case CountDownStates.INIT:
			{
				initBehaviour();
				break;
			}
			case CountDownStates.COUNT_DOWN:
			{	

				// With ScaleMin 5 and ScaleMax 0, Lerp(0, 5, lerp) as lerp falls from 1 shows 5,
				// 4, … down to 0.
				objectCountDown.GetComponent<TextMesh>().text = ((int)Mathf.Lerp(ScaleMax,ScaleMin,lerp)).ToString();
				ScaleDown();
				break;
			}
			case CountDownStates.COUNT_UP:
			{
				// With ScaleMin 0 and ScaleMax 3, the text shows 0, 1, 2. On the frame lerp
				// reaches 1 it shows 3, then ScaleUp switches to END, so 3 stays on screen.
				objectCountDown.GetComponent<TextMesh>().text = ((int)Mathf.Lerp(ScaleMin,ScaleMax,lerp)).ToString();
				ScaleUp();
				break;
			}
			case CountDownStates.END:
			{
				endBehaviour();
				break;
			}
		}
	}
	private void ScaleUp()
	{
		if (lerp < 1)
		{
			// Both step sizes are set to 1 in setIniState, so each direction takes about one
			// second.
			lerp+=amountScaleD * Time.deltaTime;
		}
		else
		{
			setEndState();	
		}
	}

	
	private void ScaleDown()
	{
		if (lerp > 0)
		{
			lerp-=amountScaleU * Time.deltaTime;
		}
		else
		{
			setEndState();	
		}
	}
	
	
	private void setAwakeState()
	{
		state = CountDownStates.AWAKE;
	}
	public void setIniState()
	{


		// Sets a rate of one full lerp span per second for either direction.
		amountScaleU = 1.0f;
		amountScaleD = 1.0f;
				
		// The direction comes from the order of the limits. Equal limits end immediately.
		if (ScaleMin<ScaleMax)
		{
			lerp = 0.0f; 
			setCountUpState();	
		}
		else if (ScaleMin > ScaleMax)
		{
			lerp = 1.0f; 
			setCountDownState();	
		}
		else
		{
			setEndState();	
		}
	}
	
	public void setCountDownState()
	{
		state = CountDownStates.COUNT_DOWN;
	}
	
	
	public void setCountUpState()
	{
		state = CountDownStates.COUNT_UP;
	}
	
	/// <summary>
	/// Zeroes both limits. A later setIniState call without new limits will therefore go straight
	/// to END.
	/// </summary>
	public void setEndState()
	{
		amountScaleU = 0.01f;
		ScaleMax = 0.0f;
		ScaleMin = 0.0f;
		lerp = ScaleMin;
		state = CountDownStates.END;
	}
	
	private void awakeBehaviour()
	{}
	
	private void initBehaviour()
	{}
	
	private void endBehaviour()
	{}
}
