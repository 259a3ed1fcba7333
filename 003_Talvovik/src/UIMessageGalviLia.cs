/*
 * Shows a message with an optional countdown. SetText stores the base text, and SetTimer starts
 * the count and, when showTimer is set, appends the whole seconds left to that text. Update lowers
 * the time each frame and rewrites the text when the whole-second value changes. At zero the
 * message either raises onTimerExpire or, when it is not set to be destroyed by its timer, stops
 * counting.
 */
using UnityEngine;

public class UIMessageGalviLia : MonoBehaviour {
    string textWithoutTime = "";
    bool timerSet = false;
    bool showTimerText = false;
    float timerTime = 0.0f;
    int timerTimeSeconds = 0;
    
    bool destroyForTimer = true;

    public delegate void OnTimerExpire(GameObject gameObject);
    public OnTimerExpire onTimerExpire;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        if (this.timerSet)
        {
            this.timerTime -= Time.deltaTime;

            // Casting truncates, so with 3.5 seconds the label shows 3, then 2, 1 and 0 as the
            // time falls below each whole second; zero is reached once less than one second
            // remains.
            if ((int)this.timerTime != this.timerTimeSeconds)
            {
                this.timerTimeSeconds = (int)this.timerTime;
                UpdateTextTime(this.timerTimeSeconds.ToString());
            }
            
            // timerSet stays true here, so onTimerExpire is raised again each frame until a
            // handler removes the object.
            if (this.timerTimeSeconds == 0 && destroyForTimer)
            {
                if (this.onTimerExpire != null)
                {
                    this.onTimerExpire(this.gameObject);
                }
            }
            // A message that is not destroyed by its timer stops counting at zero.
            else if (this.timerTimeSeconds == 0)
            {
                this.timerSet = false;
            }

        }
	}

    public void SetText (string text)
    {
        this.textWithoutTime = text;
        this.transform.FindChild("MessageText").GetComponent<UIMessage>().SetText(this.textWithoutTime);
    }
    
    public void UpdateTextTime(string time)
    {
        if (this.showTimerText)
        {
            string currentText = this.textWithoutTime;
            currentText += time;
            this.transform.FindChild("MessageText").GetComponent<UIMessage>().SetText(currentText);
        }
    }

    /// <summary>
    /// The time is in seconds; negative values leave the timer off.
    /// </summary>
    public void SetTimer(float seconds, bool showTimer)
    {
        if (seconds >= 0.0f)
        {
            this.showTimerText = showTimer;
            this.timerSet = true;
            this.timerTime = seconds;
            this.timerTimeSeconds = (int)seconds;
            UpdateTextTime(this.timerTimeSeconds.ToString());
        }
    }

    public void SetDestroyForTime(bool destroy)
    {
        this.destroyForTimer = destroy;
    }

    /// <summary>
    /// Raises the same callback as an expired timer, so a handler such as the manager's removal
    /// runs at once.
    /// </summary>
    public void DestroyMessage()
    {
        if (this.onTimerExpire != null)
        {
            this.onTimerExpire(this.gameObject);
        }
    }
}
