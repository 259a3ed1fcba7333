/*
 * Creates timed messages from named prefabs and stacks the ones it is given. CreateMessage
 * instantiates the prefab, sets its text and timer and subscribes RemoveMessage to its expiry.
 * Only AddMessage parents a message here and adds it to the stacked list.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMessageManager : MonoBehaviour {

    public List<GameObject> messagePrefabList;

    private List<GameObject> messageList;

    public float MessageHeight;

	// Use this for initialization
	void Start () {
        this.messageList = new List<GameObject>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void AddMessage(GameObject gameObject)
    {
        gameObject.transform.parent = this.gameObject.transform;
        this.messageList.Add(gameObject);
        UpdateMessagePositions();
    }

    public GameObject CreateMessage(string prefabName, string messageText, float timerSeconds, bool showTimer)
    {
        // Default spawn point: with MessageHeight 2 and three listed messages, y is −20 − 6 = −26.
        return CreateMessage (prefabName, messageText, timerSeconds, showTimer, new Vector3(0, -MessageHeight * 10 - MessageHeight * this.messageList.Count, 0));
    }

    public GameObject CreateMessage(string prefabName, string messageText, float timerSeconds, bool showTimer, Vector3 position)
    {
        GameObject prefab = null;
        
        for (int i = 0; i < this.messagePrefabList.Count; i++)
        {
            if (this.messagePrefabList[i].name == prefabName)
            {
                prefab = this.messagePrefabList[i];
                break;
            }
        }

        // An unknown prefab name returns null without creating anything.
        if (prefab == null)
        {
            return null;
        }

        GameObject message = (GameObject) Instantiate(prefab);

        message.transform.position = position;
        
        message.GetComponent<UIMessageGalviLia>().SetText(messageText);
        message.GetComponent<UIMessageGalviLia>().SetTimer(timerSeconds, showTimer);
        message.GetComponent<UIMessageGalviLia>().onTimerExpire +=new UIMessageGalviLia.OnTimerExpire(RemoveMessage);

        return message;
    }

    public void RemoveMessage(GameObject gameObject)
    {
        // Destroy takes effect at the end of the frame, so the reference is still valid for
        // removal from the list, after which the remaining messages close up.
        Destroy(gameObject);
        this.messageList.Remove(gameObject);
        UpdateMessagePositions();
    }

    public void UpdateMessagePositions()
    {
        for (int i = 0; i < this.messageList.Count; i++)
        {
            // Message i sits (i+1)·MessageHeight below the manager, so with height 2 the messages
            // are at −2, −4 and −6.
            this.messageList[i].transform.localPosition = new Vector3(0, -this.MessageHeight - this.MessageHeight* i, 0);
        }
    }
}
